/*
 * Shows one timed building task as an NGUI row with explore, accelerate and collect buttons, a
 * danger level, a rewards list and a countdown. Awake caches named child transforms, localizes the
 * fixed labels and finds the BuildingTasksUI. SetTask then stores the task and fills the buttons,
 * danger and rewards widgets, in that order. While the task runs, the row subscribes to the task's
 * events and to a one-second countdown tick so the time and acceleration price stay current.
 * Listeners are removed on disable and destroy, and SetTask must come after Awake because the
 * loaders use the cached transforms and localizer.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Shop;
using Com.NordeVo.Localization;
using SOLDERA.Timer;
using SOLDERA.Utility;
using SOLDERA.HQ.Callbak;
using SOLDERA.Sound;
using Soldera.Map.Particles;

namespace SOLDERA.Map {

    public class BuildingTaskTimeItemUI : MonoBehaviour {

        private Transform root;
        /// <summary>
        /// Set only by SetTask and read by every loader, handler and OnRemoveListeners, so none of
        /// them may run before a task is assigned.
        /// </summary>
        private ITaskTimed task;

        private Transform rewardsTransform;
	    private Transform rewardsLabelTransform;
	    private Transform dangerosityTransform;
	    private Transform exploreButtonTransform;
        private Transform collectButtonTransform;
	    private Transform accelerateButtonTransform;
	    private Transform completeTransform;
	    private Transform countdownTransform;

        private Transform titleTransform;
	    private UILabel taskNameLabel;

        /// <summary>
        /// Together with isAccelerateEvent, marks which purchase request is waiting for OnResult,
        /// which clears both flags.
        /// </summary>
        private bool isExploreEvent;
        private bool isAccelerateEvent;

        private BuildingTasksUI buildingTasksUI;
        private IDateProvider dates;
        /// <summary>
        /// Set by each button touch and cleared when OnResult arrives for explore and accelerate,
        /// or at the end of the collect handler; read from outside through IsBusy.
        /// </summary>
        private bool isBusy;

	    /// <summary>
	    /// One listener serves both explore and accelerate; its OnResult is assigned again on each
	    /// touch before it is handed to the task.
	    /// </summary>
	    private ActionPurchaseListener actionPurchaseListener = new ActionPurchaseListener();
	    private ILocalizer localizer;
        /// <summary>
        /// Kept by OnLoadRewards so the collect handler can feed the same rewards to the particle
        /// effect.
        /// </summary>
        private Transaction currencyRewards = null;

        private int influencePoints = 0;

	    private Soldera.Map.Particles.ParticleEvent _particleEvent = new Soldera.Map.Particles.ParticleEvent();

        /// <summary>
        /// Resolves the plugin singleton on every access instead of caching it.
        /// </summary>
        private Plugin plugin
	    {
		    get { return Com.NordeVo.Core.Plugin.Instance; }
	    }

        // Use this for initialization
	    public void Awake () 
        {
            // FindChild looks up children by name; any that are missing stay null, and only some
            // are null-checked below.
            root = this.gameObject.transform;

            titleTransform = root.FindChild( "Title" ) as Transform;
            rewardsTransform = root.FindChild( "Rewards" ) as Transform;
            rewardsLabelTransform = root.FindChild( "RewardsLabel" ) as Transform;
		    dangerosityTransform = root.FindChild( "Dangerosity" ) as Transform;
            exploreButtonTransform = root.FindChild( "ExploreButton" ) as Transform;
            collectButtonTransform = root.FindChild( "CollectButton" ) as Transform;
            accelerateButtonTransform = root.FindChild( "AccelerateButton" ) as Transform;
            completeTransform = root.FindChild( "Complete" ) as Transform;
            countdownTransform = root.FindChild( "Time" ) as Transform;

            localizer = plugin.GetGameActor<ILocalizer>();
            dates = plugin.GetGameActor<IDateProvider>();

            if ( titleTransform != null ) 
            {
                titleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText( "LABEL_RUNNING_TASK", "RUNNING TASK" );
            }

            // Unlike the title and buttons, RewardsLabel and Dangerosity are not null-checked
            // here, so this code requires both children.
            rewardsLabelTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText( "LABEL_REWARDS_COLON", "Rewards:" );

            // This label starts with a generic text and is overwritten by OnLoadDangerosity once a
            // task is set.
            taskNameLabel = dangerosityTransform.GetComponentInChildren<UILabel>() as UILabel ;
		    taskNameLabel.text = localizer.GetLocalizedText( "LABEL_DANGEROUS_SPOT", "DANGEROUS SPOT" );
            if ( exploreButtonTransform != null ) 
            {
                exploreButtonTransform.FindChild( "Title" ).GetComponent<UILabel>().text = localizer.GetLocalizedText( "BUTTON_EXPLORE", "EXPLORE" );
            }

            if ( accelerateButtonTransform != null ) 
            {
                accelerateButtonTransform.FindChild( "Title" ).GetComponent<UILabel>().text = localizer.GetLocalizedText( "BUTTON_ACCELERATE", "ACCELERATE" );
            }

            if ( collectButtonTransform != null ) 
            {
                collectButtonTransform.FindChild( "Title" ).GetComponent<UILabel>().text = localizer.GetLocalizedText( "BUTTON_COLLECT", "COLLECT" );
            }

            if ( completeTransform != null ) 
            {
                completeTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText( "LABEL_COMPLETED", "Completed" );
            }

            // Finds a loaded, active BuildingTasksUI in the scene; OnTimeTaskCompleted uses it to
            // refresh the task list.
            var buildingObj = GameObject.FindObjectOfType( typeof( BuildingTasksUI ) ) as BuildingTasksUI;
            buildingTasksUI = buildingObj as BuildingTasksUI;
	    }

        public ITaskTimed GetTask()
        {
            return task;
        }

        /// <summary>
        /// Each call re-runs the button, danger and rewards loaders for the given task.
        /// </summary>
        public void SetTask( ITaskTimed task )
        {
            this.task = task;
            OnLoad();
        }

        public bool IsBusy()
        {
            return isBusy;
        }

	    public void Start ()
        {
		
	    }

        private void OnLoad()
        {
            OnLoadButton();
            OnLoadDangerosity();
            OnLoadRewards();
        }

        /// <summary>
        /// Picks one of three states in order: collectable does nothing here, running subscribes to
        /// task events, and anything else shows the task duration on the explore button. A task
        /// that is both collectable and running takes the first branch.
        /// </summary>
        public void OnLoadButton()
        {
            if( task.IsCollectable )
            {
                //Do Nothing
            }
            else if( task.IsRunning )
            {
                task.AddEventListener( "EVT_TASK_STARTED", OnTimeTaskStarted );
                task.AddEventListener( "EVT_TASK_COMPLETED", OnTimeTaskCompleted );
                task.AddEventListener( "EVT_TASK_ACCELERATION_PRICE_CHANGED", OnTimeTaskAccelerationPriceChanged );
                // The countdown may not exist yet; when it is null the tick subscription waits for
                // EVT_TASK_STARTED instead.
                if ( task.IsRunning && task.TaskCountdown != null )
			    {
                    OnTimeTaskStarted( task );
                }

                // Called once with a null target to show the current price now; the handler
                // ignores its argument.
                OnTimeTaskAccelerationPriceChanged( null );
            }
            else if ( exploreButtonTransform != null )
            {
		        // Converts the duration, so a task of 3600 seconds gives a one-hour TimeSpan,
		        // which the date provider turns into localized text.
		        TimeSpan timeSpan = DateUtils.GetSecondsToTimeSpan( task.TaskDurationSeconds );
                Transform timeTransform = exploreButtonTransform.FindChild( "Time" ) as Transform;
                timeTransform.GetComponentInChildren<UILabel>().text = dates.GetTimeSpanToLocalizedString( timeSpan );
                // Raises the explore button's widget depth so it draws above its siblings.
                NGUITools.BringForward( exploreButtonTransform.gameObject );
            }
        }

	    private void OnLoadDangerosity()
	    {
            String dangerosityIcon = "icon_dangerosity_";
            // The sprite suffix is the index minus one, so index 3 gives "icon_dangerosity_2" and
            // index 1 gives "icon_dangerosity_0".
            dangerosityIcon += ( task.TaskDangerosityIndex - 1 ).ToString();
            dangerosityTransform.GetComponent<UISprite>().spriteName = dangerosityIcon;

            // Indexes 2 to 5 pick their own name; any other value, including 1, 0 or anything
            // above 5, falls to the difficulty 1 text.
            if ( task.TaskDangerosityIndex == 2 )
            {
                taskNameLabel.text = localizer.GetLocalizedText( "BUILDING_TIME_TASKS_NAME_DIFFICULTY_2", "MINOR OUTBREAK" );
            }
            else if ( task.TaskDangerosityIndex == 3 )
            {
                taskNameLabel.text = localizer.GetLocalizedText( "BUILDING_TIME_TASKS_NAME_DIFFICULTY_3", "NATIONAL CRISIS" );
            }
            else if ( task.TaskDangerosityIndex == 4 )
            {
                taskNameLabel.text = localizer.GetLocalizedText( "BUILDING_TIME_TASKS_NAME_DIFFICULTY_4", "PANDEMIC" );
            }
            else if ( task.TaskDangerosityIndex == 5 )
            {
                taskNameLabel.text = localizer.GetLocalizedText( "BUILDING_TIME_TASKS_NAME_DIFFICULTY_5", "APOCALYPSE" );
            }
            else
            {
                taskNameLabel.text = localizer.GetLocalizedText( "BUILDING_TIME_TASKS_NAME_DIFFICULTY_1", "PATIENT ZERO" );
            }
	    }

	    private void OnLoadRewards(){

            // Looks up one widget per reward type under the Rewards child; only the IP widget is
            // null-checked later.
            Transform troopCurrencyTransform = NGUIUtility.GetInstance().Find( rewardsTransform, "TC" );
		    Transform constructionCurrency1Transform = NGUIUtility.GetInstance().Find( rewardsTransform, "CC1" );
		    Transform constructionCurrency2Transform = NGUIUtility.GetInstance().Find( rewardsTransform, "CC2" );
		    Transform constructionCurrency3Transform = NGUIUtility.GetInstance().Find( rewardsTransform, "CC3" );
		    Transform influencePointsTransform = NGUIUtility.GetInstance().Find( rewardsTransform, "IP" );

            //Get Currency Transaction of current task.
		    currencyRewards = task.TaskRewards;

            // Each currency block shows the value when the item exists and is nonzero and hides
            // the widget otherwise. A troop reward of 50 shows "50", a missing or zero item hides
            // TC, and a negative value is still shown because only zero hides.
            TransactionItem troopCurrencyItem = currencyRewards.GetItem( CurrencyType.TROOP_CURRENCY );
            if ( troopCurrencyItem != null && troopCurrencyItem.Value != 0 ) 
            {
                UILabel troopCurrencyLabel = troopCurrencyTransform.GetComponentInChildren<UILabel>(); 
                if ( troopCurrencyLabel != null ) 
                {
                    troopCurrencyLabel.text = troopCurrencyItem.Value.ToString();
                }
            } else {
			    troopCurrencyTransform.gameObject.SetActive( false );
		    }

            TransactionItem constructionCurrencyOneItem = currencyRewards.GetItem( CurrencyType.CONSTRUCTION_CURRENCY_1 );
            if ( constructionCurrencyOneItem != null && constructionCurrencyOneItem.Value != 0 ) 
            {
                UILabel constructionCurrency1Label = constructionCurrency1Transform.GetComponentInChildren<UILabel>(); 
                if ( constructionCurrency1Label != null ) 
                {
                    constructionCurrency1Label.text = constructionCurrencyOneItem.Value.ToString();
                }
            } else {
			    constructionCurrency1Transform.gameObject.SetActive( false );
		    }

            TransactionItem constructionCurrencyTwoItem = currencyRewards.GetItem( CurrencyType.CONSTRUCTION_CURRENCY_2 );
            if ( constructionCurrencyTwoItem != null && constructionCurrencyTwoItem.Value != 0 ) 
            {
                UILabel constructionCurrency2Label = constructionCurrency2Transform.GetComponentInChildren<UILabel>(); 
                if ( constructionCurrency2Label != null ) 
                {
                    constructionCurrency2Label.text = constructionCurrencyTwoItem.Value.ToString();
                }
            } else {
			    constructionCurrency2Transform.gameObject.SetActive( false );
		    }

            TransactionItem constructionCurrencyThreeItem = currencyRewards.GetItem( CurrencyType.CONSTRUCTION_CURRENCY_3 );
            if ( constructionCurrencyThreeItem != null && constructionCurrencyThreeItem.Value != 0 ) 
            {
                UILabel constructionCurrency3Label = constructionCurrency3Transform.GetComponentInChildren<UILabel>(); 
                if ( constructionCurrency3Label != null ) 
                {
                    constructionCurrency3Label.text = constructionCurrencyThreeItem.Value.ToString();
                }
            } else {
			    constructionCurrency3Transform.gameObject.SetActive( false );
		    }

            //Get Influence Points of current task.
            influencePoints = task.InfluencePoints;
            // The influence widget is optional: when it is missing neither branch runs; when
            // present, zero points hide it.
            if ( influencePointsTransform != null && influencePoints != 0 ) 
            {
                UILabel influenceLabel = influencePointsTransform.GetComponentInChildren<UILabel>(); 
                if ( influenceLabel != null ) 
                {
		            influenceLabel.text = influencePoints.ToString();
	            }
            } else if ( influencePointsTransform != null ) {
			    influencePointsTransform.gameObject.SetActive( false );
		    }
        }

        public void OnTimeTaskStarted( IEventDispatcher target)
        {
            // Subscribes at one-second intervals, then renders once at once so the label is filled
            // before the first tick.
            task.TaskCountdown.AddTickListener( OnTimeTaskCountdown, TickInterval.SECOND_1 );
            OnTimeTaskCountdown( task.TaskCountdown );
        }

        /// <summary>
        /// Stops the tick before asking the BuildingTasksUI to rebuild its list, so the finished
        /// countdown no longer writes to this row.
        /// </summary>
        public void OnTimeTaskCompleted(IEventDispatcher target)
        {
            if ( task.TaskCountdown != null )
			{
                task.TaskCountdown.RemoveTickListener( OnTimeTaskCountdown );
            }

            buildingTasksUI.UpdateTasksList();
        }

        public void OnTimeTaskAccelerationPriceChanged(IEventDispatcher target)
        {
            if ( task.TaskAccelerationPrice == null )
			{
                return;
            }

            // Skips the update when the accelerate button is missing or inactive in the hierarchy.
            if ( accelerateButtonTransform == null || !accelerateButtonTransform.gameObject.activeInHierarchy ) {
                return;
            }

            // Shows the absolute value, so an item value of -25 is displayed as 25.
            accelerateButtonTransform.FindChild( "Price" ).GetComponentInChildren<UILabel>().text =
                                        Mathf.Abs( task.TaskAccelerationPrice.GetUniqueItemValue() ).ToString();
        }

        private void OnTimeTaskCountdown( Countdown countdown )
        {
            // Ticks keep arriving while the Time widget is hidden; this return only skips the
            // label write. The argument is ignored in favor of task.TaskCountdown.
            if ( !countdownTransform.gameObject.activeInHierarchy ) {
                return;
            }

            countdownTransform.GetComponentInChildren<UILabel>().text =
                         dates.GetTimeSpanToLocalizedString( task.TaskCountdown.GetTimeSpanToEnd() );
        }

        /// <summary>
        /// Marks the row busy and hands the shared listener to task.Run; the flags stay set until
        /// OnResult is called back.
        /// </summary>
        public void OnTouchExploreButton( Transform transform )
	    {
            isBusy = true;
            isExploreEvent = true;

		    actionPurchaseListener.OnResult = OnResult;
		    task.Run( actionPurchaseListener );
	    }

	    /// <summary>
	    /// Unlike explore and accelerate, collect does not wait for a callback, so the busy flag is
	    /// cleared within this same call.
	    /// </summary>
	    public void OnTouchCollectButton( Transform transform )
	    {
            isBusy = true;

            SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_COLLECT);

            // The particle event object is reused; SetMultiple overwrites it with the cached
            // rewards and influence points, and the collect button widget is the effect's source.
            _particleEvent.SetMultiple( currencyRewards, influencePoints, ParticleEvent.SystemType.Explosion );
		    _particleEvent.SourceEntity = collectButtonTransform.GetComponent<UIWidget>();
		    plugin.DispatchEventToController( "EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent );

            // The particle event is dispatched before Collect runs, while the cached rewards still
            // describe this task.
            task.Collect();

		    isBusy = false;
	    }

	    public void OnTouchAccelerateButton( Transform transform )
	    {
            isBusy = true;
            isAccelerateEvent = true;

		    actionPurchaseListener.OnResult = OnResult;
		    task.Accelerate( actionPurchaseListener );
	    }

        /// <summary>
        /// Both branches are empty, so state, purchase and restriction are unused and the flags are
        /// reset for any result.
        /// </summary>
        public void OnResult( TransactionResult state, IPurchasable purchase, IPurchasable restriction )
        {
            if ( isExploreEvent ) 
            {
            } 
            else if ( isAccelerateEvent ) 
            {
            }

            isBusy = false;
            isExploreEvent = false;
            isAccelerateEvent = false;
        }

        public void Update ()
	    {
	    }

	    public void OnGUI()
	    { 
	    }


	    /// <summary>
	    /// Removes the tick listener only when a countdown exists, then removes all three task
	    /// event listeners; it reads task, so it requires one to be set.
	    /// </summary>
	    public void OnRemoveListeners()
        {
            if ( task.TaskCountdown != null )
			{
                task.TaskCountdown.RemoveTickListener( OnTimeTaskCountdown );
            }

            task.RemoveEventListener( "EVT_TASK_STARTED", OnTimeTaskStarted );
            task.RemoveEventListener( "EVT_TASK_COMPLETED", OnTimeTaskCompleted );
            task.RemoveEventListener( "EVT_TASK_ACCELERATION_PRICE_CHANGED", OnTimeTaskAccelerationPriceChanged );
        }

	    /// <summary>
	    /// When an enabled object is destroyed, Unity calls OnDisable before OnDestroy, so the
	    /// removals can run twice.
	    /// </summary>
	    public void OnDisable()
        {
            OnRemoveListeners();
        }

        public void OnDestroy()
        {
            OnRemoveListeners();

            // Drops the purchase listener after all listeners are removed.
            actionPurchaseListener = null;
        }
    }
}
