/*
 * Shows one faction in a popup: a header row for the faction, followed by one row per member in a
 * scroll view. While the faction list is still loading, or after an error, a loader is shown
 * instead. Awake registers this class as the scroll container's child provider and subscribes to
 * the faction provider's update and error events, and OnDestroy removes those listeners. Taps on
 * member rows and on the header open a contextual bubble or confirmation popups, which end as
 * events on the front dispatcher carrying one shared FactionEvent. Chat text is typed on the touch
 * keyboard and posted from Update once the keyboard reports done.
 */
using Com.NordeVo.Localization;
using SOLDERA.Primitive;
using SOLDERA.Utility;
using Faction;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Chat;
using SOLDERA.Map;
using UnityEngine;

namespace SOLDERA.UI
{
/// <summary>
/// The popup faction info
/// </summary>
public class PopupFactionInfo : PopupBasic, IFactionActionHandler, UIScrollViewContainerChildProvider
{

    private Plugin plugin;
    private Transform root;
    private Transform mainTransform;
    private UIScrollView mainScrollView;
    private UIScrollViewContainer mainScrollViewContainer;
    private Transform loaderTransform;
    private Transform loaderAnimation;
    private Transform loaderMessage;
    private Transform loaderButton;
    private PopupFactionUserJoin popupJoin;
    private PopupFactionUserExclude popup;

    /// <summary>
    /// One Size instance is returned by GetChildSize for every child and overwritten on each call,
    /// so a caller must read it before asking for the next size.
    /// </summary>
    private Size reusableSize = Size.Zero();
    /// <summary>
    /// Backing fields for the lazy properties below. The public ones can be assigned from outside,
    /// and the property then uses that value instead of asking the plugin.
    /// </summary>
    private ILocalizer __localizer;
    private IMapLogicProvider __mapLogicProvider;
    public IFactionsProvider __factionsProvider;
    public IEventDispatcher frontDispatcher;
    public IChatProvider __chatProvider;

    /// <summary>
    /// Holds the tag from the header's join tap until the join popup's Yes handler puts it on the
    /// event.
    /// </summary>
    private string tagFactionToJoin = string.Empty;

    /// <summary>
    /// Chat state: chatFactionMember is set when a bubble button is tapped and is the recipient
    /// that Update posts to. Update clears all three fields once the keyboard is done.
    /// </summary>
    private string chatKeyboardText;
    private TouchScreenKeyboard chatKeyboard;
    /// <summary>
    /// Reused for every dispatched faction action. Its fields are overwritten, not reset, so values
    /// such as Tag or FactionUser from an earlier action remain on it.
    /// </summary>
    private FactionEvent  factionEvent = new FactionEvent();
    private IFactionUserDataProvider chatFactionMember;

    /// <summary>
    /// Reused for each request to fill the member menu. Its OnSuccess callback later receives the
    /// list of buttons to show.
    /// </summary>
    private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();
    
    /// <summary>
    /// The first read asks the plugin for the actor and caches it. A null result is not cached, so
    /// the next read asks again. This needs plugin to be set, which Awake does.
    /// </summary>
    private ILocalizer _localizer
    {
        get { 
            if(__localizer !=null)
            {
                return __localizer;
            }
            return __localizer = plugin.GetGameActor<ILocalizer>();    
        }
    }

    private IMapLogicProvider _mapLogicProvider
    {
        get { 
            if(__mapLogicProvider !=null)
            {
                return __mapLogicProvider;
            }
            return __mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>();    
        }
    }

    private IFactionsProvider _factionsProvider
    {
        get { 
            if(__factionsProvider !=null)
            {
                return __factionsProvider;
            }
            return __factionsProvider = plugin.GetGameActor<IFactionsProvider>();    
        }
    }

    /// <summary>
    /// Falls back to the plugin's own FrontDispatcher rather than looking up a game actor.
    /// </summary>
    private IEventDispatcher FrontDispatcher
    {
        get {
            if(frontDispatcher != null)
            {
                return frontDispatcher;
            }
            return frontDispatcher = plugin.FrontDispatcher;
        }
    }

