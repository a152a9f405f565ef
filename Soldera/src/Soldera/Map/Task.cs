/*
 * Wraps a TaskData record and pays out a finished task. Data getters fall back to neutral defaults
 * when there is no data. Run, IsRunning and Price are no-op defaults here; subclasses set _isEnded
 * to make the task collectable. Collect then grants the rewards and influence points, logs timed
 * tasks to analytics, and dispatches EVT_MDL_SHOULD_DISPOSE on itself.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Influence;
using Shop;
using Troops;
using Analytics;
using AnalyticsEvent = Analytics.AnalyticsEvent;

namespace SOLDERA.Map
{
	public class Task : EventDispatcher, ITaskData, ITask
	{
		/// <summary>
		/// Dispatched on this task by _switchToCollected after rewards are granted, so listeners
		/// can drop the model.
		/// </summary>
		public const string EVT_MDL_SHOULD_DISPOSE = "EVT_MDL_SHOULD_DISPOSE";

		protected TaskData _data;
		protected ITransactionProvider _transactionProvider;
		/// <summary>
		/// Never set in this class; subclasses set it when the task finishes, and it alone drives
		/// IsCollectable.
		/// </summary>
		protected bool _isEnded;
		protected ITasksProvider _tasksProvider;
		protected long _territoryId;

		protected IEventDispatcher _frontDispatcher;
		protected IDateProvider _dates;

		/// <summary>
		/// One instance is reused for each analytics dispatch from Collect.
		/// </summary>
		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();	

		public Task(TaskData data, ITransactionProvider transactionProvider, ITasksProvider tasksProvider, IEventDispatcher frontDispatcher, IDateProvider dates, long territoryId)
		{
			_data = data;

			_frontDispatcher = frontDispatcher;

			_transactionProvider = transactionProvider;

			_tasksProvider = tasksProvider;
			_territoryId = territoryId;

			_dates = dates;
		}

		#region ITaskData
		public TaskData Data
		{
			get { return _data; }
		}
		#endregion

		#region ITask
		public virtual Transaction Price
		{
			get { return Transaction.ZERO; }
		}
		public string PurchasableName
		{
			get { return "building_task_not_localized"; }
		}
		/// <summary>
		/// Returns false without side effects when disposed or not yet ended. Rewards are granted
		/// before the dispose request goes out, so EVT_MDL_SHOULD_DISPOSE listeners see a task that
		/// has already paid.
		/// </summary>
		public bool Collect()
		{
			if(_disposed)
				return false;

			if(IsCollectable == false)
				return false;

			_collectRewards();
			_switchToCollected();

			if (IsTimedTask)
			{
				AnalyticsEventDataSOLDERA data = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.TASK_SUCCESSED);
				_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
				_evtAnalytics.EventData = data;
				_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);				
			}
			return true;
		}
		public virtual void Run(IPurchaseListener purchaseListener)
		{
		}
		public virtual bool IsRunning
		{
			get { return false; }
		}
		public bool IsCollectable
		{
			get { return _isEnded; }
		}
		#endregion

		#region ITaskData
		/// <summary>
		/// Like the other ITaskData getters below, returns a neutral default (0, null, NONE or
		/// false) when constructed without data, so callers need no null check on Data.
		/// </summary>
		public int InfluencePoints
		{
			get
			{
				if(_data == null)
					return 0;

				return _data.InfluencePoints;
			}
		}
		public string TaskId
		{
			get
			{
				if(_data == null)
					return null;

				return _data.TaskId;
			}
		}
		public TaskType TaskType
		{
			get
			{
				if(_data == null)
					return TaskType.NONE;

				return _data.TaskType;
			}
		}
		public Transaction TaskRewards
		{
			get
			{
				if(_data == null)
					return null;

				return _data.TaskRewards;
			}
		}
		public int TaskDurationSeconds
		{
			get
			{
				if(_data == null)
					return 0;

				return _data.TaskDurationSeconds;
			}
		}
		public int TaskDangerosityIndex
		{
			get
			{
				if(_data == null)
					return 0;

				return _data.TaskDangerosityIndex;
			}
		}
		public ITroopArmy TaskArmy
		{
			get
			{
				if(_data == null)
					return null;

				return _data.TaskArmy;
			}
		}
		public bool IsInstantTask
		{
			get
			{
				if(_data == null)
					return false;

				return _data.IsInstantTask;
			}
		}
		public bool IsTimedTask
		{
			get
			{
				if (_data == null)
					return false;

				return _data.IsTimedTask;
			}
		}
		#endregion

		override public void Dispose()
		{
			// Reference clearing runs only on the first Dispose; the base call still runs each
			// time.
			if(_disposed == false)
			{
				_transactionProvider = null;
				_dates = null;
			}

			base.Dispose();
		}

		virtual protected void _switchToCollected()
		{
			DispatchEvent(EVT_MDL_SHOULD_DISPOSE);
		}
		/// <summary>
		/// Executes TaskRewards through the transaction provider. Influence is sent separately as a
		/// PlayingDayEvent: 5 points dispatch EVT_CTR_INFLUENCE_ADD_POINTS carrying 5, and 0 points
		/// dispatch nothing.
		/// </summary>
		virtual protected void _collectRewards()
		{
			_transactionProvider.ExecuteTransactionAndGetRemainder(TaskRewards, true, false, null);

			if(InfluencePoints > 0)
			{
				PlayingDayEvent evt = new PlayingDayEvent();
				evt.InfluencePoints = InfluencePoints;

				_frontDispatcher.DispatchEvent("EVT_CTR_INFLUENCE_ADD_POINTS", evt);
			}
		}
	}
}
