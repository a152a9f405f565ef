/*
 * Shows the global fight history as a scrollable list and opens a bubble of actions when a row is
 * selected. The popup acts as the child provider for its scroll view container, supplying the
 * size, pooled transform and callbacks for each row. Load sets the title and calls OnLoadHistory,
 * which reads the sector provider's history iterator. A null iterator on the first load subscribes
 * to the refresh success and failure events and shows the loader; otherwise the entries are copied
 * into the container. Selecting a row dispatches a fill-menu event on the front dispatcher, and
 * its callback builds buttons tagged 100, 101 and 102 that OnTouchContextualBubbleButton routes to
 * fight details, the opposing faction's page or chat.
 */
using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.UI;
using SOLDERA.Primitive;
using SOLDERA.Timer;
using SOLDERA.Utility;

using Faction;

namespace SOLDERA.UI
{
    public class PopupCombatHistory : PopupBasic, UIScrollViewContainerChildProvider
    {
        Plugin plugin;
        Transform root;
        Transform mainTransform;
        UIScrollView mainScrollView;
        UIScrollViewContainer mainScrollViewContainer;

        Transform loaderTransform;
        Transform loaderAnimation;
        Transform loaderMessage;
        Transform loaderButton;

        /// <summary>
        /// Shared by GetChildSize, which overwrites its width and height on every call instead of
        /// allocating a new Size.
        /// </summary>
        Size reusableSize = Size.Zero();
        UILabel noFightLabel;

        /// <summary>
        /// One event object is reused for every selection; OnSelectCombatHistoryItem overwrites its
        /// Item and OnSuccess before each dispatch.
        /// </summary>
        VerticalContextualMenu.VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenu.VerticalContextualMenuEvent();
        /// <summary>
        /// Tag of the faction whose page was last requested. It is reset on every bubble button
        /// touch and kept so OnFactionUpdate can open the faction popup later.
        /// </summary>
        string lastTag = string.Empty;

        /// <summary>
        /// Backing fields for the lazily resolved properties below. Each stays null until its
        /// property is first read.
        /// </summary>
        private ILocalizer __localizer;
        private IMapLogicProvider __mapLogicProvider;
        public IFactionsProvider __factionsProvider;
        private ISectorProvider __sectorProvider;

        /// <summary>
        /// Last faction info popup created here. OnFactionUpdate creates one only while this is
        /// null, and OnFactionError hides it.
        /// </summary>
        private PopupFactionInfo popupFactionInfo;

        public IEventDispatcher frontDispatcher;

        public PopupCombatHistory()
            : base()
        {
        }

        /// <summary>
        /// Resolves the child objects by name, so the prefab must contain "Main", "Loader" and
        /// "NoFightLabel". Registering this as the children provider makes the container call back
        /// for the size, offset, transform and appear or disappear events of each row.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            plugin = Plugin.Instance;

            root = gameObject.transform;
            mainTransform = NGUIUtility.GetInstance().Find(root, "Main");
            mainScrollView = mainTransform.GetComponentInChildren<UIScrollView>();
            mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
            mainScrollViewContainer.SetChildrenProvider(this);

            loaderTransform = NGUIUtility.GetInstance().Find(root, "Loader");
            loaderAnimation = loaderTransform.FindChild("Animation");
            loaderMessage = loaderTransform.FindChild("Message");
            loaderButton = loaderTransform.FindChild("Button");

            noFightLabel = NGUIUtility.GetInstance().Find(root, "NoFightLabel").GetComponent<UILabel>();
            noFightLabel.text = string.Empty;
        }

