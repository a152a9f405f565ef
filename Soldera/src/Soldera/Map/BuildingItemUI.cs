/*
 * Shows one building as a list item: its level and index labels, troop count against the level's
 * maximum, a picture tinted for locked or unlocked, and a time badge for the territory's running
 * task. SetBuilding stores the building and its territory and calls OnLoad. OnLoad drops earlier
 * listeners, then subscribes to the building's level and activation events, the territory's
 * running-task-changed event, and the current task's start and complete events. Most handlers end
 * in OnRefresh, which rebuilds the whole visual state from the model. A change of running task
 * reruns OnLoad so the subscriptions follow the new task. Awake resolves the child transforms, so
 * it must run before SetBuilding or SetIndex.
 */
using UnityEngine;

using System;

namespace SOLDERA.Map
{
	public class BuildingItemUI : MonoBehaviour
	{
		private Transform root;
		private Transform selectTransform;
		private Transform pictureTransform;
		private Transform inactiveTransform;

		private Transform levelTransform;

		private Transform timeTransform;

		private Transform indexTransform;

		private Transform troopsTransform;

		private IBuildingOwned building;
		private ITerritory territory;
		/// <summary>
		/// Task that OnLoad subscribed to, kept so OnRemoveListeners can unsubscribe from it even
		/// after the territory's RunningTask points to a different task.
		/// </summary>
		private ITaskTimed listenedTask;

		private int index;

		public delegate void SelectCallback(BuildingItemUI buildingItem);
		public delegate void TouchCallback(BuildingItemUI buildingItem);
		public SelectCallback OnSelect;
		public TouchCallback OnTouch;

		private UIColorState colorState;

		#region LOCALIZATION

		private Com.NordeVo.Core.Plugin __plugin;
		private Com.NordeVo.Localization.ILocalizer __localizer;
		private IDateProvider __dates;

		/// <summary>
		/// Lazy accessors: the plugin is resolved and cached on first use, and the localizer and
		/// date provider are fetched from it once and cached the same way.
		/// </summary>
		private Com.NordeVo.Core.Plugin _plugin { get { return null != __plugin ? __plugin : __plugin = Com.NordeVo.Core.Plugin.Instance; } }
		private Com.NordeVo.Localization.ILocalizer _localizer { get { return null != __localizer ? __localizer : __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); } }
		private IDateProvider _dates { get { return (null != __dates) ? __dates : __dates = _plugin.GetGameActor<IDateProvider>(); } }



		#endregion

		#region IMPLEMENTATION

		/// <summary>
		/// Children are looked up by exact name; Unity's FindChild gives null for a missing child,
		/// and the later use of that field would then throw. Deselect hides the highlight so a new
		/// item starts unselected.
		/// </summary>
		public void Awake()
		{
			root = this.gameObject.transform;

			selectTransform = root.FindChild ("Select");
			pictureTransform = root.FindChild ("Picture");
			inactiveTransform = root.FindChild ("Inactive");
            levelTransform = root.FindChild("Level");
			timeTransform = root.FindChild ("Time");

			indexTransform = root.FindChild ("Index");

			troopsTransform = root.FindChild ("Troops");
		

			colorState = pictureTransform.GetComponent<UIColorState> ();

			Deselect ();
		}

		public IBuildingOwned GetBuilding()
		{
			return building;
		}

		/// <summary>
		/// The building must be non-null because its Territory is read at once. The territory
		/// cached here is the one OnRemoveListeners later unsubscribes from.
		/// </summary>
		public void SetBuilding(IBuildingOwned building)
		{
			this.building = building;

			territory = building.Territory;

			OnLoad ();
		}

		public int GetIndex()
		{
			return index;
		}

		public void SetIndex(int index)
		{
			this.index = index;
			// The fallback pattern is used when no translation exists, so index 3 would show
			// "n.3".
			indexTransform.GetComponent<UILabel>().text = _localizer.GetLocalizedText ("BUILDINGS_PANEL_BUILDING_ITEM_INDEX", new string[] { index.ToString() }, "n.{0}");
		}

