/*
 * Runs the map's chat panel as one shared instance that shows either the local (region) chat or
 * the faction chat and switches between them when a tab is touched. Awake wires up the prefab's
 * child widgets and picks the starting tab from the static isFactionMode flag. OnLoadView then
 * sets the chosen provider's refresh mode, shows one of four header states (build, search, faction
 * chat, local chat) and moves the event listeners onto the active provider. Messages reach the
 * scroll view in two ways: a delayed full reload through OnLoadMessages, and per-message pushes
 * and pulls from chat update events, both filtered by IsValidMessageType. As the scroll view's
 * child provider, the panel picks each row's prefab and height from the message type. Touching a
 * row asks for a context menu whose tagged buttons come back to OnTouchContextualBubbleButton.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using HQ;
using SOLDERA.Loader;
using SOLDERA.Map.UI;
using SOLDERA.UI;
using SOLDERA.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VehicleType = HQ.VehicleType;
using Environment = System.Environment;

namespace SOLDERA.Map
{
    /// <summary>
    /// Registers itself as the chat scroll view's children provider and as a popup listener in
    /// Awake, and undoes both in OnDestroy. The faction action and popup callbacks have empty
    /// bodies, so passing this panel as a FactionActionHandler triggers no work here.
    /// </summary>
    public class ChatPanelUI : MonoBehaviour, Faction.IFactionActionHandler
                                            , IPopupListener
                                            , UIScrollViewContainerChildProvider
    {
        // Constants
        private string CHAT_MESSAGE_PLACE_HOLDER = null;

        // Public
        public delegate void CancelCallback(Transform transform);
        public delegate void ChatCallback(string message);

        /// <summary>
        /// Receives the panel root in OnTouchCancel, just before Dispose destroys the panel.
        /// </summary>
        public CancelCallback OnCancel = null;
        /// <summary>
        /// Called with every message that passes IsValidChatMessage, whether or not the provider
        /// accepted the post.
        /// </summary>
        public ChatCallback OnSendChatMessage = null;

        // Private
        private long sectorID = -1L;

        private Transform root = null;
        private Camera cameraReference = null;
        private Transform contentTransform = null;
        private Transform headerTransform = null;
        private Transform bodyTransform = null;
        private Transform headerTabsTransform = null;
        private Transform headerTabFactionTransform = null;
        private UIButton headerTabFactionButton = null;
        private UISprite headerTabFactionBulletSprite = null;
        private Transform headerTabLocalTransform = null;
        private UIButton headerTabLocalButton = null;
        private UISprite headerTabLocalBulletSprite = null;
        private Transform buildHeaderTransform = null;
        private Transform buildBodyTransform = null;
        private Transform searchHeaderTransform = null;
        private Transform chatHeaderTransform = null;
        private Transform chatBodyTransform = null;
        private Transform chatHeaderViewFactionTransform = null;
        private Transform chatHeaderViewLocalTransform = null;
        private UILoaderHexagonal loaderChatBodyHexagonal = null;
        /// <summary>
        /// The build, search, chat and local flags are set so that one is true after any OnLoad*
        /// method. Each OnLoad* method returns early when its own flag is already set, so switching
        /// back to the current view skips the widget setup.
        /// </summary>
        private bool isBuildMode = false;
        private bool isSearchMode = false;
        private bool isChatMode = false;
        private bool isLocalMode = false;
        private UIWidget chatMessageBlazonWidget = null;
        private UILabel chatMessageFactionLabel = null;
        private UILabel chatMessageDummy = null;
        private UIButton chatSendButton = null;
        private UILabel chatMessageLabel = null;
        private UIInput chatMessageInput = null;
        private BoxCollider chatMessageBoxCollider = null;
        private Transform chatSendLoader = null;
        private UIScrollView chatScrollView = null;
        private UIScrollViewContainer chatScrollViewContainer = null;
        /// <summary>
        /// Handle of the running UpdateProperties loop. It is kept so OnLoadView, the loop itself
        /// and OnDestroy can stop it before another one starts.
        /// </summary>
        private Coroutine updateTimeCoroutine = null;
        /// <summary>
        /// Message picked through ReplyToChatMessage. It becomes replyToChatMessageAuthorID on
        /// deselection or on send, and any non-null author id turns the next send into a direct
        /// message.
        /// </summary>
        private Chat.IChatMessage replyToChatMessage = null;
        private string replyToChatMessageAuthorID = null;
        private PopupFactionUserExclude popup = null;
        private PopupReportMessage popupReport = null;
        /// <summary>
        /// One shared event object reused by every faction action. Fields written by an earlier
        /// action stay in it until overwritten.
        /// </summary>
        private Faction.FactionEvent factionEvent = new Faction.FactionEvent();
        /// <summary>
        /// Reused for every row touch. OnTouchMessage overwrites its Item and OnSuccess before each
        /// dispatch.
        /// </summary>
        private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();

        /// <summary>
        /// Static, so it outlives the panel: OnDestroy does not reset it, and Awake reads it to
        /// reopen on the tab last shown.
        /// </summary>
        private static bool isFactionMode = false;

        public void Awake()
            {
                root = gameObject.transform;
                root.localScale = Vector3.one;

                cameraReference = root.GetComponentInChildren<Camera>();

                // The fallback text applies when the localizer has no entry for the key; the
                // result also marks the input as empty.
                CHAT_MESSAGE_PLACE_HOLDER = _localizer.GetLocalizedText("CHAT_PANEL_CHAT_PLACE_HOLDER_MESSAGE", "your message...");

                contentTransform = root.FindChild("Content");
                headerTransform = contentTransform.FindChild("Header");
                bodyTransform = contentTransform.FindChild("Body");

                headerTabsTransform = headerTransform.FindChild("Tabs");
                headerTabFactionTransform = headerTabsTransform.FindChild("TabButtonFaction");
                headerTabFactionButton = headerTabFactionTransform.GetComponent<UIButton>();
                headerTabFactionBulletSprite = headerTabFactionTransform.FindChild("Bullet").GetComponent<UISprite>();
                headerTabFactionTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("CHAT_PANEL_TAB_FACTION_TITLE", "FACTION");

                headerTabLocalTransform = headerTabsTransform.FindChild("TabButtonLocal");
                headerTabLocalButton = headerTabLocalTransform.GetComponent<UIButton>();
                headerTabLocalBulletSprite = headerTabLocalTransform.FindChild("Bullet").GetComponent<UISprite>();
                headerTabLocalTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("CHAT_PANEL_TAB_LOCAL_TITLE", "LOCAL");

                buildHeaderTransform = headerTransform.FindChild("Build");
                buildBodyTransform = bodyTransform.FindChild("Build");

                searchHeaderTransform = headerTransform.FindChild("Search");

                chatHeaderTransform = headerTransform.FindChild("Chat");

                chatBodyTransform = bodyTransform.FindChild("Chat");
                chatScrollView = chatBodyTransform.GetComponentInChildren<UIScrollView>();
                chatScrollViewContainer = chatScrollView.GetComponentInChildren<UIScrollViewContainer>();
                // From here on the scroll view calls back into this panel for row ids, sizes,
                // transforms and appear or disappear events.
                chatScrollViewContainer.SetChildrenProvider(this);

                loaderChatBodyHexagonal = chatBodyTransform.FindChild("Loader").GetComponent<UILoaderHexagonal>();
                chatMessageDummy = chatBodyTransform.FindChild("Dummy").GetComponent<UILabel>();

                chatSendLoader = chatHeaderTransform.FindChild("Loader");
                chatSendButton = chatHeaderTransform.FindChild("SendButton").GetComponent<UIButton>();

                chatHeaderViewFactionTransform = chatHeaderTransform.FindChild("ViewFaction");
                chatMessageBlazonWidget = chatHeaderViewFactionTransform.FindChild("Blazon").GetComponent<UIWidget>();
                chatMessageFactionLabel = chatHeaderViewFactionTransform.FindChild("Faction").GetComponent<UILabel>();

                chatMessageLabel = chatHeaderTransform.FindChild("Message").GetComponentInChildren<UILabel>();
                chatMessageInput = chatHeaderTransform.FindChild("Message").GetComponentInChildren<UIInput>();
                chatMessageBoxCollider = chatHeaderTransform.FindChild("Message").GetComponentInChildren<BoxCollider>();

                chatHeaderViewLocalTransform = chatHeaderTransform.FindChild("ViewLocal");

                // The input is capped at the same maximum that IsValidChatMessage enforces, so a
                // typed message can't fail on the upper bound.
                chatMessageInput.characterLimit = ZZConstants.CHAT_MESSAGE_CHARACTERS_MAXIMUM;
                // Every typed character goes through OnValidateChatMessageCharacter, which drops
                // newlines and repeated or leading whitespace.
                chatMessageInput.onValidate = OnValidateChatMessageCharacter;
                chatMessageInput.onReturnKey = UIInput.OnReturnKey.Submit;
                // The selection and deselection hooks move the pending reply target into
                // replyToChatMessageAuthorID; OnDestroy unhooks them.
                chatMessageInput.OnSelection = OnSelectionChatInput;
                chatMessageInput.OnDeselection = OnDeselectionChatInput;
                chatMessageLabel.text = CHAT_MESSAGE_PLACE_HOLDER;
                // Sets the send button's starting sprite. With the placeholder in the label the
                // message is not valid, so the button starts in the default style.
                OnChangeChatMessage(null);

                // Every header and body section starts hidden; the OnLoad* method chosen by
                // OnLoadView turns on the ones it needs.
                buildHeaderTransform.gameObject.SetActive(false);
                buildBodyTransform.gameObject.SetActive(false);
                searchHeaderTransform.gameObject.SetActive(false);
                chatHeaderTransform.gameObject.SetActive(false);

                loaderChatBodyHexagonal.gameObject.SetActive(false);
                // Makes the input usable and shows the send button, which the later send-loader
                // logic expects as its resting state.
                HideChatMessageSendLoader();

                PopupManager.GetInstance().AddListener(this);

                // Set here as well as in Create, so a panel instantiated another way is still
                // returned by GetInstance.
                instance = this;

                // The local tab opens unless the faction tab was last shown. Even then the local
                // tab wins when the player has no faction, because the search view would be shown
                // otherwise. Example: isFactionMode true with MyFaction null gives isLocalChat
                // true.
                bool isLocalChat = !isFactionMode;

                if (isFactionMode)
                    isLocalChat = (_factionsProvider.MyFaction == null);

                OnLoadView(isLocalChat);
            }

        /// <summary>
        /// Each accessor below looks up its service once, on first read, and caches it. The public
        /// backing fields can be assigned before first use, and then no lookup happens.
        /// </summary>
        private Plugin __plugin = null;

        private Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }

                return __plugin = Plugin.Instance;
            }
        }

        private ILocalizer __localizer = null;

        private ILocalizer _localizer
        {
            get
            {
                if ( __localizer != null )
                {
                    return __localizer;
                }

                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }

        public IHQInventoryProvider __hqInventoryProvider = null;
        private IHQInventoryProvider _hqInventoryProvider
        {
            get
            {
                if ( __hqInventoryProvider != null )
                {
                    return __hqInventoryProvider;
                }

                return __hqInventoryProvider = _plugin.GetGameActor<IHQInventoryProvider>();
            }
        }

        public Faction.IFactionsManager __factionsProvider = null;

        private Faction.IFactionsManager _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }
                
                return __factionsProvider = _plugin.GetGameActor<Faction.IFactionsManager>();
            }
        }

        public Chat.IChatProvider __chatProvider = null;

        private Chat.IChatProvider _chatProvider
        {
            get
            {
                if (__chatProvider != null)
                {
                    return __chatProvider;
                }

                return __chatProvider = _plugin.GetGameActor<Chat.IChatProvider>();
            }
        }

        public Chat.ILocalChatProvider __localChatProvider = null;

        private Chat.ILocalChatProvider _localChatProvider
        {
            get
            {
                if (__localChatProvider != null)
                {
                    return __localChatProvider;
                }

                return __localChatProvider = _plugin.GetGameActor<Chat.ILocalChatProvider>();
            }
        }

        /// <summary>
        /// OnTouchContextualBubbleButton reads this field directly rather than through
        /// FrontDispatcher. It relies on OnTouchMessage having gone through the property first,
        /// which it does before any bubble can exist.
        /// </summary>
        public IEventDispatcher frontDispatcher = null;

        private IEventDispatcher FrontDispatcher
        {
            get
            {
                if ( frontDispatcher != null )
                {
                    return frontDispatcher;
                }

                return frontDispatcher = _plugin.FrontDispatcher;
            }
        }

        /// <summary>
        /// Returns the single panel, loading the prefab only when none exists; the open sound plays
        /// only in that case. Every call marks the left menu's chat panel as open and hides
        /// contextual bubbles and hint headers.
        /// </summary>
        public static ChatPanelUI Create()
        {
            if (instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Prefabs/Map/Chat/ChatPanelUI")) as GameObject;
                instance = go.GetComponent<ChatPanelUI>();
                SOLDERA.Sound.SoundFxManager.Instance.PlaySound(Sound.SoundIds.OPEN_PANEL_DEFAULT);
            }
            UI.MapLeftMenuUI.isChatPanelOpened = true;
            UIContextualBubble.HideAllContextualBubbles();
            UIContextualHintHeader.Hide();

            return instance;
        }

		/// <summary>
		/// Returns null when no panel exists. A non-null result also re-marks the chat panel as
		/// open, and ShowVerticalMenu calls it for the camera as well.
		/// </summary>
		public static ChatPanelUI GetInstance()
        {
            if (instance != null)
            {
                UI.MapLeftMenuUI.isChatPanelOpened = true;
            }
            return instance;
        }

		/// <summary>
		/// Clears the static reference at once, even though Unity runs OnDestroy on the destroyed
		/// object later. A Create call made in between instantiates a fresh panel. The tutorial
		/// check runs on every call, with or without a panel.
		/// </summary>
		public static void Dispose()
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
            instance = null;
            TutorialPanel.Check(null, SOLDERA.Tutorial.CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED);
        }

        // PopupListener

        public void OnAppearPopup(Popup popup)
        {
        }

        public void OnDisappearPopup(Popup popup)
        {
        }

        public void Start()
        {
            
        }

        // UIScrollViewContainer Provider

        public UIScrollViewContainer GetScrollViewContainer()
        {
            return chatScrollViewContainer;
        }

        /// <summary>
        /// Camera found under the panel root in Awake; ShowVerticalMenu uses it to place context
        /// bubbles.
        /// </summary>
        public Camera GetCamera()
        {
            return cameraReference;
        }

        // Tabs Touch

        public void OnTouchTabFaction(Transform transform)
        {
            OnLoadView(false);
        }

        public void OnTouchTabLocal(Transform transform)
        {
            OnLoadView(true);
        }

        /// <summary>
        /// Rebuilds the faction view on each faction update, so the view can move from search to
        /// chat once the player joins a faction. OnLoadView, not this handler, ends up adding the
        /// faction listeners again.
        /// </summary>
        private void OnFactionProviderUpdate()
        {
            OnLoadView(false);
        }

        /// <summary>
        /// Stops faction updates after an error. Only the next faction-side OnLoadView registers
        /// them again.
        /// </summary>
        private void OnFactionProviderError()
        {
            RemoveFactionsProviderListeners();
        }

        /// <summary>
        /// Sets all four button states to the same sprite so a tab keeps its look while hovered or
        /// pressed. The selected tab gets a coloured bullet, blue for local and pink for faction.
        /// </summary>
        private void OnCheckTabs()
        {
            if (isLocalMode)
            {
                headerTabLocalButton.normalSprite = "chat_tab_selected";
                headerTabLocalButton.hoverSprite = "chat_tab_selected";
                headerTabLocalButton.pressedSprite = "chat_tab_selected";
                headerTabLocalButton.disabledSprite = "chat_tab_selected";
                headerTabLocalBulletSprite.spriteName = "chat_bullet_blue";


                headerTabFactionButton.normalSprite = "chat_tab_normal";
                headerTabFactionButton.hoverSprite = "chat_tab_normal";
                headerTabFactionButton.pressedSprite = "chat_tab_normal";
                headerTabFactionButton.disabledSprite = "chat_tab_normal";
                headerTabFactionBulletSprite.spriteName = "chat_bullet_off";


            }
            else
            {
                headerTabLocalButton.normalSprite = "chat_tab_normal";
                headerTabLocalButton.hoverSprite = "chat_tab_normal";
                headerTabLocalButton.pressedSprite = "chat_tab_normal";
                headerTabLocalButton.disabledSprite = "chat_tab_normal";
                headerTabLocalBulletSprite.spriteName = "chat_bullet_off";


                headerTabFactionButton.normalSprite = "chat_tab_selected";
                headerTabFactionButton.hoverSprite = "chat_tab_selected";
                headerTabFactionButton.pressedSprite = "chat_tab_selected";
                headerTabFactionButton.disabledSprite = "chat_tab_selected";
                headerTabFactionBulletSprite.spriteName = "chat_bullet_pink";
            }
        }

        /// <summary>
        /// Entry point for every view change. It sets the chosen provider to fast refresh, marks
        /// its messages viewed, lets an OnLoad* method set up the widgets and reload, and then
        /// moves listeners to that provider only. Without the listener swap, update events from the
        /// inactive provider would push its messages into the view.
        /// </summary>
        private void OnLoadView(bool isLocalChat)
        {
            if (isLocalChat)
            {
                _localChatProvider.SetRefreshMode(Chat.ChatDataRefreshMode.FAST);
                _localChatProvider.SetMessagesViewed();

                OnLoadLocalChat();

                RemoveChatProviderListeners();
                RemoveFactionsProviderListeners();
                AddLocalChatProviderListeners();
            }
            else
            {
                _chatProvider.SetRefreshMode(Chat.ChatDataRefreshMode.FAST);
                _chatProvider.SetMessagesViewed();

                // The faction chat needs a faction vehicle with an active level and a loaded
                // faction list. If any of these is missing, the build prompt is shown, even for a
                // player who already has a faction.
                IVehicleOwned factionVehicle = _hqInventoryProvider.GetOwnedVehicle(VehicleType.FACTION);

                if (factionVehicle != null && factionVehicle.ActiveLevel != null && _factionsProvider.AreFactionsLoaded)
                {
                    Faction.IFaction faction = _factionsProvider.MyFaction;

                    if (faction == null)
                    {
                        OnLoadSearch();
                    }
                    else
                    {
                        OnLoadChat();
                    }
                }
                else
                {
                    OnLoadBuild();
                }

                RemoveLocalChatProviderListeners();
                AddChatProviderListeners();
                AddFactionsProviderListeners();
            }

            // Stops any running refresh loop before starting a new one, so only one
            // UpdateProperties loop runs after a view change.
            if (updateTimeCoroutine != null)
            {
                StopCoroutine(updateTimeCoroutine);
            }
            updateTimeCoroutine = StartCoroutine(UpdateProperties());

            OnCheckTabs();
        }

        // Load Build Mode

        private void OnLoadBuild()
        {
            bool isMessages = (_chatProvider.MessagesCount == 0) ;

            if (isMessages)
            {
                if (!buildBodyTransform.gameObject.activeSelf)
                {
                    buildBodyTransform.gameObject.SetActive(true);
                }
            }
            else if (buildBodyTransform.gameObject.activeSelf)
            {
                buildBodyTransform.gameObject.SetActive(false);
            }

            if (isBuildMode)
            {
                return;
            }

            buildHeaderTransform.gameObject.SetActive(true);
            searchHeaderTransform.gameObject.SetActive(false);
            chatHeaderTransform.gameObject.SetActive(false);

            loaderChatBodyHexagonal.gameObject.SetActive(false);

            UILabel buildHeaderLabel = buildHeaderTransform.FindChild("Title").GetComponent<UILabel>();
            buildHeaderLabel.text = _localizer.GetLocalizedText("CHAT_PANEL_BUILD_HEADER_TITLE", "Build a coordination vehicle to have access to the factions and chat with your allies!");

            UILabel bodyFactionLabel = buildBodyTransform.FindChild("Message").GetComponent<UILabel>();
            bodyFactionLabel.text = _localizer.GetLocalizedText("CHAT_PANEL_BUILD_BODY_MESSAGE", "Everyone's waiting\nfor you!");
            
            isBuildMode = true;
            isSearchMode = false;
            isChatMode = false;
            // The build view belongs to the faction tab, so the static flag records the faction
            // tab for the next Awake.
            isFactionMode = true;
            isLocalMode = false;
            
            LoadMessages();
        }

        /// <summary>
        /// Holds off the reload 0.25 seconds and cancels any earlier pending one, so several view
        /// changes in a row end in a single reload. Invoke finds the method by name, so renaming
        /// OnLoadMessages breaks this and the cancel in OnDestroy.
        /// </summary>
        public void LoadMessages()
        {
            this.CancelInvoke("OnLoadMessages");
            this.Invoke("OnLoadMessages", 0.25f);
        }

        /// <summary>
        /// Replaces the whole scroll content with the active provider's messages, keeping only the
        /// types IsValidMessageType accepts. The hexagonal loader appears only when the list is
        /// empty and that provider has not loaded data yet; OnChatUpdated hides it again.
        /// </summary>
        public void OnLoadMessages()
        {
            chatScrollViewContainer.Unload();
            IList<System.Object> list = new List<System.Object>();
            IEnumerator<Chat.IChatMessage> messages = isLocalMode ? _localChatProvider.GetMessages() : _chatProvider.GetMessages();

            while (messages.MoveNext())
            {
                Chat.IChatMessage message = messages.Current;
                if ( IsValidMessageType( message.Type ))
                {
				    list.Add(message);
                }
			}

			chatScrollViewContainer.Load(list);

            if (isLocalMode && !_localChatProvider.IsDataLoaded && list.Count == 0)
            {
                loaderChatBodyHexagonal.gameObject.SetActive(true);
            }
            else if (!isLocalMode && !_chatProvider.IsDataLoaded && list.Count == 0)
            {
                loaderChatBodyHexagonal.gameObject.SetActive(true);
            }
        }

        // Search Load Mode

        private void OnLoadSearch()
        {
            if (isSearchMode)
            {
                return;
            }

            buildHeaderTransform.gameObject.SetActive(false);
            buildBodyTransform.gameObject.SetActive(false);
            searchHeaderTransform.gameObject.SetActive(true);
            chatHeaderTransform.gameObject.SetActive(false);

            loaderChatBodyHexagonal.gameObject.SetActive(false);

            UILabel searchHeaderLabel = searchHeaderTransform.FindChild("Title").GetComponent<UILabel>();
            searchHeaderLabel.text = _localizer.GetLocalizedText("CHAT_PANEL_SEARCH_HEADER_TITLE", "Join or create a faction to chat with your allies!");

            UILabel searchButtonLabel = searchHeaderTransform.FindChild("SearchButton").GetComponentInChildren<UILabel>();
            searchButtonLabel.text = _localizer.GetLocalizedText("BUTTON_FACTION_SEARCH", "FIND A FACTION");
            
            isBuildMode = false;
            isSearchMode = true;
            isChatMode = false;
            isFactionMode = true;
            isLocalMode = false;

            LoadMessages();
        }

        /// <summary>
        /// Opens the faction popup on its find tab and then closes the chat panel through Dispose.
        /// </summary>
        public void OnTouchSearchFaction(Transform transform)
        {
            UIContextualHintHeader.Hide();
            PopupUserFaction popupUserFaction = PopupManager.GetInstance().CreatePopupUserFaction();
            popupUserFaction.SelectFindFactionTab();
            Dispose();
        }
                
        /// <summary>
        /// Whitelist of the message types this panel can draw. Any other type is left out of the
        /// full reload and skipped in the added and removed lists of OnChatUpdated.
        /// </summary>
        public bool IsValidMessageType( Chat.ChatMessageType type )
        {
            if (  type != Chat.ChatMessageType.NORMAL
               && type != Chat.ChatMessageType.DIRECT
               && type != Chat.ChatMessageType.PLAYER_INVITATION_SENT
               && type != Chat.ChatMessageType.PLAYER_INVITATION_REFUSED
               && type != Chat.ChatMessageType.PLAYER_INVITATION_ACCEPTED
               && type != Chat.ChatMessageType.PLAYER_PENDING_REQUEST
               && type != Chat.ChatMessageType.PLAYER_REQUEST_REFUSED
               && type != Chat.ChatMessageType.PLAYER_REQUEST_ACCEPTED
               && type != Chat.ChatMessageType.PLAYER_LEADER_QUIT
               && type != Chat.ChatMessageType.PLAYER_QUIT
               && type != Chat.ChatMessageType.PLAYER_EXCLUDED
               && type != Chat.ChatMessageType.PLAYER_WELCOMING
               && type != Chat.ChatMessageType.PLAYER_ROLE_UPGRADE
               && type != Chat.ChatMessageType.PLAYER_ROLE_DOWNGRADE
               && type != Chat.ChatMessageType.PENDING_INVITATION
               && type != Chat.ChatMessageType.REQUEST_SENT
               && type != Chat.ChatMessageType.REQUEST_REFUSED
               && type != Chat.ChatMessageType.PLAYER_EXCLUDED
               && type != Chat.ChatMessageType.PLAYER_JOINED
               && type != Chat.ChatMessageType.FACTION_WAR_REINFORCEMENT
               && type != Chat.ChatMessageType.FACTION_WAR_VICTORY
               && type != Chat.ChatMessageType.FACTION_WAR_DEFEAT
               && type != Chat.ChatMessageType.FACTION_WAR_FORFEIT
               && type != Chat.ChatMessageType.FACTION_WAR_AUTOFORFEIT
               && type != Chat.ChatMessageType.SECTOR_FOCUS
               && type != Chat.ChatMessageType.WORLD_LEADERBOARD_REWARD
               && type != Chat.ChatMessageType.WORLD_LEADERBOARD_NO_REWARD
               && type != Chat.ChatMessageType.FACTION_WAR_DEFEND_VICTORY
               && type != Chat.ChatMessageType.FACTION_WAR_DEFEND_DEFEAT
               && type != Chat.ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED
               && type != Chat.ChatMessageType.EXCLUSION
               && type != Chat.ChatMessageType.INFOBUG
               && type != Chat.ChatMessageType.ADMIN
               && type != Chat.ChatMessageType.EVENT_REWARD )
            {
                return false;
            }
            return true;
        }

        // Local Chat Mode

        private void OnLoadLocalChat()
        {
            if (isLocalMode)
            {
                return;
            }

            buildHeaderTransform.gameObject.SetActive(false);
            buildBodyTransform.gameObject.SetActive(false);
            searchHeaderTransform.gameObject.SetActive(false);
            chatHeaderTransform.gameObject.SetActive(true);
            
            chatHeaderViewLocalTransform.gameObject.SetActive(true);
            chatHeaderViewFactionTransform.gameObject.SetActive(false);

            loaderChatBodyHexagonal.gameObject.SetActive(false);

            UILabel chatHeaderSendLabel = chatHeaderTransform.FindChild("SendButton").GetComponentInChildren<UILabel>();
            chatHeaderSendLabel.text = _localizer.GetLocalizedText("BUTTON_SEND", "SEND");

            UILabel chatHeaderLocalLabel = chatHeaderViewLocalTransform.GetComponentInChildren<UILabel>();
            Chat.LocalChatManager localChatManager = (Chat.LocalChatManager)_localChatProvider;
            chatHeaderLocalLabel.text = localChatManager.RegionName;
            
            isBuildMode = false;
            isSearchMode = false;
            isChatMode = false;
            isFactionMode = false;
            isLocalMode = true;

            LoadMessages();
        }

        // Chat Mode

        private void OnLoadChat()
        {
            if (isChatMode)
            {
                return;
            }

            buildHeaderTransform.gameObject.SetActive(false);
            buildBodyTransform.gameObject.SetActive(false);
            searchHeaderTransform.gameObject.SetActive(false);
            chatHeaderTransform.gameObject.SetActive(true);
            
            chatHeaderViewLocalTransform.gameObject.SetActive(false);
            chatHeaderViewFactionTransform.gameObject.SetActive(true);
            
            loaderChatBodyHexagonal.gameObject.SetActive(false);

            GameObject blazonUI = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            blazonUI.transform.parent = chatMessageBlazonWidget.transform;
            UIBlazon blazon = blazonUI.GetComponent<UIBlazon>();
            blazon.SetData(null);

            chatMessageFactionLabel.text = _factionsProvider.MyFaction.FactionName;

            UILabel chatHeaderSendLabel = chatHeaderTransform.FindChild("SendButton").GetComponentInChildren<UILabel>();
            chatHeaderSendLabel.text = _localizer.GetLocalizedText("BUTTON_SEND", "SEND");

            isBuildMode = false;
            isSearchMode = false;
            isChatMode = true;
            isFactionMode = true;
            isLocalMode = false;

            LoadMessages();
        }

        /// <summary>
        /// A failed fetch only unblocks the input; the typed text stays so the user can send it
        /// again.
        /// </summary>
        private void OnErrorChatMessage()
        {
            HideChatMessageSendLoader();
        }

        /// <summary>
        /// Runs on the provider's posted event and resets the input, reply target and sector. The
        /// send loader stays up until the next update or error event hides it.
        /// </summary>
        private void OnPostChatMessage()
        {
            CleanMessage();
        }

        /// <summary>
        /// Applies a chat update as a change set: added messages are pushed and removed ones
        /// pulled, filtered the same way as the full reload. The loaders are hidden for any event
        /// type, including ones that are not ChatEvents.
        /// </summary>
        private void OnChatUpdated(IEventData target)
        {
            if (target is Chat.ChatEvent)
            {
                Chat.ChatEvent chatEvent = (Chat.ChatEvent)target;
                IEnumerator<Chat.IChatMessage> addedMessages = chatEvent.GetAddedMessages();
                IEnumerator<Chat.IChatMessage> removedMessages = chatEvent.GetRemovedMessages();

                if (addedMessages != null)
                {
                    while (addedMessages.MoveNext())
                    {
                        Chat.IChatMessage message = addedMessages.Current;
                        if ( IsValidMessageType(message.Type ))
                        {
                            chatScrollViewContainer.Push(message);
                        }
                    }
                }

                if (removedMessages != null)
                {
                    while (removedMessages.MoveNext())
                    {
                        Chat.IChatMessage message = removedMessages.Current;
                        if (IsValidMessageType(message.Type))
                        {
                            chatScrollViewContainer.Pull(message);
                        }
                    }
                }
            }

            HideChatMessageSendLoader();
            loaderChatBodyHexagonal.gameObject.SetActive(false);
            
            // In the build view the body's visibility depends on the message count, so OnLoadBuild
            // runs again to recheck it. Its isBuildMode guard skips the rest of the setup.
            if (isBuildMode)
            {
                OnLoadBuild();
            }
        }
        /// <summary>
        /// Waits 60 seconds, has every visible row refresh its properties, then starts a fresh copy
        /// of itself and stores the new handle. The result is a repeating refresh that OnLoadView
        /// and OnDestroy stop through updateTimeCoroutine.
        /// </summary>
        public IEnumerator UpdateProperties()
        {
            yield return new WaitForSeconds(60f);

            ChatPanelItemUI[] chatPanelItemUIs = chatScrollViewContainer.GetComponentsInChildren<ChatPanelItemUI>();
            if ( chatPanelItemUIs != null )
            {
                for (int i = 0; i < chatPanelItemUIs.Length; ++i)
                {
                    chatPanelItemUIs[i].UpdateProperties();
                }
            }

            if ( updateTimeCoroutine != null )
            {
                StopCoroutine(updateTimeCoroutine);
            }
            updateTimeCoroutine = StartCoroutine(UpdateProperties());
        }

        // Chat Message

        private void ShowChatMessageSendLoader()
        {
            chatMessageInput.enabled = false;
            chatMessageBoxCollider.enabled = false;
            chatSendButton.gameObject.SetActive(false);
            chatSendLoader.gameObject.SetActive(true);
        }

        private void HideChatMessageSendLoader()
        {
            chatMessageInput.enabled = true;
            chatMessageBoxCollider.enabled = true;
            chatSendButton.gameObject.SetActive(true);
            chatSendLoader.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reads the label text, not the input's value, and returns null while the placeholder is
        /// shown. The text is trimmed and its newlines become spaces, so "  hi\nthere " becomes "hi
        /// there".
        /// </summary>
        public string GetChatMessage()
        {
            if (chatMessageLabel == null || chatMessageLabel.text == CHAT_MESSAGE_PLACE_HOLDER)
            {
                return null;
            }

            string message = chatMessageLabel.text.Trim();
            message = StringUtility.ReplaceNewlines( message, " " );
            return message;
        }

        /// <summary>
        /// Accepts a message that is not the placeholder and whose length lies between the minimum
        /// and maximum constants, both inclusive. A null message is rejected. Despite its name,
        /// minimum holds the message length.
        /// </summary>
        public bool IsValidChatMessage(string message)
        {
            if (message == null)
            {
                return false;
            }

            int minimum = message.Length;

            bool isDefault = (string.Compare(message, CHAT_MESSAGE_PLACE_HOLDER) == 0);
            if (!isDefault && minimum >= ZZConstants.CHAT_MESSAGE_CHARACTERS_MINIMUM && minimum <= ZZConstants.CHAT_MESSAGE_CHARACTERS_MAXIMUM)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selecting the input clears it and the stored author id. replyToChatMessage is kept, so a
        /// reply picked through ReplyToChatMessage, which selects the input, survives this step.
        /// </summary>
        public void OnSelectionChatInput(UIInput input)
        {
            chatMessageInput.value = string.Empty;
            replyToChatMessageAuthorID = null;
        }

        /// <summary>
        /// On deselection a pending reply message turns into its author id and the message is
        /// dropped. The author id then stays until the next selection or CleanMessage.
        /// </summary>
        public void OnDeselectionChatInput(UIInput input)
        {
            if (replyToChatMessage != null)
            {
                replyToChatMessageAuthorID = replyToChatMessage.AuthorUserId;
            }
            replyToChatMessage = null;
        }

        /// <summary>
        /// Only restyles the send button: green for a sendable message, default otherwise. The
        /// label argument is not read.
        /// </summary>
        public void OnChangeChatMessage(Transform label)
        {
            string message = chatMessageLabel.text;
            if (IsValidChatMessage(message))
            {
                chatSendButton.normalSprite = "button_green_thin";
            }
            else
            {
                chatSendButton.normalSprite = "button_default_thin";
            }
        }

        /// <summary>
        /// Returning '\0' rejects the typed character. A character is dropped when its
        /// one-character string equals Environment.NewLine. Whitespace is dropped when the text is
        /// empty or already ends in whitespace. Example: typing a space after "hi" is kept, but a
        /// second space after "hi " is rejected. Only the end of the text is checked, not the
        /// character at charIndex.
        /// </summary>
        public char OnValidateChatMessageCharacter(string text, int charIndex, char addedChar)
        {
            string lastChar = string.Empty;
            if (text.Length > 0)
            {
                lastChar = text.Substring(text.Length - 1, 1);
            }

            if (addedChar.ToString() == Environment.NewLine)
            {
                return '\0';
            }

            if (char.IsWhiteSpace(addedChar) && lastChar.Trim().Length == 0)
            {
                return '\0';
            }

            return addedChar;
        }

        /// <summary>
        /// Opens the player's faction popup; the returned popup is not used further.
        /// </summary>
        public void OnToucheViewFaction(Transform transform)
        {
            UIContextualHintHeader.Hide();
            PopupUserFaction popupUserFaction = PopupManager.GetInstance().CreatePopupUserFaction();
        }

        /// <summary>
        /// Sends with a fixed priority: a reply target makes a direct message, else a set sector
        /// makes a sector message, else a plain message goes to the active provider. The input is
        /// blocked only if the provider reports the post as started. The callback fires for any
        /// valid message.
        /// </summary>
        public void OnTouchSendChatMessage(Transform transform)
        {
            UIContextualHintHeader.Hide();

            string message = GetChatMessage();

            if (!IsValidChatMessage(message))
            {
                return;
            }

            bool isPosting = false;

            // Copies the author now in case the input was never deselected after
            // ReplyToChatMessage set the target.
            if (replyToChatMessage != null)
            {
                replyToChatMessageAuthorID = replyToChatMessage.AuthorUserId;
            }

            if (replyToChatMessageAuthorID != null)
            {
                if (isLocalMode)
                {
                    isPosting = _localChatProvider.PostChatDirectMessage(replyToChatMessageAuthorID, message);
                }
                else
                {
                    isPosting = _chatProvider.PostChatDirectMessage(replyToChatMessageAuthorID, message);
                }
            }
            else if (sectorID != -1L)
            {
                if (isLocalMode)
                {
                    isPosting = _localChatProvider.PostChatSectorMessage(sectorID, message);
                }
                else
                {
                    isPosting = _chatProvider.PostChatSectorMessage(sectorID, message);
                }
            }
            else
            {
                if (isLocalMode)
                {
                    isPosting = _localChatProvider.PostChatSimpleMessage(message);
                }
                else
                {
                    isPosting = _chatProvider.PostChatSimpleMessage(message);
                }
            }

            if (isPosting)
            {
                ShowChatMessageSendLoader();
            }

            if (OnSendChatMessage != null)
            {
                OnSendChatMessage(message);
            }
        }

        /// <summary>
        /// Clears all send state after a successful post, so the next message goes out as a plain
        /// one unless a new reply or sector is chosen.
        /// </summary>
        private void CleanMessage()
        {
            replyToChatMessage = null;
            replyToChatMessageAuthorID = null;
            chatMessageInput.value = string.Empty;
            sectorID = -1L;
            chatMessageInput.RemoveFocus();
        }

        /// <summary>
        /// Welcome messages can't be reply targets, but the input is still focused for them.
        /// Setting isSelected is what runs OnSelectionChatInput and clears any older author id.
        /// </summary>
        public void ReplyToChatMessage(Chat.IChatMessage message)
        {
            if (message.Type != Chat.ChatMessageType.PLAYER_WELCOMING)
            {
                replyToChatMessage = message;
            }
            chatMessageInput.isSelected = true;
        }

        // UI Provider

        public long GetChildID(object data, int index)
        {
            Chat.IChatMessage message = (Chat.IChatMessage)data;
            return message.MessageId;
        }

        /// <summary>
        /// Picks a base height and a one-line body height from the message type, then measures the
        /// body in the hidden dummy label and adds any extra height. Example: a faction user
        /// message has base 109 and offset 20; a body measuring 56 adds 36 for a row of 145, and
        /// one measuring 14 stays at 109. Messages that match no branch keep the ChatPanelItemUI
        /// constants. The branch order must match GetChildTransform so each height fits its prefab.
        /// </summary>
        public Primitive.Size GetChildSize(object data, int index)
        {
            Chat.IChatMessage message = (Chat.IChatMessage)data;

            int basicHeight = ChatPanelItemUI.HEIGHT;
            int normalOffset = ChatPanelItemUI.MESSAGE_BOX_HEIGHT;

            if (message.Type == Chat.ChatMessageType.PLAYER_WELCOMING)
            {
                basicHeight = 161;
                normalOffset = 20;
            }
            else if (message.Type == Chat.ChatMessageType.PLAYER_PENDING_REQUEST || message.Type == Chat.ChatMessageType.PENDING_INVITATION )
            {
                basicHeight = 161;
                normalOffset = 20;
            }
            else if (message.Type == Chat.ChatMessageType.FACTION_WAR_REINFORCEMENT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_VICTORY
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEAT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_FORFEIT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_AUTOFORFEIT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEND_VICTORY
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEND_DEFEAT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED )
            {
                basicHeight = 161;
                normalOffset = 20;
            }
            else if (message.Type == Chat.ChatMessageType.WORLD_LEADERBOARD_REWARD )
            {
                basicHeight = 165;
                normalOffset = 20;
            }
            else if (message.Type == Chat.ChatMessageType.WORLD_LEADERBOARD_NO_REWARD )
            {
                basicHeight = 111;
                normalOffset = 20;
            }
            else if ( message.Type == Chat.ChatMessageType.INFOBUG )
            {
                basicHeight = 165;
                normalOffset = 20;
            }
            else if (message.Type == Chat.ChatMessageType.ADMIN )
            {
                basicHeight = 111;
                normalOffset = 20;
            }
            else if ( message.Type == Chat.ChatMessageType.EVENT_REWARD )
            {
                basicHeight = 165;
                normalOffset = 20;
            }
            else if (message.AuthorUserId != null && message.SectorId != -1L)
            {
                basicHeight = 161;
                normalOffset = 20;
            }
            else if (message.AuthorUserId != null)
            {
                if (isLocalMode)
                {
                    if (message.SenderIsInFaction || message.SenderIsInvitableInAFaction)
                    {
                        basicHeight = 109;
                        normalOffset = 20;
                    }
                    else
                    {
                        basicHeight = 109;
                        normalOffset = 20;
                    }
                }
                else
                {
                    basicHeight = 109;
                    normalOffset = 20;
                }
            }

            // Setting the text makes the dummy label report the wrapped height of this body, which
            // the next line reads.
            chatMessageDummy.text = message.Body;
            int additionalOffset = chatMessageDummy.height - normalOffset;
            Primitive.Size size = Primitive.Size.Zero();
            size.height = basicHeight;
            if (additionalOffset > 0)
            {
                size.height += additionalOffset;
            }

            return size;
        }

        public int GetChildOffset(object data, int index)
        {
            return 0;
        }

        /// <summary>
        /// Maps each message to a pooled row prefab with the same branch order as GetChildSize.
        /// Messages that match no branch, such as ones with no author, use the default item prefab.
        /// </summary>
        public Transform GetChildTransform(object data, int index)
        {
            Chat.IChatMessage message = (Chat.IChatMessage)data;

            string pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_UI_PREFAB;
            if (message.Type == Chat.ChatMessageType.PLAYER_WELCOMING)
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_USER_REPLY_UI_PREFAB;
            }
            else if (message.Type == Chat.ChatMessageType.PLAYER_PENDING_REQUEST || message.Type == Chat.ChatMessageType.PENDING_INVITATION )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_USER_DECISION_UI_PREFAB;
            }
            else if (message.Type == Chat.ChatMessageType.FACTION_WAR_REINFORCEMENT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_VICTORY
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEAT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_FORFEIT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_AUTOFORFEIT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEND_VICTORY
                || message.Type == Chat.ChatMessageType.FACTION_WAR_DEFEND_DEFEAT
                || message.Type == Chat.ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_SECTOR_COMBAT_UI_PREFAB;
            }
            else if (message.Type == Chat.ChatMessageType.WORLD_LEADERBOARD_REWARD )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_SECTOR_REWARD_UI_PREFAB;
            }
            else if (message.Type == Chat.ChatMessageType.WORLD_LEADERBOARD_NO_REWARD )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_SECTOR_NO_REWARD_UI_PREFAB;
            }
            else if ( message.Type == Chat.ChatMessageType.INFOBUG )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_ADMIN_REWARD_UI_PREFAB;
            }
            else if ( message.Type == Chat.ChatMessageType.ADMIN )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_ADMIN_NO_REWARD_UI_PREFAB;
            }
            else if ( message.Type == Chat.ChatMessageType.EVENT_REWARD )
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_EVENT_REWARD_UI_PREFAB;
            }
            else if (message.AuthorUserId != null && message.SectorId != -1L)
            {
                pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_SECTOR_USER_UI_PREFAB;
            }
            else if (message.AuthorUserId != null)
            {
                // In the local chat, senders who are in a faction or can be invited to one get a
                // different row prefab from those who can't.
                if (isLocalMode)
                {
                    if (message.SenderIsInFaction || message.SenderIsInvitableInAFaction)
                    {
                        pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_USER_LOCAL_UI_PREFAB;
                    }
                    else
                    {
                        pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_USER_LOCAL_NO_FACTION_VEHICLE_UI_PREFAB;
                    }
                }
                else
                {
                    pooledName = ZZConstants.FILENAME_CHAT_PANEL_ITEM_USER_UI_PREFAB;
                }
            }

            return PoolUtility.GetInstance().Pool(pooledName).transform;
        }

        /// <summary>
        /// Pooled rows are reused, so the touch handler is set when a row appears and cleared when
        /// it disappears. This keeps a recycled row from calling back with stale data.
        /// </summary>
        public void OnChildAppear(UIScrollViewContainerChild child, int index)
        {
            if (child is ChatPanelItemUI)
            {
                ChatPanelItemUI item = (ChatPanelItemUI)child;
                item.OnSelect = OnTouchMessage;
            }
        }

        public void OnChildDisappear(UIScrollViewContainerChild child, int index)
        {
            if (child is ChatPanelItemUI)
            {
                ChatPanelItemUI item = (ChatPanelItemUI)child;
                item.OnSelect = null;
            }
        }

        public bool IsLocalMode
        {
            get
            {
                return isLocalMode;
            }
        }

        /// <summary>
        /// Types without a context menu are ignored. For the rest, the event is dispatched with the
        /// touched row and ShowVerticalMenu as its success callback; whoever handles it decides
        /// which buttons apply and calls back with them.
        /// </summary>
        public void OnTouchMessage(ChatPanelItemUI item)
        {
            UIContextualHintHeader.Hide();
            if (item.GetData() == null)
            {
                return;
            }

            Chat.IChatMessage message = (Chat.IChatMessage)item.GetData();

            if (message.Type == Chat.ChatMessageType.PLAYER_WELCOMING
                || message.Type == Chat.ChatMessageType.PLAYER_PENDING_REQUEST
                || message.Type == Chat.ChatMessageType.PENDING_INVITATION
                || message.Type == Chat.ChatMessageType.ADMIN
                || message.Type == Chat.ChatMessageType.INFOBUG
                || message.Type == Chat.ChatMessageType.EVENT_REWARD )
            {
                return;
            }
            UIContextualBubble.HideAllContextualBubbles();
            
            evtVertContextualMenu.Item = item;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            FrontDispatcher.DispatchEvent ("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
            
        }

        /// <summary>
        /// Builds the bubble from the button list it receives, giving each button a tag from 100 to
        /// 107 that OnTouchContextualBubbleButton maps back to an action. The bubble is created
        /// hidden and shown only if at least one known button was added. It then sits half the
        /// row's height below the row's centre; for a row 120 high the offset is -60.
        /// </summary>
        public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, System.Object item)
        {
            UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();
            bubble.Hide();

            if (item is ChatPanelItemUI && buttonsList.Count > 0)
            {
                ChatPanelItemUI chatItem = item as ChatPanelItemUI;
                string buttonText = string.Empty;
                UIContextualBubbleButton.Color buttonColor = UIContextualBubbleButton.Color.Default;
                bool isMenuOk = false;
                
                bubble.SetData(chatItem.GetData());

                for (int i = 0; i < buttonsList.Count; ++i)
                {
                    switch (buttonsList[i])
                    {
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW:
                            buttonText = _localizer.GetLocalizedText("BUTTON_VIEW", "VIEW");
                            buttonColor = UIContextualBubbleButton.Color.Green;
                            bubble.AddButton(buttonText, buttonColor, 100);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE:
                            buttonText = _localizer.GetLocalizedText("BUTTON_EXCLUDE", "EXCLUDE");
                            buttonColor = UIContextualBubbleButton.Color.Red;
                            bubble.AddButton(buttonText, buttonColor, 101);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
                            buttonText = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
                            buttonColor = UIContextualBubbleButton.Color.Violet;
                            bubble.AddButton(buttonText, buttonColor, 102);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE:
                            buttonText = _localizer.GetLocalizedText("BUTTON_PROMOTE", "PROMOTE TO LIEUTENANT");
                            buttonColor = UIContextualBubbleButton.Color.Green;
                            bubble.AddButton(buttonText, buttonColor, 103);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE:
                            buttonText = _localizer.GetLocalizedText("BUTTON_DOWNGRADE", "DOWNGRADE TO MEMBER");
                            buttonColor = UIContextualBubbleButton.Color.Orange;
                            bubble.AddButton(buttonText, buttonColor, 104);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.REPORT:
                            buttonText = _localizer.GetLocalizedText("BUTTON_REPORT", "REPORT");
                            buttonColor = UIContextualBubbleButton.Color.Red;
                            bubble.AddButton(buttonText, buttonColor, 105);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE:
                            buttonText = _localizer.GetLocalizedText("BUTTON_INVITE", "INVITE");
                            buttonColor = UIContextualBubbleButton.Color.Green;
                            bubble.AddButton(buttonText, buttonColor, 106);
                            isMenuOk = true;
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                            buttonText = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                            buttonColor = UIContextualBubbleButton.Color.Blue;
                            bubble.AddButton(buttonText, buttonColor, 107);
                            isMenuOk = true;
                            break;
                            
                        default:
                            break;
                    }
                }

                if(isMenuOk)
                {
                    bubble.OnButton = OnTouchContextualBubbleButton;
                    bubble.OnBackground = OnTouchContextualBubbleBackground;

                    Vector3 position = Vector3.zero;
                    position.y = -(chatItem.GetComponent<UIWidget>().height / 2);
                    bubble.Show(chatItem.transform, position, GetInstance().GetCamera());
                }
            }
        }

        /// <summary>
        /// When the message has no faction tag and the player has a faction, the author is looked
        /// up as a member of the player's faction and the shared factionEvent is filled for later
        /// actions. Tags 103 and 104 send factionEvent as it stands, so they depend on that lookup
        /// or on values an earlier action left in it.
        /// </summary>
        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {
            UIContextualHintHeader.Hide();
            Chat.IChatMessage message = (Chat.IChatMessage)bubble.GetData();
            string messageFactionTag = message.FactionTag;

            Faction.IFactionUserDataProvider member = null;
            if (messageFactionTag == null && _factionsProvider.MyFaction != null)
            {
                member = _factionsProvider.MyFaction.GetMember(message.AuthorUserId);
                messageFactionTag = _factionsProvider.MyFaction.FactionTag;
                factionEvent.FactionActionHandler = this;
                factionEvent.UserId = message.AuthorUserId;
                factionEvent.FactionUser = member;
            }

            // View: a tag equal to the player's own faction opens the faction popup, and any other
            // tag, null included, opens the faction info popup for it.
            if (button.GetTag() == 100)
            {
                if (messageFactionTag != null && _factionsProvider.MyFaction != null && messageFactionTag.CompareTo(_factionsProvider.MyFaction.FactionTag) == 0)
                {
                    PopupUserFaction popupUserFaction = PopupManager.GetInstance().CreatePopupUserFaction();
                }
                else
                {
                    PopupManager.GetInstance().CreatePopupFactionInfo(messageFactionTag);
                }
            }
            else if (button.GetTag() == 101)
            {
                popup = PopupManager.GetInstance().CreatePopupFactionUserExclude(member);
                popup.OnYes = OnConfirmExcludeUser;
                popup.OnNo = OnTouchNoExclude;
            }
            else if (button.GetTag() == 102)
            {
                ReplyToChatMessage((Chat.IChatMessage)bubble.GetData());
            }
            else if (button.GetTag() == 103)
            {
                frontDispatcher.DispatchEvent("EVT_CTR_FACTION_UPGRADE_MEMBER", factionEvent);
            }
            else if (button.GetTag() == 104)
            {
                frontDispatcher.DispatchEvent("EVT_CTR_FACTION_DOWNGRADE_MEMBER", factionEvent);
            }
            else if (button.GetTag() == 105)
            {
                popupReport = PopupManager.GetInstance().CreatePopupReportMessage((Chat.IChatMessage)bubble.GetData());
                popupReport.OnYes = OnTouchReportMessage;
            }
            else if (button.GetTag() == 106)
            {
                factionEvent.FactionActionHandler = this;
                factionEvent.UserId = message.AuthorUserId;
                frontDispatcher.DispatchEvent("EVT_CTR_FACTION_INVITE", factionEvent);
            }
            else if (button.GetTag() == 107)
            {
                PopupManager.GetInstance().CreatePopupFactionInfo(message.FactionTag);
            }

            // The bubble is hidden after any button, including tags that match no branch.
            bubble.Hide();
        }

        /// <summary>
        /// Reports through the local chat provider whichever tab is shown. The message comes from
        /// the popup's data, which CreatePopupReportMessage received in
        /// OnTouchContextualBubbleButton.
        /// </summary>
        public void OnTouchReportMessage(Popup popup)
        {
            Chat.IChatMessage message = (Chat.IChatMessage)popup.GetData();

            if (message != null && _localChatProvider != null)
            {
                _localChatProvider.ReportChatMessage(message.MessageId);
            }

            popup.Hide();

            popupReport = null;
        }

        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            UIContextualHintHeader.Hide();
        }

        /// <summary>
        /// The popup's data must be a FactionUserData, or the cast throws. Its user id becomes the
        /// target of the exclude event.
        /// </summary>
        private void OnConfirmExcludeUser(Popup popup)
        {
            Faction.FactionUserData userData = (Faction.FactionUserData)popup.GetData();
            factionEvent.FactionActionHandler = this;
            factionEvent.UserId = userData.UserId;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_EXCLUDE_MEMBER", factionEvent);
            popup.Hide();
        }

        public void OnTouchNoExclude(Popup popup)
        {
            UIContextualHintHeader.Hide();
            popup.Hide();
        }

        /// <summary>
        /// The cancel callback gets the panel root before Dispose destroys it.
        /// </summary>
        public void OnTouchCancel(Transform transform)
        {
            UIContextualHintHeader.Hide();

            if (OnCancel != null)
            {
                OnCancel(root);
            }

            Dispose();
        }

        /// <summary>
        /// Prepares a sector message: it clears the input and any older author id and stores the
        /// sector. A reply picked afterwards still wins over the sector when sending.
        /// </summary>
        public void InitMessageSector(ISector sector)
        {
            chatMessageInput.value = String.Empty;
            chatMessageInput.isSelected = true;
            replyToChatMessageAuthorID = null;

            sectorID = sector.SectorId;
        }

        public void OnFactionActionServerCallStart(Faction.FactionActionType actionType)
        {
        }

        public void OnFactionActionError(Faction.FactionActionType actionType, CallError error)
        {
        }

        public void OnFactionActionSuccess(Faction.FactionActionType actionType, IEventData data, string successEventType)
        {
        }

        // Update

        public void Update()
        {
            
        }

        // private variable event listeners

        private void AddLocalChatProviderListeners()
        {
            RemoveLocalChatProviderListeners();
            _localChatProvider.AddEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            _localChatProvider.AddEventListener("EVT_CHAT_ON_ERROR_GET", OnErrorChatMessage);
            _localChatProvider.AddEventListener("EVT_CHAT_POSTED", OnPostChatMessage);
        }

        private void RemoveLocalChatProviderListeners()
        {
            _localChatProvider.RemoveEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            _localChatProvider.RemoveEventListener("EVT_CHAT_ON_ERROR_GET", OnErrorChatMessage);
            _localChatProvider.RemoveEventListener("EVT_CHAT_POSTED", OnPostChatMessage);
        }

        private void AddChatProviderListeners()
        {
            RemoveChatProviderListeners();
            _chatProvider.AddEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            _chatProvider.AddEventListener("EVT_CHAT_ON_ERROR_GET", OnErrorChatMessage);
            _chatProvider.AddEventListener("EVT_CHAT_POSTED", OnPostChatMessage);
        }

        private void RemoveChatProviderListeners()
        {
            _chatProvider.RemoveEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            _chatProvider.RemoveEventListener("EVT_CHAT_ON_ERROR_GET", OnErrorChatMessage);
            _chatProvider.RemoveEventListener("EVT_CHAT_POSTED", OnPostChatMessage);
        }

        /// <summary>
        /// Unlike the chat providers, the factions provider is null-checked here, so a missing
        /// faction service skips the listeners instead of throwing.
        /// </summary>
        private void AddFactionsProviderListeners()
        {
            RemoveFactionsProviderListeners();

            if (_factionsProvider != null)
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionProviderUpdate);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionProviderError);
            }
        }

        private void RemoveFactionsProviderListeners()
        {
            if (_factionsProvider != null)
            {
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionProviderUpdate);
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionProviderError);
            }
        }

        #region Destruction
		
        /// <summary>
        /// Undoes everything the panel set up: pending reload, popups, fast refresh (back to normal
        /// on both providers), scroll provider, bubbles, refresh loop, input hooks, listeners and
        /// popup listener. isFactionMode is left as it was, so the next panel opens on the same
        /// tab.
        /// </summary>
        public void OnDestroy()
        {
            this.CancelInvoke("OnLoadMessages");

            isBuildMode = false;
            isSearchMode = false;
            isChatMode = false;
            isLocalMode = false;

            if (popup != null)
            {
                popup.Hide();
                popup = null;
            }

            if (popupReport != null)
            {
                popupReport.Hide();
                popupReport = null;
            }

            _localChatProvider.SetRefreshMode(Chat.ChatDataRefreshMode.NORMAL);
            _localChatProvider.SetMessagesViewed();
            _chatProvider.SetRefreshMode(Chat.ChatDataRefreshMode.NORMAL);
            _chatProvider.SetMessagesViewed();

            chatScrollViewContainer.SetChildrenProvider(null);
            UIContextualBubble.HideAllContextualBubbles();

            if (updateTimeCoroutine != null)
            {
                StopCoroutine(updateTimeCoroutine);
            }

            replyToChatMessage = null;
            replyToChatMessageAuthorID = null;
            chatMessageInput.OnSelection = null;
            chatMessageInput.OnDeselection = null;
            
            RemoveLocalChatProviderListeners();
            RemoveChatProviderListeners();
            RemoveFactionsProviderListeners();

            SOLDERA.Sound.SoundFxManager.Instance.PlaySound( Sound.SoundIds.OPEN_PANEL_DEFAULT );

            PopupManager.GetInstance().RemoveListener(this);
        }

        #endregion

        /// <summary>
        /// Shared by Create, GetInstance, Dispose and Awake. Dispose clears it, and Awake sets it
        /// again for any newly instantiated panel.
        /// </summary>
        private static ChatPanelUI instance = null;
    }
}
