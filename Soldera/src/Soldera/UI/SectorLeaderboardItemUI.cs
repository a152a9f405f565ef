/*
 * A leaderboard row for one faction on a sector, showing its name, blazon, prestige, rank with its
 * change, a highlight for the player's own faction and a shield marker. Touching the row asks the
 * front dispatcher to fill a contextual menu. The reply builds a bubble whose buttons, tagged 100
 * and 101, open a faction info popup or a join confirmation. Confirming the join dispatches an
 * apply event with this row as the action handler, and the IFactionActionHandler callbacks then
 * hide and drop any open popup. When the faction is not cached yet, update and error listeners
 * wait for it so its recruitment type can be recorded.
 */
#region

using System.Collections.Generic;
using System;
using System.Linq;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Faction;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Utility;
using UnityEngine;

#endregion

namespace SOLDERA.UI
{
    public class SectorLeaderboardItemUI : UIScrollViewContainerChild, IFactionActionHandler
    {
        public static int HEIGHT = 80;

        /// <summary>
        /// A single event object reused on every touch; its Item and OnSuccess are overwritten each
        /// time before dispatch.
        /// </summary>
        private VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();

        /// <summary>
        /// Set when the join button is chosen; the yes handler and OnFactionUpdate read it.
        /// </summary>
        private string tagFactionToJoin = string.Empty;

        /// <summary>
        /// Copied from the bound data in Load and used for every faction lookup and popup this row
        /// opens.
        /// </summary>
        private string factionTag = string.Empty;

        private Transform root;

        private UIWidget rootWidget;
        
        private GameObject shield;

        private Transform rankTransform;
        private UIEvolveRanks rankResultEvolveRanks;

        private Transform blazonTransform;
        private UIBlazon factionBlazon;
        
        private UILabel nameLabel;

        private UILabel prestigeValueLabel;
        
        private UISprite backgroundSprite;

        private UIContextualBubble contextualBubble;

        private PopupFactionInfo popupFactionInfo;

        /// <summary>
        /// Tells OnFactionUpdate which popup to recreate: the join confirmation when true, the info
        /// popup when false.
        /// </summary>
        private bool isJoining;

        private PopupFactionUserJoin popupJoin;

        FactionEvent factionEvent = new FactionEvent();

        /// <summary>
        /// Written only by OnFactionUpdateOnLoad once the faction is found, and exposed through
        /// RecruitmentType.
        /// </summary>
        private FactionRecruitmentType recruitmentType;

        private UIContextualText contextualHint;

        private ILocalizer __localizer;
        public IEventDispatcher frontDispatcher;
        public IFactionsManager __factionsProvider;

        public FactionRecruitmentType RecruitmentType
        {
            get { return recruitmentType; }
        }

        /// <summary>
        /// The rank and blazon widgets are created from Resources prefabs under their placeholders.
        /// The blazon is reset to zero local position and unit scale after parenting. The rank
        /// widget is not reset, and because assigning a parent keeps world position, it keeps the
        /// placement it had when it was instantiated.
        /// </summary>
        public void Awake()
        {
            root = base.gameObject.transform;
            rootWidget = root.GetComponent<UIWidget>();
            backgroundSprite = NGUIUtility.GetInstance().Find(root, "Background").GetComponent<UISprite>();
            rankTransform = NGUIUtility.GetInstance().Find(root, "Rank");
            blazonTransform = NGUIUtility.GetInstance().Find(root, "Blazon");
            nameLabel = NGUIUtility.GetInstance().Find(root, "Name").GetComponent<UILabel>();
            prestigeValueLabel = NGUIUtility.GetInstance().Find(root, "Prestige").GetComponentInChildren<UILabel>();
            shield = NGUIUtility.GetInstance().Find(root, "Shield").gameObject;
            shield.SetActive(false);
            
            // create the rank widget
            GameObject evolveRanksGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/UIEvolveRanks"));
            evolveRanksGO.transform.parent = rankTransform.transform;
            rankResultEvolveRanks = evolveRanksGO.GetComponent<UIEvolveRanks>();
            
            // create the blazon
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/BlazonUI"));
            go.transform.parent = blazonTransform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            factionBlazon = go.GetComponent<UIBlazon>();
        }

