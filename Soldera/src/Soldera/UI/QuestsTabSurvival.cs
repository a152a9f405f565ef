/*
 * Drives the survival quests tab of the quests panel. It lists unlocked survival quests in a
 * scroll view, with collectable quests first, and keeps a collectable-count badge on the tab
 * button. Awake resolves the providers and named child transforms, then registers the tab as the
 * scroll container's child provider. The container asks it for each row's size, spacing and pooled
 * prefab, and the first row gets a larger primary prefab. Selecting the tab loads the list through
 * OnLoadMain and OnLoadList, and deselecting unloads it. List listeners live only while the list
 * is loaded and either reload it or refresh the badge.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Primitive;
using SOLDERA.Map;
using SOLDERA.Utility;
using HQ;
using Quests;

namespace SOLDERA.UI
{
    public class QuestsTabSurvival : QuestsTab, UIScrollViewContainerChildProvider
    {
        // plugin
        private Plugin plugin;

        // transforms
        private Transform tabBtn;
        private Transform tabCtn;
        private Transform loaderTransform;
        private Transform mainTransform;
        private UIScrollView mainScrollView;
        private UIScrollViewContainer mainScrollViewContainer;
        private Transform loaderAnimation;
        private Transform loaderMessage;
        private Transform loaderButton;

        // providers
        private ILocalizer localizer;
        private IHQInventoryProvider hqInventoryProvider;
        private IQuestsProvider questsProvider;

        // tab btn state
        private Transform tabButtonNotification;
        private UILabel tabButtonNotificationCount;
        private UIBumper tabButtonNotificationBumper;
        /// <summary>
        /// Starts at -1 so that the first positive count read differs from it, and the badge is
        /// shown on that first check.
        /// </summary>
        private int lastQuestsCollectableCount = -1;

        // reusable
        private Size reusableSize = Size.Zero();

        // init

        public QuestsTabSurvival()
        {
            
        }

        /// <summary>
        /// Every lookup below uses a fixed child name. Transform.FindChild returns null for a
        /// missing name, so a renamed prefab child shows up as a NullReferenceException on the next
        /// chained call.
        /// </summary>
        public override void Awake()
        {
            // base
            base.Awake();

            // plugin
            this.plugin = Plugin.Instance;

            // localizer
            this.localizer = this.plugin.GetGameActor<ILocalizer>();

            // providers
            this.questsProvider = this.plugin.GetGameActor<IQuestsProvider>();
            // Read only when the list comes out empty, to choose between the RV upgrade message
            // and the plain empty message.
            this.hqInventoryProvider = this.plugin.GetGameActor<IHQInventoryProvider>();
            
            // root
            this.root = gameObject.transform;

            // tab button and container
            this.tabBtn = this.root.FindChild("TabButton");
            this.tabCtn = this.root.FindChild("TabContainer");

            // btn states
            this.tabButtonNotification = this.tabBtn.FindChild("Notification");
            this.tabButtonNotificationCount = this.tabButtonNotification.GetComponentInChildren<UILabel>();
            this.tabButtonNotificationBumper = this.tabButtonNotification.GetComponent<UIBumper>();

            // tab container main
            this.mainTransform = this.tabCtn.FindChild("Main");
            this.mainScrollView = this.mainTransform.GetComponentInChildren<UIScrollView>();
            this.mainScrollViewContainer = this.mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
            // Registering here makes the container call this tab's GetChild methods for each
            // quest. OnDestroy clears the registration again.
            this.mainScrollViewContainer.SetChildrenProvider(this);

            // tab container loader
            this.loaderTransform = this.tabCtn.FindChild("Loader");
            this.loaderAnimation = this.loaderTransform.FindChild("Animation");
            this.loaderMessage = this.loaderTransform.FindChild("Message");
            this.loaderButton = this.loaderTransform.FindChild("Button");
        }

        // tab

        public override void OnLoad()
        {
            // base
            base.OnLoad();

            // localize
            string titleText = localizer.GetLocalizedText("QUESTS_PANEL_TAB_SURVIVAL_TITLE", "SURVIVOR QUESTS");
            this.SetTitle(titleText);
            this.loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
            this.loaderButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
            // The loader stays hidden until OnLoadMain or OnLoadList picks a state.
            // ShowLoader(true) displays the error and retry texts set above.
            this.loaderTransform.gameObject.SetActive(false);

            // update quests notification
            OnCheckQuestsNotification(true);
        }

        /// <summary>
        /// Removes the handlers before adding them, so each reload leaves one registration per
        /// handler. This tab follows no countdown.
        /// </summary>
        private void AddListeners()
        {
            RemoveListeners();

            if (questsProvider != null && questsProvider.SurvivalQuests != null)
            {
                questsProvider.SurvivalQuests.AddEventListener("EVT_QUESTS_LIST_CHANGED", OnQuestsListChanged);
                questsProvider.SurvivalQuests.AddEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnQuestsCollectableCountChanged);
            }
        }

        private void RemoveListeners()
        {
            if (questsProvider != null && questsProvider.SurvivalQuests != null)
            {
                questsProvider.SurvivalQuests.RemoveEventListener("EVT_QUESTS_LIST_CHANGED", OnQuestsListChanged);
                questsProvider.SurvivalQuests.RemoveEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnQuestsCollectableCountChanged);
            }
        }

        // notifications

        private void OnCheckQuestsNotification()
        {
            OnCheckQuestsNotification(false);
        }

        /// <summary>
        /// Reads the survival list. A zero count hides the badge, an unchanged non-zero count does
        /// nothing, and a changed count updates the text and bumps. Example: the counts 1, 1, 0, 1
        /// show the badge, do nothing, hide it, then show and bump it again. Initialize is passed
        /// inverted as Bump's first argument.
        /// </summary>
        private void OnCheckQuestsNotification(bool initialize)
        {
            if (questsProvider == null)
            {
                return;
            }

            int collectableQuestCount = questsProvider.SurvivalQuests.CollectableQuestsCount;
            if (collectableQuestCount == 0)
            {
                this.tabButtonNotification.gameObject.SetActive(false);
            }
            else
            {
                if (collectableQuestCount != this.lastQuestsCollectableCount)
                {
                    this.tabButtonNotification.gameObject.SetActive(true);
                    this.tabButtonNotificationCount.text = collectableQuestCount.ToString();
                    this.tabButtonNotificationBumper.Bump(!initialize, true);
                }
            }

            // Stored after every check, including zero, so a count that comes back is treated as a
            // change.
            this.lastQuestsCollectableCount = collectableQuestCount;
        }

        // tab

        public override void OnSelect()
        {
            // base
            base.OnSelect();
            
            // load main
            OnLoadMain();
        }

        /// <summary>
        /// Drops the rows and the list listeners, so a deselected tab ignores list changes.
        /// </summary>
        public override void OnDeselect()
        {
            // base
            base.OnDeselect();

            // unload list
            OnUnloadList();
        }

        // events

        public void OnTouchRetryRefresh(Transform transform)
        {
            // Retry runs the whole selection path again, including the base tab's selection logic.
            OnSelect();
        }

        // list

        private void OnUnloadList()
        {
            RemoveListeners();
            this.mainScrollViewContainer.Unload();
        }        

        // child provider

        public long GetChildID(object data, int index)
        {
            return 0;
        }

        /// <summary>
        /// The row at index 0 is always 225 high, matching the primary prefab chosen in
        /// GetChildTransform. Later rows are 180 high if collectable and 96 otherwise. Example:
        /// three collectable quests give 225, 180, 180. The shared reusableSize is returned, and
        /// the next call overwrites it.
        /// </summary>
        public Size GetChildSize(object data, int index)
        {
            if (index == 0)
            {
                this.reusableSize.height = 225;
            }
            else
            {
                IQuest quest = (IQuest)data;
                if (quest.IsCollectable)
                {
                    this.reusableSize.height = 180;
                }
                else
                {
                    this.reusableSize.height = 96;
                }
            }
            return this.reusableSize;
        }

        public int GetChildOffset(object data, int index)
        {
            return 10;
        }

        /// <summary>
        /// Index 0 takes the primary prefab, so the first quest in the sorted order gets the larger
        /// row. That is the first collectable quest when any exists.
        /// </summary>
        public Transform GetChildTransform(object data, int index)
        {
            if (index == 0)
            {
                return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_QUEST_PRIMARY_ITEM_PREFAB).transform;
            }
            return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_QUEST_ITEM_PREFAB).transform;
        }

        public void OnChildAppear(UIScrollViewContainerChild child, int index)
        {
            
        }

        public void OnChildDisappear(UIScrollViewContainerChild child, int index)
        {
            
        }

        // events

        private void OnQuestsListChanged()
        {
            // Rebuilds the whole list on any change to the survival quests.
            OnLoadMain();
        }

        private void OnQuestsCollectableCountChanged()
        {
            OnCheckQuestsNotification();
        }

        // main

        public void ShowLoader(bool isRetry)
        {
            // With isRetry true, the loader shows the message and retry button without the
            // animation. With false, it shows only the animation. The main list is hidden in both
            // cases.
            this.mainTransform.gameObject.SetActive(false);
            this.loaderTransform.gameObject.SetActive(true);
            if (isRetry == true)
            {
                this.loaderMessage.gameObject.SetActive(true);
                this.loaderButton.gameObject.SetActive(true);
                this.loaderAnimation.gameObject.SetActive(false);
            }
            else
            {
                this.loaderMessage.gameObject.SetActive(false);
                this.loaderButton.gameObject.SetActive(false);
                this.loaderAnimation.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// A null enumerator is treated as "not ready" and shows the animated loader. Any non-null
        /// result goes to OnLoadList, which asks for a fresh enumerator.
        /// </summary>
        public void OnLoadMain()
        {
            // try to get some quest
            IEnumerator<IQuest> availableQuests = this.questsProvider.SurvivalQuests.GetAvailableQuests();

            // success
            if (availableQuests != null)
            {
                this.mainTransform.gameObject.SetActive(true);
                this.loaderTransform.gameObject.SetActive(false);
                OnLoadList();
            }
            // failed
            else
            {
                ShowLoader(false);
            }
        }

        private void OnLoadList()
        {
            // ui
            this.mainTransform.gameObject.SetActive(true);
            this.loaderTransform.gameObject.SetActive(false);

            // unload
            OnUnloadList();

            // retrieve
            List<object> questsAll = new List<object>();
            List<object> questsFiltered = new List<object>();
            IEnumerator<IQuest> quests = questsProvider.SurvivalQuests.GetAvailableQuests();

            // Locked quests are dropped. Collectable quests come first and the rest follow after
            // the AddRange below, each group in enumerator order. Example: A (open), B
            // (collectable), C (locked) loads as B, A.
            while (quests.MoveNext())
            {
                IQuest quest = quests.Current;
                if (quest.IsLocked() == false)
                {
                    if (quest.IsCollectable)
                    {
                        questsAll.Add(quest);
                    }
                    else
                    {
                        questsFiltered.Add(quest);
                    }
                }
            }

            // filter quests            
            questsAll.AddRange(questsFiltered);
            questsFiltered.Clear();
            questsFiltered = null;

            // load
            mainScrollViewContainer.Load(questsAll);
            questsAll.Clear();

            // listeners
            AddListeners();

            // empty
            if (this.mainScrollView.transform.childCount == 0)
            {
                // Emptiness is judged from the scroll view transform's children after Load. The
                // loader then shows only the message, with no animation and no retry button.
                this.mainTransform.gameObject.SetActive(false);
                this.loaderTransform.gameObject.SetActive(true);
                this.loaderAnimation.gameObject.SetActive(false);
                this.loaderButton.gameObject.SetActive(false);
                this.loaderMessage.gameObject.SetActive(true);
                // Looks at the highest-level owned RV. If it can still level up, the message names
                // it and suggests an upgrade. Otherwise the plain "no more quests" text is shown.
                IVehicleOwned vehicle = this.hqInventoryProvider.GetOwnedVehicleAtHighestLevel(VehicleType.RV);
                if (vehicle.HasNextLevel)
                {
                    string vehicleName = vehicle.Description.Title;
                    this.loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("QUESTS_PANEL_SURVIVAL_UPGRADE_RV_MESSAGE", new string[] { vehicleName }, "Upgrade your {0} to have more quests.");
                }
                else
                {
                    this.loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("QUESTS_PANEL_SURVIVAL_EMPTY_MESSAGE", "No more quests for the moment.");
                }
            }
        }

        // destroy

        public override void OnDestroy()
        {
            // scroll view container
            this.mainScrollViewContainer.Unload();
            // Clears the provider so the container stops calling back into this tab. The unload
            // and listener removal that follow repeat earlier steps and leave the same state.
            this.mainScrollViewContainer.SetChildrenProvider(null);
            OnUnloadList();

            // unload
            RemoveListeners();

            // base
            base.OnDestroy();
        }
    }
}
