/*
 * Lists the player's own faction in a recycled scroll view: a header row for the faction, followed
 * by one row per member. This class supplies the sizes, pooled prefabs and touch callbacks for
 * those rows. Faction provider events, selection and retry touches rebuild the list, or show a
 * spinner or retry state while no faction is available. Touching another member's row requests
 * menu buttons through an event. The resulting bubble opens a chat keyboard, an exclusion
 * confirmation, or a promote or demote request. A coroutine refreshes member times every minute,
 * and OnDestroy undoes the subscriptions, the coroutine and the provider registration.
 */
namespace SOLDERA.UI
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.Calls;
	using Com.NordeVo.Calls.Dto;
	using Com.NordeVo.Localization;
	using Com.NordeVo.Utility;


	using SOLDERA.Map;
	using SOLDERA.Utility;
	using SOLDERA.Primitive;
	using Faction;
	using Chat;

	public class PopupUserFactionTabUserFaction : PopupUserFactionTab, global::Faction.IFactionActionHandler, UIScrollViewContainerChildProvider
	{
		// ------------------------------------------------------------------------
		// FIELDS VARIABLES
		// ------------------------------------------------------------------------

		private Plugin plugin;

		/// <summary>
		/// The tab's own transform. Awake finds TabContainer, then Main and Loader under it, by
		/// name.
		/// </summary>
		private Transform rootChild;

		private UIWidget tabContainerChild;

		private Transform mainTransform;
		private UIScrollView mainScrollView;
		private UIScrollViewContainer mainScrollViewContainer;

		private Transform loaderTransform;
		private Transform loaderAnimation;
		private Transform loaderMessage;
		private Transform loaderButton;

		// Reusable
		private Size reusableSize = Size.Zero();

		/// <summary>
		/// Handle of the running UpdateTime chain. Every restart first stops the previous handle so
		/// that only one chain ticks.
		/// </summary>
		private Coroutine updateTimeCoroutine;

		/// <summary>
		/// One event object is reused for every faction request and its fields are overwritten each
		/// time. OnConfirmExcludeUser sets only the handler and UserId, so FactionUser keeps the
		/// value from the last bubble touch.
		/// </summary>
		private FactionEvent factionEvent = new FactionEvent();

		private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();

		/// <summary>
		/// The last exclusion confirmation opened from a bubble. It is assigned when that button is
		/// touched and cleared only in OnDestroy.
		/// </summary>
		private PopupFactionUserExclude popup;

		private ILocalizer __localizer;
		private IMapLogicProvider __mapLogicProvider;
		/// <summary>
		/// These three fields are public but are still filled lazily through the private properties
		/// below.
		/// </summary>
		public IFactionsProvider __factionsProvider;
		public IChatProvider __chatProvider;
		public IEventDispatcher __frontDispatcher;

       // --------------------------------------------------

       // ------------------------------------------------------------------------
       // LIFECYCLE
       // ------------------------------------------------------------------------

        override public void Awake()
		{
			base.Awake();

			this.plugin = global::Com.NordeVo.Core.Plugin.Instance;

			this.rootChild = this.gameObject.transform;

			// FindChild returns null for a missing name, and the chained calls would then throw,
			// so the prefab must contain these exact child names.
			this.tabContainerChild = this.rootChild.FindChild("TabContainer").GetComponent<UIWidget>();

			this.mainTransform = this.tabContainerChild.transform.FindChild("Main");
			this.mainScrollView = this.mainTransform.GetComponentInChildren<UIScrollView>();
			this.mainScrollViewContainer = this.mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
			// Makes this tab the source of row sizes, prefabs and appear/disappear callbacks.
			// OnDestroy detaches it.
			this.mainScrollViewContainer.SetChildrenProvider(this);

			this.loaderTransform = this.tabContainerChild.transform.FindChild("Loader");
			this.loaderAnimation = this.loaderTransform.FindChild("Animation");
			this.loaderMessage = this.loaderTransform.FindChild("Message");
			this.loaderButton = this.loaderTransform.FindChild("Button");

			// ---------------------------

			this._factionsProvider.AddEventListener(FactionEvent.EVT_FACTION_ON_UPDATE, this.OnFactionUpdate);
			// Both update events go to the same handler, which rebuilds the whole list.
			this._factionsProvider.AddEventListener(FactionEvent.EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE, this.OnFactionUpdate);
			this._factionsProvider.AddEventListener(FactionEvent.EVT_FACTION_ON_ERROR, this.OnFactionError);
		}

		private ILocalizer _localizer
		{
			get
			{
				if (this.__localizer != null)
					return this.__localizer;
				return this.__localizer = this.plugin.GetGameActor<ILocalizer>();
			}
		}

		private IMapLogicProvider _mapLogicProvider
		{
			get
			{
				if (this.__mapLogicProvider != null)
					return this.__mapLogicProvider;
				return this.__mapLogicProvider = this.plugin.GetGameActor<IMapLogicProvider>();
			}
		}

		private IFactionsProvider _factionsProvider
		{
			get
			{
				if (this.__factionsProvider != null)
					return this.__factionsProvider;
				return this.__factionsProvider = this.plugin.GetGameActor<IFactionsProvider>();
			}
		}

		private IChatProvider _chatProvider
		{
			get
			{
				if (this.__chatProvider != null)
					return this.__chatProvider;
				return this.__chatProvider = this.plugin.GetGameActor<IChatProvider>();
			}
		}

		private IEventDispatcher _frontDispatcher
		{
			get
			{
				if (this.__frontDispatcher != null)
					return this.__frontDispatcher;
				return this.__frontDispatcher = this.plugin.FrontDispatcher;
			}
		}

		override public void OnLoad()
		{
			base.OnLoad();

			string title = this._localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_USER_FACTION_TITLE", "My faction");
			base.SetTitle(title);
		}

		/// <summary>
		/// All three loader parts are hidden first so only one mode shows. False shows just the
		/// animation; true shows the message and the retry button.
		/// </summary>
		public void OnShowLoader(bool retry)
		{
			this.mainTransform.gameObject.SetActive(false);
			this.loaderTransform.gameObject.SetActive(true);

			this.loaderAnimation.gameObject.SetActive(false);
			this.loaderMessage.gameObject.SetActive(false);
			this.loaderButton.gameObject.SetActive(false);

			if(retry == false)
			{
				this.loaderAnimation.gameObject.SetActive(true);
			}
			else
			{
				this.loaderMessage.gameObject.SetActive(true);
				this.loaderButton.gameObject.SetActive(true);
			}
		}

		public void OnHideLoader()
		{
			this.mainTransform.gameObject.SetActive(true);
			this.loaderTransform.gameObject.SetActive(false);
		}

		override public void Show()
		{
			base.Show();
			// Show raises the scroll view's depth and Hide pushes it back, keeping the two calls
			// paired.
			NGUITools.BringForward(this.mainScrollView.gameObject);
		}

		override public void Hide()
		{
			NGUITools.PushBack(this.mainScrollView.gameObject);
			base.Hide();
		}

		public void OnLoadFaction()
		{
			// Without a faction, an ongoing load shows the spinner, while a finished or failed
			// load shows the retry state.
			IFactionDataProvider myFaction = this._factionsProvider.MyFaction;

			if(myFaction == null)
			{
				if(this._factionsProvider.IsLoadingFactions == true)
				{
					this.OnShowLoader(false);
				}
				else
				{
					this.OnShowLoader(true);
				}
			}
			else
			{
				this.OnHideLoader();

				// Index 0 holds the faction itself and later indexes hold the members in iterator
				// order. For example, 3 members give 4 entries. Row sizes and prefabs are chosen
				// by testing the entry's type.
				IList<object> userFactionList = new List<object>();
				userFactionList.Add(myFaction);
				IEnumerator<IFactionUserDataProvider> iterator = myFaction.GetMembers();
				while(iterator.MoveNext())
				{
					userFactionList.Add(iterator.Current);
				}

				this.mainScrollViewContainer.Load(userFactionList);

				// Stops the previous chain so that repeated reloads do not stack one-minute
				// timers.
				if(this.updateTimeCoroutine != null)
				{
					this.StopCoroutine(this.updateTimeCoroutine);
				}

				this.updateTimeCoroutine = this.StartCoroutine(this.UpdateTime());
			}
		}

		public void OnFactionUpdate(IEventDispatcher target)
		{
			this.OnLoadFaction();
		}

		/// <summary>
		/// A fetch error puts the tab into retry mode and also shows a toast.
		/// </summary>
		public void OnFactionError(IEventDispatcher target)
		{
			this.OnShowLoader(true);

			global::ToastManager.GetInstance().CreateToast(this._localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTIONS", "GET_FACTIONS ERR"));
		}

		public void OnTouchRetry(Transform transform)
		{
			this.OnLoadFaction();
		}

		public long GetChildID(object data, int index)
		{
			// Every row reports id 0.
			return 0;
		}

		public Size GetChildSize(object data, int index)
		{
			// The same Size instance is overwritten and returned on every call, so a caller must
			// read it before asking again. Width is always 0, and height is the header or item
			// constant.
			this.reusableSize.width = 0;
			this.reusableSize.height = 0;

			if(data is IFactionDataProvider)
			{
				this.reusableSize.height = PopupUserFactionHeader.HEIGHT;
			}
			else
			{
				this.reusableSize.height = PopupUserFactionItem.HEIGHT;
			}

			return this.reusableSize;
		}

		public int GetChildOffset(object data, int index)
		{
			// A fixed offset of 10 for every row, header included.
			return 10;
		}

		public Transform GetChildTransform(object data, int index)
		{
			if(data is IFactionDataProvider)
			{
				// The header and the member rows come from two different pooled prefabs, chosen by
				// the same type test GetChildSize uses.
				return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_USER_FACTION_HEADER_PREFAB).transform;
			}
			else
			{
				return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_USER_FACTION_ITEM_PREFAB).transform;
			}
		}

		/// <summary>
		/// Callbacks are attached when a pooled row becomes visible and removed in
		/// OnChildDisappear, so a recycled row never calls back into this tab with stale wiring.
		/// </summary>
		public void OnChildAppear(UIScrollViewContainerChild child, int index)
		{
			if(child is PopupUserFactionHeader)
			{
				PopupUserFactionHeader userFactionHeader = (PopupUserFactionHeader)child;
				userFactionHeader.OnJoin = this.OnTouchJoinFaction;
				userFactionHeader.OnEdit = this.OnTouchEditFaction;
				userFactionHeader.OnLeave = this.OnTouchLeaveFaction;
			}
			else if(child is PopupUserFactionItem)
			{
				PopupUserFactionItem userFactionItem = (PopupUserFactionItem)child;
				userFactionItem.OnSelect = this.OnTouchFactionMember;
			}
		}

		public void OnChildDisappear(UIScrollViewContainerChild child, int index)
		{
			if(child is PopupUserFactionHeader)
			{
				PopupUserFactionHeader userFactionHeader = (PopupUserFactionHeader)child;
				userFactionHeader.OnJoin = null;
				userFactionHeader.OnEdit = null;
				userFactionHeader.OnLeave = null;
			}
			else if(child is PopupUserFactionItem)
			{
				PopupUserFactionItem userFactionItem = (PopupUserFactionItem)child;
				userFactionItem.OnSelect = null;
			}
		}

		public void OnTouchJoinFaction(PopupUserFactionHeader header)
		{
		}

		public void OnTouchEditFaction(PopupUserFactionHeader header)
		{
			// Forwarded only when a listener is attached.
			if(this.OnEdit != null)
			{
				this.OnEdit();
			}
		}

		public void OnTouchLeaveFaction(PopupUserFactionHeader header)
		{
			// A faction with exactly one member gets the last-user popup. That test runs first, so
			// a leader who is alone sees it too. Otherwise leaders and other roles get separate
			// popups, and all three send Yes and No to the same two handlers.
			IFaction myFaction = this._factionsProvider.MyFaction;
			if(myFaction.MembersCount == 1)
			{
				PopupFactionLastUserLeave popupLastUserLeave = PopupManager.GetInstance().CreatePopupFactionLastUserLeave(myFaction);

				popupLastUserLeave.OnYes = this.OnTouchLeaveFactionYes;
				popupLastUserLeave.OnNo = this.OnTouchLeaveFactionNo;

				return;
			}

			if(myFaction.Me.Role == FactionUserRole.LEADER)
			{
				PopupFactionLeaderLeave popupLeaderLeave = PopupManager.GetInstance().CreatePopupFactionLeaderLeave(myFaction);

				popupLeaderLeave.OnYes = this.OnTouchLeaveFactionYes;
				popupLeaderLeave.OnNo = this.OnTouchLeaveFactionNo;
			}
			else
			{
				PopupFactionUserLeave popupUserLeave = PopupManager.GetInstance().CreatePopupFactionUserLeave(myFaction);

				popupUserLeave.OnYes = this.OnTouchLeaveFactionYes;
				popupUserLeave.OnNo = this.OnTouchLeaveFactionNo;
			}
		}

		public void OnTouchLeaveFactionYes(Popup popup)
		{
			// Registers this tab as the action handler for the quit request before the event is
			// dispatched.
			this.factionEvent.FactionActionHandler = this;

			this._frontDispatcher.DispatchEvent(FactionEvent.EVT_CTR_FACTION_QUIT, this.factionEvent);

			if(this.OnLeaveFactionTouch != null)
			{
				this.OnLeaveFactionTouch();
			}

			popup.Hide();
		}

		public void OnTouchLeaveFactionNo(Popup popup)
		{
			popup.Hide();
		}

		public void OnFactionActionServerCallStart(FactionActionType actionType)
		{
			// All three action callbacks ignore exclusions, so excluding a member never shows or
			// hides the loader.
			if(actionType == FactionActionType.EXCLUDE_MEMBER)
			{
				return;
			}
			this.mainTransform.gameObject.SetActive(false);

			this.OnShowLoader(false);
		}

		public void OnFactionActionError(FactionActionType actionType, CallError error)
		{
			if(actionType == FactionActionType.EXCLUDE_MEMBER)
			{
				return;
			}

			this.OnHideLoader();
		}

		public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
		{
			if(actionType == FactionActionType.EXCLUDE_MEMBER)
			{
				return;
			}

			// Promotion and demotion only hide the loader. Every other non-exclusion action
			// reloads the list and then calls OnLeaveFaction on the owning popup.
			if(actionType == FactionActionType.DOWNGRADE_FACTION_USER || actionType == FactionActionType.UPGRADE_FACTION_USER)
			{
				this.OnHideLoader();
				return;
			}

			this.OnLoadFaction();

			this.GetPopupUserFaction().OnLeaveFaction();
		}

		public void OnTouchFactionMember(PopupUserFactionItem item)
		{
			// Rows without data and the player's own row open no menu.
			if(item.GetData()== null)
			{
				return;
			}

			IFactionUserDataProvider factionMemberData = (IFactionUserDataProvider)item.GetData();
			if(factionMemberData.IsMe)
			{
				return;
			}

			UIContextualBubble.HideAllContextualBubbles();
			this.evtVertContextualMenu.Item = item;
			// The dispatched event carries the touched row, and its OnSuccess calls
			// ShowVerticalMenu with the allowed button types for that row.
			this.evtVertContextualMenu.OnSuccess = this.ShowVerticalMenu;
			this._frontDispatcher.DispatchEvent(VerticalContextualMenu.VerticalContextualMenuEvent.EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU, this.evtVertContextualMenu);
		}

		public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
		{
			// An empty button list, or an item that is not a member row, creates no bubble.
			if(!(item is PopupUserFactionItem) || buttonsList.Count <= 0)
				return;

			UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();

			PopupUserFactionItem userFactionItem = item as PopupUserFactionItem;

			string label = string.Empty;
			UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
			bubble.SetData(userFactionItem.GetData());

			// Each button type maps to a fixed tag from 100 to 103, which
			// OnTouchContextualBubbleButton switches on. For example, [CHAT, PROMOTE] adds a
			// violet button tagged 100 and a green one tagged 102, and unlisted types add nothing.
			for(int i=0; i<buttonsList.Count; i++)
			{
				switch(buttonsList[i])
				{
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
						label = this._localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
						color = UIContextualBubbleButton.Color.Violet;
						bubble.AddButton(label, color, 100);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE:
						label = this._localizer.GetLocalizedText("BUTTON_EXCLUDE", "EXCLUDE");
						color = UIContextualBubbleButton.Color.Red;
						bubble.AddButton(label, color, 101);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE:
						label = this._localizer.GetLocalizedText("BUTTON_PROMOTE", "PROMOTE TO LIEUTENANT");
						color = UIContextualBubbleButton.Color.Green;
						bubble.AddButton(label, color, 102);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE:
						label = this._localizer.GetLocalizedText("BUTTON_DOWNGRADE", "DOWNGRADE TO MEMBER");
						color = UIContextualBubbleButton.Color.Orange;
						bubble.AddButton(label, color, 103);
						break;
					default:
					break;
				}
			}

			bubble.OnButton = OnTouchContextualBubbleButton;
			bubble.OnBackground = OnTouchContextualBubbleBackground;

			Vector3 offset = Vector3.zero;

			// Integer half of the row height, negated. A row 121 high gives -60, placing the
			// bubble 60 units below the row's transform.
			offset.y = -(userFactionItem.GetComponent<UIWidget>().height/2);

			bubble.Show(userFactionItem.transform, offset, NGUIUtility.GetInstance().GetCamera());
		}

		/// <summary>
		/// These three fields hold a chat in progress, from the bubble touch that opens the
		/// keyboard until Update sends the message.
		/// </summary>
		private string chatKeyboardText;
		private TouchScreenKeyboard chatKeyboard;
		private IFactionUserDataProvider chatFactionMember;

		public void Update()
		{
			// For chat.
			if(this.chatKeyboard != null && this.chatKeyboard.done == true)
			{
				// Runs once the keyboard reports done. Null or whitespace-only text is dropped,
				// and newlines become spaces before posting. All three fields are cleared either
				// way, so a message is posted at most once.
				TouchScreenKeyboard.hideInput = true;
				this.chatKeyboardText = this.chatKeyboard.text;
				if(this.chatKeyboardText != null && this.chatKeyboardText.Trim().Length > 0)
				{
					this.chatKeyboardText = StringUtility.ReplaceNewlines(this.chatKeyboardText, " ");
					this._chatProvider.PostChatDirectMessage(this.chatFactionMember.UserId, this.chatKeyboardText);
				}

				this.chatKeyboard = null;
				this.chatKeyboardText = null;
				this.chatFactionMember = null;
			}
		}

		public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
		{
			// The member is stored for every button, but only tag 100 reads it later, in Update.
			this.chatFactionMember = (IFactionUserDataProvider)bubble.GetData();

			this.factionEvent.FactionActionHandler = this;
			this.factionEvent.UserId = this.chatFactionMember.UserId;
			this.factionEvent.FactionUser = this.chatFactionMember;

			// The tags match those assigned in ShowVerticalMenu.
			switch(button.GetTag())
			{
				case 100:
					this.chatKeyboardText = null;
					this.chatKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
					break;
				case 101:
					// Exclusion waits for confirmation, and OnConfirmExcludeUser reads the member
					// back from the popup's data.
					popup = PopupManager.GetInstance().CreatePopupFactionUserExclude(this.chatFactionMember);
					popup.OnYes = this.OnConfirmExcludeUser;
					popup.OnNo = this.OnTouchNoExclude;
					break;
				case 102:
					this._frontDispatcher.DispatchEvent(FactionEvent.EVT_CTR_FACTION_UPGRADE_MEMBER, this.factionEvent);
					break;
				case 103:
					this._frontDispatcher.DispatchEvent(FactionEvent.EVT_CTR_FACTION_DOWNGRADE_MEMBER, this.factionEvent);
					break;
				default:
					break;
			}

			// The bubble closes after any button, including tags with no case.
			bubble.Hide();
		}

		public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
		{
		}

		private void OnConfirmExcludeUser(Popup popup)
		{
			// The cast expects the confirmation popup's data to be a faction member.
			IFactionUserDataProvider factionMemberData = (IFactionUserDataProvider)popup.GetData();

			this.factionEvent.FactionActionHandler = this;
			this.factionEvent.UserId = factionMemberData.UserId;

			this._frontDispatcher.DispatchEvent(FactionEvent.EVT_CTR_FACTION_EXCLUDE_MEMBER, this.factionEvent);

			popup.Hide();
		}

		public void OnTouchNoExclude(Popup popup)
		{
			popup.Hide();
		}

		// ------------------------------------------------------------------------
		// OVERRIDE SELECTABLE
		// ------------------------------------------------------------------------

		override public void OnSelect()
		{
			base.OnSelect();
			this.OnLoadFaction();
		}

		override public void OnDeselect()
		{
			base.OnDeselect();

			// Deselecting stops the minute refresh, and OnSelect reloads the list, which starts it
			// again.
			if(this.updateTimeCoroutine != null)
			{
				this.StopCoroutine(this.updateTimeCoroutine);
			}
		}

		public void OnTouchRetryRefresh(Transform transform)
		{
			this.OnSelect();
		}
        // --------------------------------------------------

        public IEnumerator UpdateTime()
		{
			// Each run waits 60 seconds, updates the time display of every member row found under
			// the container, then starts a new run of itself. The refresh therefore repeats every
			// minute until the handle is stopped.
			yield return new WaitForSeconds(60);

			// Without the includeInactive argument, rows on inactive objects are skipped.
			PopupUserFactionItem[] userFactionItemUIs = this.mainScrollViewContainer.GetComponentsInChildren<PopupUserFactionItem>();
			if(userFactionItemUIs != null)
			{
				for(int i=0; i<userFactionItemUIs.Length; i++)
				{
					userFactionItemUIs[i].UpdateTime();
				}
			}

			if(this.updateTimeCoroutine != null)
			{
				this.StopCoroutine(this.updateTimeCoroutine);
			}

			this.updateTimeCoroutine = this.StartCoroutine(this.UpdateTime());
		}

		override public void OnDestroy ()
		{
			// Hides a confirmation that is still open so it does not stay on screen after the tab
			// is gone.
			if(this.popup != null)
			{
				this.popup.Hide();
				this.popup = null;
			}

			if(this.updateTimeCoroutine != null)
			{
				this.StopCoroutine(this.updateTimeCoroutine);
			}

			// Detaches this tab from the scroll container before the base teardown.
			this.mainScrollViewContainer.SetChildrenProvider(null);

			// Reading the property here queries the plugin again if the provider was never
			// obtained.
			if(this._factionsProvider != null)
			{
				this._factionsProvider.RemoveEventListener(FactionEvent.EVT_FACTION_ON_UPDATE, this.OnFactionUpdate);
				this._factionsProvider.RemoveEventListener(FactionEvent.EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE, this.OnFactionUpdate);
				this._factionsProvider.RemoveEventListener(FactionEvent.EVT_FACTION_ON_ERROR, this.OnFactionError);
			}

			base.OnDestroy ();
	    }
	}
}
