/*
 * Shows a sector's fight history in a scroll view. Awake finds child transforms by name, sets the
 * fixed localized labels and registers this object as the container's row provider. Each OnSelect
 * runs OnLoadMain: if the sector provider returns full details, the fights fill the list;
 * otherwise a loading animation shows and a refresh listener reruns OnLoadMain when details
 * arrive. Tapping a row dispatches a menu event whose OnSuccess callback, ShowVerticalMenu, builds
 * a contextual bubble, and its buttons open fight details, a faction popup or chat. OnDeselect
 * unloads the rows and OnDestroy removes the refresh listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.UI
{
	public class SectorTabHistory : SectorTab, UIScrollViewContainerChildProvider
	{
		//Start generating
		#pragma warning disable 0414 // Unused variable warning
		private UnityEngine.Transform rootChild;
		private UnityEngine.Transform mainTransform;
		private UnityEngine.Transform loaderTransform;
		private UILabel titleLabel;
		private UI2DSprite bannerSprite;
		private UnityEngine.Transform allSectorsButtonTransform;
		private UnityEngine.GameObject message;
		private UILabel messageLabel;
		/// <summary>
		/// One Size instance shared by every GetChildSize call; only its height is written, so its
		/// width stays as Zero() left it.
		/// </summary>
		private SOLDERA.Primitive.Size reusableSize = SOLDERA.Primitive.Size.Zero();
		private UnityEngine.Transform tabContainerChild;
		private UIScrollViewContainer mainScrollViewContainer;
		private SOLDERA.Map.ISector sector;
		/// <summary>
		/// Full-detail sector from the provider, null until details are available; the VIEW PAGE
		/// branch reads its FoS tag and the chat panel is opened on it.
		/// </summary>
		private SOLDERA.Map.ISector fullSector;
		#pragma warning restore 0414 // Reenable unused variable warning
		/// <summary>
		/// A single event object reused for every row tap; each tap overwrites its Item and
		/// OnSuccess before dispatching it.
		/// </summary>
		private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();
		/// <summary>
		/// Tag of the faction last asked for by VIEW PAGE; OnFactionUpdate opens its popup with
		/// this tag.
		/// </summary>
		private string lastTag = string.Empty;
		private Transform loaderAnimation;

		private Transform loaderMessage;

		private Transform loaderButton;

		/// <summary>
		/// Faction popup last opened from this tab; OnFactionUpdate only creates one while this is
		/// null, and OnFactionError hides it.
		/// </summary>
		private PopupFactionInfo popupFactionInfo;
		
		public override void Awake()
		{
			base.Awake ();
			this.rootChild = base.gameObject.transform;
			// Children are looked up by name, so a renamed child in the prefab makes FindChild
			// return null and the next access on it throw.
			this.tabContainerChild = this.rootChild.FindChild ("TabContainer");
			this.mainTransform = this.tabContainerChild.FindChild ("Main");
			this.mainScrollViewContainer = this.mainTransform.GetComponentInChildren<UIScrollViewContainer> ();
			// From here on the container calls the UIScrollViewContainerChildProvider methods
			// below for each row's size, spacing and pooled transform.
			this.mainScrollViewContainer.SetChildrenProvider (this);
			this.titleLabel = this.mainTransform.FindChild ("Title").GetComponent<UILabel> ();
			this.bannerSprite = this.mainTransform.FindChild ("Banner").GetComponent<UI2DSprite> ();
			// The cast yields null when no Sprite is found at this Resources path.
			this.bannerSprite.sprite2D = Resources.Load ("Graphics/UI/banner_sector", typeof(Sprite)) as Sprite;
			this.allSectorsButtonTransform = this.mainTransform.FindChild ("AllSectorsButton");
			this.allSectorsButtonTransform.GetComponentInChildren<UILabel> ().text = this._localizer.GetLocalizedText("BUTTON_ALL_SECTORS", "ALL SECTORS");
			UnityEngine.Transform _message = this.mainTransform.FindChild ("Message");
			this.message = _message.gameObject;
			this.messageLabel = _message.GetComponent<UILabel>();
			this.messageLabel.text = this._localizer.GetLocalizedText ("SECTORS_PANEL_TAB_HISTORY_MESSAGE", "All of your factions fights will be registered here. Come back once your faction has had its first fight in this sector.");
			
			this.loaderTransform = this.tabContainerChild.FindChild ("Loader");
			this.loaderAnimation = this.loaderTransform.FindChild ("Animation");
			this.loaderMessage = this.loaderTransform.FindChild ("Message");
			this.loaderButton = this.loaderTransform.FindChild ("Button");

			string localizedTitle = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_TITLE", "Sector history");
			this.SetTitle(localizedTitle);

			// The loader texts are set once here; ShowLoader only switches which loader children
			// are visible.
			this.loaderMessage.GetComponent<UILabel> ().text = this._localizer.GetLocalizedText ("ERROR_OCCURED", "Error occured.");
			this.loaderButton.GetComponentInChildren<UILabel> ().text = this._localizer.GetLocalizedText ("BUTTON_RETRY", "RETRY");
			//End generating
		}
		
		public override void OnLoad ()
		{
			//Start generating
			base.OnLoad();
			//End generating
		}
	
		//Start generating
		public void ShowLoader(bool isRetry)
		{
			// Hides the list and shows the loader; isRetry true shows the error message and retry
			// button, false shows only the animation.
			this.mainTransform.gameObject.SetActive (false);
			this.loaderTransform.gameObject.SetActive (true);
			if (isRetry) {
				this.loaderMessage.gameObject.SetActive(true);
				this.loaderButton.gameObject.SetActive(true);
				this.loaderAnimation.gameObject.SetActive(false);
			} else {
				this.loaderMessage.gameObject.SetActive(false);
				this.loaderButton.gameObject.SetActive(false);
				this.loaderAnimation.gameObject.SetActive(true);
			}
		}

		public void OnLoadMain()
		{
			// The tab data must be an ISector; otherwise sector is null and reading SectorId on
			// the next line throws.
			SOLDERA.Map.ISector sector = this.GetData () as SOLDERA.Map.ISector;
			
			this.sector = sector;
			// A null result is handled as details not loaded yet: the else branch shows the loader
			// and waits for the refresh event.
			this.fullSector = this._sectorProvider.RequestFullDetailsForSector (sector.SectorId, false);
			
			if (this.fullSector != null) {
				this.fullSector.SetHistorySeen();
				this.mainTransform.gameObject.SetActive (true);
				this.loaderTransform.gameObject.SetActive (false);
				
				// Items are the ISectorFight objects themselves; when FightHistory is null the
				// list stays empty, the container loads no rows and the placeholder message shows
				// instead.
				IList<object> items = new List<object> ();
				if(this.fullSector.FightHistory != null)
				{
					// AllFights is an enumerator, walked once from start to end.
					IEnumerator<SOLDERA.Map.ISectorFight> itFight = this.fullSector.FightHistory.AllFights;
					while(itFight.MoveNext())
					{
						items.Add (itFight.Current);
					}
					this.message.SetActive(false);
					// The title depends on whether a history exists: the last-fight text with one,
					// the reward explanation text without.
					this.titleLabel.text = this._localizer.GetLocalizedText ("SECTORS_PANEL_TAB_HISTORY_LAST_FIGHT", "LAST FIGHT ON THIS SECTOR");
				}
				else
				{
					this.message.SetActive(true);
					this.titleLabel.text = this._localizer.GetLocalizedText ("SECTORS_PANEL_TAB_HISTORY_REWARD_EXPLANATION", "REWARD EXPLANATION");
				}
				this.mainScrollViewContainer.Load (items);
			} else {
				this.ShowLoader(false);	
				// OnRefreshSector removes this listener before calling OnLoadMain again, so
				// another miss registers it afresh.
				this.sector.AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			}
		}
		
		public void OnRefreshSector()
		{
			// Removed before reloading, so that OnLoadMain starts without this handler registered
			// and can add it again if details are still missing.
			this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			//Assume a positive result
			this.OnLoadMain();
		}
		
		public void OnTouchAllSector()
		{
			PopupManager.GetInstance().CreatePopupCombatHistory();
		}
		
		public void OnTouchRefresh(UnityEngine.Transform transform)
		{
		}
		
		//Implemented functions from UIScrollViewContainerChildProvider
		public long GetChildID(object data, int index)
		{
			return 0;
		}
		
		public SOLDERA.Primitive.Size GetChildSize(object data, int index)
		{
			//Reuse object because this function is called a lot and must not create garbage
			this.reusableSize.height = SectorCombatHistoryItemUI.HEIGHT;
			// Callers get the shared instance back, so the height of a kept reference is
			// overwritten on the next call; every row uses SectorCombatHistoryItemUI.HEIGHT.
			return this.reusableSize;
		}
		
		public int GetChildOffset(object data, int index)
		{
			// The same spacing of 10 is used for every row, whatever its data or index.
			return 10;
		}
		
		public UnityEngine.Transform GetChildTransform(object data, int index)
		{
			// Every row, whatever its data, comes from the pool using the combat history item
			// prefab.
			return SOLDERA.Utility.PoolUtility.GetInstance().Pool (ZZConstants.FILENAME_SECTOR_COMBAT_HISTORY_ITEM_UI_PREFAB).transform;
		}
		
		public void OnChildAppear(SOLDERA.Map.UIScrollViewContainerChild child, int index)
		{
			if (child is SectorCombatHistoryItemUI) {
				SectorCombatHistoryItemUI item = (SectorCombatHistoryItemUI)child;
				// The tap handler is set on appear and cleared in OnChildDisappear, so a pooled
				// item reused elsewhere no longer calls into this tab.
				item.OnSelect = OnTouchCombatHistoryItem;
				item.FromSectorDetails = true;
			}
		}
		
		public void OnChildDisappear(SOLDERA.Map.UIScrollViewContainerChild child, int index)
		{
			if (child is SectorCombatHistoryItemUI) {
				SectorCombatHistoryItemUI item = (SectorCombatHistoryItemUI)child;
				item.OnSelect = null;
			}
		}
		
		public void OnTouchCombatHistoryItem(SectorCombatHistoryItemUI item)
		{
			// Any open bubble is closed before the menu for this row is requested.
			UIContextualBubble.HideAllContextualBubbles ();
			
			this.evtVertContextualMenu.Item = item;
			// OnSuccess points at ShowVerticalMenu, which takes the button list and the tapped
			// item.
			this.evtVertContextualMenu.OnSuccess = this.ShowVerticalMenu;
			
			Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
		}
		
		public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
		{
			// No bubble is built when the item is not a history row or there are no buttons to
			// show.
			if ((item is SectorCombatHistoryItemUI) && (buttonsList.Count > 0)) {
				UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble ();
				SectorCombatHistoryItemUI combatHistoryItem = item as SectorCombatHistoryItemUI;
				string text = string.Empty;
				UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
				
				// The row is stored as bubble data; OnTouchContextualBubbleButton casts it back to
				// SectorCombatHistoryItemUI.
				bubble.SetData(combatHistoryItem);

				// Buttons are added in list order, each tagged with its enum value cast to int,
				// which OnTouchContextualBubbleButton compares against; values other than these
				// three add no button.
				for(int i = 0; i < buttonsList.Count; i++)
				{
					switch(buttonsList[i])
					{
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.FIGHT_DETAILS:
						text = this._localizer.GetLocalizedText ("BUTTON_FIGHT_DETAILS", "FIGHT DETAILS");
						color = UIContextualBubbleButton.Color.Green;
						bubble.AddButton(text, color, (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.FIGHT_DETAILS);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
						text = this._localizer.GetLocalizedText ("BUTTON_VIEW_PAGE", "VIEW PAGE");
						color = UIContextualBubbleButton.Color.Blue;
						bubble.AddButton(text, color, (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
						text = this._localizer.GetLocalizedText ("BUTTON_CHAT", "CHAT");
						color = UIContextualBubbleButton.Color.Violet;
						bubble.AddButton(text, color, (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);
						break;
					default:
						break;
					}
				}
				bubble.OnButton = this.OnTouchContextualBubbleButton;
				bubble.OnBackground = this.OnTouchContextualBubbleBackground;
				
				UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
				// Places the bubble half the row's widget height below the row; a height of 120
				// gives y = -60, and integer division turns 121 into -60 as well.
				offset.y = -(combatHistoryItem.GetComponent<UIWidget>().height / 2);
				
				bubble.Show(combatHistoryItem.transform, offset);
			}
		}
		
		public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
		{
			// The fight is read from the row that was stored as bubble data in ShowVerticalMenu,
			// and the cast leaves data null if the row holds something other than an ISectorFight.
			SectorCombatHistoryItemUI combatHistoryItem = (SectorCombatHistoryItemUI)bubble.GetData();
			SOLDERA.Map.ISectorFight data = combatHistoryItem.GetData() as SOLDERA.Map.ISectorFight;
			// Cleared on every button press, so lastTag only holds a tag that VIEW PAGE sets
			// during this call.
			this.lastTag = string.Empty;
			if(button.GetTag() == (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.FIGHT_DETAILS)
			{
				PopupManager.GetInstance().CreatePopupSectorResultFight(data, 0, false);
			}
			else if(button.GetTag() == (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE)
			{
				if(data != null)
				{
					// Opens the other side of the fight: if the attacker's tag equals the sector's
					// FoS tag the defender's page opens, otherwise the attacker's.
					if(data.AttackingFaction.FactionTag.CompareTo(this.fullSector.FoSTag) == 0)
					{
						this.lastTag = data.DefendingFaction.FactionTag;
						this.popupFactionInfo = PopupManager.GetInstance ().CreatePopupFactionInfo(this.lastTag);
					}
					else
					{
						this.lastTag = data.AttackingFaction.FactionTag;
						this.popupFactionInfo = PopupManager.GetInstance ().CreatePopupFactionInfo(this.lastTag);
					}
				}
				else
				{
					// With no fight data no popup opens here; both listeners wait for the faction
					// provider, and an update makes OnFactionUpdate open the popup for lastTag.
					this._factionsProvider.AddEventListener ("EVT_FACTION_ON_UPDATE", this.OnFactionUpdate);
					this._factionsProvider.AddEventListener ("EVT_FACTION_ON_ERROR", this.OnFactionError);
				}
			}
			else if(button.GetTag() == (int)VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT)
			{
				// Side panels are closed before the chat panel is created for the full sector.
				SOLDERA.Map.UI.MapLeftMenuUI.CloseAllSidePanels();
				SOLDERA.Map.ChatPanelUI chatPanel = SOLDERA.Map.ChatPanelUI.Create ();
				chatPanel.InitMessageSector(this.fullSector);
			}
			// The bubble is hidden after any button, including one whose tag matched none of the
			// branches.
			bubble.Hide ();
		}
		
		public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
		{
		}
		
		public void OnFactionUpdate()
		{
			// A popup is created and both faction listeners are removed only while no popup is
			// held; once popupFactionInfo is set, later updates do nothing here.
			if (this.popupFactionInfo == null) {
				this.popupFactionInfo = PopupManager.GetInstance ().CreatePopupFactionInfo(this.lastTag);

				if (this._factionsProvider != null) {
					this._factionsProvider.RemoveEventListener ("EVT_FACTION_ON_UPDATE", this.OnFactionUpdate);
					this._factionsProvider.RemoveEventListener ("EVT_FACTION_ON_ERROR", this.OnFactionError);
				}
			}
		}

		public void OnFactionError()
		{
			// Hides the held popup, if there is one.
			if (this.popupFactionInfo != null) {
				this.popupFactionInfo.Hide();
			}
		}
		
		//End generating
		
		public override void OnSelect ()
		{
			//Start generating
			base.OnSelect ();
			//End generating

			this.OnLoadMain();
		}

		/// <summary>
		/// Rows are unloaded here and rebuilt by OnLoadMain on the next OnSelect.
		/// </summary>
		public override void OnDeselect ()
		{
			//Start generating
			base.OnDeselect ();
			//End generating
			this.mainScrollViewContainer.Unload();
		}

		public override void OnDestroy ()

		{
			// sector stays null if OnLoadMain never ran; otherwise the refresh listener is removed
			// so a later refresh event cannot call back into this destroyed tab.
			if (this.sector != null) {
				this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			}

			//Start generating
			base.OnDestroy ();
			//End generating

		}
		
		//Dependency injection helper generated code
		private Com.NordeVo.Localization.ILocalizer __localizer;
		/// <summary>
		/// Resolved from the core plugin on first use and cached; a null result is not cached, so
		/// the lookup runs again on the next access.
		/// </summary>
		private Com.NordeVo.Localization.ILocalizer _localizer
		{
			get
			{
				if(__localizer != null)
					return __localizer;
				return __localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			}
		}
		//Dependency injection helper generated code
		private SOLDERA.Map.ISectorProvider __sectorProvider;
		private SOLDERA.Map.ISectorProvider _sectorProvider
		{
			get
			{
				if(__sectorProvider != null)
					return __sectorProvider;
				return __sectorProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<SOLDERA.Map.ISectorProvider>();
			}
		}
		//Dependency injection helper generated code
		public Faction.IFactionsProvider __factionsProvider;
		private Faction.IFactionsProvider _factionsProvider
		{
			get
			{
				if(__factionsProvider != null)
					return __factionsProvider;
				return __factionsProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Faction.IFactionsProvider>();
			}
		}
		//End generating
	}
}