    private IChatProvider _chatProvider
    {
        get { 
            if(__chatProvider !=null)
            {
                return __chatProvider;
            }
            return __chatProvider = plugin.GetGameActor<IChatProvider>();    
        }
    }

    /// <summary>
    /// Children are found by name, so the prefab must contain "Main" and "Loader", and Loader must
    /// contain "Animation", "Message" and "Button".
    /// </summary>
    public override void Awake() 
    {
        base.Awake();
        
        // Must come before the provider subscription below, because the _factionsProvider property
        // reads the actor through plugin.
        plugin = Plugin.Instance;
        root = gameObject.transform;
        mainTransform = NGUIUtility.GetInstance().Find(root, "Main");
        mainScrollView = mainTransform.GetComponentInChildren<UIScrollView>();
        mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
        // From here the container calls back into GetChildSize, GetChildTransform, OnChildAppear
        // and the other provider methods of this class.
        mainScrollViewContainer.SetChildrenProvider(this);
        loaderTransform = NGUIUtility.GetInstance().Find(root, "Loader");
        loaderAnimation = loaderTransform.FindChild("Animation");
        loaderMessage = loaderTransform.FindChild("Message");
        loaderButton = loaderTransform.FindChild("Button");


        // Any faction update re-runs OnLoadFaction, and any error switches to the retry state of
        // the loader.
        _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
        _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);

    }

