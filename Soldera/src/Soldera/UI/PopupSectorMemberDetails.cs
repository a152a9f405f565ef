/*
 * Lists a sector's members in a popup scroll list and lets the user act on a tapped member through
 * a contextual bubble. Tapping a row dispatches a request to fill a vertical contextual menu. Its
 * callback, ShowVerticalMenu, builds a bubble with one tagged button per allowed action.
 * OnTouchContextualBubbleButton then dispatches a promote or downgrade event, opens an exclusion
 * confirmation popup, or opens the on-screen keyboard for a direct chat message, which Update
 * sends once the keyboard reports done. A single FactionEvent instance is reused for every action,
 * with this popup as its action handler.
 */
namespace SOLDERA.UI
{
		using Chat;
		using Com.NordeVo.Calls.Dto;
		using Com.NordeVo.Core;
		using Com.NordeVo.Core.Event;
		using Com.NordeVo.Localization;
		using Com.NordeVo.Utility;
		using Faction;
		using SOLDERA.Map;
		using SOLDERA.Primitive;
		using SOLDERA.Utility;
		using System;
		using System.Collections.Generic;
		using UnityEngine;

		public class PopupSectorMemberDetails : PopupBasic, IFactionActionHandler, UIScrollViewContainerChildProvider
		{
			/// <summary>
			/// Tags passed to AddButton in ShowVerticalMenu and compared in
			/// OnTouchContextualBubbleButton; the four values must stay distinct so each button
			/// reaches its own branch.
			/// </summary>
			private const int TAG_EXCLUDE = 100;
			private const int TAG_CHAT = 101;
			private const int TAG_PROMOTE = 102;
			private const int TAG_DOWNGRADE = 103;

			public Callback OnNo;
			public Callback OnYes;
			private ILocalizer localizer;
			private Transform root;
			private Transform mainTransform;
			private UIScrollView mainScrollView;
			private UIScrollViewContainer mainScrollViewContainer;
			private PopupFactionUserExclude popupExclude;
			private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();
			/// <summary>
			/// Reused for every faction action; each dispatch overwrites its handler and user id,
			/// and bubble buttons also overwrite its faction user.
			/// </summary>
			private FactionEvent factionEvent = new FactionEvent();
			/// <summary>
			/// Shared Size returned by every GetChildSize call, with its height rewritten each
			/// time.
			/// </summary>
			private Size sizeChild = Size.Zero();

			public override void Awake()
			{
				base.Awake();
				this.root = base.gameObject.transform;
				this.localizer = Plugin.Instance.GetGameActor<ILocalizer>();
				this.mainTransform = NGUIUtility.GetInstance().Find(this.root, "Main");
				this.mainScrollView = (this.mainTransform.GetComponentInChildren(typeof(UIScrollView)) as UIScrollView);
				this.mainScrollViewContainer = (this.mainScrollView.GetComponentInChildren(typeof(UIScrollViewContainer)) as UIScrollViewContainer);
				this.mainScrollViewContainer.SetChildrenProvider(this);
				return;
			}

			public override void Load()
			{
				base.Load();
				ISector sectorData = this.GetData() as ISector;
				// Full details must already be available here, since Members is read from the
				// result with no null check or loader path.
				ISector fullSectorData = this._sectorProvider.RequestFullDetailsForSector(sectorData.SectorId, false);
				this.SetTitle(this.localizer.GetLocalizedText("POPUP_SECTOR_MEMBER_DETAILS_TITLE", "MEMBER DETAILS"));
				List<object> tmp = new List<object>();
				IEnumerator<IUserOnSector> enumUsersOnFactions = fullSectorData.Members;
				while (enumUsersOnFactions.MoveNext())
				{
					tmp.Add(enumUsersOnFactions.Current);
				}
				// Each entry is an IUserOnSector, and GetChildTransform gives every one the member
				// detail prefab.
				this.mainScrollViewContainer.Load(tmp);
				return;
			}

			public void OnTouchYes(Transform transform)
			{
				if (this.OnYes != null)
				{
					this.OnYes(this);
				}
				return;
			}

			public override void OnDestroy()
			{
				// Clears the callbacks and hides any open exclusion popup so nothing calls back
				// into this popup after it is destroyed.
				this.OnNo = null;
				this.OnYes = null;
				if (this.popupExclude != null)
				{
					this.popupExclude.Hide();
					this.popupExclude = null;
				}
				base.OnDestroy();
				return;
			}

			public long GetChildID(object data, int index)
			{
				return 0;
			}

			public Size GetChildSize(object data, int index)
			{
				this.sizeChild.height = SectorMemberDetailItemUI.HEIGHT;
				return this.sizeChild;
			}

