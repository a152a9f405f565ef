/*
 * Shows one faction row in a leaderboard popup and opens the actions for that faction when the row
 * is touched. SetData stores an IFactionOnSector, and Load fills the name, blazon, prestige
 * points, rank and background from it. A touch dispatches an event that fills a button list;
 * ShowVerticalMenu turns that list into a contextual bubble. A bubble button opens either a
 * faction info popup or a join confirmation, and the join path dispatches an apply event with this
 * row as its IFactionActionHandler. The popup references and the isJoining flag are shared between
 * these callbacks, so they decide which popup later events open or close.
 */
using Faction;
using VerticalContextualMenu;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using UnityEngine;
using System.Collections.Generic;

namespace SOLDERA.UI
{
    public class PopupLeaderboardFactionItem : UIScrollViewContainerChild, IFactionActionHandler
    {

        public static int HEIGHT = 56;

        private Transform root;
        private UIWidget rootWidget;
        private UISprite rootSprite;
        private UIButton rootButton;
        private Transform rankTransform;
        private UILabel rankLabel;
        private UISprite rankArrow;
        private Transform blazonTransform;
        private UIBlazon blazon;
        private UILabel nameLabel;
        private UILabel prestigePointsLabel;
        private UIContextualBubble contextualBubble;
        /// <summary>
        /// Set by the info button and by OnFactionUpdate, and cleared when the popups close.
        /// OnFactionUpdate only creates a new info popup while this is null.
        /// </summary>
        private PopupFactionInfo popupFactionInfo;
        /// <summary>
        /// True after the join button and false after the view button. OnFactionUpdate reads it to
        /// choose between reopening the join popup and the info popup.
        /// </summary>
        private bool isJoining = false;
        private PopupFactionUserJoin popupJoin;
        /// <summary>
        /// Written only by OnFactionUpdateOnLoad, so it keeps the enum's default value until a
        /// faction update finds this row's faction.
        /// </summary>
        private FactionRecruitmentType recruitmentType;

        private string BACKGROUND_DEFAULT = "rectangle_green_laurel";
        private string BACKGROUND_ME = "rectangle_green_laurel_dark";
        /// <summary>
        /// One instance is reused for every touch, so each dispatch overwrites its Item and
        /// OnSuccess.
        /// </summary>
        private VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenuEvent();
        private string tagFactionToJoin  = string.Empty;
        FactionEvent factionEvent = new FactionEvent();


        /// <summary>
        /// Copied from FoSTag in Load. The touch, bubble and update handlers use it to look up or
        /// open this row's faction.
        /// </summary>
        private string factionTag = string.Empty;

        public IFactionsManager __factionsProvider;
        /// <summary>
        /// A value already assigned to the public field is used as is. Otherwise the manager is
        /// fetched from Plugin.Instance on first use and cached in that field. FrontDispatcher and
        /// _localizer follow the same pattern.
        /// </summary>
        private IFactionsManager _factionsProvider
        {
            get
            {
                if (null != __factionsProvider) return __factionsProvider;
                return __factionsProvider = Plugin.Instance.GetGameActor<IFactionsManager>();
            }
        }

        public IEventDispatcher frontDispatcher;
        private IEventDispatcher FrontDispatcher
        {
            get
            {
                if (null != frontDispatcher) return frontDispatcher;
                return frontDispatcher = Plugin.Instance.FrontDispatcher;
            }
        }

        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            get
            {
                if (null != __localizer) return __localizer;
                return __localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            }
        }

        public FactionRecruitmentType RecruitmentType
        {
            get { return recruitmentType; }
        }
        /// <summary>
        /// Caches the child widgets by name, so the prefab needs children named Rank (holding Value
        /// and Arrow), Blazon, Name and PrestigePoints. If a child is missing, FindChild yields
        /// null and the following GetComponent call throws. Also instantiates the BlazonUI prefab
        /// under Blazon, which gives Load its blazon to fill.
        /// </summary>
        public void Awake()
        {
            root = gameObject.transform;
            rootWidget = root.GetComponent<UIWidget>();
            rootSprite = root.GetComponent<UISprite>();
            rootButton = root.GetComponent<UIButton>();
            rankTransform = root.FindChild("Rank");
            blazonTransform = root.FindChild("Blazon");
            nameLabel = root.FindChild("Name").GetComponent<UILabel>();
            prestigePointsLabel = root.FindChild("PrestigePoints").GetComponentInChildren<UILabel>();
            rankLabel = rankTransform.FindChild("Value").GetComponent<UILabel>();
            rankArrow = rankTransform.FindChild("Arrow").GetComponent<UISprite>();

            GameObject go = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            go.transform.parent = blazonTransform.transform;
            blazon = go.GetComponent<UIBlazon>();
        }

        public void Start()
        {
        }

