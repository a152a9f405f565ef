/*
 * Runs a task on a countdown. Run, or InitWithBackup with a saved start timestamp, creates a
 * countdown of at least ten seconds and subscribes to its ticks and its end. Each tick asks the
 * shop controller to convert the remaining seconds into a strong-currency price, which it writes
 * into a shared item. When the countdown ends or an acceleration purchase succeeds,
 * _switchToCollectable drops the countdown, marks the task ended and notifies listeners.
 * Accelerate keeps the caller as a pending listener and starts an in-game purchase in which this
 * task is both the item and the listener.
 */
using Com.NordeVo.Core.Event;
using Analytics;
using Shop;
using SOLDERA.Timer;
using System;
using System.Collections.Generic;
using Com.NordeVo.Toast;
using UnityEngine;

namespace SOLDERA.Map
{
	public class TaskTimed : Task, ITaskTimed, IPurchaseListener
	{
		/// <summary>
		/// Non-null exactly while the task runs: IsRunning is defined by it, and _releaseCountdown
		/// nulls it.
		/// </summary>
		private Countdown _countdown;
		/// <summary>
		/// The shop conversion handler writes this item's Value in place; _accelerationTransaction
		/// wraps this single item, so Price follows updates without being rebuilt.
		/// </summary>
		private TransactionItem _accelerationPrice;
		private Transaction _accelerationTransaction;
		/// <summary>
		/// -1 while no countdown exists; set when the task starts and reset when the countdown is
		/// released.
		/// </summary>
		private long _startTime = -1;
		
		/// <summary>
		/// Pending state of one acceleration purchase; OnPurchaseResult clears both before
		/// notifying.
		/// </summary>
		private IPurchaseListener _purchaseListener;
		private Transaction _purchasedPrice;
		
		/// <summary>
		/// Event name dispatched on the front dispatcher whenever the task becomes collectable.
		/// </summary>
		private string _evtSetUserBackupChanged;
		private ICountdownProvider _countdownProvider;

		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

		public TaskTimed(TaskData data, IEventDispatcher frontDispatcher, string evtSetUserBackupChanged, ITransactionProvider transactionProvider, ICountdownProvider countdownProvider, ITasksProvider tasksProvider, IDateProvider dates, long territoryId) : base(data, transactionProvider, tasksProvider, frontDispatcher, dates, territoryId)
		{
			_evtSetUserBackupChanged = evtSetUserBackupChanged;
			_countdownProvider = countdownProvider;
		}

		#region IPurchaseListener
		/// <summary>
		/// The pending state is read and cleared first, and a result with no pending listener is
		/// ignored. Failures are passed through unchanged. On success the logged strong-currency
		/// amount is the absolute value of the snapshot price (-30 logs 30). The task becomes
		/// collectable before the listener is told, so the listener already sees IsCollectable
		/// true.
		/// </summary>
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			if(_disposed)
				return;

			IPurchaseListener pl = _purchaseListener;
			Transaction price = _purchasedPrice;
			
			_purchaseListener = null;
			_purchasedPrice = null;
			
			if(pl == null)
				return;

			if(state != TransactionResult.SUCCESS)
			{
				pl.OnPurchaseResult(purchased, state);
				return;
			}