			public int GetChildOffset(object data, int index)
			{
				return 5;
			}

			public Transform GetChildTransform(object data, int index)
			{
				return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_SECTOR_MEMBER_DETAIL_ITEM_UI_PREFAB).transform;
			}

			public void OnChildAppear(UIScrollViewContainerChild child, int index)
			{
				// Wires each row as it appears, so tapping it reaches OnTouchSectorMemberItem;
				// children that aren't SectorMemberDetailItemUI are left as they are.
				if (child is SectorMemberDetailItemUI)
				{
					SectorMemberDetailItemUI item = (SectorMemberDetailItemUI)child;
					item.OnSelect = new SectorMemberDetailItemUI.Callback(this.OnTouchSectorMemberItem);
				}
				return;
			}

			public void OnTouchSectorMemberItem(SectorMemberDetailItemUI item)
			{
				// Rows without data are ignored.
				if (item.GetData() == null)
				{
					return;
				}
				else
				{
					UIContextualBubble.HideAllContextualBubbles();
					this.evtVertContextualMenu.Item = item;
					this.evtVertContextualMenu.OnSuccess = new VerticalContextualMenu.VerticalContextualMenuEvent.Callback(this.ShowVerticalMenu);
					// Reading FrontDispatcher here also fills the frontDispatcher field, which the
					// button and exclusion handlers later use directly; this holds because bubbles
					// are only built through the OnSuccess callback set just above.
					this.FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", (IEventData)this.evtVertContextualMenu);
					return;
				}
			}

			public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
			{
				// Nothing is shown for an empty button list or an item that isn't a member row.
				if (item is SectorMemberDetailItemUI && buttonsList.Count > 0)
				{
					UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();
					SectorMemberDetailItemUI _item = item as SectorMemberDetailItemUI;
					string text = string.Empty;
					UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
					// The bubble carries the member's data, which OnTouchContextualBubbleButton
					// casts back to IUserOnSector.
					bubble.SetData(_item.GetData());
					for (int i = 0; i < buttonsList.Count; i++)
					{
						switch (buttonsList[i])
						{
						case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE:
							text = this.localizer.GetLocalizedText("BUTTON_EXCLUDE", "EXCLUDE");
							color = UIContextualBubbleButton.Color.Red;
							bubble.AddButton(text, color, TAG_EXCLUDE);
							break;
						case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
							text = this.localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
							color = UIContextualBubbleButton.Color.Violet;
							bubble.AddButton(text, color, TAG_CHAT);
							break;
						case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE:
							text = this.localizer.GetLocalizedText("BUTTON_PROMOTE", "PROMOTE TO LIEUTENANT");
							color = UIContextualBubbleButton.Color.Green;
							bubble.AddButton(text, color, TAG_PROMOTE);
							break;
						case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE:
							text = this.localizer.GetLocalizedText("BUTTON_DOWNGRADE", "DOWNGRADE TO MEMBER");
							color = UIContextualBubbleButton.Color.Orange;
							bubble.AddButton(text, color, TAG_DOWNGRADE);
							break;
						default:
							break;
						}
					}
					bubble.OnButton = new UIContextualBubble.CallbackButton(this.OnTouchContextualBubbleButton);
					bubble.OnBackground = new UIContextualBubble.CallbackBackground(this.OnTouchContextualBubbleBackground);
					Vector3 offset = Vector3.zero;
					// Places the bubble half the row's widget height below its transform, using
					// integer division: a height of 121 gives -121 / 2 = -60.
					offset.y = -_item.GetComponent<UIWidget>().height / 2;
					bubble.Show(_item.transform, offset);
				}
				return;
			}

			private ISectorProvider _sectorProvider
			{
				get
				{
					if (this.__sectorProvider != null)
					{
						return this.__sectorProvider;
					}
					else
					{
						return this.__sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
					}
				}
			}

			private ISectorProvider __sectorProvider;

			private IFactionsManager _factionsProvider
			{
				get
				{
					if (this.__factionsProvider != null)
					{
						return this.__factionsProvider;
					}
					else
					{
						return this.__factionsProvider = Plugin.Instance.GetGameActor<IFactionsManager>();
					}
				}
			}

			public IFactionsManager __factionsProvider;

			private IEventDispatcher FrontDispatcher
			{
				get
				{
					if (this.frontDispatcher != null)
					{
						return this.frontDispatcher;
					}
					else
					{
						return this.frontDispatcher = Plugin.Instance.FrontDispatcher;
					}
				}
			}

			public IEventDispatcher frontDispatcher;