		private void OnLoad() {
		
			if (GetBuilding () == null) {

				return;
			}

			// Removing first means a rerun of OnLoad, as OnRunningTaskChanged does, does not stack
			// a second set of subscriptions on the same objects.
			OnRemoveListeners ();

			// Called directly to set the level label; it also performs an OnRefresh.
			OnLevelChanged(building);

			building.AddEventListener ("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
			building.AddEventListener ("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", OnStateChanged);


			territory.AddEventListener ("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", OnRunningTaskChanged);


			ITaskTimed timeTask = territory.RunningTask;
			listenedTask = timeTask;

			if (timeTask != null) {

				timeTask.AddEventListener ("EVT_TASK_STARTED", OnTimeTaskStarted);
				timeTask.AddEventListener ("EVT_TASK_COMPLETED", OnTimeTaskCompleted);

				// A task that is already running will not raise EVT_TASK_STARTED again, so the
				// countdown is started here by hand.
				if (timeTask.IsRunning && timeTask.TaskCountdown != null) {
			
					OnTimeTaskStarted (timeTask);
				}
			}

			OnRefresh ();
		}
		

		private void OnRefresh() {
			
			IBuildingOwned building = GetBuilding ();

			if (building.Territory == null) {

				return;
			}

			// Check if building is active
			if (building.IsActivated) {

				// Both badges are hidden first, so an active building with no running task ends
				// with no time badge.
				timeTransform.gameObject.SetActive(false);
				inactiveTransform.gameObject.SetActive(false);

				colorState.SetState (UIColorState.State.Unlock);

                		Territory territory = (Territory)GetBuilding().Territory;

				ITaskTimed runningTask = territory.RunningTask;
				
				if (runningTask != null) {
					
					timeTransform.gameObject.SetActive(true);

					if (runningTask.IsRunning) {
						
						timeTransform.GetComponent<UISprite>().spriteName = ZZConstants.ICON_BULLET_ON_GOING;
						
						// The badge was activated just above, so the activeInHierarchy check in
						// OnTimeTaskCountdown passes as long as the item itself is visible.
						OnTimeTaskCountdown (runningTask.TaskCountdown);
					} else {
						
						timeTransform.GetComponent<UISprite>().spriteName = ZZConstants.ICON_BULLET_FINISHED;

						timeTransform.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("LABEL_COMPLETED", "Completed");
					}
				}
			}
			else {

				timeTransform.gameObject.SetActive(false);
				inactiveTransform.gameObject.SetActive(true);

				colorState.SetState (UIColorState.State.Lock);

				inactiveTransform.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUILDINGS_PANEL_BUILDING_ITEM_DEACTIVATED", "deactivated");
			}


			// Stays at zero when the territory has no army. With 12 soldiers and a level maximum
			// of 20 the label reads "12/20", white when activated and red when not.
			int troopsTotalCount = 0;

			if (building.Territory.Army != null) {
				
				troopsTotalCount = building.Territory.Army.TotalSoldiers;
			}

			UILabel troopsLabel = troopsTransform.GetComponentInChildren<UILabel> ();
			troopsLabel.text = troopsTotalCount.ToString() + "/" + building.ActiveLevel.TroopsMaxCount.ToString();
			troopsLabel.color = building.IsActivated ? Color.white : ColorUtility.GetInstance().Red();

			pictureTransform.GetComponent<UISprite> ().spriteName = building.ActiveLevel.Description.Asset.Id;

		}
		
		/// <summary>
		/// Reads the territory's current running task rather than the event target, then ticks the
		/// label once per second and draws it once right away.
		/// </summary>
		public void OnTimeTaskStarted(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			Territory territory = (Territory)GetBuilding().Territory;

			ITaskTimed timeTask = territory.RunningTask;
			
			timeTask.TaskCountdown.AddTickListener (OnTimeTaskCountdown, SOLDERA.Timer.TickInterval.SECOND_1);

			// Force refresh
			OnTimeTaskCountdown(timeTask.TaskCountdown);
		}

		/// <summary>
		/// Stops the per-second ticks, then redraws. OnRefresh shows the finished icon and
		/// "Completed" when the running task is no longer running.
		/// </summary>
		public void OnTimeTaskCompleted(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			Territory territory = (Territory)GetBuilding().Territory;

			ITaskTimed timeTask = territory.RunningTask;

			if (timeTask.TaskCountdown != null) {

				timeTask.TaskCountdown.RemoveTickListener (OnTimeTaskCountdown);
			}

			OnRefresh ();
		}

		public void OnStateChanged(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			OnRefresh ();
		}

		
		/// <summary>
		/// The active level's name takes precedence over the building's own LevelName. For a name
		/// "3" the fallback pattern gives "lvl. 3".
		/// </summary>
		public void OnLevelChanged(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			IBuildingOwned target_building = GetBuilding ();

			string levelName = target_building.LevelName;
			if (target_building.ActiveLevel != null) {

				levelName = target_building.ActiveLevel.LevelName;
			}

			string levelText = _localizer.GetLocalizedText ("BUILDINGS_PANEL_BUILDING_ITEM_LEVEL", new string[] { levelName }, "lvl. {0}");
			levelTransform.GetComponent<UILabel>().text = levelText;


			OnRefresh();
		}

		public void OnRunningTaskChanged(Com.NordeVo.Core.Event.IEventDispatcher target)
		{
			OnLoad ();
		}
		
		/// <summary>
		/// Ticks are ignored while the badge is hidden. A null countdown leaves the last text in
		/// place.
		/// </summary>
		private void OnTimeTaskCountdown(SOLDERA.Timer.Countdown countdown)
		{

			if (!timeTransform.gameObject.activeInHierarchy) {

				return;
			}
		
			if (countdown != null) {

				timeTransform.GetComponentInChildren<UILabel> ().text = _dates.GetTimeSpanToLocalizedString (countdown.GetTimeSpanToEnd ());
			}

		}
		

		public void Start()
		{
		}
		
		public void Update()
		{
			
		}
		
		public void OnGUI()
		{
		}


		/// <summary>
		/// Only Select notifies a subscriber; Deselect just hides the highlight.
		/// </summary>
		public void Select()
		{
			selectTransform.gameObject.SetActive(true);

			if (OnSelect != null) {

				OnSelect(this);
			}
		}

		public void Deselect()
		{
			selectTransform.gameObject.SetActive(false);
		}

		/// <summary>
		/// The transform argument is unused; the callback receives this item.
		/// </summary>
		public void OnTouchItem(Transform transform)
		{
			if (OnTouch != null) {

				OnTouch(this);
			}
		}
		

		/// <summary>
		/// The removal mirrors OnLoad and uses the current territory and the task that OnLoad listened to.
		/// </summary>
		private void OnRemoveListeners() {

			IBuildingOwned target_building = GetBuilding ();

			if (target_building == null) {
				return;
			}

			target_building.RemoveEventListener ("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
			target_building.RemoveEventListener ("EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED", OnStateChanged);

			
			territory.RemoveEventListener ("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", OnRunningTaskChanged);
			
			
			ITaskTimed timeTask = listenedTask;
			
			if (timeTask != null) {
				
				timeTask.RemoveEventListener ("EVT_TASK_STARTED", OnTimeTaskStarted);
				timeTask.RemoveEventListener ("EVT_TASK_COMPLETED", OnTimeTaskCompleted);
				
				// The tick listener is removed as well, so countdown ticks stop reaching an item
				// that is disabled or destroyed.
				if (timeTask.TaskCountdown != null) {
					
					timeTask.TaskCountdown.RemoveTickListener (OnTimeTaskCountdown);
				}
			}

		}
		#endregion

		#region UNITY_CALLBACKS

		/// <summary>
		/// Nothing resubscribes when the item is enabled again; a new SetBuilding call, which runs
		/// OnLoad, is needed for that.
		/// </summary>
		public void OnDisable()
		{
			OnRemoveListeners ();
		}

		public void OnDestroy()
		{
			OnRemoveListeners ();
		}

		#endregion
	}
}
