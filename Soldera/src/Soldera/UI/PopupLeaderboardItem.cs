/*
 * Renders one leaderboard row and handles the actions offered on it. Load reads a LeaderboardUser
 * from the base container data and fills the background, rank medal, level, name with faction
 * line, blazon and territory count. Touching the row dispatches a front event whose OnSuccess
 * callback is ShowVerticalMenu, which builds a contextual bubble. Each bubble button carries a tag
 * that OnTouchContextualBubbleButton maps to a faction event, a popup or the on-screen keyboard,
 * and Update polls that keyboard to post a direct chat message. The handler methods share
 * chatFactionMember and factionEvent, and the service getters fetch from Plugin.Instance on first
 * use.
 */
using UnityEngine;
using SOLDERA.Map;
using Leaderboard;
using Faction;
using Chat;
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Plugin = Com.NordeVo.Core.Plugin;
using IEventDispatcher = Com.NordeVo.Core.Event.IEventDispatcher;
using IEventData = Com.NordeVo.Core.Event.IEventData;
using EventListener = Com.NordeVo.Core.Event.EventListener;
using ILocalizer = Com.NordeVo.Localization.ILocalizer;
using SoundFxManager = SOLDERA.Sound.SoundFxManager;
using SoundIds = SOLDERA.Sound.SoundIds;

namespace SOLDERA.UI
{
	public class PopupLeaderboardItem : UIScrollViewContainerChild, IFactionActionHandler
	{       
		/// <summary>
		/// Prefix for the medal sprite: Load appends rank minus one, so rank 1 uses suffix 0 and
		/// rank 3 uses suffix 2.
		/// </summary>
		private string ICON_RANK = "icon_rank_";

		/// <summary>
		/// Load picks the dark variant for the row whose user IsMe, so the local player's row
		/// stands out.
		/// </summary>
		private string BACKGROUND_DEFAULT = "rectangle_green_laurel";
		private string BACKGROUND_ME = "rectangle_green_laurel_dark";

		private Transform root = null;
        private UIWidget rootWidget = null;
        private UISprite rootSprite = null;
        private UIButton rootButton = null;

        private Transform userTransform = null;
        private UIAlignContent userAlignContent = null;

        private Transform userRankTransform = null;
        private UISprite userRankSprite = null;
        private Transform userLevelTransform = null;
        private Transform userNameTransform = null;

        private Transform userZonesTransform = null;

        private Transform userBlazonTransform = null;
        private UIBlazon blazon = null;


        /// <summary>
        /// Faction page popup opened by the VIEW_PAGE button or OnFactionUpdate; faction action
        /// success or error hides it and clears the field.
        /// </summary>
        private PopupFactionInfo popupFactionInfo = null;
		private PopupFactionUserExclude popup = null;
		/// <summary>
		/// The CHAT button opens chatKeyboard, and Update clears these three fields together once
		/// the keyboard reports done.
		/// </summary>
		private string chatKeyboardText = null;
        private TouchScreenKeyboard chatKeyboard = null;
		private IFactionUserDataProvider chatFactionMember = null;

        /// <summary>
        /// Event objects are reused across taps; evtFaction carries invites, factionEvent carries
        /// promote, downgrade and exclude requests with this row as handler.
        /// </summary>
        private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();
		private FactionEvent evtFaction = new FactionEvent();
		private FactionEvent factionEvent = new FactionEvent();

        public static int HEIGHT = 56;

