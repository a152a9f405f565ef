/*
 * Drives what the map shows when a territory is chosen. SelectFlow reads the territory's state and
 * opens a bubble, a popup or the contextual menu for it. The touch callbacks it wires call back
 * into MapController or the map logic provider. Territories arrive through ManageFlow and
 * ManageVehicleArrived, which overwrite the shared mapEvent field; the popup methods later point
 * that field at the territory on screen. Start must run before any flow or touch handler, because
 * those use mapUI and mapController without checking them.
 */
using UnityEngine;

using SOLDERA.Tutorial;
using SOLDERA.Map.Managers;
using SOLDERA.UI;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Notifications;
using Faction;

namespace SOLDERA.Map.UI
{
	/// <summary>
	/// MonoBehaviour whose public methods are entry points called by event listeners and by the
	/// bubbles and popups it creates.
	/// </summary>
	public class MapFlowUI : MonoBehaviour
	{
		//Variables
		private MapUI mapUI;
		private MapController mapController;
		/// <summary>
		/// Shared across handlers. ManageFlow and ManageVehicleArrived replace it with their
		/// incoming data, so it becomes null when that data is not a MapEvent; this is why the
		/// popup methods recreate it before use.
		/// </summary>
		private MapEvent mapEvent;
        /// <summary>
        /// Created on the first fight-result collect and reused afterwards; its RTAReason is set
        /// again before each dispatch.
        /// </summary>
        private Users.UserDataEvent userEvt;

		// Plugin
		private Plugin __plugin;
		/// <summary>
		/// Double-underscore fields cache the lookups made by the matching single-underscore
		/// properties below.
		/// </summary>
		private INotificationScheduler __localNotificationProvider;
		private IEventDispatcher __frontDispatcher;
		private IMapLogicProvider __mapLogicProvider;
		private IContextualHintProvider __hintProvider;
		/// <summary>
		/// Public, so other code can assign it; when set, the lazy getter returns it without asking
		/// Plugin.
		/// </summary>
		public ITutorialManager __tutoProvider;
		public IFactionsProvider __factionsProvider;

		//Unity methods
		private void Start ()
		{
			// Gives mapEvent a value before any handler runs, so the popup methods find it
			// non-null until an event overwrites it.
			mapEvent = new MapEvent();

			// SelectFlow calls mapUI without a null check, so selection must not happen before
			// this runs.
			mapUI = MapManagerProvider.MapUIManagers.GetComponent<MapUI>();
			mapController = MapManagerProvider.MapController;
        }
        //Lazy Loading
		private Plugin _plugin { get {
			// Resolves Plugin.Instance on first use and keeps it; the providers below are all
			// looked up through it.
			if (null != __plugin) {
				return __plugin;
			} else {
				return __plugin = Plugin.Instance;
			}
		}}
		/// <summary>
		/// Each getter returns the cached field when it is set. Otherwise it asks Plugin and stores
		/// the answer; a null answer is not cached, so the next access asks again.
		/// </summary>
		private INotificationScheduler _localNotificationProvider {
			get { return (null != __localNotificationProvider) ?  __localNotificationProvider : (__localNotificationProvider = _plugin.GetGameActor<INotificationScheduler>());}}
		private IEventDispatcher _frontDispatcher {
			get { return (null != __frontDispatcher) ?  __frontDispatcher : (__frontDispatcher = _plugin.FrontDispatcher);}}
		private IMapLogicProvider _mapLogicProvider {
			get { return (null != __mapLogicProvider) ?  __mapLogicProvider: (__mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>());}}
		private IContextualHintProvider _hintProvider {
			get { return (null != __hintProvider) ?  __hintProvider : (__hintProvider = _plugin.GetGameActor<IContextualHintProvider>());}}
		private ITutorialManager _tutoProvider {
			get { return (null != __tutoProvider) ?  __tutoProvider : (__tutoProvider = _plugin.GetGameActor<ITutorialManager>());}}

		private IFactionsProvider _factionsProvider {
			get { return (null != __factionsProvider) ? __factionsProvider : (__factionsProvider = _plugin.GetGameActor<IFactionsProvider>()); }
		}