        /// <summary>
        /// Stretches the row to its parent widget's width each time it is enabled. The guard skips
        /// rows with no parent transform.
        /// </summary>
        public void OnEnable()
        {
            if (root == null || root.parent == null) return;
            Transform parent = root.parent;
            UIWidget parentWidget = parent.GetComponent<UIWidget>();
            rootWidget.width = parentWidget.width;

        }

        /// <summary>
        /// The base class stores the data first, because Load reads it back through GetData.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            this.Load();
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the stored data is not an
        /// IFactionOnSector.
        /// </summary>
        public void Load()
        {
            IFactionOnSector faction = (IFactionOnSector)GetData();

            this.nameLabel.text = faction.FoSName;
            this.blazon.SetData(faction.FoSBlazonId);
            
            this.prestigePointsLabel.text = faction.FoSPrestigePoints.ToString();
            
            // Other factions show a plain centred rank with no arrow. Only the player's own row
            // gets the trend arrow.
            if (!faction.IsMyFaction)
            {
                this.rankArrow.spriteName = string.Empty;
                this.rankLabel.text = faction.RankIndex.ToString();
                this.rankLabel.transform.localPosition = Vector3.zero;
            }
            else
            {
                if (_factionsProvider.MyFaction != null)
                {
                    // Compares the manager's FactionRank with this entry's FoSRankIndex. For
                    // example, FactionRank 3 and FoSRankIndex 5 give 3 < 5, so the row shows the
                    // red down arrow and the label moves 11 units down to make room for it. Equal
                    // values clear the arrow and re-centre the label.
                    if (_factionsProvider.MyFaction.FactionRank < faction.FoSRankIndex)
                    {
                        this.rankArrow.spriteName = "icon_down_red";
                        this.rankLabel.transform.localPosition = new Vector3(0f, -11f, 0f);
                    }
                    else if(_factionsProvider.MyFaction.FactionRank > faction.FoSRankIndex)
                    {
                        this.rankArrow.spriteName = "icon_up_green";
                        this.rankLabel.transform.localPosition = new Vector3(0f, -11f, 0f);
                    }
                    else
                    {
                        this.rankArrow.spriteName = string.Empty;
                        this.rankLabel.transform.localPosition = Vector3.zero;
                    }
                }
                // The displayed number is RankIndex, not the FoSRankIndex used for the arrow.
                this.rankLabel.text = faction.RankIndex.ToString();
            }

            this.rootSprite.spriteName = faction.IsMyFaction ? BACKGROUND_ME : BACKGROUND_DEFAULT;
            // Every button state gets the same sprite, so hovering or pressing the row does not
            // change its background.
            this.rootButton.normalSprite = this.rootSprite.spriteName;
            this.rootButton.hoverSprite = this.rootSprite.spriteName;
            this.rootButton.disabledSprite = this.rootSprite.spriteName;
            this.rootButton.pressedSprite = this.rootSprite.spriteName;

            factionTag = faction.FoSTag;

        }

