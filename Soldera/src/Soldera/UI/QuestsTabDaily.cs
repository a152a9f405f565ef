/*
 * Drives the daily quests tab of a quests panel. It lists daily quests from the quests provider in
 * a scroll view, keeps a badge with the collectable count on the tab button, and shows a refresh
 * countdown. Awake resolves the providers and named child transforms, then registers the tab as
 * the scroll container's child provider, so the container asks it for each row's size, spacing and
 * pooled prefab. Selecting the tab runs OnLoadMain, which shows either a loading animation or the
 * list built by OnLoadList. Listeners on the quest list and its countdown are attached only while
 * the list is loaded.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Primitive;
using SOLDERA.Map;
using SOLDERA.Timer;
using SOLDERA.Utility;
using Quests;

namespace SOLDERA.UI
{
    /// <summary>
    /// The quests passed to the container in OnLoadList are all IQuest objects, and they come back
    /// to this provider's methods as the data argument, which GetChildSize casts back to IQuest.
    /// </summary>
    public class QuestsTabDaily : QuestsTab, UIScrollViewContainerChildProvider
    {
        // plugin
        private Plugin plugin;

        // transforms
        private Transform tabBtn;
        private Transform tabBtnTitle;
        private Transform tabCtn;
        private Transform loaderTransform;
        private Transform mainTransform;
        private UIScrollView mainScrollView;
        private UIScrollViewContainer mainScrollViewContainer;
        private Transform loaderAnimation;
        private Transform loaderMessage;
        private Transform loaderButton;
        private Transform refreshTimeTransform;
        
        // labels        
        private UILabel refreshTimeLabel;
        
        // providers
        private ILocalizer localizer;
        private IQuestsProvider questsProvider;
        private IDateProvider dates;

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
        /// <summary>
        /// The title position is taken from the layout in Awake. OnSelect and OnLoadList restore
        /// it, and OnDeselect moves the title to the origin.
        /// </summary>
        private Vector3 tabBtnTitleIntialPosition = Vector3.zero;

        // init

        public QuestsTabDaily()
        {
            
        }

        /// <summary>
        /// Every lookup below uses a fixed child name. Transform.FindChild returns null for a
        /// missing name, so a renamed prefab child shows up as a NullReferenceException on the next
        /// chained call in this method.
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
            this.dates = this.plugin.GetGameActor<IDateProvider>();
            
            // root
            this.root = gameObject.transform;

            // tab button and container
            this.tabBtn = this.root.FindChild("TabButton");
            this.tabBtnTitle = this.tabBtn.FindChild("Title");
            this.tabBtnTitleIntialPosition = this.tabBtnTitle.localPosition;
            this.tabCtn = this.root.FindChild("TabContainer");
            
            // btn states
            this.tabButtonNotification = this.tabBtn.FindChild("Notification");
            this.tabButtonNotificationCount = this.tabButtonNotification.GetComponentInChildren<UILabel>();
            this.tabButtonNotificationBumper = this.tabButtonNotification.GetComponent<UIBumper>();

            // tab container main
            this.mainTransform = this.tabCtn.FindChild("Main");
            this.mainScrollView = this.mainTransform.GetComponentInChildren<UIScrollView>();
            this.mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
            // Registering here makes the container call this tab's GetChild methods for each quest
            // it lays out. OnDestroy clears the registration again.
            this.mainScrollViewContainer.SetChildrenProvider(this);

            // tab container loader
            this.loaderTransform = this.tabCtn.FindChild("Loader");
            this.loaderAnimation = this.loaderTransform.FindChild("Animation");
            this.loaderMessage = this.loaderTransform.FindChild("Message");
            this.loaderButton = this.loaderTransform.FindChild("Button");

            // refresh time
            this.refreshTimeTransform = this.root.FindChild("RefreshTime");
            this.refreshTimeLabel = this.refreshTimeTransform.GetComponent<UILabel>();
        }

        // tab

        public override void OnLoad()
        {
            // base
            base.OnLoad();

            // localize
            string titleText = localizer.GetLocalizedText("QUESTS_PANEL_TAB_DAILY_TITLE", "DAILY QUESTS");
            this.SetTitle(titleText);
            this.loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
            this.loaderButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
            this.loaderTransform.gameObject.SetActive(false);
            // Shows a zero placeholder until OnLoadList or a countdown tick writes the real
            // remaining time.
            this.refreshTimeLabel.text = localizer.GetLocalizedText("QUESTS_PANEL_TAB_DAILY_REFRESH_IN", new string[] { "00d00m00s" }, "Refresh In: {0}");

            // update quests notification
            OnCheckQuestsNotification(true);
        }

        /// <summary>
        /// Removes this tab's handlers before adding them, so calling this on every reload
        /// registers each handler once instead of stacking copies. It expects DailyQuests to be a
        /// DailyQuestsListLogicManager, because the explicit cast throws InvalidCastException
        /// otherwise.
        /// </summary>
        private void AddListeners()
        {
            RemoveListeners();

            if (questsProvider != null && questsProvider.DailyQuests != null)
            {
                questsProvider.DailyQuests.AddEventListener("EVT_QUESTS_LIST_CHANGED", OnQuestsListChanged);
                questsProvider.DailyQuests.AddEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnQuestsCollectableCountChanged);

                DailyQuestsListLogicManager dailyQuests = (DailyQuestsListLogicManager)questsProvider.DailyQuests;
                if (dailyQuests.NextQuestsListCountdown != null)
                {
                    // Ticks every second to rewrite the refresh label. The ended and disposed
                    // events detach all three handlers from this countdown.
                    dailyQuests.NextQuestsListCountdown.AddTickListener(OnCountdownTick, TickInterval.SECOND_1);
                    dailyQuests.NextQuestsListCountdown.AddEventListener("EVENT_ENDED", OnCountdownEnded);
                    dailyQuests.NextQuestsListCountdown.AddEventListener("EVENT_DISPOSED", OnCountdownDisposed);
                }
            }
        }

        /// <summary>
        /// Undoes what AddListeners registers. It runs on every reload, unload and destroy,
        /// including times when nothing was added.
        /// </summary>
        private void RemoveListeners()
        {
            if (questsProvider != null && questsProvider.DailyQuests != null)
            {
                questsProvider.DailyQuests.RemoveEventListener("EVT_QUESTS_LIST_CHANGED", OnQuestsListChanged);
                questsProvider.DailyQuests.RemoveEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnQuestsCollectableCountChanged);

                DailyQuestsListLogicManager dailyQuests = (DailyQuestsListLogicManager)questsProvider.DailyQuests;
                if (dailyQuests.NextQuestsListCountdown != null)
                {
                    dailyQuests.NextQuestsListCountdown.RemoveTickListener(OnCountdownTick);
                    dailyQuests.NextQuestsListCountdown.RemoveEventListener("EVENT_ENDED", OnCountdownEnded);
                    dailyQuests.NextQuestsListCountdown.RemoveEventListener("EVENT_DISPOSED", OnCountdownDisposed);
                }
            }
        }

        // notifications

        private void OnCheckQuestsNotification()
        {
            OnCheckQuestsNotification(false);
        }

        /// <summary>
        /// A zero count hides the badge. A non-zero count changes the badge only when it differs
        /// from the last value read. Example: the counts 0, 2, 2, 3 hide the badge, then show it
        /// with 2 and bump it, then do nothing, then show 3 and bump again. The initialize flag is
        /// passed inverted as Bump's first argument, so the call from OnLoad differs from
        /// event-driven calls.
        /// </summary>
        private void OnCheckQuestsNotification(bool initialize)
        {
            // Without a provider nothing is read, and the last count stays as it was.
            if (questsProvider == null)
            {
                return;
            }

            int collectableQuestCount = questsProvider.DailyQuests.CollectableQuestsCount;
            if (collectableQuestCount == 0)
            {
                this.tabButtonNotification.gameObject.SetActive(false);
            }
            else
            {
                if (collectableQuestCount != lastQuestsCollectableCount)
                {
                    this.tabButtonNotification.gameObject.SetActive(true);
                    this.tabButtonNotificationCount.text = collectableQuestCount.ToString();
                    this.tabButtonNotificationBumper.Bump(!initialize, true);
                }
            }

            // Stored even when it is zero, so returning later to an earlier non-zero count still
            // counts as a change.
            lastQuestsCollectableCount = collectableQuestCount;
        }

        // tab

        public override void OnSelect()
        {
            // base
            base.OnSelect();

            // ui
            this.refreshTimeTransform.gameObject.SetActive(true);
            this.tabBtnTitle.localPosition = this.tabBtnTitleIntialPosition;

            // load main
            OnLoadMain();
        }

        /// <summary>
        /// Reverses the UI changes made by OnSelect and drops the list with its listeners, so a
        /// deselected tab reacts to no list or countdown events.
        /// </summary>
        public override void OnDeselect()
        {
            // base
            base.OnDeselect();

            this.refreshTimeTransform.gameObject.SetActive(false);
            this.tabBtnTitle.localPosition = Vector3.zero;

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

        /// <summary>
        /// Raised by the daily list. The list is rebuilt from scratch rather than changed row by
        /// row.
        /// </summary>
        private void OnQuestsListChanged()
        {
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
        /// result, even an empty one, goes to OnLoadList, which asks the provider for a fresh
        /// enumerator.
        /// </summary>
        public void OnLoadMain()
        {
            // try to get some quest
            IEnumerator<IQuest> availableQuests = questsProvider.DailyQuests.GetAvailableQuests();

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

        /// <summary>
        /// Rebuilds the content in order. It unloads the old rows and listeners, loads the unlocked
        /// quests, updates the refresh label, reattaches the listeners, and finally switches to the
        /// empty message if nothing was laid out.
        /// </summary>
        private void OnLoadList()
        {
            // ui
            this.mainTransform.gameObject.SetActive(true);
            this.loaderTransform.gameObject.SetActive(false);
            this.refreshTimeTransform.gameObject.SetActive(true);
            this.tabBtnTitle.localPosition = this.tabBtnTitleIntialPosition;

            // unload
            OnUnloadList();

            // retrieve
            List<object> questsAll = new List<object>();
            List<object> questsFiltered = new List<object>();
            IEnumerator<IQuest> quests = questsProvider.DailyQuests.GetAvailableQuests();
            
            // Locked quests are dropped. Collectable quests go straight into questsAll and the
            // rest are held aside, so after the AddRange below the collectable quests come first,
            // each group in enumerator order. Example: A (open), B (collectable), C (locked), D
            // (collectable) loads as B, D, A.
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
            this.mainScrollViewContainer.Load(questsAll);
            questsAll.Clear();

            // update count
            DailyQuestsListLogicManager dailyQuests = (DailyQuestsListLogicManager)questsProvider.DailyQuests;
            if (dailyQuests.NextQuestsListCountdown != null)
            {
                // Called directly so the label shows the current remaining time at once, instead
                // of waiting up to a second for the first tick.
                OnCountdownTick(dailyQuests.NextQuestsListCountdown);
            }

            // listeners
            AddListeners();

            // empty
            if (mainScrollView.transform.childCount == 0)
            {
                // Emptiness is judged from the scroll view transform's children after Load, not
                // from the quest list. The loader then shows only the message, with no animation
                // and no retry button.
                this.mainTransform.gameObject.SetActive(false);
                this.loaderTransform.gameObject.SetActive(true);
                this.loaderAnimation.gameObject.SetActive(false);
                this.loaderButton.gameObject.SetActive(false);
                this.loaderMessage.gameObject.SetActive(true);
                this.loaderMessage.GetComponent<UILabel>().text = localizer.GetLocalizedText("QUESTS_PANEL_DAILY_EMPTY_MESSAGE", "You've done all your daily quests.\nCome back tomorrow for more quests.");
            }
        }

        // child provider

        public long GetChildID(object data, int index)
        {
            // Every child gets ID 0.
            return 0;
        }

        /// <summary>
        /// Collectable quests are 180 high and all others are 96. The returned object is the shared
        /// reusableSize; only its height is set here, and the next call overwrites it.
        /// </summary>
        public Size GetChildSize(object data, int index)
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
            return this.reusableSize;
        }

        public int GetChildOffset(object data, int index)
        {
            // A fixed spacing of 10 for every child.
            return 10;
        }

        public Transform GetChildTransform(object data, int index)
        {
            // Every row is taken from the pool by the quest item prefab's file name, whatever the
            // quest.
            return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_QUEST_ITEM_PREFAB).transform;
        }

        public void OnChildAppear(UIScrollViewContainerChild child, int index)
        {
            
        }

        public void OnChildDisappear(UIScrollViewContainerChild child, int index)
        {
            
        }

        // countdown

        public void OnCountdownTick(IEventDispatcher target)
        {
            // The target is the countdown that ticked. A null target casts to null and returns
            // early, while a target that is not a Countdown makes the cast throw.
            Countdown countdown = (Countdown)target;
            if (countdown == null)
            {
                return;
            }
            
            // The date provider formats the remaining span, and the result fills the {0} slot of
            // the localized text.
            string countdownTimeSpan = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
            this.refreshTimeLabel.text = localizer.GetLocalizedText("QUESTS_PANEL_TAB_DAILY_REFRESH_IN", new string[] { countdownTimeSpan }, "Refresh In: {0}");
        }

        /// <summary>
        /// Detaches all three handlers from the finished countdown, so the label keeps its last
        /// value. A new countdown is picked up only when OnLoadList runs AddListeners again.
        /// </summary>
        public void OnCountdownEnded(IEventDispatcher target)
        {
            Countdown countdown = (Countdown)target;

            if (countdown != null)
            {
                countdown.RemoveTickListener(OnCountdownTick);
                countdown.RemoveEventListener("EVENT_ENDED", OnCountdownEnded);
                countdown.RemoveEventListener("EVENT_DISPOSED", OnCountdownDisposed);
            }
        }

        /// <summary>
        /// Performs the same detachment as OnCountdownEnded, for a countdown that is disposed.
        /// </summary>
        public void OnCountdownDisposed(IEventDispatcher target)
        {
            Countdown countdown = (Countdown)target;

            if (countdown != null)
            {
                countdown.RemoveTickListener(OnCountdownTick);
                countdown.RemoveEventListener("EVENT_ENDED", OnCountdownEnded);
                countdown.RemoveEventListener("EVENT_DISPOSED", OnCountdownDisposed);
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