        /// <summary>
        /// Lazy accessors that fetch from Plugin.Instance on first read and then return the cached
        /// value.
        /// </summary>
        private ILocalizer _localizer
        {
            get { return __localizer ?? (__localizer = Plugin.Instance.GetGameActor<ILocalizer>()); }
        }

        private IEventDispatcher FrontDispatcher
        {
            get { return frontDispatcher ?? (frontDispatcher = Plugin.Instance.FrontDispatcher); }
        }

        private IFactionsManager _factionsProvider
        {
            get { return __factionsProvider ?? (__factionsProvider = Plugin.Instance.GetGameActor<IFactionsManager>()); }
        }

        /// <summary>
        /// Same width matching as the sector row: it copies the parent widget's width and does
        /// nothing when the row has no parent yet.
        /// </summary>
        public void OnEnable()
        {
            if (root == null || root.parent == null)
                return;

            var parent = root.parent;
            var widget = parent.GetComponent<UIWidget>();
            rootWidget.width = widget.width;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            Load();
        }

        /// <summary>
        /// Expects the bound data to be a non-null IFactionOnSector, since its members are read
        /// without a check.
        /// </summary>
        public void Load()
        {
            IFactionOnSector faction = (IFactionOnSector)GetData();

            nameLabel.text = faction.FoSName;
            factionBlazon.SetData(faction.FoSBlazonId);
            prestigeValueLabel.text = faction.FoSPrestigePoints.ToString();
            // The displayed rank is the index plus one. The value passed to SetOldValue is that
            // rank minus the progression, so index 2 with progression 1 gives 3 and 2.
            int oldRank = faction.FoSRankIndex + 1;
            int newRank = oldRank - faction.FoSRankProgression;
            rankResultEvolveRanks.SetValue(oldRank);
            rankResultEvolveRanks.SetOldValue(newRank);
            backgroundSprite.spriteName = faction.IsMyFaction ? "rectangle_green_laurel_dark" : "rectangle_green_laurel";
            shield.SetActive(faction.HasShield);
            factionTag = faction.FoSTag;
        }

        /// <summary>
        /// Any open bubble is hidden first. If the faction is not in the manager yet, update and
        /// error listeners are registered so OnFactionUpdateOnLoad can record its recruitment type.
        /// The menu request is then sent with ShowVerticalMenu as the reply callback.
        /// </summary>
        public void OnTouch(Transform transform)
        {
            UIContextualBubble.HideAllContextualBubbles();
            IFaction faction = _factionsProvider.GetFaction(factionTag);
            if (faction == null)
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
            evtVertContextualMenu.Item = this;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }
        /// <summary>
        /// Acts only when the item is a row of this type and the list is not empty. VIEW_PAGE adds
        /// a blue button tagged 100, JOIN adds a green button tagged 101, and other entries are
        /// skipped. The bubble is offset down by half the row height, using integer division, so a
        /// height of 80 gives -40.
        /// </summary>
        public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, System.Object item)
        {
            if (item is SectorLeaderboardItemUI)
            {
                if (buttonsList.Count > 0)
                {
                    UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();
                    SectorLeaderboardItemUI itemToBubble = item as SectorLeaderboardItemUI;
                    string message = string.Empty;
                    UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;
                    bubble.SetData(itemToBubble);

                    int i = 0;
                    while (i < buttonsList.Count)
                    {
                        switch (buttonsList[i])
                        {
                            case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                                message = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                                color = UIContextualBubbleButton.Color.Blue;
                                bubble.AddButton(message, color, 100);
                                break;
                            case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN:
                                message = _localizer.GetLocalizedText("BUTTON_JOIN", "JOIN");
                                color = UIContextualBubbleButton.Color.Green;
                                bubble.AddButton(message, color, 101);
                                break;
                            default:
                                break;
                        }
                        i++;
                    }

                    bubble.OnButton = OnTouchContextualBubbleButton;
                    bubble.OnBackground = OnTouchContextualBubbleBackground;
                    Vector3 offset = Vector3.zero;
                    offset.y = -(rootWidget.height / 2);
                    bubble.Show(itemToBubble.transform, offset);

                }
            }
        }