		//Methods



		public void ManageVehicleArrived (IEventData mapData) {
            // Overwrites the shared mapEvent even when the cast fails, in which case the method
            // returns on the next check.
            mapEvent = mapData as MapEvent;
            IMapLogicProvider logicProvider = _mapLogicProvider;

            if (mapEvent == null) {
                return;
            }

            if (logicProvider == null) {
                return;
            }

            if (logicProvider.SelectedTerritory == null) {
                return;
            }

            // Reruns the flow only when the vehicle reached the territory that is currently
            // selected. An arrival elsewhere leaves the open UI alone.
            if (logicProvider.SelectedTerritory.TerritoryId == mapEvent.TerritoryID)
            {
                SelectFlow(mapEvent.Territory);
            }
		}

		/// <summary>
		/// The territory comes from the event first, then from the dispatcher if it is itself a
		/// territory; with neither, SelectFlow gets null and hides the floating UI.
		/// </summary>
		public void ManageFlow (IEventDispatcher dispatcher, IEventData mapData) {
			mapEvent = mapData as MapEvent;
			ITerritory t = null;

			if (mapEvent != null) {
				t = mapEvent.Territory;
			} else if (dispatcher is ITerritory) {
				t = dispatcher as ITerritory;
			}
            SelectFlow(t);
		}

		
		public  void SelectFlow (ITerritory territory) {
			if (territory == null) {
				mapUI.HideFloatingUI();
				return;
			}
		
            // Closes the quests and chat panels left open by the previous selection before showing
            // UI for this one.
            if (_mapLogicProvider.SelectedTerritory != null) {
                QuestsPanelUI.Dispose();
                ChatPanelUI.Dispose();
            }

			// States not listed here leave the current UI unchanged.
			switch (territory.TerritoryStateType) {
				case TerritoryStateType.SCOUTABLE:
					ShowScoutSend(territory);
					break;
				case TerritoryStateType.SCOUT_VEHICLE_COMING:
                    BuildingsPanelUI menuInstance = BuildingsPanelUI.GetInstance();
                    // The contextual menu opens only when the buildings panel is absent or not
                    // showing its informations view, so the menu never covers it.
                    if (menuInstance == null || menuInstance.OpenInformations == false)
                    {
                        mapUI.ShowContextualMenu(territory);
                    }
					break;
				case TerritoryStateType.SCOUTED:
					ShowScoutReady(territory);
					break;
				case TerritoryStateType.HOSTILE_ZONE:
					ShowSendTroop(territory);
					break;
				case TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING:
					mapUI.ShowContextualMenu(territory);
					break;
				case TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED:
					ShowTroopsAttack(territory);
					break;
				case TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS:
					// No bubble is offered in the attack-results state; the floating UI is simply
					// cleared.
					mapUI.HideFloatingUI();
					break;
				case TerritoryStateType.CLEAN_ZONE:
					ShowReadyToBuild(territory);
					break;
				case TerritoryStateType.BUILDING_OWNED:
                    BuildingsPanelUI b_menuInstance = BuildingsPanelUI.GetInstance();
                    if (b_menuInstance == null || b_menuInstance.OpenInformations == false)
                    {
                        mapUI.ShowContextualMenu(territory);
                    }
					break;
			}
		}
			
		public void ShowScoutSend (ITerritory territory) {
			if (territory == null) {
				return;
			}

			if (mapUI == null) {
				return;
			}

            // The bubble keeps the callbacks below and invokes them on touch.
            BubbleScoutSend bubble = BubbleManager.GetInstance().CreateBubbleScoutSend(territory);
            bubble.OnScout = OnTouchScoutSend;
            bubble.OnCancel = OnTouchCancel;
		}

		public void OnTouchScoutSend (Bubble bubble) {
            mapController.SendScoutVehicle(null);
            bubble.Hide();
		}