        /// <summary>
        /// Closes any open bubble first, so only one menu is visible at a time.
        /// </summary>
        public void OnTouch(Transform transform)
        {
            UIContextualBubble.HideAllContextualBubbles();
            IFaction myFaction = _factionsProvider.GetFaction(factionTag);            
            // When the manager has no faction for this tag yet, it starts listening so
            // OnFactionUpdateOnLoad can pick up the recruitment type once the faction arrives.
            if (myFaction == null)
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }            
            evtVertContextualMenu.Item = this;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            // OnSuccess points at ShowVerticalMenu, whose parameters receive the button list and
            // the item, so the menu is built only after a handler fills the list.
            FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }

        public void ShowVerticalMenu(List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
        {
            // Does nothing for an empty list or an item of another type, so no empty bubble is
            // ever shown.
            if (item is PopupLeaderboardFactionItem && buttonsList.Count > 0)
            {
                contextualBubble = UIContextualBubble.CreateContextualBubble();
                PopupLeaderboardFactionItem faction = item as PopupLeaderboardFactionItem;
                string msg = string.Empty;
                UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;

                // The row is stored as the bubble's data, so OnTouchContextualBubbleButton can
                // read its factionTag.
                contextualBubble.SetData(faction);


                for (int i = 0; i < buttonsList.Count; i++)
                {
                    switch (buttonsList[i])
                    {
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                            msg = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                            color = UIContextualBubbleButton.Color.Blue;
                            // The numbers 100 and 101 given here are the values
                            // OnTouchContextualBubbleButton compares with GetTag. Any other button
                            // type in the list adds nothing.
                            contextualBubble.AddButton(msg, color, 100);
                            break;
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN:
                            msg = _localizer.GetLocalizedText("BUTTON_JOIN", "JOIN");
                            color = UIContextualBubbleButton.Color.Green;
                            contextualBubble.AddButton(msg, color, 101);
                            break;                       
                        default:
                            break;
                    }
                }

                contextualBubble.OnButton = OnTouchContextualBubbleButton;
                contextualBubble.OnBackground = OnTouchContextualBubbleBackground;
                Vector3 vect = Vector3.zero;
                // Anchors the bubble half a row below the row's centre. For example, a height of
                // 56 gives y = -28, and because the division is integer an odd height of 57 also
                // gives -28.
                vect.y = -(rootWidget.height / 2);
                // The bubble is kept in the contextualBubble field, which
                // OnTouchContextualBubbleBackground uses to hide it.
                contextualBubble.Show(faction.transform, vect);
            }

        }


        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {

            PopupLeaderboardFactionItem faction = bubble.GetData() as PopupLeaderboardFactionItem;
            // Tag 100 opens the info popup and tag 101 opens the join confirmation. The bubble is
            // hidden in every case.
            if (button.GetTag() == 100)
            {
                isJoining = false;
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(faction.factionTag);  
            }
            else if(button.GetTag() == 101)
            {                
                isJoining = true;
                tagFactionToJoin = faction.factionTag;      
                popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
                popupJoin.OnYes = OnTouchYesInJoinPopup;
                popupJoin.OnNo = OnTouchNoInJoinPopup;                
            }
            
            bubble.Hide();
        }
        
        /// <summary>
        /// Sends the remembered tag with this row as the action handler, so OnFactionActionSuccess
        /// or OnFactionActionError closes the popups when the apply call ends.
        /// </summary>
        public void OnTouchYesInJoinPopup(Popup popup)
        {
            factionEvent.Tag = tagFactionToJoin;
            factionEvent.FactionActionHandler = this;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_APPLY", factionEvent);
        }

        /// <summary>
        /// Clears both references so that a later OnFactionUpdate may create a popup again.
        /// </summary>
        public void OnTouchNoInJoinPopup(Popup popup)
        {
            popup.Hide();
            popupJoin = null;
            popupFactionInfo = null;
        }

        /// <summary>
        /// Removes both listeners and then adds them back if the faction is still unknown. This
        /// keeps exactly one registration waiting across repeated updates until the faction
        /// appears.
        /// </summary>
        public void OnFactionUpdateOnLoad()
        {
            IFaction myFaction = _factionsProvider.GetFaction(factionTag);
            if(_factionsProvider != null)
            {
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }

            if(myFaction != null)
            {
                recruitmentType = myFaction.RecruitmentType;
            }
            else
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
        }

        public void OnFactionUpdate()
        {                   
            if(isJoining)
            {
                // Opens the join popup again only when none is open and a tag was chosen, then
                // stops listening for updates.
                if (popupJoin == null && tagFactionToJoin != string.Empty)
                {
                    popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
                    popupJoin.OnYes = OnTouchYesInJoinPopup;
                    popupJoin.OnNo = OnTouchNoInJoinPopup;
                    if (_factionsProvider != null)
                    {
                        _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                        _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                    }
                }                
            }
            else
            {
                // The info branch likewise opens a popup only when none is open, which prevents
                // duplicates on repeated updates.
                if (popupFactionInfo == null)
                {
                    popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(factionTag);
                    if (_factionsProvider != null)
                    {
                        _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                        _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                    }
                }                
            }
        }

        /// <summary>
        /// Hides any open popup when a faction request fails.
        /// </summary>
        public void OnFactionError()
        {
            if (null != popupJoin) popupJoin.Hide();
            if (null != popupFactionInfo) popupFactionInfo.Hide();
        }
       

        /// <summary>
        /// Hides the bubble stored by ShowVerticalMenu and drops the reference.
        /// </summary>
        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            if (contextualBubble != null)
            {
                contextualBubble.Hide();
            }
            contextualBubble = null;
        }

        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Returns the row to its base state when the object is destroyed. Reset itself only defers
        /// to the base class.
        /// </summary>
        public void OnDestroy()
        {
            Reset();
        }

        /// <summary>
        /// This row takes no action when the server call starts.
        /// </summary>
        public void OnFactionActionServerCallStart(FactionActionType actionType)
        {
        }

        /// <summary>
        /// Closes and forgets both popups. Clearing the references lets OnFactionUpdate create
        /// fresh popups next time.
        /// </summary>
        public void OnFactionActionError(FactionActionType actionType, CallError error)
        {
            if(popupJoin != null)
            {
                popupJoin.Hide();
                popupJoin = null;
            }

            if(popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
        }

        /// <summary>
        /// Handles success the same way as an error: both popups are closed and their references
        /// cleared.
        /// </summary>
        public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
        {
            if(popupJoin != null)
            {
                popupJoin.Hide();
                popupJoin = null;
            }

            if(popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
        }
    }
}
