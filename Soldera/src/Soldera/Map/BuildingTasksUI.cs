/*
 * Shows the task list of a building's territory inside an NGUI scroll view. It switches between
 * four states: the available-tasks section, the refresh section, the blocked section and a
 * level-too-low message. SetBuilding binds a building: it detaches from the previous one,
 * subscribes to territory and building events, and then either queries tasks or shows the message.
 * OnTasksQuery is the central redraw: it destroys every scroll-view child, instantiates a header
 * or the running task, then one prefab per task, and re-registers the one-second countdown tick.
 * Acceleration goes through a yes/no popup, clears the list and passes this object as purchase
 * listener, so a failed purchase triggers a re-query.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Map.Managers;
using SOLDERA.UI;
using SOLDERA.Utility;
using Shop;
using SOLDERA.Map.UI;
using SOLDERA.Timer;
using SOLDERA.Primitive;
using Com.NordeVo.Core.Event;
using Fight;

namespace SOLDERA.Map
{
    /// <summary>
    /// Implements IPurchaseListener so that OnAccelerateTasks can hand itself to
    /// territory.AccelerateNextTasksList and get the outcome back in OnPurchaseResult.
    /// </summary>
    public class BuildingTasksUI : MonoBehaviour, IPurchaseListener
	{
        //
        // static
        //

        public static string OPEN_ATTACK_TASK_ID = null;

        //
        // attributes
        //

        // GameObject
        private Transform root;

        // Localizer
        private ILocalizer localizer;

        // Model
        private IBuildingOwned building;
        /// <summary>
        /// Concrete cast of building.Territory, cached in SetBuilding; event subscriptions, task
        /// lists, countdown and acceleration price are all read from it.
        /// </summary>
        private Territory territory;

        // UI
        private UIScrollView scrollView;
        /// <summary>
        /// Exposed through GetDragTransform; it is found by name directly under root, not through
        /// the NGUI search helper.
        /// </summary>
        private Transform dragScrollView;

		// UI - Tasks
		private UILabel messageLevelTooLow;
		/// <summary>
		/// These three sections are toggled together by each state change, and usually at most one
		/// of them is active at a time.
		/// </summary>
		private Transform tasksAvailable;
		/// <summary>
		/// Parent of the label that OnChangeAccelerationPrice writes the acceleration cost into.
		/// </summary>
		private Transform tasksAvailableAcceleratePrice;
		private Transform tasksRefresh;
		private Transform tasksBlock;
		/// <summary>
		/// Loader prefab currently placed in the scroll view, or null; ShowLoader destroys the
		/// previous one before making a new one.
		/// </summary>
		private Transform tasksLoader;

		// Localized constants
		private string NEXT_COLON;

        // Variables
		private IBuildingOwned lastBuilding;
		/// <summary>
		/// Refreshed at the end of SetBuilding so the scroll view matches the rebuilt content.
		/// </summary>
		private UIScrollViewExtension scrollViewExtension;
		/// <summary>
		/// Open acceleration question, kept so that the countdown ending can hide it; every answer
		/// path sets it back to null.
		/// </summary>
		private PopupQuestion popupQuestionAccelerateTasks;
        private MapUI mapUI;
        private IDateProvider dates;

        /// <summary>
        /// Runs before any other call, because every later method relies on the transforms cached
        /// here; localized text that never changes is written once here.
        /// </summary>
        public void Awake()
        { 
			root = gameObject.transform;
			localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			dates = Plugin.Instance.GetGameActor<IDateProvider>();

            mapUI = MapManagerProvider.MapUIManager;

            // tasks available
            tasksAvailable = NGUIUtility.GetInstance().Find(root, "TasksAvailable");
            // Name lookups chain through FindChild, so if a child name is missing in the prefab,
            // Awake throws at this point.
            tasksAvailableAcceleratePrice = tasksAvailable.FindChild("AccelerateButton").FindChild("Price");
            tasksAvailable.FindChild("AccelerateButton").FindChild("Title").GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_ACCELERATE", "ACCELERATE");
            tasksAvailable.FindChild("Status").GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TASKS_SEARCHING", "SEARCHING\nNEW TASKS...");

            // localize constants
            NEXT_COLON = localizer.GetLocalizedText("LABEL_NEXT_COLON", "Next:");

			// messages
			messageLevelTooLow = NGUIUtility.GetInstance().Find(root, "MessageLevelTooLow").GetComponent<UILabel>();

			// tasks refresh
			tasksRefresh = NGUIUtility.GetInstance().Find(root, "TasksRefresh");
			tasksRefresh.FindChild("Status").GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TASKS_REFRESHING", "TASKS REFRESHING...");
			tasksRefresh.FindChild("RefreshButton").FindChild("Title").GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_REFRESH", "REFRESH");

			// tasks block
			tasksBlock = NGUIUtility.GetInstance().Find(root, "TasksBlock");
			tasksBlock.FindChild("Status").GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_TASKS_UNAVAILABLE", "TASKS UNAVAILABLE...");

            // UIScrollView
            scrollView = root.GetComponentInChildren<UIScrollView>();
			// Both scroll components are taken from the first match among root's descendants.
			scrollViewExtension = root.GetComponentInChildren<UIScrollViewExtension>();
            dragScrollView = root.FindChild("DragScrollView");
        }

        /// <summary>
        /// Order matters: listeners are removed from lastBuilding before it is overwritten, and
        /// OnLoad runs only after both fields point at the new building.
        /// </summary>
        public void SetBuilding(IBuildingOwned building)
        {
            this.building = building;
			// Called with null, this throws here; the cast also requires the territory to be the
			// concrete Territory type.
			territory = (Territory)building.Territory;

			// On the first call lastBuilding is null, so nothing is removed.
			OnRemoveListeners(lastBuilding);

            lastBuilding = building;

			OnLoad();

            // The static attack-task id is cleared for every instance whenever any panel binds a
            // building.
            OPEN_ATTACK_TASK_ID = null;

            scrollViewExtension.Refresh();
        }

        public IBuildingOwned GetBuilding() {
            return building;
        }

        public Transform GetDragTransform() {
            return dragScrollView;
        }
		
		public void Start()
		{
        }

        /// <summary>
        /// Does nothing until a building is bound; otherwise it rebuilds subscriptions and content
        /// from scratch.
        /// </summary>
        private void OnLoad() {
            if (GetBuilding() == null) {
                return;
            }

            // Handlers are removed before being added, so reloading the same building registers
            // each handler once instead of stacking them.
            OnRemoveListeners();

            // Clears stale items from the previous building before the new state is drawn.
            OnUnloadTasksList();

            territory.AddEventListener("EVT_TASKS_LIST_LOAD_START", OnStartLoadTasksList);
			territory.AddEventListener("EVT_TASKS_LIST_LOAD_SUCCESS", OnSuccessLoadTasksList);
            territory.AddEventListener("EVT_TASKS_LIST_LOAD_ERROR", OnErrorLoadTasksList);
            territory.AddEventListener("EVT_TASKS_LIST_COUNTDOWN_ENDED", OnCountdownEndedTasksList);
			territory.AddEventListener("EVT_TASKS_LIST_CHANGED", OnChangeTasksList);
			territory.AddEventListener("EVT_TASKS_LIST_ACCELERATION_PRICE_CHANGED", OnChangeAccelerationPrice);

            // Activation and upgrade events come from the building itself, while the task events
            // come from its territory.
            building.AddEventListener("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", OnStateChanged);
			building.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", OnUpgradeFinished);

            // level > 1
			if (territory.BuildingOwned.ActiveLevel.LevelIndex > 1) {
				// load tasks
                ShowTasks();
			} else {
                // At level index 1 or below, all three sections are hidden and only the message
                // text shows.
                OnDisplayMessage();
            }
        }

        /// <summary>
        /// Only ever enables tasks; it never returns to the level message, since an upgrade cannot
        /// lower the level.
        /// </summary>
        public void OnUpgradeFinished(IEventDispatcher target) {
			// level > 1
			if (territory.BuildingOwned.ActiveLevel.LevelIndex > 1) {
				// load tasks
				ShowTasks();
			}
		}

		/// <summary>
		/// Shows the refresh status and loader first, so that if AvailableTasks is still null the
		/// loader stays visible until a territory event redraws.
		/// </summary>
		private void ShowTasks()
		{
			messageLevelTooLow.text = string.Empty;

			OnStartLoadTasksList();

			OnTasksQuery();
		}

		/// <summary>
		/// Hides every section, leaving only the localized level message.
		/// </summary>
		public void OnDisplayMessage()
		{
			tasksAvailable.gameObject.SetActive(false);
			tasksRefresh.gameObject.SetActive(false);
			tasksBlock.gameObject.SetActive(false);

			messageLevelTooLow.text = localizer.GetLocalizedText("LABEL_TASKS_LEVEL_TOO_LOW", "Upgrade building to LVL 3 to unlock tasks");
		}

        /// <summary>
        /// Three outcomes: the blocked section when there is no territory or the building is
        /// inactive; no change when the task list is null; otherwise a full redraw.
        /// </summary>
        public void OnTasksQuery() {
            if (GetBuilding().Territory == null || !GetBuilding().IsActivated) {
                // Removes all items, including any loader, before the blocked section is shown.
                OnUnloadTasksList();

                tasksAvailable.gameObject.SetActive(false);
                tasksRefresh.gameObject.SetActive(false);
                tasksBlock.gameObject.SetActive(true);
			} else {

				List<ITask> tasks = territory.AvailableTasks;

				// A null list means the data has not arrived yet, so the current display is left
				// as it is.
				if (tasks == null) {
					return;
				}

				tasksAvailable.gameObject.SetActive(true);
				tasksRefresh.gameObject.SetActive(false);
				tasksBlock.gameObject.SetActive(false);

				OnLoadTasksList(tasks);

                // update countdown
                territory.NextTasksListCountdown.RemoveTickListener(OnTasksListCountdown);
                territory.NextTasksListCountdown.AddTickListener(OnTasksListCountdown, TickInterval.SECOND_1);
				// Called directly so that the time label is filled before the first one-second
				// tick arrives.
				OnTasksListCountdown(territory.NextTasksListCountdown);
				
                // update acceleration price
                OnChangeAccelerationPrice();
			}
		}

        /// <summary>
        /// Any pending acceleration question is closed first, because the price and state it asked
        /// about are no longer current.
        /// </summary>
        public void OnCountdownEndedTasksList() {
			if (popupQuestionAccelerateTasks != null) {
				popupQuestionAccelerateTasks.Hide();
				popupQuestionAccelerateTasks = null;
			}

			OnTasksQuery();
        }

        public void ShowLoader() {
			ShowLoader(null);
        }

        /// <summary>
        /// A null message shows the spinner only; a non-null message hides the spinner and shows
        /// the text.
        /// </summary>
        public void ShowLoader(string message) {
            // destroy old if exist
            if (tasksLoader != null) {
                Destroy(tasksLoader.gameObject);
            }

            // new 
            GameObject childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskLoader")) as GameObject;
            UIWidget childUI = childGO.GetComponent<UIWidget>();

			// calc size
			Size tasksAvailableSize = Size.Zero();
			// The loader fills the panel below the first scroll-view child. Example: panel height
			// 600, child height 100 and align offset 20 give margin 30 and a loader height of 470.
			Size parentSize = NGUIUtility.GetInstance().GetPanelBoundary(scrollView.transform).GetSize();
			// The first child is normally the header or the running task; if the scroll view is
			// empty, no height is subtracted.
			if (scrollView.transform.childCount != 0) {
				tasksAvailableSize = NGUIUtility.GetInstance().GetWidgetBoundary(scrollView.transform.GetChild(0)).GetSize();
			}

			// margin
			int margin = 0;
			UIAlignContent alignContent = scrollView.GetComponent<UIAlignContent>();
			if (alignContent != null) {
				// Truncated after scaling, so an offset of 15 gives 22.5 and a margin of 22.
				margin = (int)(alignContent.offset * 1.5);
			}

            // apply size
            childUI.width = (int)(parentSize.width);
            childUI.height = (int)(parentSize.height - tasksAvailableSize.height) - margin;

            // reparment
            childGO.transform.parent = scrollView.transform;

            // fix scale, position
            childGO.transform.localScale = Vector3.one;
            childGO.transform.localPosition = Vector3.zero;

			if (message == null) {
				childGO.GetComponentInChildren<UILabel>().gameObject.SetActive(false);
			} else {
				childGO.GetComponentInChildren<UILabel>().text = message;
				childGO.transform.FindChild("Loader").gameObject.SetActive(false);
			}

            tasksLoader = childGO.transform;
        }

        /// <summary>
        /// Also called directly by ShowTasks, not only by the load-start event; countdown ticks
        /// stop during loading so the hidden time label is not updated.
        /// </summary>
        private void OnStartLoadTasksList() {
			tasksAvailable.gameObject.SetActive(false);
			tasksRefresh.gameObject.SetActive(true);
			tasksRefresh.FindChild("Status").gameObject.SetActive(true);
			tasksRefresh.FindChild("RefreshButton").gameObject.SetActive(false);
			tasksBlock.gameObject.SetActive(false);

			ShowLoader();

			// update countdown
			if (territory.NextTasksListCountdown != null) {
                territory.NextTasksListCountdown.RemoveTickListener(OnTasksListCountdown);
            }
        }

        private void OnSuccessLoadTasksList() {
        }

		private void OnChangeTasksList() {
			OnTasksQuery();
		}

        public void OnStateChanged(IEventDispatcher target) {
			OnTasksQuery();
        }

        /// <summary>
        /// Returns early when there is no territory or no price; the label is written only while
        /// the available section is active.
        /// </summary>
        public void OnChangeAccelerationPrice() {
			if (territory == null || territory.NextTasksListAccelerationPrice == null) {
				return;
			}

			if (tasksAvailable.gameObject.activeSelf) {
				// The absolute value is shown, so an item value of -50 displays as 50.
				tasksAvailableAcceleratePrice.GetComponentInChildren<UILabel>().text = Mathf.Abs(territory.NextTasksListAccelerationPrice.GetUniqueItemValue()).ToString();
            }
        }

		/// <summary>
		/// Each child is reparented before Destroy because Destroy only takes effect at the end of
		/// the frame; without reparenting, childCount would never drop and this loop would not end.
		/// </summary>
		private void OnUnloadTasksList() {
			// erase object
			while (scrollView.transform.childCount > 0) {
				Transform scrollViewChildTransform = scrollView.transform.GetChild(0);
				scrollViewChildTransform.parent = NGUIUtility.GetInstance().GetTemporary();
				Destroy(scrollViewChildTransform.gameObject);
			}

			// Scrolls back to the start so new content is not shown at an old offset.
			scrollView.ResetPosition();
		}

		/// <summary>
		/// The first row is either the running task or a "choose a task" header, followed by one
		/// row per listed task in list order.
		/// </summary>
		public void OnLoadTasksList(List<ITask> tasks) {
			// erase object
			OnUnloadTasksList();
			
			// if exist current task, then one and forced header
            if (territory.RunningTask != null) {
				OnCreateTaskTransform(territory.RunningTask);
			} else {
                // new 
                GameObject childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskHeader")) as GameObject;
				UILabel labelChild = childGO.GetComponentInChildren<UILabel>();
				labelChild.text = localizer.GetLocalizedText("LABEL_CHOOSE_A_TASK", "CHOOSE A TASK");

				// reparment
				childGO.transform.parent = scrollView.transform;
				
				// fix scale, position
				childGO.transform.localScale = Vector3.one;
				childGO.transform.localPosition = Vector3.zero;
			}

			for (int i = 0; i < tasks.Count; i++) {
				ITask task = tasks[i];

                OnCreateTaskTransform(task);
            }
		}

        /// <summary>
        /// Chooses the prefab by task kind. Instant tasks get the attack item; timed tasks get, in
        /// priority order, the collectable result item, the running item or the plain item. A
        /// non-instant task that is not an ITaskTimed throws on the cast.
        /// </summary>
        public Transform OnCreateTaskTransform(ITask task) {
            // new 
            GameObject childGO = null;

			if (task.IsInstantTask) {
				childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskAttackItemUI")) as GameObject;

				// refresh data
				childGO.transform.parent = scrollView.transform;
				
				// fix scale, position
				childGO.transform.localScale = Vector3.one;
				childGO.transform.localPosition = Vector3.zero;

				// add data 
				BuildingTaskAttackItemUI itemChild = childGO.GetComponent<BuildingTaskAttackItemUI>();
				// The attack item also receives the territory, unlike the timed items, which
				// receive only the task.
				itemChild.SetTerritoryTask(territory, (ITaskInstant)task);

			} else {

				// Collectable is checked before running, so a task that is both shows the result
				// prefab.
				if (task.IsCollectable) {
					childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskTimeResultItemUI")) as GameObject;
					
					// add data
					BuildingTaskTimeItemUI itemChild = childGO.GetComponent<BuildingTaskTimeItemUI>();
					itemChild.SetTask((ITaskTimed)task);
				}
				// if exist current task, then other forced disabled
				else if (((ITaskTimed)task).IsRunning) {
					childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskTimeRunningItemUI")) as GameObject;
					
					// add data
					BuildingTaskTimeItemUI itemChild = childGO.GetComponent<BuildingTaskTimeItemUI>();
					itemChild.SetTask((ITaskTimed)task);
				} 
				else {
					childGO = Instantiate(Resources.Load("Prefabs/Map/BuildingTaskTimeItemUI")) as GameObject;

					// add data
					BuildingTaskTimeItemUI itemChild = childGO.GetComponent<BuildingTaskTimeItemUI>();
					itemChild.SetTask((ITaskTimed)task);
				}

				// refresh data
				childGO.transform.parent = scrollView.transform;
				
				// fix scale, position
				childGO.transform.localScale = Vector3.one;
				childGO.transform.localPosition = Vector3.zero;
			}
			
            // The returned transform is already parented, scaled to one and placed at the scroll
            // view's origin.
            return childGO.transform;
        }

        /// <summary>
        /// Public entry point for other UI to force a redraw.
        /// </summary>
        public void UpdateTasksList() {
			OnTasksQuery();
        }

		/// <summary>
		/// Runs once per second while registered, and once directly from OnTasksQuery; it writes
		/// the localized "Next:" prefix and the remaining time.
		/// </summary>
		public void OnTasksListCountdown(Countdown countdown) {
			// time to end
			string time = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());

			// visual
			tasksAvailable.FindChild("Time").GetComponent<UILabel>().text = NEXT_COLON + " " + time;
		}

        /// <summary>
        /// If a countdown exists, the existing list is shown again; otherwise the loader shows a
        /// refresh title and the refresh button replaces the status text.
        /// </summary>
        private void OnErrorLoadTasksList() {
			if (territory.NextTasksListCountdown != null) {
				OnTasksQuery();
			} else {
				string title = localizer.GetLocalizedText("LABEL_REFRESH_TASKS", "REFRESH TASKS");

				// visual
				ShowLoader(title);
				tasksAvailable.gameObject.SetActive(false);
				tasksRefresh.gameObject.SetActive(true);
				tasksRefresh.FindChild("Status").gameObject.SetActive(false);
				tasksRefresh.FindChild("RefreshButton").gameObject.SetActive(true);
				tasksBlock.gameObject.SetActive(false);

				// update countdown
				if (territory.NextTasksListCountdown != null) {
					territory.NextTasksListCountdown.RemoveTickListener(OnTasksListCountdown);
				}
			}
        }

        public void Update() {
        }
		
		/// <summary>
		/// Touches are ignored while the map UI is disabled; if there is no map UI, touches are
		/// always accepted.
		/// </summary>
		public void OnTouchRefresh()
		{
            // check allow user touches
            if (mapUI != null && !mapUI.EnableMapUI) {
                return;
            }

			OnTasksQuery();
		}

        /// <summary>
        /// The popup's two callbacks decide the outcome; this method only builds and wires the
        /// popup.
        /// </summary>
        public void OnTouchAccelerate() {
            string title = localizer.GetLocalizedText("POPUP_ACCELERATE_TITLE", "Accelerate");
			string message = localizer.GetLocalizedText("BUILDINGS_PANEL_TASKS_ACCELERATE_MESSAGE", "Do you want to accelerate tasks?");
			string noMessage = localizer.GetLocalizedText("BUTTON_NO", "NO");
			string yesMessage = localizer.GetLocalizedText("BUTTON_YES", "YES");

			popupQuestionAccelerateTasks = PopupManager.GetInstance().CreatePopupQuestion(title, message, noMessage, yesMessage);
			popupQuestionAccelerateTasks.OnNo = OnTouchQuestionAccelerateTasksNo;
			popupQuestionAccelerateTasks.OnYes = OnTouchQuestionAccelerateTasksYes;
        }

		public void OnTouchQuestionAccelerateTasksNo(Popup popup) {
            popup.Hide();
			popupQuestionAccelerateTasks = null;
        }
		
		/// <summary>
		/// The popup is hidden and its reference cleared before acceleration starts.
		/// </summary>
		public void OnTouchQuestionAccelerateTasksYes(Popup popup) {
            popup.Hide();
			popupQuestionAccelerateTasks = null;

            OnAccelerateTasks();
        }

        /// <summary>
        /// Aborts if any timed item reports busy; otherwise it empties the list down to the running
        /// task and asks the territory to accelerate, with this object as purchase listener.
        /// </summary>
        public void OnAccelerateTasks() {
            // check allow user touches
            if (mapUI != null && !mapUI.EnableMapUI) {
                return;
            }

            // is busy?
            BuildingTaskTimeItemUI[] items = scrollView.transform.GetComponentsInChildren<BuildingTaskTimeItemUI>();
            if (items != null) {
                for (int i = 0; i < items.Length; i++) {
                    BuildingTaskTimeItemUI item = items[i];
                    if (item != null && item.IsBusy()) {
                        return;
                    }
                }
            }

            // clear UIScrollView
			OnUnloadTasksList();

            // restore task running, but force show first item
            if (territory.RunningTask != null) {
                OnCreateTaskTransform(territory.RunningTask);
            }

            // accelerate counter
            if (territory != null) {
                // The result comes back asynchronously through OnPurchaseResult.
                territory.AccelerateNextTasksList(this);
            }
        }

        /// <summary>
        /// Only failures redraw here; on success the list stays cleared until a territory event or
        /// another call runs OnTasksQuery.
        /// </summary>
        public virtual void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null) {
            if (state != TransactionResult.SUCCESS) {
                OnTasksQuery();
            }
        }

        public void OnGUI()
        {
        }

        public void OnRemoveListeners() {
            OnRemoveListeners(GetBuilding());
        }

        /// <summary>
        /// Uses the passed building's own Territory rather than the cached field, so it detaches
        /// from whichever building it is given; null does nothing.
        /// </summary>
        public void OnRemoveListeners(IBuildingOwned building) {
            if (building != null) {
                var territory = building.Territory;

                // update countdown
                if (territory.NextTasksListCountdown != null) {
                    territory.NextTasksListCountdown.RemoveTickListener(OnTasksListCountdown);
                }

                territory.RemoveEventListener("EVT_TASKS_LIST_LOAD_START", OnStartLoadTasksList);
                territory.RemoveEventListener("EVT_TASKS_LIST_LOAD_SUCCESS", OnSuccessLoadTasksList);
                territory.RemoveEventListener("EVT_TASKS_LIST_LOAD_ERROR", OnErrorLoadTasksList);
                territory.RemoveEventListener("EVT_TASKS_LIST_COUNTDOWN_ENDED", OnCountdownEndedTasksList);
                territory.RemoveEventListener("EVT_TASKS_LIST_CHANGED", OnChangeTasksList);
                territory.RemoveEventListener("EVT_TASKS_LIST_ACCELERATION_PRICE_CHANGED", OnChangeAccelerationPrice);

                building.RemoveEventListener("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", OnStateChanged);
                building.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", OnUpgradeFinished);
            }
        }

        /// <summary>
        /// Nothing in this class re-adds the listeners on enable; a later SetBuilding call does
        /// that.
        /// </summary>
        public void OnDisable() {
			OnRemoveListeners();
        }

        /// <summary>
        /// Only the reference to the popup is dropped here; the popup itself is not hidden.
        /// </summary>
        public void OnDestroy() {
			OnRemoveListeners();

			popupQuestionAccelerateTasks = null;
        }
    }
}