			/// <summary>
			/// Chat provider fetched on first use; Update uses it to post the direct message.
			/// </summary>
			private IChatProvider _chatProvider
			{
				get
				{
					if (this.__chatProvider != null)
					{
						return this.__chatProvider;
					}
					else
					{
						return this.__chatProvider = Plugin.Instance.GetGameActor<IChatProvider>();
					}
				}
			}

			public IChatProvider __chatProvider;
			private string chatKeyboardText;
			private TouchScreenKeyboard chatKeyboard;
			private IUserOnSector chatFactionMember;

			public override void Update()
			{
				base.Update();
				// Polls, each frame, the keyboard opened by the chat button; once it is done, only
				// text that isn't blank after trimming is sent, with newlines turned into spaces,
				// and the chat state is cleared whether or not a message went out.
				if (this.chatKeyboard != null && this.chatKeyboard.done)
				{
					this.chatKeyboardText = this.chatKeyboard.text;
					if (this.chatKeyboardText != null && this.chatKeyboardText.Trim().Length > 0)
					{
						this.chatKeyboardText = StringUtility.ReplaceNewlines(this.chatKeyboardText, " ");
						this._chatProvider.PostChatDirectMessage(this.chatFactionMember.UoSId, this.chatKeyboardText);
					}
					this.chatKeyboard = null;
					this.chatKeyboardText = null;
					this.chatFactionMember = null;
				}
				return;
			}

			public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
			{
				// Set for every button, not only chat, so Update has a recipient when the keyboard
				// finishes.
				this.chatFactionMember = (IUserOnSector)bubble.GetData();
				IUserOnSector factionMember = (IUserOnSector)bubble.GetData();
				// Looks the member up in the player's own faction by UoSId to fill the event's
				// FactionUser.
				IFactionUserDataProvider factionUser = this._factionsProvider.MyFaction.GetMember(factionMember.UoSId);
				this.factionEvent.FactionActionHandler = this;
				this.factionEvent.UserId = factionMember.UoSId;
				this.factionEvent.FactionUser = factionUser;
				if (button.GetTag() == TAG_EXCLUDE)
				{
					// Exclusion needs confirmation: the popup's yes and no callbacks lead to
					// OnTouchYesExclude or OnTouchNoExclude.
					this.popupExclude = PopupManager.GetInstance().CreatePopupFactionUserExclude(factionMember);
					this.popupExclude.OnYes = new PopupFactionUserExclude.Callback(this.OnTouchYesExclude);
					this.popupExclude.OnNo = new PopupFactionUserExclude.Callback(this.OnTouchNoExclude);
				}
				else if (button.GetTag() == TAG_CHAT)
				{
					this.chatKeyboardText = null;
					// Opens with empty text; Update reads the result once the keyboard reports
					// done.
					this.chatKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
				}
				else if (button.GetTag() == TAG_PROMOTE)
				{
					this.frontDispatcher.DispatchEvent("EVT_CTR_FACTION_UPGRADE_MEMBER", this.factionEvent);
				}
				else if (button.GetTag() == TAG_DOWNGRADE)
				{
					this.frontDispatcher.DispatchEvent("EVT_CTR_FACTION_DOWNGRADE_MEMBER", this.factionEvent);
				}
				// The bubble is hidden after any button, including a tag that matches no branch.
				bubble.Hide();
				return;
			}

			public void OnTouchYesExclude(Popup popup)
			{
				// The member comes back from the confirmation popup's data; UserId is reset here,
				// while FactionUser keeps the value set by the earlier bubble tap.
				IUserOnSector factionMember = (IUserOnSector)popup.GetData();
				this.factionEvent.FactionActionHandler = this;
				this.factionEvent.UserId = factionMember.UoSId;
				this.frontDispatcher.DispatchEvent("EVT_CTR_FACTION_EXCLUDE_MEMBER", this.factionEvent);
				popup.Hide();
				return;
			}

			public void OnTouchNoExclude(Popup popup)
			{
				popup.Hide();
				return;
			}

			public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
			{
				return;
			}

			public void OnChildDisappear(UIScrollViewContainerChild child, int index)
			{
				return;
			}

			public void OnFactionActionServerCallStart(FactionActionType actionType)
			{
				return;
			}

			public void OnFactionActionError(FactionActionType actionType, CallError error)
			{
				// Shows the same localized toast whatever the action type or error.
				ToastManager.GetInstance().CreateToast(this.localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTIONS", "GET_FACTIONS ERR"));
				return;
			}

			public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
			{
				return;
			}

			public delegate void Callback(Popup popup);
		}
}
