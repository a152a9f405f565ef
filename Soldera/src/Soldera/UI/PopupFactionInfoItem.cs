/*
 * Shows one faction search result as a row in a scroll view: blazon, name, recruitment type,
 * member count, country, prestige and a marker for matching territories. From that row the player
 * can open the faction's page or apply to join it. Awake caches the child widgets by name and
 * spawns a blazon prefab, so it must run before the first SetData, which stores the result and
 * calls Load to copy it into the labels. A touch asks the front dispatcher to fill a vertical
 * menu, and ShowVerticalMenu turns the returned button types into a contextual bubble whose
 * buttons are told apart by the tags 100 and 101. Those buttons create an info popup or a join
 * confirmation whose Yes dispatches an apply event with this row as the action handler; the
 * handler callbacks and OnDestroy hide and drop whatever popups the row holds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SOLDERA.UI
{
    public class  PopupFactionInfoItem : SOLDERA.Map.UIScrollViewContainerChild, Faction.IFactionActionHandler
    {
        /// <summary>
        /// Transform of this row, set in Awake; while it is null, OnEnable skips the width
        /// adjustment.
        /// </summary>
        private Transform root = null;
        //Taille du widget à ajuster suivant le widget scrollable parent
        private UIWidget rootWidget = null;
        //Conteneur où se charge la blazon de la faction
        private Transform blazonContainer = null;
        private UILabel factionName = null;
        private UILabel recruitementType = null;
        private GameObject zoneCheck = null;
        private UIContextualText contextualHint = null;
        private UILabel numberMember = null;
        private UILabel origin = null;
        private UILabel prestige = null;

        //Blazon UI
        private GameObject blazonUI;
        //Blazon
        private UIBlazon uiBlazon;

        //Contextual bubble
        public static int HEIGHT = 56;
        /// <summary>
        /// Bubble currently open for this row, kept so the background touch and Reset can hide it.
        /// </summary>
        private UIContextualBubble contextualBubble;
        /// <summary>
        /// One event object is reused for every touch; OnTouch overwrites its Item and OnSuccess
        /// each time before dispatching it.
        /// </summary>
        private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();

        private PopupFactionInfo popupFactionInfo = null;
        /// <summary>
        /// Records which bubble button was pressed last (true for JOIN, false for VIEW PAGE);
        /// OnFactionUpdate uses it to pick which popup to recreate.
        /// </summary>
        private bool isJoining = false;
        private PopupFactionUserJoin popupJoin = null;
        /// <summary>
        /// Tag captured when JOIN is pressed; while it is still empty, OnFactionUpdate creates no
        /// join popup.
        /// </summary>
        private string tagFactionToJoin = string.Empty;
        /// <summary>
        /// Copied from the data in Load; the bubble button handler reads it through the row stored
        /// in the bubble, not through this field directly.
        /// </summary>
        private string factionTag = string.Empty;

        //Factions
        private Faction.FactionEvent factionEvent = new Faction.FactionEvent();

        public void Awake()
        {
            root = gameObject.transform;
            rootWidget = root.GetComponent<UIWidget>();

            // Every widget is looked up by child name under this row, so renaming a child in the
            // row's hierarchy breaks the matching lookup here.
            blazonContainer = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "BlazonContainer");
            factionName = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Name").GetComponent<UILabel>();
            recruitementType = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Type").GetComponent<UILabel>();
            zoneCheck = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Zones").gameObject;
            numberMember = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "NumberMember").GetComponent<UILabel>();
            origin = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Country").GetComponent<UILabel>();
            prestige = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Prestige").GetComponent<UILabel>();

            // The blazon prefab is loaded from Resources and placed at the container's origin at
            // unit scale, so it takes the container's position and size; Load later passes the
            // blazon id to its UIBlazon.
            blazonUI = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            blazonUI.transform.parent = blazonContainer;
            blazonUI.transform.localPosition = Vector3.zero;
            blazonUI.transform.localScale = Vector3.one;

            uiBlazon = blazonUI.GetComponent<UIBlazon>();

        }

        /// <summary>
        /// The plugin singleton is read on first use and cached; the three lazy properties below
        /// all resolve their services through it.
        /// </summary>
        private Com.NordeVo.Core.Plugin __plugin;
        private Com.NordeVo.Core.Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }
                return __plugin = Com.NordeVo.Core.Plugin.Instance;
            }
        }

        private Com.NordeVo.Localization.ILocalizer __localizer;
        private Com.NordeVo.Localization.ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                // If the lookup returns null, nothing is cached and the next access asks again.
                return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }

        /// <summary>
        /// Public, so a dispatcher can be assigned from outside; otherwise the property takes the
        /// plugin's FrontDispatcher on first use.
        /// </summary>
        public Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher;
        private Com.NordeVo.Core.Event.IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null)
                {
                    return frontDispatcher;
                }
                return frontDispatcher = _plugin.FrontDispatcher;
            }
        }

        /// <summary>
        /// Same lazy pattern as the dispatcher: an assigned manager is used as is, otherwise it is
        /// resolved from the plugin on first use.
        /// </summary>
        public Faction.IFactionsManager __factionsProvider;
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

        public void Start()
        {
            
        }

        /// <summary>
        /// Sets this row's width to its parent's UIWidget width so the row fills the slot it was
        /// placed in. It returns early when Awake has not set root yet or the row has no parent.
        /// </summary>
        public void OnEnable()
        {
            if (root == null || root.parent == null)
            {
                return;
            }

            Transform item = root.parent;
            UIWidget widget = item.GetComponent<UIWidget>();

            rootWidget.width = widget.width;

        }

        /// <summary>
        /// Stores the data through the base class first, because Load reads it back with GetData.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            
            Load();
        }

        public void Load()
        {
            // The stored data must be an IFactionSearchResult; any other type makes this cast
            // throw.
            var factionProvider = (Faction.IFactionSearchResult)GetData();

            uiBlazon.SetData(factionProvider.BlazonId);

            factionName.text = factionProvider.FactionName;
            recruitementType.text = factionProvider.RecruitmentType.ToString();

            // The zone marker is visible only when the player's territories match this faction;
            // touching it opens the hint in OnTouchZoneCheck.
            zoneCheck.SetActive(factionProvider.DoMyTerritoriesMatchThisFaction);

            numberMember.text = factionProvider.MembersCount.ToString();
            // When there is no country, the label keeps whatever text it already had.
            if (factionProvider.FactionCountry != null)
            {
                origin.text = factionProvider.FactionCountry.CountryName;
            }
            prestige.text = factionProvider.PrestigePoints.ToString();

            factionTag = factionProvider.FactionTag;

        }

        /// <summary>
        /// Any previous hint is disposed first, so a row shows at most one hint at a time; the new
        /// one is anchored at the touched transform.
        /// </summary>
        public void OnTouchZoneCheck( Transform transform )
        {
            if (contextualHint != null)
            {
                contextualHint.Dispose();
            }

            contextualHint = UIContextualText.CreateContextualText();
            contextualHint.OnBackground = OnTouchContextualHintBackground;
            contextualHint.SetMessage(_localizer.GetLocalizedText("CONTEXTUAL_HINT_ZONE_CHECK", "You have zones\nin their sectors"));
            contextualHint.Show(transform);
        }

        /// <summary>
        /// All open bubbles are hidden first so only one menu is visible at a time.
        /// ShowVerticalMenu is set as OnSuccess, so the bubble appears only if the handler of the
        /// fill event invokes that callback.
        /// </summary>
        public void OnTouch( Transform transform )
        {
            UIContextualBubble.HideAllContextualBubbles();

            evtVertContextualMenu.Item = this;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU",
                evtVertContextualMenu);
        }

        /// <summary>
        /// Builds the bubble only for a PopupFactionInfoItem with at least one button type; any
        /// other item or an empty list shows nothing. Buttons follow the list order, and types
        /// other than VIEW_PAGE and JOIN are skipped. For example, the list [JOIN, VIEW_PAGE] gives
        /// a green Join button with tag 101 followed by a blue View Page button with tag 100.
        /// </summary>
        public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
        {

            if (item is PopupFactionInfoItem && buttonsList.Count > 0)
            {
                UIContextualBubble bubble = contextualBubble = UIContextualBubble.CreateContextualBubble();
                PopupFactionInfoItem factionItem = item as PopupFactionInfoItem;
                string text = string.Empty;
                UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
                // The row is stored in the bubble so OnTouchContextualBubbleButton can read its
                // factionTag.
                bubble.SetData(factionItem);

                for (int i = 0; i < buttonsList.Count; i++)
                {
                    switch (buttonsList[i])
                    {
                    case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                        {
                            text = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                            color = UIContextualBubbleButton.Color.Blue;
                            bubble.AddButton(text, color, 100);
                            break;
                        }
                    case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN:
                        {
                            text = _localizer.GetLocalizedText("BUTTON_JOIN", "JOIN");
                            color = UIContextualBubbleButton.Color.Green;
                            bubble.AddButton(text, color, 101);
                            break;
                        }
                    default:
                        break;
                    }
                }

                bubble.OnButton = OnTouchContextualBubbleButton;
                bubble.OnBackground = OnTouchContextualBubbleBackground;
                Vector3 move = Vector3.zero;
                // Moves the bubble down by half the row height using integer division: a height of
                // 56 gives -28, and 57 also gives -28.
                move.y = -(rootWidget.height / 2);
                bubble.Show(factionItem.transform, move);

            }


        }

        /// <summary>
        /// Tag 100 opens the faction info popup and tag 101 opens the join confirmation; any other
        /// tag only closes the bubble. isJoining is set in both branches so OnFactionUpdate can
        /// later recreate the matching popup.
        /// </summary>
        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {
            PopupFactionInfoItem item = bubble.GetData() as PopupFactionInfoItem;
            if (button.GetTag() == 100)
            {
                isJoining = false;
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(item.factionTag);
            }
            else if (button.GetTag() == 101)
            {
                isJoining = true;
                tagFactionToJoin = item.factionTag;
                popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
                // Yes sends the apply request and No closes this confirmation.
                popupJoin.OnYes = OnTouchYesInJoinPopup;
                popupJoin.OnNo = OnTouchNoInJoinPopup;
            }
            bubble.Hide();
        }

        /// <summary>
        /// The apply request carries tagFactionToJoin and names this row as handler, so the result
        /// arrives in OnFactionActionSuccess or OnFactionActionError. The join popup stays open
        /// until one of those callbacks hides it.
        /// </summary>
        public void OnTouchYesInJoinPopup(Popup popup)
        {
            factionEvent.Tag = tagFactionToJoin;
            factionEvent.FactionActionHandler = this;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_APPLY", factionEvent);
        }

        /// <summary>
        /// Hides the popup passed in and forgets both popup references, so OnFactionUpdate may
        /// create a popup again.
        /// </summary>
        public void OnTouchNoInJoinPopup(Popup popup)
        {
            popup.Hide();
            popupJoin = null;
            popupFactionInfo = null;
        }

        /// <summary>
        /// Recreates the popup matching the last bubble choice only when its reference is null, and
        /// the join branch also needs a captured tag. Both faction listeners are removed only in
        /// the branch that actually creates a popup.
        /// </summary>
        public void OnFactionUpdate()
        {
            if (isJoining)
            {
                if (popupJoin == null)
                {
                    if (tagFactionToJoin != string.Empty)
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
            }
            else
            {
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
        /// Hides both popups but keeps the references, unlike the action callbacks below, which
        /// also set them to null.
        /// </summary>
        public void OnFactionError()
        {
            if (null != popupJoin)
            {
                popupJoin.Hide();
            }

            if (null != popupFactionInfo)
            {
                popupFactionInfo.Hide();
            }
        }

        /// <summary>
        /// Hides and forgets the bubble this row holds, not the bubble passed in, although both are
        /// normally the same one.
        /// </summary>
        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            if (contextualBubble != null )
            {
                contextualBubble.Hide();
            }
            contextualBubble = null;
        }

        /// <summary>
        /// The hint is disposed but its reference is kept, so the next OnTouchZoneCheck calls
        /// Dispose on it again before creating a new hint.
        /// </summary>
        public void OnTouchContextualHintBackground(UIContextualText text)
        {
            if (contextualHint != null)
            {
                contextualHint.Dispose();
            }
        }

        /// <summary>
        /// Closes any open bubble before the base class resets the row.
        /// </summary>
        public override void Reset()
        {
            if (contextualBubble != null)
            {
                contextualBubble.Hide();
            }
            contextualBubble = null;

            base.Reset();
        }

        /// <summary>
        /// No feedback is given while the apply call runs; any open popup stays as it is.
        /// </summary>
        public void OnFactionActionServerCallStart(Faction.FactionActionType actionType)
        {
        }

        /// <summary>
        /// Failure closes and forgets both popups, exactly like success below.
        /// </summary>
        public void OnFactionActionError(Faction.FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error)
        {
            if (popupJoin != null)
            {
                popupJoin.Hide();
                popupJoin = null;
            }
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
        }

        /// <summary>
        /// Success closes and forgets both popups; the action type, data and event type are not
        /// inspected.
        /// </summary>
        public void OnFactionActionSuccess(Faction.FactionActionType actionType, Com.NordeVo.Core.Event.IEventData data, string successEventType)
        {
            if (popupJoin != null)
            {
                popupJoin.Hide();
                popupJoin = null;
            }
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
        }

        /// <summary>
        /// Disposes the hint, closes both popups and removes the two faction listeners, then calls
        /// Reset to close the bubble. Accessing _factionsProvider here may resolve the manager just
        /// to remove the listeners.
        /// </summary>
        public void OnDestroy()
        {
            if (contextualHint != null)
            {
                contextualHint.Dispose();
            }

            if (popupJoin != null)
            {
                popupJoin.Hide();
                popupJoin = null;
            }
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
                popupFactionInfo = null;
            }
            if (_factionsProvider != null)
            {
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
            Reset();
        }

    }

}
