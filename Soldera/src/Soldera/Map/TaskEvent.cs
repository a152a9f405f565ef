namespace SOLDERA.Map
{
    /// <summary>
    /// Event specific for Task.<para/>
    /// Événement spécifique à un Task.
    /// </summary>
    public class TaskEvent : Com.NordeVo.Core.Event.IEventData
    {
        // -------------------------
        // List Event           -BEGIN
        public const string EVT_TASKS_LIST_ACCELERATION_PRICE_CHANGED    = "EVT_TASKS_LIST_ACCELERATION_PRICE_CHANGED";
        /// <summary>
        /// TaskEvent declares identifiers only and holds no fields, so listeners get no payload
        /// data from this class itself.
        /// </summary>
        public const string EVT_TASKS_LIST_COUNTDOWN_ENDED               = "EVT_TASKS_LIST_COUNTDOWN_ENDED";
        public const string EVT_TASKS_LIST_LOAD_START                    = "EVT_TASKS_LIST_LOAD_START";
        public const string EVT_TASKS_LIST_LOAD_ERROR                    = "EVT_TASKS_LIST_LOAD_ERROR";
        public const string EVT_TASKS_LIST_LOAD_SUCCESS                  = "EVT_TASKS_LIST_LOAD_SUCCESS";
        public const string EVT_TASKS_LIST_CHANGED                       = "EVT_TASKS_LIST_CHANGED";
        public const string EVT_TASKS_LIST_RUNNING_TASK_CHANGED          = "EVT_TASKS_LIST_RUNNING_TASK_CHANGED";
        // List Event           -END
        // ------------------

        // -------------------------
        // Task Event           -BEGIN
        public const string EVT_TASK_STARTED                             = "EVT_TASK_STARTED";
        /// <summary>
        /// Single-task events, kept separate from the list-level ones above, which describe the
        /// whole list.
        /// </summary>
        public const string EVT_TASK_COMPLETED                           = "EVT_TASK_COMPLETED";
        public const string EVT_TASK_ERROR                               = "EVT_TASK_ERROR";
        public const string EVT_TASK_ACCELERATION_PRICE_CHANGED          = "EVT_TASK_ACCELERATION_PRICE_CHANGED";
        // Task Event           -END
        // ------------------
    }

    /// <summary>
    /// Event specific for Controller received by TasksProvider.<para/>
    /// Événement spécifique à un Task destiné aux contrôleurs envoyé par le TasksProvider.
    /// </summary>
    public class TaskEventToController : TaskEvent
    {
        /// <summary>
        /// Inherits every TaskEvent identifier, so an instance may carry any of them together with
        /// Territory and TasksProvider.
        /// </summary>
        public const string EVT_TASKS_CTRL_BUILD_TASKS_PROVIDER          = "EVT_TASKS_CTRL_BUILD_TASKS_PROVIDER";

        /// <summary>
        /// The territory.
        /// </summary>
        public Territory       Territory;

        /// <summary>
        /// The tasks provider.
        /// </summary>
        public TasksProvider   TasksProvider;
    }

}