        public IFactionsManager __factionsProvider;
        /// <summary>
        /// Returns the instance set through the public field, or else looks it up once from
        /// Plugin.Instance and caches it in that field; the other service getters below follow the
        /// same pattern.
        /// </summary>
        private IFactionsManager _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }
                else
                {
                    return __factionsProvider = Plugin.Instance.GetGameActor<IFactionsManager>();
                }
            }
        }

        public IEventDispatcher frontDispatcher;
        private IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null)
                {
                    return frontDispatcher;
                }
                else
                {
                    return frontDispatcher = Plugin.Instance.FrontDispatcher;
                }
            }
        }

        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                else
                {
                    return __localizer = Plugin.Instance.GetGameActor<ILocalizer>();
                }
            }
        }

        public IChatProvider __chatProvider;
        private IChatProvider _chatProvider
        {
            get
            {
                if (__chatProvider != null)
                {
                    return __chatProvider;
                }
                else
                {
                    return __chatProvider = Plugin.Instance.GetGameActor<IChatProvider>();
                }
            }
        }

		void IFactionActionHandler.OnFactionActionServerCallStart(FactionActionType actionType)
        {
        }

        /// <summary>
        /// Any faction action error shows the same localized toast whatever actionType is, with the
        /// literal text as fallback, then closes the faction page popup.
        /// </summary>
        void IFactionActionHandler.OnFactionActionError(FactionActionType actionType, CallError error)
        {
            ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTIONS", "GET_FACTIONS ERR"));
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }

        }

        /// <summary>
        /// On success only the faction page popup is closed; data and successEventType are not used
        /// here.
        /// </summary>
        void IFactionActionHandler.OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
        {
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
        }

        // Use this for initialization
        public void Awake()
		{
            // Caches the widget hierarchy once: the prefab must contain Rank, User and Zones under
            // the root, and Level, Name and Blazon under User, since each lookup result is used
            // without a null check.
            root = gameObject.transform;
            rootWidget = root.GetComponent<UIWidget>();
            rootSprite = root.GetComponent<UISprite>();
            rootButton = root.GetComponent<UIButton>();

            userRankTransform = root.FindChild("Rank");
            userRankSprite = userRankTransform.GetComponentInChildren<UISprite>();

            userTransform = root.FindChild("User");
            userAlignContent = userTransform.GetComponent<UIAlignContent>();

            userLevelTransform = userTransform.FindChild("Level");
            userNameTransform = userTransform.FindChild("Name");

            userZonesTransform = root.FindChild("Zones");

            userBlazonTransform = userTransform.FindChild("Blazon");

            // Spawns the blazon prefab under the Blazon anchor and resets its local position and
            // scale so it sits on the anchor at unit size whatever the parent transform is.
            GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            go.transform.parent = userBlazonTransform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            blazon = go.GetComponent<UIBlazon>();
        }

		// Use this for initialization
		public void Start()
		{
		}

        public void OnEnable()
        {
            // Matches the row width to its parent widget each time it is enabled; the guard skips
            // rows without cached components or without a parent.
            if (root == null || root.parent == null) { return; }
            Transform parent = root.parent;
            UIWidget parentWidget = parent.GetComponent<UIWidget>();
            rootWidget.width = parentWidget.width;
        }

        /// <summary>
        /// Storing the data through the base class and rendering right after it keeps the row in
        /// step with every SetData call.
        /// </summary>
        public override void SetData(object data)
		{
            base.SetData(data);
            Load();
        }

        public void Load()
        {
            // The stored data must be a LeaderboardUser; any other type makes the cast throw.
            LeaderboardUser user = (LeaderboardUser)GetData();

            rootSprite.spriteName = user.IsMe ? BACKGROUND_ME : BACKGROUND_DEFAULT;
            // All four button states get the same sprite, so hovering or pressing never swaps the
            // background.
            rootButton.normalSprite = rootSprite.spriteName;
            rootButton.hoverSprite = rootSprite.spriteName;
            rootButton.disabledSprite = rootSprite.spriteName;
            rootButton.pressedSprite = rootSprite.spriteName;

            userRankTransform.GetComponentInChildren<UILabel>().text = user.UserRank.ToString();
            // Only ranks 1 to 3 get a medal, for example rank 2 shows "icon_rank_1", while rank 0
            // or 4 hides it; the rank number label is set in every case.
            if (user.UserRank < 1 || user.UserRank > 3) {
                userRankSprite.gameObject.SetActive(false);
            } else {
                userRankSprite.spriteName = ICON_RANK + (user.UserRank - 1);
                userRankSprite.gameObject.SetActive(true);
            }

            // The level is stored zero-based and shown plus one, so 0 displays "1"; a negative
            // level hides the badge and moves the name from x 50 to x 0 to fill the gap.
            if (user.UserXpLevel >= 0) {
                userLevelTransform.gameObject.SetActive(true);
                userLevelTransform.GetComponentInChildren<UILabel>().text = (user.UserXpLevel + 1).ToString();
                userNameTransform.localPosition = new Vector3(50f, userNameTransform.localPosition.y, userNameTransform.localPosition.z);
            } else {
                userLevelTransform.gameObject.SetActive(false);
                userNameTransform.localPosition = new Vector3(0f, userNameTransform.localPosition.y, userNameTransform.localPosition.z);
            }
            userNameTransform.GetComponent<UILabel>().text = user.UserName;

            // Faction members get a second name line in the faction color using inline color
            // markup closed by [-]; a blazon id of -1 is what Reset also uses for no faction.
            if (user.IsInFaction) {
                blazon.SetData(user.BlazonId);
                UILabel userNameLabel = userNameTransform.GetComponent<UILabel>();
                userNameLabel.text = userNameLabel.text + "\n[b07ba0]" + user.FactionName + "[-]";
            }  else {
                blazon.SetData(-1);
            }

            userZonesTransform.GetComponentInChildren<UILabel>().text = user.TerritoriesCount.ToString();

            // Realigns after every text change so the user block reflects the new label widths.
            userAlignContent.Align();
        }

        public void Update()
		{
            // Polled every frame; once the keyboard is done, only non-blank text with a resolved
            // member is posted, with newlines turned into spaces, and the state is cleared either
            // way so blank or cancelled input simply closes.
            if (chatKeyboard != null && chatKeyboard.done)
            {
                chatKeyboardText = chatKeyboard.text;
                if (chatKeyboardText != null && chatKeyboardText.Trim().Length != 0 && chatFactionMember != null)
                {
                    chatKeyboardText = Com.NordeVo.Utility.StringUtility.ReplaceNewlines(chatKeyboardText, " ");
                    _chatProvider.PostChatDirectMessage(chatFactionMember.UserId, chatKeyboardText);
                }
                chatKeyboard = null;
                chatKeyboardText = null;
                chatFactionMember = null;
            }
        }

		/// <summary>
		/// The row itself is passed as Item; ShowVerticalMenu is set as the event's OnSuccess
		/// callback, which receives the button list and that item.
		/// </summary>
		public void OnTouch(Transform transform)
		{
            evtVertContextualMenu.Item = this;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
			FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }

		public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
		{
			// Nothing is shown when the list is empty or the item is not a leaderboard row; at
			// least one button is needed before a bubble is created.
			if(item is PopupLeaderboardItem && buttonsList.Count > 0)
			{
				//if can add at least one button
				UIContextualBubble cb = UIContextualBubble.CreateContextualBubble();
				PopupLeaderboardItem userProfil = item as PopupLeaderboardItem;
				LeaderboardUser user = (LeaderboardUser)userProfil.GetData();
				string buttonText = string.Empty;
				UIContextualBubbleButton.Color buttonColor = UIContextualBubbleButton.Color.Default;

                // The bubble keeps the user as its data, and OnTouchContextualBubbleButton reads
                // it back from there.
                cb.SetData(user);
				// Each button type maps to a fixed tag from 100 to 105 that
				// OnTouchContextualBubbleButton switches on, so the two lists must stay in step;
				// unknown types add nothing.
				for(int i=0; i < buttonsList.Count; i++){
					//create contextual buttons
					switch(buttonsList[i])
					{
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE:
						//BtnInvite
						buttonText = _localizer.GetLocalizedText("BUTTON_INVITE", "INVITE");
						buttonColor = UIContextualBubbleButton.Color.Green;
						cb.AddButton(buttonText, buttonColor, 100);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
						//BtnViewPage
						buttonText = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
						buttonColor = UIContextualBubbleButton.Color.Blue;
						cb.AddButton(buttonText, buttonColor, 101);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
						//BtnChat
						buttonText = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
						buttonColor = UIContextualBubbleButton.Color.Violet;
                        cb.AddButton(buttonText, buttonColor, 102);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE:
						//BtnExclude
						buttonText = _localizer.GetLocalizedText("BUTTON_EXCLUDE", "EXCLUDE");
						buttonColor = UIContextualBubbleButton.Color.Red;
                        cb.AddButton(buttonText, buttonColor, 103);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE:
						//BtnPromote
						buttonText = _localizer.GetLocalizedText("BUTTON_PROMOTE", "PROMOTE TO LIEUTENANT");
						buttonColor = UIContextualBubbleButton.Color.Green;
                        cb.AddButton(buttonText, buttonColor, 104);
						break;
					case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE:
						//BtnDowngrade
						buttonText = _localizer.GetLocalizedText("BUTTON_DOWNGRADE", "DOWNGRADE TO MEMBER");
						buttonColor = UIContextualBubbleButton.Color.Orange;
                        cb.AddButton(buttonText, buttonColor, 105);
						break;
					default : break;
					}
				}

				cb.OnButton = OnTouchContextualBubbleButton;
                Vector3 offset = Vector3.zero;
                // Places the bubble half a row below the row's pivot using integer division, for
                // example a height of 56 gives -28 and 57 also gives -28.
                offset.y = -(userProfil.GetComponent<UIWidget>().height / 2);
                cb.Show(userProfil.transform, offset);
			}
		}

        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
		{
			// The user's faction is looked up by tag; when it is loaded, the member and
			// factionEvent are prepared and checkFaction allows promote and downgrade, and
			// otherwise listeners are added so OnFactionUpdateMember can fill them after the next
			// update.
			LeaderboardUser user = bubble.GetData() as LeaderboardUser;
			IFaction faction = _factionsProvider.GetFaction(user.FactionTag);

			int buttonTag = button.GetTag();

			bool checkFaction = false;

			if (faction != null) {
				chatFactionMember = faction.GetMember(user.UserId);
				factionEvent.FactionActionHandler = this;
				factionEvent.UserId = user.UserId;
				factionEvent.FactionUser = chatFactionMember;
				checkFaction = true;
			}
			else {
				_factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateMember);
				_factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
			}

            // Invite uses its own evtFaction and needs no loaded faction; chat and exclude use
            // chatFactionMember as it stands at this moment.
            if (buttonTag == 100) {
				//BtnInvite
				if (user != null) {
					evtFaction.FactionActionHandler = this;
					evtFaction.UserId = user.UserId;
					FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_INVITE", evtFaction);
				}
			}
			else if (button.GetTag() == 101)
			{
				//BtnViewPage
				popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(user.FactionTag);
			}
			else if (button.GetTag() == 102)
			{
				//BtnChat
                chatKeyboardText = null;
                // Opens with empty text; Update reads the result and sends it to
                // chatFactionMember.
                chatKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
			}
			else if (button.GetTag() == 103)
			{
				//BtnExclude
				popup = PopupManager.GetInstance().CreatePopupFactionUserExclude(chatFactionMember);
                // The popup gets chatFactionMember as its data, which OnConfirmExcludeUser reads
                // back through GetData.
                popup.OnYes = OnConfirmExcludeUser;
                popup.OnNo = OnTouchNoExclude;
			}
			else if (button.GetTag() == 104)
			{
				//BtnPromote
				if (checkFaction) {
					FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_UPGRADE_MEMBER", factionEvent);
				}
			}
			else if (button.GetTag() == 105)
			{
				//BtnDowngrade
				if (checkFaction) {
					FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_DOWNGRADE_MEMBER", factionEvent);
				}
			}

			// The bubble closes after any button, whether or not an action was dispatched.
			bubble.Hide();
        }

        /// <summary>
        /// factionEvent is reused with this row as handler, so the server result comes back through
        /// OnFactionActionSuccess or OnFactionActionError.
        /// </summary>
        private void OnConfirmExcludeUser(Popup popup) {
            IFactionUserDataProvider member = (IFactionUserDataProvider)popup.GetData();
            factionEvent.FactionActionHandler = this;
            factionEvent.UserId = member.UserId;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_EXCLUDE_MEMBER", factionEvent);
            popup.Hide();
        }

        public void OnTouchNoExclude(Popup popup)
        {
            popup.Hide();
        }

		/// <summary>
		/// Listeners are removed first so repeated updates do not stack them; if the faction is
		/// still missing they are added again to wait for the next update.
		/// </summary>
		public void OnFactionUpdateMember()
		{
            LeaderboardUser user = (LeaderboardUser)GetData();

            if (_factionsProvider != null)
            {
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateMember);
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);

                IFaction faction = null;
                if (user != null) {
                    faction = _factionsProvider.GetFaction(user.FactionTag);
                }

                if (faction != null) {
                    chatFactionMember = faction.GetMember(user.UserId);
                    factionEvent.FactionActionHandler = this;
                    factionEvent.UserId = user.UserId;
                    factionEvent.FactionUser = chatFactionMember;
                } else {                
                    _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateMember);
                    _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                }
            }
		}

		/// <summary>
		/// Opens the faction page at most once while none is open, then removes its own update and
		/// error listeners.
		/// </summary>
		public void OnFactionUpdate()
		{
            LeaderboardUser user = (LeaderboardUser)GetData();

            if (popupFactionInfo == null)
            {
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(user.FactionTag);

                if (_factionsProvider != null)
                {
                    _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                    _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                }
            }
		}

		public void OnFactionError()
		{
            if (null != popupFactionInfo)
            {
                popupFactionInfo.Hide();
            }
		}

        /// <summary>
        /// Puts the row back to a neutral look: both badges visible, no blazon and an empty name,
        /// ready for the next Load; OnDestroy calls this as well.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
                      
            userRankSprite.gameObject.SetActive(true);
            userLevelTransform.gameObject.SetActive(true);

            blazon.SetData(-1);
            userNameTransform.GetComponent<UILabel>().text = string.Empty;            
        }

        public void OnDestroy()
        {
            Reset();
        }
    }
}
