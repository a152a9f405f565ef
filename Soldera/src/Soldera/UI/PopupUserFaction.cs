/*
 * Runs the player's faction screen as three tabs: the player's faction, a faction search and a
 * create/edit form. Start calls Init, which shows the create form when the player has no faction
 * and the faction view otherwise. The mode field records whether the screen is in None, View, Edit
 * or Create. The editable faction held here is passed to the form tab, and confirming calls its
 * Confirm with this popup as the action handler, whose three OnFactionAction methods receive the
 * outcome. Cancel, edit and leave handlers swap the form and view tabs and replace the editable
 * faction to match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Faction;

namespace SOLDERA.UI
{
	public class PopupUserFaction : PopupBasic, IFactionActionHandler
	{		
		/// <summary>
		/// Every lazy getter below reads this field, so Awake must set it before any of them runs,
		/// as the title lookup right after it does.
		/// </summary>
		private Com.NordeVo.Core.Plugin plugin;
		
		private Transform root;
		private bool isLocked = false;
		
		/// <summary>
		/// Editable faction for the form tab. It starts null and is set only by Init in create
		/// mode, by starting an edit, or by leaving a faction.
		/// </summary>
		private Faction.IEditableFaction faction;
		
		private PopupUserFactionTabUserFaction userFactionTab;
		private PopupUserFactionTabFindFaction findFactionTab;
		private PopupUserFactionTabCreateFaction createFactionTab;
		
		public enum Mode { None, View, Edit, Create }
		Mode mode = Mode.None;
		/// <summary>
		/// Set by SelectFindFactionTab. Init and Show read it to open the search tab, and Show
		/// clears it after use.
		/// </summary>
		private bool needToDisplayTabFind;

		public Faction.IFactionsProvider __factionsProvider;
		private Com.NordeVo.Localization.ILocalizer __localizer;
		private SOLDERA.Map.IMapLogicProvider __mapLogicProvider;
		public Com.NordeVo.Core.Event.IEventDispatcher __frontDispatcher;
		
		private Com.NordeVo.Localization.ILocalizer _localizer		{ get { return this.__localizer			!=  null ? this.__localizer			: this.__localizer			= this.plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); } }
		private SOLDERA.Map.IMapLogicProvider _mapLogicProvider				{ get { return this.__mapLogicProvider	!=  null ? this.__mapLogicProvider	: this.__mapLogicProvider	= this.plugin.GetGameActor<SOLDERA.Map.IMapLogicProvider>(); } }
		private Faction.IFactionsProvider _factionsProvider				{ get { return this.__factionsProvider	!=  null ? this.__factionsProvider	: this.__factionsProvider	= this.plugin.GetGameActor<Faction.IFactionsProvider>(); } }
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher					{ get { return this.__frontDispatcher		!=  null ? this.__frontDispatcher		: this.__frontDispatcher		= this.plugin.FrontDispatcher; } }

		public override void Awake()
		{			
			base.Awake();

			plugin = Com.NordeVo.Core.Plugin.Instance;
			
			root = this.gameObject.transform;
			
			string title = _localizer.GetLocalizedText("POPUP_USER_FACTION_TITLE", "MY ZOMBIE ZONE");
			SetTitle(title);
			
			userFactionTab = root.GetComponentInChildren<PopupUserFactionTabUserFaction>();
			findFactionTab = root.GetComponentInChildren<PopupUserFactionTabFindFaction>();
			createFactionTab = root.GetComponentInChildren<PopupUserFactionTabCreateFaction>();

			// At first the form tab's cancel closes the whole popup. OnEditFactionTouch later
			// rebinds it to return to the view tab.
			createFactionTab.SetPopupUserFaction(this);
			createFactionTab.OnCancel = OnCancelTouch;

			createFactionTab.OnConfirm = OnConfirmCreateFaction;
			


			userFactionTab.OnEdit = OnEditFactionTouch;
		}

		void Start ()
		{
			Init();
		}

		public void Init()
		{
			Faction.IFaction myFaction = _factionsProvider.MyFaction;
			if(myFaction == null)
			{

				userFactionTab.Hide();
				createFactionTab.Show();
				// The form tab's button moves into the user tab's button slot, so it takes that
				// tab's place while the user tab is hidden.
				createFactionTab.TabButton.transform.localPosition = userFactionTab.TabButton.transform.localPosition;
				mode = Mode.Create;

				faction = _factionsProvider.InitFactionToCreate();
			}
			else
			{
				userFactionTab.Show();
				createFactionTab.SetTitle(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_EDIT_FACTION_TITLE", "Edit my faction"));
				createFactionTab.Hide();
				mode = Mode.View;
			}

			// In view mode this passes whatever editable faction is held, which is null until an
			// edit or create has begun.
			createFactionTab.faction = faction;

			if( needToDisplayTabFind )
			{
				userFactionTab.Deselect();
				createFactionTab.Deselect();
				findFactionTab.Show();
			}
		}

		public void SelectFindFactionTab()
		{
			needToDisplayTabFind = true;
		}

		public void SelectUserTab()
		{
			findFactionTab.Deselect();
			userFactionTab.Select();
		}

		public void OnCancelTouch()
		{
			Hide();
		}
		
		public void OnCancelEditTouch()
		{
			userFactionTab.Show();
			createFactionTab.Hide();
			mode = Mode.View;
			
			faction.Cancel();
		}
		
		public void OnConfirmCreateFaction()
		{
			// This popup is the IFactionActionHandler given to Confirm, and its methods below
			// handle the result.
			faction.Confirm( this );
		}
		
		public void OnEditFactionTouch()
		{			
			// The tabs are swapped before the edit copy is requested. If the provider returns
			// none, the popup closes rather than leave an empty form on screen.
			userFactionTab.Hide();
			createFactionTab.Show();
			
			faction = _factionsProvider.InitFactionToEdit();
			if( faction == null )
			{
				Hide();
				return;
			}
			
			createFactionTab.SetDataFaction(faction);

			createFactionTab.TabButton.transform.localPosition = userFactionTab.TabButton.transform.localPosition;
			
			createFactionTab.OnCancel = OnCancelEditTouch;
			mode = Mode.Edit;
		}
		
		/// <summary>
		/// Leaving resets the screen to create mode with a fresh faction to create. It then clears
		/// the map's sector highlight and closes the contextual menu, if either exists.
		/// </summary>
		public void OnLeaveFaction()
		{
			userFactionTab.Hide();
			createFactionTab.Show();
			
			createFactionTab.ResetDataFaction();
			
			createFactionTab.TabButton.transform.localPosition = userFactionTab.TabButton.transform.localPosition;
			
			mode = Mode.Create;
			
			faction = _factionsProvider.InitFactionToCreate();
			
			createFactionTab.faction = faction;

			SOLDERA.Map.MapLayerSectors mapLayerSectors = Map.Map.Instance.getLayer<SOLDERA.Map.MapLayerSectors>();
			if( mapLayerSectors != null )
				mapLayerSectors.HideHighlight();
			
			ContextualMenu cm = ContextualMenu.Instance;
			if(cm != null)
				cm.Hide(true);
		}
		
		public bool IsLocked()
		{
			return isLocked;
		}
		
		public void Lock()
		{
			isLocked = true;
		}
		
		public void Unlock()
		{
			isLocked = false;
		}
		
		public Mode GetMode()
		{
			return this.mode;
		}

		/// <summary>
		/// Each tab reloads on every show. The search tab is selected instead of the user tab only
		/// when SelectFindFactionTab was called since the last show.
		/// </summary>
		public override void Show()
		{
			base.Show();
			userFactionTab.Load();
			findFactionTab.Load();
			createFactionTab.Load();
			if(userFactionTab != null && ! needToDisplayTabFind )
				userFactionTab.Select();
			else
			{
				findFactionTab.Select();
				needToDisplayTabFind = false;
			}
		}
		
		public override void Load()
		{
			base.Load();
		}

		public void OnFactionActionServerCallStart( FactionActionType actionType )
		{

		}

		/// <summary>
		/// A forbidden word takes precedence and opens its own popup. Error codes other than 435
		/// give no feedback here.
		/// </summary>
		public void OnFactionActionError( FactionActionType actionType, CallError error )
		{
			if( error.forbidden_word != null )
			{
				PopupManager.GetInstance().CreatePopupFactionForbiddenWord(error.forbidden_word);
			}
			else if( error.code == 435 ) // Name should be longer than 2 characters
				ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("TOAST_MESSAGE_FACTION_NAME_TOO_SHORT", "The name of the faction must be between 2 and 15 characters in length"));
		}

		/// <summary>
		/// Only create and edit successes are handled, and only when the provider already reports a
		/// faction for the player.
		/// </summary>
		public void OnFactionActionSuccess( FactionActionType actionType, Com.NordeVo.Core.Event.IEventData data, string successEventType )
		{
			if( actionType == FactionActionType.EDIT_FACTION || actionType == FactionActionType.CREATE_FACTION )
			{
				Faction.IFaction myFaction = _factionsProvider.MyFaction;
				if(myFaction != null)
				{
					userFactionTab.Show();
					createFactionTab.SetTitle(_localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_EDIT_FACTION_TITLE", "Edit my faction"));
					createFactionTab.Hide();
					mode = Mode.View;

					// The list starts with the faction itself, followed by each member, so a
					// faction with two members yields three items. It is loaded into the scroll
					// view container found under the user tab.
					IList<object> members = new List<object>();
					members.Add(myFaction);
					
					IEnumerator<Faction.IFactionUserDataProvider> membersEnumerator = myFaction.GetMembers();
					while(membersEnumerator.MoveNext())
						members.Add(membersEnumerator.Current);
					Utility.NGUIUtility.GetInstance()
						.Find(userFactionTab.gameObject.transform, "Container")
						.GetComponent<UIScrollViewContainer>().Load(members);
				}
			}
			
		}
		
		/// <summary>
		/// Contextual bubbles are hidden globally and the editable faction reference is dropped
		/// before the base teardown.
		/// </summary>
		public override void OnDestroy()
		{			
			UIContextualBubble.HideAllContextualBubbles();
			
			
			faction = null;
			base.OnDestroy();
		}
	}
}
