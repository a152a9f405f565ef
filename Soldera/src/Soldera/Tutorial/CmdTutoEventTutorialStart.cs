/*
 * Keeps queues of event-driven tutorials, keyed by UI tags, and starts the first eligible one when
 * a tag fires. The constructor fills a map from each tag to an ordered list of tutorial ids,
 * leaving out ones already complete, and subscribes to step changes so that finished tutorials are
 * removed from every list. HandleEvent reads the tag from a TutorialEvent, but only after the main
 * linear tutorial has ended, then walks that tag's list in order. CanStartTutorial gates each id
 * on game state such as unlocked troops, building level, grade thresholds, the faction vehicle,
 * the current scene, open panels or popups, and the sector view. A tutorial listed under several
 * tags can be started from any of them.
 */
using System;
using System.Collections.Generic;
using SOLDERA;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using SOLDERA.Tutorial;
using SOLDERA.Map;
using Troops;
using HQ;
using Faction;
using Leaderboard.Grade;

namespace SOLDERA.Tutorial
{
	public class CmdTutoEventTutorialStart : BasicController
	{
		private ITutorialManager _mTutorial;
		private ITroopLogicProvider _mTroops;
		private IMapLogicProvider _mMap;
		private IGradeProvider _mGrade;
		private global::HQ.IHQInventoryProvider _mHQInventory;
		private global::HQ.IHQShopProvider _mHQShopProvider;
		private IFactionsProvider _mFactions;
		private ISectorProvider _mSector;

		/// <summary>
		/// Maps a tag string to its tutorial ids in priority order; the order of the AddTutorialID
		/// calls sets which tutorial wins when several are eligible for one tag.
		/// </summary>
		private IDictionary<string,IList<TutorialId>> tutorials = new Dictionary<string, IList<TutorialId>>();

		public CmdTutoEventTutorialStart
		(
			ITutorialManager mTutorial,
			IMapLogicProvider mMap,
			global::HQ.IHQInventoryProvider mHQInventory,
			ITroopLogicProvider mTroops,
			IGradeProvider mGrade,
			IFactionsProvider mFactions,
			ISectorProvider mSector,
			global::HQ.IHQShopProvider mHQShopProvider
		)
		{
			_mTutorial = mTutorial;
			_mTroops = mTroops;
			_mMap = mMap;
			_mGrade = mGrade;
			_mHQInventory = mHQInventory;
			_mFactions = mFactions;
			_mSector = mSector;
			_mHQShopProvider = mHQShopProvider;

			// Needs _mTutorial to be assigned first, because AddTutorialID queries completion
			// state while it builds the lists.
			OnPrepareTutorialQueue();

			// Paired with the RemoveEventListener in Dispose.
			_mTutorial.AddEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, OnChangeLinearTutorialStep);
		}

		/// <summary>
		/// Tag values matched against the string in TutorialEvent.Tag inside HandleEvent; a tag
		/// with no entry in the map does nothing.
		/// </summary>
		public static string TAG_SCENE_MAP = "TAG_SCENE_MAP";
		public static string TAG_SCENE_HQ = "TAG_SCENE_HQ";
		public static string TAG_SCENE_TROOPS = "TAG_SCENE_TROOPS";
		
		public static string TAG_PANEL_HEADER = "TAG_PANEL_HEADER";
		public static string TAG_PANEL_BUILDINGS = "TAG_PANEL_BUILDINGS";
		public static string TAG_PANEL_SECTORS = "TAG_PANEL_SECTORS";
		
		public static string TAG_POPUP_LEADERBOARD = "TAG_POPUP_LEADERBOARD";
		public static string TAG_POPUP_ZOMBIE_ATTACK_REPORT = "TAG_POPUP_ZOMBIE_ATTACK_REPORT";
		public static string TAG_POPUP_DAILY_REWARDS = "TAG_POPUP_DAILY_REWARDS";
		public static string TAG_POPUP_VEHICLE_SHOP = "TAG_POPUP_VEHICLE_SHOP";