		public void ShowScoutReady (ITerritory territory) {
			if (territory == null) {
				return;
			}

            BubbleScoutReady bubble = BubbleManager.GetInstance().CreateBubbleScoutReady(territory);
            bubble.OnScout = OnTouchScoutNow;
            bubble.OnLater = OnTouchBubbleLater;
            bubble.OnCancel = OnTouchCancel;
		}

		public void OnTouchScoutNow (Bubble bubble) {
            ShowScoutFinish();
            bubble.Hide();
		}


        /// <summary>
        /// Falls back to the selected territory when none is passed. Nothing happens when there is
        /// no territory or it has no enemy.
        /// </summary>
        public void ShowScoutFinish (ITerritory territory = null) {

            if(territory == null){
                territory = _mapLogicProvider.SelectedTerritory;
            }

            if (territory != null && territory.Enemy != null) {
                if(territory.Enemy.EnemyType == Troops.EnemyType.ZOMBIE_BOSS)
                {
                    // A zombie boss switches to the comm room scene instead of showing the scout
                    // result popup.
                    SceneManager.Instance.GoToCommRoom(SceneManager.CommRoomFlow.BossAppeared);
                }
                else
                {
                    CreatePopupScoutFinish(territory);
                }
            }
        }

        public void CreatePopupScoutFinish (ITerritory territory = null) {

            PopupScoutResult popup = PopupManager.GetInstance().CreatePopupScoutResult(territory);
            popup.OnCollect = OnTouchScoutResultCollect;
            // Later handlers read mapEvent, so it is pointed at the territory whose result is on
            // screen. A new mapEvent is created when the field is not set.
            if (mapEvent == null) {
                mapEvent = new MapEvent();
            }
            // Keeps mapEvent pointing at the territory whose result is on screen, for handlers
            // that read it later.
            mapEvent.Territory = territory;
        }

		public void CreatePopupFightResults(ITerritory territory = null)
		{
			PopupFightResult popup = PopupManager.GetInstance().CreatePopupFightResult(territory);
			popup.OnCollect = OnTouchCollectFightResults;
			popup.OnRetry = OnTouchRetryFightResults;
			popup.OnLater = OnTouchLaterFightResults;
            if (mapEvent == null) {
                mapEvent = new MapEvent();
            }
            mapEvent.Territory = territory;
            // Sent after mapEvent is updated, so listeners receive the territory whose fight
            // result is displayed.
            _frontDispatcher.DispatchEvent("EVT_MAP_CTR_TERRITORY_TO_COLLECT_DISPLAYED", mapEvent);
		}

		void OnTouchCollectFightResults(Popup popup)
		{
			// Popup data must be an ITerritory or null; any other type makes this cast throw.
			ITerritory t = (ITerritory)popup.GetData();

			if(t != null)
			{
				_mapLogicProvider.CollectFight(t);
				t = null;
			}
            if (userEvt == null) {
                userEvt = new Users.UserDataEvent();
            }
            userEvt.RTAReason = Users.RTAReason.VICTORY;
            // The rate-this-app request is dispatched even when the popup carried no territory.
            _frontDispatcher.DispatchEvent("EVT_CTR_SHOW_RATE_THIS_APP", userEvt );
		}

		void OnTouchRetryFightResults(Popup popup)
		{
			ITerritory t = (ITerritory)popup.GetData();
			if(t != null)
			{
				// Retry collects the fight first, then moves to the troop scene; both steps happen
				// only for a non-null territory.
				_mapLogicProvider.CollectFight(t);
				t = null;
                mapController.NavigationManager.GoToTroopScene();
			}
		}

		void OnTouchLaterFightResults(Popup popup)
		{
			ITerritory t = (ITerritory)popup.GetData();
			if(t != null)
			{
				// Choosing later still collects the fight, then clears the selection.
				_mapLogicProvider.CollectFight(t);
				t = null;
				mapController.UnselectSelectedTerritory();
			}
		}

        void OnTouchNoActivateNotif(Popup popup)
        {
            // Declining notifications opens a second popup offering to reactivate them.
            PopupManager.GetInstance().CreatePopupReactivateNotif();
            popup.Hide();
        }