        /// <summary>
        /// Resolves lazily through the plugin captured in Awake, so the first read must come after
        /// Awake. The mapping and factions properties follow the same pattern.
        /// </summary>
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }

                return __localizer = plugin.GetGameActor<ILocalizer>();
            }
        }

        private IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (__mapLogicProvider != null)
                {
                    return __mapLogicProvider;
                }

                return __mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>();
            }
        }

        private IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }

                return __factionsProvider = plugin.GetGameActor<IFactionsProvider>();
            }
        }

        /// <summary>
        /// Unlike the other lazy properties, this reads Plugin.Instance directly and does not
        /// depend on Awake having run.
        /// </summary>
        private ISectorProvider _sectorProvider
        {
            get
            {
                if (__sectorProvider != null)
                {
                    return __sectorProvider;
                }

                return __sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
            }
        }

        /// <summary>
        /// Returns the public field if it was assigned from outside; otherwise caches the plugin's
        /// front dispatcher.
        /// </summary>
        private IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null)
                {
                    return frontDispatcher;
                }

                return frontDispatcher = plugin.FrontDispatcher;
            }
        }

        public void Start()
        {

        }

        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Stays false until the history has been put into the container. It switches OnLoadHistory
        /// between the initial fetch path and the later path, which only sets the empty label.
        /// </summary>
        bool firstLoad;

        public override void Load()
        {
            base.Load();
            
            string title = _localizer.GetLocalizedText("POPUP_COMBAT_HISTORY_TITLE", "COMBAT HISTORY");
            SetTitle(title);

            OnLoadHistory();
        }

        /// <summary>
        /// Hides the list in both modes. With retry true the message and retry button are shown and
        /// the animation hidden; with false only the animation is shown.
        /// </summary>
        public void OnShowLoader(bool retry)
        {
            mainTransform.gameObject.SetActive(false);
            loaderTransform.gameObject.SetActive(true);

            if (retry == true)
            {
                loaderMessage.gameObject.SetActive(true);
                loaderButton.gameObject.SetActive(true);
                loaderAnimation.gameObject.SetActive(false);
            }
            else
            {
                loaderMessage.gameObject.SetActive(false);
                loaderButton.gameObject.SetActive(false);
                loaderAnimation.gameObject.SetActive(true);
            }
        }

        public void OnHideLoader()
        {
            mainTransform.gameObject.SetActive(true);
            loaderTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// The list is made visible first, and the loader is shown over it again only if the
        /// history is still unavailable.
        /// </summary>
        public void OnLoadHistory()
        {
            OnHideLoader();

            IList<object> datas = new List<object>();

            // A null iterator means the provider has no history yet and a refresh event must be
            // awaited.
            IEnumerator<ISectorFight> iterator = _sectorProvider.GetFightGlobalHistory();

            if (firstLoad == false)
            {
                if (null == iterator)
                {
                   // Both listeners are added together, and whichever handler fires removes both.
                   _sectorProvider.AddEventListener("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY", OnRefreshHistory);
                   _sectorProvider.AddEventListener("EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED", OnErrorRefreshHistory);
                    OnShowLoader(false);
                }
                else
                {
                    // The iterator is drained into a list. An empty iterator loads zero rows and
                    // still sets firstLoad.
                    while (iterator.MoveNext())
                    {
                        datas.Add(iterator.Current);
                    }
                    mainScrollViewContainer.Load(datas);
                    firstLoad = true;
                }
            }
            else
            {
                // Once firstLoad is true, a non-null iterator leaves the list as it is; only a
                // null iterator sets the "No fight available" text.
                if (null == iterator)
                {
                    noFightLabel.text = _localizer.GetLocalizedText("POPUP_COMBAT_HISTORY_LABEL", "No fight available");
                }
            }
        }

        /// <summary>
        /// Removes the listeners before reloading. If the iterator is still null at that point,
        /// OnLoadHistory re-adds them and shows the loader again, and firstLoad is then forced to
        /// true anyway.
        /// </summary>
        public void OnRefreshHistory()
        {
             _sectorProvider.RemoveEventListener("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY", OnRefreshHistory);
             _sectorProvider.RemoveEventListener("EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED", OnErrorRefreshHistory);
            OnLoadHistory();
            firstLoad = true;
        }

        /// <summary>
        /// Switches the loader to its retry state, with message and button, after the refresh
        /// fails.
        /// </summary>
        public void OnErrorRefreshHistory()
        {
             _sectorProvider.RemoveEventListener("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY", OnRefreshHistory);
             _sectorProvider.RemoveEventListener("EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED", OnErrorRefreshHistory);
            OnShowLoader(true);
        }

        /// <summary>
        /// Resetting firstLoad sends OnLoadHistory back through the initial fetch path, which may
        /// subscribe again.
        /// </summary>
        public void OnTouchRetry(Transform transform)
        {
            firstLoad = false;
            OnLoadHistory();
        }

        // ====================================================================
        // SCROLLVIEWCONTAINER
        // ====================================================================

        public long GetChildID(object data, int index)
        {
            // Every row reports ID 0.
            return 0L;
        }

        public Size GetChildSize(object data, int index)
        {
            // Only the height matters to the container: each row is the fixed item height, and the
            // width is left at 0.
            reusableSize.width = 0f;
            reusableSize.height = SectorCombatHistoryItemUI.HEIGHT;
            return reusableSize;
        }

        public int GetChildOffset(object data, int index)
        {
            // Every row gets the same offset of 10.
            return 10;
        }

        public Transform GetChildTransform(object data, int index)
        {
            // Each row transform comes from the pool for the history item prefab.
            return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_SECTOR_COMBAT_HISTORY_ITEM_UI_PREFAB).transform;
        }

        /// <summary>
        /// Wires the row's selection back to this popup; rows of other types are left untouched.
        /// </summary>
        public void OnChildAppear(UIScrollViewContainerChild child, int index)
        {
            if (child is SectorCombatHistoryItemUI)
            {
                SectorCombatHistoryItemUI item = (SectorCombatHistoryItemUI)child;
                item.OnSelect = OnSelectCombatHistoryItem;
                item.FromSectorDetails = false;
            }
        }

        // -- PRESS ITEM

        public void OnSelectCombatHistoryItem(SectorCombatHistoryItemUI item)
        {
            // Closes any open bubble before asking for the menu contents for the newly selected
            // row.
            UIContextualBubble.HideAllContextualBubbles();

            evtVertContextualMenu.Item = item;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;

            // The handler of this event is given ShowVerticalMenu as OnSuccess, to pass back the
            // button list and the row.
            Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }

        /// <summary>
        /// Does nothing unless the item is a history row and at least one button is requested. The
        /// tags 100, 101 and 102 must match the checks in OnTouchContextualBubbleButton, and any
        /// other button type is skipped.
        /// </summary>
        public void ShowVerticalMenu(List<VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
        {
            if (item is SectorCombatHistoryItemUI && buttonsList.Count > 0)
            {
                UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble();

                SectorCombatHistoryItemUI historyItem = (item as SectorCombatHistoryItemUI);

                string localizeLabel = string.Empty;
                UIContextualBubbleButton.Color color = UIContextualBubbleButton.Color.Default;

                // The row is stored on the bubble so the button handler can recover it with
                // GetData.
                bubble.SetData(historyItem);

                for (int i = 0; i < buttonsList.Count; i++)
                {
                    switch (buttonsList[i])
                    {
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.FIGHT_DETAILS:
                            {
                                localizeLabel = _localizer.GetLocalizedText("BUTTON_FIGHT_DETAILS", "FIGHT DETAILS");
                                color = UIContextualBubbleButton.Color.Green;
                                bubble.AddButton(localizeLabel, color, 100);
                            }
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                            {
                                localizeLabel = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                                color = UIContextualBubbleButton.Color.Blue;
                                bubble.AddButton(localizeLabel, color, 101);
                            }
                            break;
                        case VerticalContextualMenu.VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
                            {
                                localizeLabel = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
                                color = UIContextualBubbleButton.Color.Violet;
                                bubble.AddButton(localizeLabel, color, 102);
                            }
                            break;
                        default:
                            break;
                    }
                    
                }

                bubble.OnButton = OnTouchContextualBubbleButton;
                bubble.OnBackground = OnTouchContextualBubbleBackground;
                
                Vector3 pos = Vector3.zero;
                // Anchors the bubble half the row's widget height below the row's origin; for
                // example, a height of 80 gives y = -40.
                pos.y = -(historyItem.GetComponent<UIWidget>().height / 2);

                bubble.Show(historyItem.transform, pos);
            }
        }

        /// <summary>
        /// Routes by the button tag set in ShowVerticalMenu, then always hides the bubble.
        /// </summary>
        public void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {
            SectorCombatHistoryItemUI historyItem = (SectorCombatHistoryItemUI)bubble.GetData();
            // The row's data is cast to ISectorFight, which yields null if the data is of another
            // type.
            ISectorFight fight = historyItem.GetData() as ISectorFight;
            string myTag = _factionsProvider.MyFaction.FactionTag;
            lastTag = string.Empty;

            // on touche le boutton fight details
            if (button.GetTag() == 100)
            {
                PopupManager.GetInstance().CreatePopupSectorResultFight(fight, 0L, false);
            }
            else if (button.GetTag() == 101)
            {
                if (fight != null)
                {
                    // When the tag of the player's own faction equals the attacker's tag, the
                    // defender's page is opened; in every other case the attacker's page is
                    // opened.
                    if (fight.AttackingFaction.FactionTag.CompareTo(myTag) == 0)
                    {
                        lastTag = fight.DefendingFaction.FactionTag;
                        popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(lastTag);
                    }
                    else
                    {
                        lastTag = fight.AttackingFaction.FactionTag;
                        popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(lastTag);
                    }
                }
                else
                {
                    // With no fight available, the popup waits for a faction update instead.
                    // lastTag is still empty at this point because it was reset above.
                    _factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                    _factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                }
            }
            else if (button.GetTag() == 102)
            {
                // Closes the side panels, opens chat for the fight's sector and hides this popup.
                // This path reads fight.SectorId, so it needs a non-null fight.
                MapLeftMenuUI.CloseAllSidePanels();
                ChatPanelUI panelUI = ChatPanelUI.Create();
                panelUI.InitMessageSector(_sectorProvider.GetSector(fight.SectorId));
                Hide();
            }

            bubble.Hide();
        }

        /// <summary>
        /// Acts only while no faction popup exists yet: it then creates one for lastTag and
        /// unsubscribes. If a popup already exists, the listeners stay registered.
        /// </summary>
        public void OnFactionUpdate()
        {
            if (popupFactionInfo == null)
            {
                popupFactionInfo = PopupManager.GetInstance().CreatePopupFactionInfo(lastTag);
                if (_factionsProvider != null)
                {
                     _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
                     _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
                }
            }
        }

        /// <summary>
        /// Unsubscribes both faction listeners and hides the faction popup if one was created.
        /// </summary>
        public void OnFactionError()
        {
            _factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
            _factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
            if (popupFactionInfo != null)
            {
                popupFactionInfo.Hide();
            }
        }

        public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
        {
            
        }

        /// <summary>
        /// Only PopupUserFactionHeader rows are handled, by clearing their OnJoin.
        /// </summary>
        public void OnChildDisappear(UIScrollViewContainerChild child, int index)
        {
            if (child is PopupUserFactionHeader)
            {
                PopupUserFactionHeader header = (PopupUserFactionHeader)child;
                header.OnJoin = null;
            }
        }

        /// <summary>
        /// Removes the refresh listeners in case the popup is destroyed while still waiting for the
        /// history.
        /// </summary>
        public override void OnDestroy()
        {
             _sectorProvider.RemoveEventListener("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY", OnRefreshHistory);
             _sectorProvider.RemoveEventListener("EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED", OnErrorRefreshHistory);
            base.OnDestroy();
        }
    }
}