		public static string TAG_VEHICLE_CONSTRUCTED = "TAG_VEHICLE_CONSTRUCTED";

		public static string TAG_TERRITORY_SCOUTED = "TAG_TERRITORY_SCOUTED";

		private void OnPrepareTutorialQueue()
		{
			// SCENE_MAP
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_QUESTS);
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_QUESTS_DAILY);
			// TAG_SCENE_HQ
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_HQ_RV);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER);
			// Troop unlock tutorials are queued under both the HQ and the troops scene, so
			// whichever scene opens first can trigger them.
			AddTutorialID(TAG_SCENE_TROOPS, TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK);
			AddTutorialID(TAG_SCENE_TROOPS, TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH);
			AddTutorialID(TAG_SCENE_TROOPS, TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER);
			AddTutorialID(TAG_SCENE_TROOPS, TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER);
			// TAG_PANEL_BUILDINGS
			AddTutorialID(TAG_PANEL_BUILDINGS, TutorialId.TUT_EVT_BUILDING_INFO_PROD);
			AddTutorialID(TAG_PANEL_BUILDINGS, TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER);
			AddTutorialID(TAG_PANEL_BUILDINGS, TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED);
			// SCENE_MAP
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK);
			AddTutorialID(TAG_POPUP_LEADERBOARD, TutorialId.TUT_EVT_LEAGUES_POPUP);
			AddTutorialID(TAG_POPUP_DAILY_REWARDS, TutorialId.TUT_EVT_DAILY_REWARD);
			AddTutorialID(TAG_POPUP_ZOMBIE_ATTACK_REPORT, TutorialId.TUT_EVT_ZNA);
			AddTutorialID(TAG_TERRITORY_SCOUTED, TutorialId.TUT_EVT_NEST);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_FACTION_VEHICLE);
			// The faction vehicle, vehicle buy and chat tutorials are also listed under the
			// vehicle-constructed tag, so they are checked right after a construction as well as
			// on scene entry.
			AddTutorialID(TAG_VEHICLE_CONSTRUCTED, TutorialId.TUT_EVT_FACTION_VEHICLE);
			AddTutorialID(TAG_SCENE_HQ, TutorialId.TUT_EVT_FACTION_VEHICLE_BUY);
			AddTutorialID(TAG_VEHICLE_CONSTRUCTED, TutorialId.TUT_EVT_FACTION_VEHICLE_BUY);
			AddTutorialID(TAG_POPUP_VEHICLE_SHOP, TutorialId.TUT_EVT_FACTION_VEHICLE_BUY);
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_CHAT);
			AddTutorialID(TAG_VEHICLE_CONSTRUCTED, TutorialId.TUT_EVT_CHAT);
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_SECTORS_UNLOCK);
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_SECTORS_VIEW);
			AddTutorialID(TAG_SCENE_MAP, TutorialId.TUT_EVT_SECTORS_MANAGE);
			AddTutorialID(TAG_PANEL_SECTORS, TutorialId.TUT_EVT_SECTOR_PANEL);
			AddTutorialID(TAG_PANEL_SECTORS, TutorialId.TUT_EVT_SECTOR_DETAILS);
			AddTutorialID(TAG_PANEL_SECTORS, TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT);
			AddTutorialID(TAG_PANEL_HEADER, TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT);
		}
		/// <summary>
		/// Gets or creates the list for the tag, then appends the id unless it is already complete
		/// or already in that tag's list. Duplicates are only prevented within one tag, not across
		/// tags.
		/// </summary>
		private void AddTutorialID(string tag, TutorialId id)
		{
			IList<TutorialId> list = null;
			tutorials.TryGetValue(tag, out list);
			if(list == null)
			{
				list = new List<TutorialId>();
				tutorials.Add(tag, list);
			}
			if(!_mTutorial.IsTutorialComplete(id) && !list.Contains(id))
			{
				list.Add(id);
			}
		}

		/// <summary>
		/// Walks every tag and drops the id from each list, so a tutorial registered under several
		/// tags disappears from all of them. The completion check is repeated here, so an id that
		/// is not yet complete stays queued.
		/// </summary>
		private void RemoveTutorialID(TutorialId id)
		{
			IEnumerator<string> enumerator = tutorials.Keys.GetEnumerator();
			while(enumerator.MoveNext())
			{
				string tag = enumerator.Current;
				IList<TutorialId> list = null;
				tutorials.TryGetValue(tag, out list);
				if(list != null && _mTutorial.IsTutorialComplete(id))
				{
					list.Remove(id);
				}
			}
		}

		/// <summary>
		/// True while any of the five listed panels has a live instance; several tutorials use this
		/// to avoid starting on top of an open panel.
		/// </summary>
		public bool IsShowingPanels()
		{
			if
			(
				ActivitiesPanelUI.GetInstance() != null ||
				BuildingsPanelUI.GetInstance() != null ||
				ChatPanelUI.GetInstance() != null ||
				QuestsPanelUI.GetInstance() != null ||
				SectorsPanelUI.GetInstance() != null
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true for any id with no branch below, so the tutorials not listed here have no
		/// extra gate. Each branch returns false as soon as one condition fails.
		/// </summary>
		public bool CanStartTutorial(TutorialId tutorialId)
		{
			if(tutorialId == TutorialId.TUT_EVT_QUESTS_DAILY)
			{
				if(QuestsPanelUI.GetInstance() == null)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER)
			{
				ITroop troop = _mTroops.GetTroop(TroopType.HUNTER);
				if(troop.IsLocked || troop.ActiveLevel == null)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK)
			{
				ITroop troop = _mTroops.GetTroop(TroopType.LUMBERJACK);
				if(troop.IsLocked || troop.ActiveLevel == null)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH)
			{
				ITroop troop = _mTroops.GetTroop(TroopType.BLACKSMITH);
				if(troop.IsLocked || troop.ActiveLevel == null)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER)
			{
				ITroop troop = _mTroops.GetTroop(TroopType.ENGINEER);
				if(troop.IsLocked || troop.ActiveLevel == null)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_BUILDING_INFO_PROD)
			{
				ITerritory territory = _mMap.SelectedTerritory;
				IBuildingOwned building = (territory != null) ? territory.BuildingOwned : null;
				// The selected building must exist and have an active level index above 0; the
				// tasks tutorial below needs an index above 1.
				if(territory == null || building == null || building.ActiveLevel == null || building.ActiveLevel.LevelIndex <= 0)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER)
			{
				ITroop troop = _mTroops.GetTroop(TroopType.HUNTER);
				if(troop.IsLocked || troop.ActiveLevel == null)
					return false;
				ITerritory territory = _mMap.SelectedTerritory;
				IBuildingOwned building = (territory != null) ? territory.BuildingOwned : null;
				// Also requires at least one unlocked troop slot on the building, because the
				// tutorial recruits a hunter into it.
				if(territory == null || building == null || building.ActiveLevel == null || building.ActiveLevel.LevelIndex <= 0 || building.UnlockedTroopsSlotsCount == 0)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED)
			{
				ITerritory territory = _mMap.SelectedTerritory;
				IBuildingOwned building = (territory != null) ? territory.BuildingOwned : null;
				if(territory == null || building == null || building.ActiveLevel == null || building.ActiveLevel.LevelIndex <= 1)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK)
			{
				int OwnedTerritoriesCount = _mMap.OwnedTerritoriesCount;
				// The two league tutorials split on the first grade's minimum: with a minimum of
				// 5, owning 5 territories allows the map unlock and owning 4 allows only the
				// popup.
				if(_mGrade.IsInvalid || _mGrade.GetGradeData(0) == null || OwnedTerritoriesCount < _mGrade.GetGradeData(0).MinimumTerritoriesCount)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_LEAGUES_POPUP)
			{
				int OwnedTerritoriesCount = _mMap.OwnedTerritoriesCount;
				if(_mGrade.IsInvalid || _mGrade.GetGradeData(0) == null || OwnedTerritoriesCount >= _mGrade.GetGradeData(0).MinimumTerritoriesCount)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_NEST)
			{
				ITerritory t = _mMap.SelectedTerritory;
				if(t == null || t.Enemy == null || t.Enemy.EnemyType != EnemyType.ZOMBIE_NEST)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_FACTION_VEHICLE)
			{
				global::HQ.IVehicleOwned factionVehicle = _mHQInventory.GetOwnedVehicle(VehicleType.FACTION);
				if(factionVehicle == null || factionVehicle.ActiveLevel == null)
					return false;
				// A faction vehicle tutorial must not appear over an open panel or popup.
				if(IsShowingPanels() || SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
					return false;
				if(SceneManager.GetInstance().GetCurrentScene() != SceneType.SceneTypeHQ)
					return false;
				// The faction vehicle and chat tutorials each refuse to start once the other has
				// ended, so only the first of the two to run is ever shown; this one runs only in
				// the HQ scene and chat only on the map.
				if(TutorialPanel.IsTutorialEnded(TutorialId.TUT_EVT_CHAT))
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)
			{
				global::HQ.IVehicleOwned factionVehicle = _mHQInventory.GetOwnedVehicle(VehicleType.FACTION);
				global::HQ.IVehicleForSale factionVehicleForSale = _mHQShopProvider.GetVechicleForSale(VehicleType.FACTION);
				// Offered only while no faction vehicle is owned and one is for sale and unlocked.
				if(factionVehicle != null || factionVehicleForSale == null || factionVehicleForSale.IsLocked)
					return false;
				if(IsShowingPanels() || SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_CHAT)
			{
				global::HQ.IVehicleOwned factionVehicle = _mHQInventory.GetOwnedVehicle(VehicleType.FACTION);
				if(factionVehicle == null || factionVehicle.ActiveLevel == null)
					return false;
				if(IsShowingPanels() || SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
					return false;
				if(SceneManager.GetInstance().GetCurrentScene() != SceneType.SceneTypeMap)
					return false;
				if(TutorialPanel.IsTutorialEnded(TutorialId.TUT_EVT_FACTION_VEHICLE))
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTORS_UNLOCK)
			{
				IFaction myFaction = _mFactions.MyFaction;
				if(myFaction == null)
					return false;
				// The sectors unlock tutorial waits until the map is not showing sectors, and the
				// view tutorial requires that it is, so they cannot both pass at the same time.
				if(MapLodManager.MapLodLevel.IsShowingSectors)
					return false;
				if(IsShowingPanels() || SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTORS_VIEW)
			{
				IFaction myFaction = _mFactions.MyFaction;
				if(myFaction == null)
					return false;
				if(!MapLodManager.MapLodLevel.IsShowingSectors)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTORS_MANAGE)
			{
				if(!MapLodManager.MapLodLevel.IsShowingSectors)
					return false;
				if(SectorsPanelUI.GetInstance() != null)
					return false;
				ISector sector = _mSector.SelectedSector;
				if(sector == null)
					return false;
				// By && binding tighter than ||, this fails when the sector has no territory or
				// when my faction's state is none of COVETED, IN_LEADERBOARD and LEADER.
				if(!sector.HaveAtLeastOneTerritory || sector.StateOfMyFaction != FactionStateOnSector.COVETED
				   && sector.StateOfMyFaction != FactionStateOnSector.IN_LEADERBOARD
				   && sector.StateOfMyFaction != FactionStateOnSector.LEADER)
					return false;
				var contextM = ContextualMenu.Instance;
				if(contextM == null)
					return false;
				var button = contextM.GetButtonTransform(ContextualMenu.eButtonType.MANAGE_SECTOR);
				// The manage-sector button must exist in the contextual menu and be active, since
				// the tutorial points at it.
				if(button == null || !button.gameObject.activeSelf)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTOR_DETAILS)
			{
				if(SectorsPanelUI.GetInstance() == null)
					return false;
				if(!SectorsPanelUI.GetInstance().OpenInformations)
					return false;
				ISector sector = _mSector.SelectedSector;
				if(sector == null)
					return false;
				// The details and details-recruit tutorials split on IN_LEADERBOARD, so on one
				// sector exactly one of them can pass.
				if(sector.StateOfMyFaction == FactionStateOnSector.IN_LEADERBOARD)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT)
			{
				if(SectorsPanelUI.GetInstance() == null)
					return false;
				if(!SectorsPanelUI.GetInstance().OpenInformations)
					return false;
				ISector sector = _mSector.SelectedSector;
				if(sector == null)
					return false;
				if(sector.StateOfMyFaction != FactionStateOnSector.IN_LEADERBOARD)
					return false;
			}
			else if(tutorialId == TutorialId.TUT_EVT_SECTOR_PANEL)
			{
				if(SectorsPanelUI.GetInstance() == null)
					return false;
				// The sector panel tutorial is for the panel before its information view is
				// opened; the two details tutorials need it open.
				if(SectorsPanelUI.GetInstance().OpenInformations)
					return false;
			}
			return true;
		}

		private void OnCheckTutorialQueue(string tag)
		{
			// While a tutorial panel is already showing components, the whole check is deferred so
			// that two tutorials do not overlap.
			if(TutorialPanel.IsTutorial())
			{
				TutorialPanel tutorialPanel = TutorialPanel.GetInstance();
				if(tutorialPanel != null && tutorialPanel.IsShowingComponents())
				{
					return;
				}
			}

			IList<TutorialId> list = null;
			tutorials.TryGetValue(tag, out list);
			if(list != null)
			{
				// Completed ids can still be in the list until RemoveTutorialID runs, so each
				// entry is checked again through its provider.
				for(int i = 0; i < list.Count; ++i)
				{
					TutorialId id = list[i];
					ITutorialLinearProvider tutorialProvider = _mTutorial.GetTutorial(id);
					if(tutorialProvider != null && (! tutorialProvider.LinearIsComplete))
					{
						if(!CanStartTutorial(id))
							continue;

						// Both branches mark the tutorial as started; only a fresh start logs,
						// giving the current step type when there is one.
						if(tutorialProvider.LinearHasBeenStarted)
						{
							_mTutorial.SetTutorialStarted(tutorialProvider.TutorialId);
						}
						else
						{
							_mTutorial.SetTutorialStarted(tutorialProvider.TutorialId);
							if(tutorialProvider.LinearCurrentStep == null)
								UnityEngine.Debug.Log("Starting Tutorial: " + tutorialProvider.TutorialId);
							else
								UnityEngine.Debug.Log("Starting Tutorial: " + tutorialProvider.TutorialId + " " + tutorialProvider.LinearCurrentStep.Type);
						}
						// At most one tutorial is started per tag event, namely the first eligible
						// one in list order.
						break;
					}
				}
			}
		}

		public void OnChangeLinearTutorialStep(IEventData eventData)
		{
			// Step changes are ignored until the main linear tutorial has ended, which matches the
			// gate in HandleEvent.
			if(!TutorialPanel.IsTutorialEnded(TutorialId.TUT_LINEAR_MAIN))
			{
				return;
			}

			TutorialEvent evt = (TutorialEvent)eventData;
			TutorialId ID = evt.TutorialId;

			if(_mTutorial.IsTutorialComplete(ID))
			{
				RemoveTutorialID(ID);
			}
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if(data == null || !(data is TutorialEvent))
			{
				return;
			}

			if(!TutorialPanel.IsTutorialEnded(TutorialId.TUT_LINEAR_MAIN))
			{
				return;
			}

			TutorialEvent evt = (TutorialEvent)data;
			// The tag carried by the event picks which queue is checked.
			OnCheckTutorialQueue((string)evt.Tag);
		}

		public override void Dispose()
		{
			// Unsubscribes before _mTutorial is cleared, since the listener was added on it.
			_mTutorial.RemoveEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, OnChangeLinearTutorialStep);

			_mTutorial = null;
			base.Dispose();
		}
	}
}