        void OnTouchYesActivateNotif(Popup popup)
        {
            _localNotificationProvider.Register();
            popup.Hide();
        }

		public void OnTouchScoutResultCollect (Popup popup) {
			ITerritory t = (ITerritory)popup.GetData();
			_mapLogicProvider.CollectScout(t);
            popup.Hide();

            // Compares references through object so that no overloaded equality is used. For
            // example, collecting territory A while B is selected requests selection of A, using
            // A's id.
            if ((object)_mapLogicProvider.SelectedTerritory != (object)t)
            {
                MapEvent selectionEvent = new MapEvent();
                selectionEvent.Territory = t;
                selectionEvent.TerritoryID = t.TerritoryId;
                mapController.RequestSelection(selectionEvent, MapSelectionSource.NONE);
            }
        }


        public void ShowSendTroop(ITerritory territory) {
			if (territory == null) {
				return;
			}

            BubbleTroopsSend bubble = BubbleManager.GetInstance().CreateBubbleTroopsSend(territory);
            bubble.OnSend = OnTouchTroopsSendNow;
            bubble.OnLater = OnTouchBubbleLater;
            bubble.OnCancel = OnTouchCancel;
		}

		public void OnTouchTroopsSendNow (Bubble bubble) {
			mapController.SendTroops(null);
		}

		public void ShowTroopsAttack(ITerritory territory) {
			if (territory == null) {
				return;
			}

            BubbleTroopsAttack bubble = BubbleManager.GetInstance().CreateBubbleTroopsAttack(territory);
            // The attack callback reads the territory from the bubble's data, not from the
            // selection.
            bubble.OnAttack = OnTouchBuildingAttackNow;
            bubble.OnLater = OnTouchBubbleLater;
            bubble.OnCancel = OnTouchCancel;
		}

		public void OnTouchBuildingAttackNow (Bubble bubble) {
            ITerritory territory = (ITerritory)bubble.GetData();
			mapController.LaunchFight(territory);
			// The fight animation starts after MapController has launched the fight for the same
			// territory.
			Map.Instance.fightAnimation.InitFight (territory);
            bubble.Hide();
		}

        public void ShowReadyToBuild(ITerritory territory) {
            if (territory == null) {
                return;
            }

            BubbleBuildingBuild bubble = BubbleManager.GetInstance().CreateBubbleBuildingBuild(territory);
            bubble.OnBuild = OnTouchBuildNow;
            bubble.OnLater = OnTouchBubbleLater;
            bubble.OnCancel = OnTouchCancel;
        }

        public void OnTouchBuildNow (Bubble bubble) {
            // The "as" cast turns data of another type into null, and ShowOccupy then does
            // nothing.
            ITerritory t = bubble.GetData() as ITerritory;
            ShowOccupy(t);
        }

        public void ShowOccupy(ITerritory territory) {
            if (territory == null) {
                return;
            }

            PopupBuildingBuild popup = PopupManager.GetInstance().CreatePopupBuildingBuild(territory);
            // Choosing later in this popup sends the player back through SelectFlow for the
            // selected territory.
            popup.OnLater = OnTouchBuildingBuildLater;
            popup.OnBuild = OnTouchBuildingBuildNow;
        }

        public void OnTouchBuildingBuildNow (Popup popup) {
            mapController.BuildNewBuilding(null);
			popup.Hide();
        }

        public void OnTouchBuildingBuildLater (Popup popup) {
            //On ouvre le menu /selectionne la ville
            SelectFlow(_mapLogicProvider.SelectedTerritory);
            popup.Hide();
        }

		public void OnTouchBubbleLater (Bubble bubble) {
			bubble.Hide();
			mapController.UnselectSelectedTerritory();
		}

		public void OnTouchCancel (Bubble bubble) {
			// Unlike OnTouchBubbleLater, this handler does not hide the bubble; it only clears the
			// selection.
			mapController.UnselectSelectedTerritory();
		}


		void OnDestroy ()
			{
				// Drops the controller reference when the component is destroyed.
				mapController = null;
			}


	}	
}