			_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
			AnalyticsEventDataSOLDERA data = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.TASK_TIMED_ACCELERATION);
			data.AddParameter(AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), AnalyticsEventParamValSOLDERA.TaskTimed.ToString());
			if(price != null)
				data.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), Math.Abs(price.GetUniqueItemValue()));
			_evtAnalytics.EventData = data;
			_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);

			_switchToCollectable();
			
			pl.OnPurchaseResult(this as ITask, TransactionResult.SUCCESS, null);
		}
		#endregion

		#region ITask
		/// <summary>
		/// The purchase system charges the current acceleration price, which is null once no time
		/// remains.
		/// </summary>
		public override Transaction Price
		{
			get { return TaskAccelerationPrice; }
		}
		#endregion

		#region ITaskTimed
		/// <summary>
		/// Rebuilds a task started earlier from its saved timestamp and is ignored if the task is
		/// already running or ended. If the saved countdown has already elapsed, EVT_TASK_STARTED
		/// is followed at once by completion, with no listeners attached.
		/// </summary>
		public void InitWithBackup(long runningTaskStartTimestamp)
		{
			if(_disposed)
				return;

			if(IsRunning || IsCollectable)
				return;

			_startTime = runningTaskStartTimestamp;
			// Math.Max puts a floor under the duration: 0 or 5 configured seconds both give a
			// ten-second countdown.
			_countdown = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(_startTime), Math.Max(10, TaskDurationSeconds), false);
			DispatchEvent("EVT_TASK_STARTED");

			if(_countdown.IsEnded())
			{
				_onEndCountdown();
			}
			else
			{
				_countdown.AddTickListener(_onTick, TickInterval.SECOND_1);
				_countdown.AddEventListener("EVENT_ENDED", _onEndCountdown);
				_refreshAccelerationPrice();
			}
		}
		public override void Run(IPurchaseListener purchaseListener)
		{
			if(_disposed)
				return;

			if(IsRunning || IsCollectable)
			{
				purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}

			// Only one timed task may run at a time. The toast says whether the other task waits
			// for collection or can be accelerated, and the caller gets ERROR_NEED_ACCELERATION.
			if(_tasksProvider.IsTimedTaskRunning)
			{
				ToastEvent evt = _evtToast();
				
				if(_tasksProvider.RunningTask.IsCollectable)
				{
					_frontDispatcher.DispatchEvent("EVT_TOAST_CTRL_SHOW_MESSAGE", evt.Set("TOAST_MESSAGE_TASK_COLLECT", Color.red, "You should collect your ended task."));
				}
				else
				{
					_frontDispatcher.DispatchEvent("EVT_TOAST_CTRL_SHOW_MESSAGE", evt.Set("TOAST_MESSAGE_TASK_ALREADY_RUNNING", Color.red, "You already have a task running, you can accelerate it."));
				}
				
				purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_NEED_ACCELERATION);
				return;
			}

			_startTime = _dates.SafeNowTimestampUTC;
			_countdown = _countdownProvider.GetCountdown(_dates.SafeNowUTC, Math.Max(10, TaskDurationSeconds), false);
			_countdown.AddTickListener(_onTick, TickInterval.SECOND_1);
			_countdown.AddEventListener("EVENT_ENDED", _onEndCountdown);
			
			DispatchEvent("EVT_TASK_STARTED");

			_refreshAccelerationPrice();
		}
		public override bool IsRunning
		{
			get
			{
				if(_disposed)
					return false;

				return null != _countdown;
			}
		}
		public int RemainingTaskTimeInSeconds
		{
			get
			{
				if(_disposed || _countdown == null)
					return 0;
				
				// The remaining time is converted to whole seconds and clamped at 0; it is 0
				// whenever no countdown exists.
				return Math.Max(0, Convert.ToInt32(_countdown.GetTimeSpanToEnd().TotalSeconds));
			}
		}
		public Countdown TaskCountdown
		{
			get
			{
				if(_disposed)
					return null;

				return _countdown;
			}
		}
		public void Accelerate(IPurchaseListener purchaseListener)
		{
			if(_disposed)
			{
				purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_GENERIC);
				return;
			}

			Transaction price = TaskAccelerationPrice;

			// While a purchase is pending, a new call only replaces the listener and the price
			// snapshot, so only the latest caller receives the result.
			if(_purchaseListener != null)
			{
				_purchaseListener = purchaseListener;
				// The price is cloned because ticks keep rewriting the shared item; the snapshot
				// keeps the amount that was shown for analytics.
				_purchasedPrice = price == null ? null : price.Clone();
				return;
			}

			if(RemainingTaskTimeInSeconds <= 0)
			{
				purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
		
			_purchaseListener = purchaseListener;
			_purchasedPrice = price == null ? null : price.Clone();
			_purchaseAcceleration();
		}
		public Transaction TaskAccelerationPrice
		{
			get
			{
				// Null once disposed or out of time; otherwise the transaction is built on first
				// access.
				if(_disposed || RemainingTaskTimeInSeconds <= 0)
					return null;

				if(_accelerationTransaction == null)
					_refreshAccelerationPrice();
				
				return _accelerationTransaction;
			}
		}
		#endregion

		override public void Dispose()
		{
			// The early return keeps the countdown release to a single run.
			if(_disposed)
				return;

			_releaseCountdown();

			base.Dispose();
		}

		public long countdownStartTimestamp
		{
			get { return _startTime; }
		}

		/// <summary>
		/// Listeners are removed before the countdown is disposed, so no tick or end callback
		/// arrives afterwards. The final refresh runs with 0 remaining seconds and pushes that
		/// conversion to the shop.
		/// </summary>
		private void _releaseCountdown()
		{
			if(_countdown == null)
				return;
			
			_countdown.RemoveTickListener(_onTick);
			_countdown.RemoveEventListener("EVENT_ENDED", _onEndCountdown);
			_countdown.Dispose();
			_countdown = null;
			_startTime = -1;

			_refreshAccelerationPrice();
		}
		/// <summary>
		/// Returns false only when disposed. _evtSetUserBackupChanged goes out on the front
		/// dispatcher and EVT_TASK_COMPLETED on this task.
		/// </summary>
		private bool _switchToCollectable()
		{
			if(_disposed)
				return false;

			_releaseCountdown();
			
			_isEnded = true;
			
			_frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
			DispatchEvent("EVT_TASK_COMPLETED");
			
			return true;
		}
		private void _purchaseAcceleration()
		{
			if(_disposed)
				return;

			if(_purchaseListener == null)
				return;

			// If the time has already run out, the purchase completes as a success with no charge.
			if(RemainingTaskTimeInSeconds <= 0)
			{
				OnPurchaseResult(this, TransactionResult.SUCCESS);
				return;
			}

			// This task is both purchasable and listener, so the result comes back through
			// OnPurchaseResult.
			_transactionProvider.StartInGamePurchase(this, this);
		}
		private void _onTick(Countdown countdown)
		{
			_refreshAccelerationPrice();
		}
		private void _onEndCountdown()
		{
			_switchToCollectable();
		}
		/// <summary>
		/// The first call creates a strong-currency item at 0; later calls remember the current
		/// value before converting. The handler writes the new Value into the shared item.
		/// EVT_TASK_ACCELERATION_PRICE_CHANGED fires only when the integer value changes: 12 to 11
		/// fires, 12 to 12 stays silent.
		/// </summary>
		private void _refreshAccelerationPrice()
		{
			int oldPrice = 0;
			if(_accelerationTransaction == null)
			{
				_accelerationTransaction = new Transaction(new List<TransactionItem> {(_accelerationPrice = new TransactionItem(CurrencyType.STRONG_CURRENCY, oldPrice))});
			}
			else
			{
				oldPrice = (int)(_accelerationPrice.Value);
			}
			ShopConversionEvent evt = _evtShopConversion();
			evt.DurationInSeconds = RemainingTaskTimeInSeconds;
			evt.TransactionItem = _accelerationPrice;
			
			_frontDispatcher.DispatchEvent("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASK_TIMED", evt);
			
			if(oldPrice == (int)_accelerationPrice.Value)
				return;

			DispatchEvent("EVT_TASK_ACCELERATION_PRICE_CHANGED");
		}

		/// <summary>
		/// One event instance is reused: it is created on the first call and its fields are reset
		/// on each later call.
		/// </summary>
		private ShopConversionEvent _evtShopConversion()
		{
			if (__evtShopConversion == null)
			{
				return __evtShopConversion = new ShopConversionEvent();
			}
			__evtShopConversion.DurationInSeconds = 0;
			__evtShopConversion.TransactionItem = null;
			return __evtShopConversion;
		}
		private ShopConversionEvent __evtShopConversion = null;

		/// <summary>
		/// The toast event is reused the same way, with its label, default text and injected values
		/// cleared before each use.
		/// </summary>
		private ToastEvent _evtToast()
		{
			if (__evtToast == null)
			{
				return __evtToast = new ToastEvent();
			}
			__evtToast.LocalizedLabelKey = null;
			__evtToast.DefaultLocalizedValue = null;
			__evtToast.InjectedValues = null;
			return __evtToast;
		}
		private ToastEvent __evtToast = null;
	}
}