        /// <summary>
        /// The button tag selects the popup: 100 opens faction info and 101 opens the join
        /// confirmation for the bubble's row. The bubble is hidden for any tag.
        /// </summary>
        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {
            SectorLeaderboardItemUI itemUI = bubble.GetData() as SectorLeaderboardItemUI;
            if (button.GetTag() == 100)
            {
                isJoining = false;
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(itemUI.factionTag);
            }
            else if (button.GetTag() == 101)
            {
                isJoining = true;
                tagFactionToJoin = itemUI.factionTag;
                popupJoin = PopupManager.GetInstance().CreatePopupFactionUserJoin(tagFactionToJoin);
                popupJoin.OnYes = OnTouchYesInJoinPopup;
                popupJoin.OnNo = OnTouchNoInJoinPopup;
            }
            bubble.Hide();
        }

        /// <summary>
        /// Sends the apply request with this row as the handler, so the popup is hidden later in
        /// OnFactionActionSuccess or OnFactionActionError rather than here.
        /// </summary>
        public void OnTouchYesInJoinPopup(Popup popup)
        {
            factionEvent.Tag = tagFactionToJoin;
            factionEvent.FactionActionHandler = this;
            FrontDispatcher.DispatchEvent("EVT_CTR_FACTION_APPLY", factionEvent);
        }

        /// <summary>
        /// Hides the popup it was given and drops both popup references, so OnFactionUpdate would
        /// create a fresh one.
        /// </summary>
        public void OnTouchNoInJoinPopup(Popup popup)
        {
            popup.Hide();
            popupJoin = null;
            popupFactionInfo = null;
        }
        /// <summary>
        /// Both listeners are removed and then added back if the faction is still unknown, so the
        /// row keeps waiting for later updates until the faction appears.
        /// </summary>
        public void OnFactionUpdateOnLoad()
        {
            IFaction faction = _factionsProvider.GetFaction(factionTag);
            if(_factionsProvider != null)
            {
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
            if (faction != null)
            {
                recruitmentType = faction.RecruitmentType;
            }
            else
            {
                _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdateOnLoad);
                _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            }
        }

        /// <summary>
        /// Recreates whichever popup matches isJoining if its reference was dropped, and after
        /// creating it removes the OnFactionUpdate and OnFactionError listeners. If the popup
        /// already exists, nothing changes.
        /// </summary>
        public void OnFactionUpdate()
        {
            if (isJoining)
            {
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
        /// Hides any open popup but keeps its reference.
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
        /// Hides the stored bubble, if there is one, and forgets it.
        /// </summary>
        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            if (contextualBubble != null)
            {
                contextualBubble.Hide();
            }

            contextualBubble = null;
        }

        /// <summary>
        /// Any previous hint is disposed first, so a row shows at most one hint at a time. The
        /// negative x offset of the hint's own width places it to the left of the shield icon.
        /// </summary>
        public void OnTouchShield()
        {
            if(contextualHint != null)
            {
                contextualHint.Dispose();
            }

            contextualHint = UIContextualText.CreateContextualText();
            contextualHint.OnBackground = OnTouchContextualHintBackground;
            contextualHint.SetMessage(_localizer.GetLocalizedText("CONTEXTUAL_HINT_SHIELD_FACTION", "This faction is\ncurrently under\nshield protection"));
            Vector3 offset = new Vector3(-contextualHint.GetWidth(), 0, 0);
            contextualHint.Show(shield.transform, offset, NGUIUtility.GetInstance().GetCamera(), true);
        }

        /// <summary>
        /// Disposes the hint when its background is touched; the field still holds the disposed
        /// hint until OnTouchShield replaces it.
        /// </summary>
        public void OnTouchContextualHintBackground(UIContextualText text)
        {
            if (contextualHint != null)
            {
                contextualHint.Dispose();
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        #region IFactionActionHandler implementation
        public void OnFactionActionServerCallStart(FactionActionType actionType)
        {
        }

        /// <summary>
        /// An error closes any open join or info popup and drops the reference, the same as on
        /// success.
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
        /// A successful action hides and drops any open popup; the data and event type are not used
        /// here.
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
        #endregion

        /// <summary>
        /// Disposes any hint still held before the base reset.
        /// </summary>
        public void OnDestroy()
        {
            if (contextualHint != null)
            {
                contextualHint.Dispose();
            }
            Reset();
        }
    }
}