    public void Start()
    {
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Load()
    {
        base.Load();

        // The second argument is the text used when no localization is found for the key.
        string title = _localizer.GetLocalizedText("POPUP_FACTION_INFO_TITLE", "FACTION INFO");
        SetTitle(title);

        OnLoadFaction();

    
    }

    /// <summary>
    /// Hides the main content and every loader part first, then shows either the spinning animation
    /// (retry false) or the message with its retry button (retry true).
    /// </summary>
    public void OnShowLoader(bool retry) 
    {
        mainTransform.gameObject.SetActive(false);
        loaderTransform.gameObject.SetActive(true);
        loaderAnimation.gameObject.SetActive(false);
        loaderMessage.gameObject.SetActive(false);
        loaderButton.gameObject.SetActive(false);

        if (!retry) 
        {
            loaderAnimation.gameObject.SetActive(true);

        } 
        else 
        {
            loaderMessage.gameObject.SetActive(true);
            loaderButton.gameObject.SetActive(true);
        }
    }

    public void OnHideLoader()
    {
        mainTransform.gameObject.SetActive(true);
        loaderTransform.gameObject.SetActive(false);
    }



    public void OnLoadFaction() 
    {
        // The popup's data is the tag of the faction to show, and it is used to look the faction
        // up in the provider.
        string tag = (string)GetData();
        IFactionDataProvider faction = (IFactionDataProvider)_factionsProvider.GetFaction (tag);

        // With no faction yet, the loader shows the animation while the provider is still loading.
        // Otherwise it offers a retry, since no update is coming.
        if (faction == null)
        {
            if (_factionsProvider.IsLoadingFactions)
            {
                OnShowLoader (false);
            }
            else
            {
                OnShowLoader (true);
            }
            return;
        }

        // If the player is a member, the popup is replaced by the user's own faction popup. The
        // early return skips all further work on the destroyed object.
        if (faction.DoIBelongToThisFaction)
        {
            PopupManager.GetInstance().CreatePopupUserFaction();
            Destroy(gameObject);
            return;
        }
        
        OnHideLoader();
        // Row 0 is the faction itself, followed by each member in enumerator order. For example, 3
        // members give a list of 4 items. GetChildSize and GetChildTransform tell the header apart
        // by its type.
        IList<object> list = new List<object>();
        list.Add(faction);
        
        IEnumerator<IFactionUserDataProvider> members = (IEnumerator<IFactionUserDataProvider>)faction.GetMembers();
        while(members.MoveNext())
        {
            list.Add(members.Current);
        }

        mainScrollViewContainer.Load(list);

        NGUITools.BringForward(gameObject);
        
    }
    
    /// <summary>
    /// Every update event rebuilds the whole list from the provider, whichever faction changed.
    /// </summary>
    public void OnFactionUpdate(IEventDispatcher target) 
    {
        OnLoadFaction();
    }
    
    public void OnFactionError(IEventDispatcher target) 
    {
        OnShowLoader(true);
    }

    /// <summary>
    /// Only re-reads the provider's current state. The result still depends on a later update event
    /// if loading is not done.
    /// </summary>
    public void OnTouchRetry(Transform transform)
    {
        OnLoadFaction();
    }
    
    /// <summary>
    /// Every child reports the same ID, 0.
    /// </summary>
    public long GetChildID(object data, int index)
    {
        return 0;
    }

    /// <summary>
    /// Faction data gets the header height, and any other data gets the member item height.
    /// </summary>
    public Size GetChildSize(object data, int index)
    {
        reusableSize.width = 0f;
        reusableSize.height = 0f;
        
        if(data is IFactionDataProvider)
        {
            reusableSize.height = PopupUserFactionHeader.HEIGHT;
        }
        else
        {
            reusableSize.height = PopupUserFactionItem.HEIGHT;

        }
        
        return reusableSize;
    }
    
    /// <summary>
    /// Every child uses the same fixed offset of 10.
    /// </summary>
    public int GetChildOffset(object data, int index)
    {
        return 10;
    }
    
    /// <summary>
    /// Takes a pooled header or item prefab, matching the data type used in GetChildSize.
    /// </summary>
    public Transform GetChildTransform(object data, int index)
    {
        
        if(data is IFactionDataProvider)
        {
            return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_USER_FACTION_HEADER_PREFAB).transform;
        }
        else
        {
            return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_USER_FACTION_ITEM_PREFAB).transform;
        }
    }
    
    /// <summary>
    /// Handlers are attached each time a pooled child comes into view, because the same instance
    /// may serve different rows.
    /// </summary>
    public void OnChildAppear(UIScrollViewContainerChild child, int index)
    {
        if(child is PopupUserFactionHeader)
        {
            PopupUserFactionHeader header = (PopupUserFactionHeader)child;
            header.OnJoin = OnTouchJoinFaction;
            header.OnLeave = OnTouchLeaveFaction;
        }
        else if(child is PopupUserFactionItem)
        {
            PopupUserFactionItem item = (PopupUserFactionItem)child;
            item.OnSelect = OnTouchFactionMember;
        }
        
    }

    /// <summary>
    /// Rows without data and the player's own row open no menu. Otherwise other bubbles are closed,
    /// and the front side is asked, through the event, which buttons apply. It answers through
    /// ShowVerticalMenu.
    /// </summary>
    public void OnTouchFactionMember(PopupUserFactionItem item)
    {
        if (item.GetData() == null)
            return;

        IFactionUserDataProvider factionMember = (IFactionUserDataProvider) item.GetData();

        if (factionMember.IsMe)
            return;

        

        UIContextualBubble.HideAllContextualBubbles();


        evtVertContextualMenu.Item = item;
        evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
        FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);

    }

    /// <summary>
    /// A bubble is built only for a member item and a non-empty button list. The numeric tags given
    /// to AddButton (100 chat, 101 exclude, 102 promote, 103 downgrade) are what
    /// OnTouchContextualBubbleButton switches on. Unknown types add no button.
    /// </summary>
    public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
    {
        if(item is PopupUserFactionItem && buttonsList.Count > 0)
        {
            UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();

            PopupUserFactionItem itemSelected = item as PopupUserFactionItem;

             string label = string.Empty;
             UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;


            // The member data is stored on the bubble so the button handler can read the target
            // back.
            bubble.SetData(itemSelected.GetData());

            for(int i = 0; i < buttonsList.Count; i++)
            {
                switch(buttonsList[i])
                {
                case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
                    label = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
                    color = UIContextualBubbleButton.Color.Violet;
                    bubble.AddButton (label, color, 100);
					break;
                case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE:
                    label = _localizer.GetLocalizedText("BUTTON_EXCLUDE", "EXCLUDE");
                    color = UIContextualBubbleButton.Color.Red;
                    bubble.AddButton (label, color, 101);
                    break;
                case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE:
                    label = _localizer.GetLocalizedText("BUTTON_PROMOTE", "PROMOTE TO LIEUTENANT");
                    color = UIContextualBubbleButton.Color.Green;
                    bubble.AddButton (label, color, 102);
                    break;
                case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE:
                    label = _localizer.GetLocalizedText("BUTTON_DOWNGRADE", "DOWNGRADE TO MEMBER");
                    color = UIContextualBubbleButton.Color.Orange;
                    bubble.AddButton (label, color, 103);
                    break;
                default:
                    break;
                }
            }

            bubble.OnButton = OnTouchContextualBubbleButton;
            bubble.OnBackground = OnTouchContextualBubbleBackground;
            
            Vector3 offset = Vector3.zero;
            // Places the bubble half the row's height below its pivot; for a row of height 80,
            // offset.y is -40.
            offset.y = -(itemSelected.GetComponent<UIWidget>().height /2);
            
            bubble.Show (itemSelected.transform, offset, NGUIUtility.GetInstance().GetCamera());
        }   
    }

    /// <summary>
    /// Polls the keyboard every frame. When it is done, text that is not blank has its newlines
    /// replaced by spaces and is posted as a direct message to chatFactionMember. Blank or
    /// whitespace-only text sends nothing, and the chat state is cleared in both cases.
    /// </summary>
    public override void Update()
    {
        base.Update();
        
        if (chatKeyboard != null && chatKeyboard.done) 
        {
            chatKeyboardText = chatKeyboard.text;
            if (chatKeyboardText != null && chatKeyboardText.Trim().Length != 0)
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
    /// Fills the shared event with the member stored on the bubble, then acts on the button tag.
    /// Chat only opens the keyboard, and the sending happens later in Update. Exclude asks for
    /// confirmation first. Promote and downgrade dispatch at once. The bubble is hidden in every
    /// case.
    /// </summary>
    public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
    {
        chatFactionMember = (IFactionUserDataProvider) bubble.GetData();

        factionEvent.FactionActionHandler = this;
        factionEvent.UserId = chatFactionMember.UserId;
        factionEvent.FactionUser = chatFactionMember;

        if(button.GetTag() == 100) 
        {
            chatKeyboardText = null;
            chatKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
        }
        else if(button.GetTag() == 101)
        {
            popup = PopupManager.GetInstance().CreatePopupFactionUserExclude(chatFactionMember);
            popup.OnYes = OnConfirmExcludeUser;
            popup.OnNo = OnTouchNoExclude;
        }
        else if(button.GetTag() == 102)
        {
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_UPGRADE_MEMBER", factionEvent );
        }
        else if(button.GetTag() == 103)
        {
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_DOWNGRADE_MEMBER", factionEvent );
        }

        bubble.Hide();
    }

    /// <summary>
    /// The target is read from the confirmation popup's data, not from chatFactionMember.
    /// </summary>
    private void OnConfirmExcludeUser(Popup popup)
    {
        IFactionUserDataProvider member = (IFactionUserDataProvider)popup.GetData();

        factionEvent.FactionActionHandler = this;
        factionEvent.UserId = member.UserId;


        FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_EXCLUDE_MEMBER", factionEvent );
        popup.Hide();
    }

    public void OnTouchNoExclude(Popup popup)
    {
        popup.Hide();
    }

    public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
    {
    }

    /// <summary>
    /// The tag is the popup's own data, that is, the faction being shown, not the header passed in.
    /// </summary>
    public void OnTouchJoinFaction(PopupUserFactionHeader header) 
    {
        string tag = (string)GetData();
        tagFactionToJoin = tag;
        
        popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
        popupJoin.OnYes = OnTouchYesInJoinPopup;
        popupJoin.OnNo = OnTouchNoInJoinPopup;
    }

    /// <summary>
    /// The join popup is not hidden here. It stays open until OnFactionActionSuccess or
    /// OnFactionActionError hides it and clears popupJoin.
    /// </summary>
    public void OnTouchYesInJoinPopup(Popup popup) 
    {
        factionEvent.Tag = tagFactionToJoin;
        factionEvent.FactionActionHandler = this;
        FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_APPLY", factionEvent);
    }

    public void OnTouchNoInJoinPopup(Popup popup) 
    {
        popup.Hide();
        popupJoin = null;
    }

    /// <summary>
    /// The confirmation popup is chosen from the player's own faction. A sole member gets the
    /// last-user popup, a leader gets the leader popup, and anyone else gets the plain leave popup.
    /// All three share the same Yes and No handlers.
    /// </summary>
    public void OnTouchLeaveFaction(PopupUserFactionHeader header) 
    {
        IFaction faction = _factionsProvider.MyFaction;
        
        if (faction.MembersCount == 1) 
        {
            PopupFactionLastUserLeave popupLastUserLeave = PopupManager.GetInstance().CreatePopupFactionLastUserLeave(faction);
            popupLastUserLeave.OnYes = OnTouchLeaveFactionYes;
            popupLastUserLeave.OnNo = OnTouchLeaveFactionNo;
        } 
        else if (faction.Me.Role == FactionUserRole.LEADER) 
        {
            PopupFactionLeaderLeave popupLeaderLeave = PopupManager.GetInstance().CreatePopupFactionLeaderLeave(faction);
            popupLeaderLeave.OnYes = OnTouchLeaveFactionYes;
            popupLeaderLeave.OnNo = OnTouchLeaveFactionNo;
        } 
        else 
        {
            PopupFactionUserLeave popupUserLeave = PopupManager.GetInstance().CreatePopupFactionUserLeave(faction);
            popupUserLeave.OnYes = OnTouchLeaveFactionYes;
            popupUserLeave.OnNo = OnTouchLeaveFactionNo;
        }
    }
    
    /// <summary>
    /// Dispatches the quit action with this popup as the handler, then hides the confirmation popup
    /// whatever the result.
    /// </summary>
    public void OnTouchLeaveFactionYes(Popup popup) 
    {
         factionEvent.FactionActionHandler = this;
         FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_QUIT", factionEvent);
        
        popup.Hide();
    }

    public void OnTouchLeaveFactionNo(Popup popup) 
    {
        popup.Hide();
    }

    /// <summary>
    /// Detaches the handlers set in OnChildAppear when a pooled child leaves the view.
    /// </summary>
    public void OnChildDisappear(UIScrollViewContainerChild child, int index)
    {
        if(child is PopupUserFactionHeader)
        {
            PopupUserFactionHeader header = (PopupUserFactionHeader)child;
            header.OnJoin = null;
        }
        else if(child is PopupUserFactionItem)
        {
            PopupUserFactionItem item = (PopupUserFactionItem)child;
            item.OnSelect = null;
        }
    }

    /// <summary>
    /// The property may look the provider up again here if it was not cached. This removes the two
    /// listeners added in Awake.
    /// </summary>
    public override void OnDestroy()
    {
        if(_factionsProvider != null)
        {
            _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
            _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Hides the join popup without clearing the popupJoin field.
    /// </summary>
    public void OnFactionErrorInfo() 
    {
        popupJoin.Hide();
    }

    public void OnFactionActionServerCallStart(FactionActionType actionType)
    {
        
    }

    /// <summary>
    /// Any failed action closes the join popup if it is open. It then shows one toast with the same
    /// localized text, whatever the action type.
    /// </summary>
    public void OnFactionActionError(FactionActionType actionType, CallError error)
    {
        if (popupJoin != null) 
        {
            popupJoin.Hide();
            popupJoin = null;
        }
        ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTIONS", "GET_FACTIONS ERR"));
    }

    /// <summary>
    /// A successful action closes the join popup if it is open. Nothing else changes here.
    /// </summary>
    public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
    {
        if (popupJoin != null) 
        {
            popupJoin.Hide();
            popupJoin = null;
        }
    }
} //end of class
}
