/*
 * Manages one territory's list of offered tasks, the single running timed task and at most one
 * in-flight instant task, along with the countdown until the list may be replaced. State comes
 * either from a saved backup (InitWithBackup/GetBackup) or from a server call: the reply is parked
 * in _dtoNext and applied by _switchToNewTasks, either right away when the countdown has run out
 * or after a strong-currency acceleration purchase succeeds. The acceleration price is recomputed
 * each countdown tick by sending a conversion event through the front dispatcher. Tasks report
 * start, completion and disposal through events, and the handlers move them between the available
 * lists and the running slots. Any change to saved state is signalled by dispatching
 * _evtSetUserBackupChanged on the front dispatcher.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Analytics;
using Shop;
using SOLDERA.Timer;
using Troops;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using TroopUnit = Troops.TroopUnit;
using TroopArmy = Troops.TroopArmy;
using CurrencyType = Shop.CurrencyType;

namespace SOLDERA.Map {
    public class TasksProvider : EventDispatcher, IDisposable, ICallActionHandler, ITasksProvider, IPurchasable, IPurchaseListener {
        /// <summary>
        /// Territory this provider serves; server replies for any other territory are ignored.
        /// </summary>
        private long _territoryId;
        /// <summary>
        /// Countdown until the current list expires; null means no list is loaded, which makes
        /// AvailableTasks request one.
        /// </summary>
        private Countdown _countdown = null;
        /// <summary>
        /// Start timestamp of the current list's countdown, reset to -1 whenever the countdown is
        /// released.
        /// </summary>
        private long _tasksListStartTime = -1;

        /// <summary>
        /// The same task objects are held in two lists, one typed for callers and one typed for
        /// serialization; every add and remove touches both so they stay in step.
        /// </summary>
        List<ITask> _aIAvailableTasks = new List<ITask>();
        List<Task> _aAvailableTasks = new List<Task>();

        Analytics.AnalyticsEvent _evtAnalytics = new Analytics.AnalyticsEvent();

        /// <summary>
        /// Single strong-currency item inside _accelerationTransaction, kept so its value can be
        /// updated in place by the conversion event.
        /// </summary>
        private TransactionItem _accelerationPrice;
        private Transaction _accelerationTransaction;

        /// <summary>
        /// Caller waiting on an acceleration purchase; non-null means a purchase is pending, and
        /// OnPurchaseResult clears it.
        /// </summary>
        private IPurchaseListener _purchaseListener = null;
        /// <summary>
        /// Clone of the price taken when acceleration was requested, used only for the analytics
        /// amount.
        /// </summary>
        private Transaction _purchasedPrice = null;

        private ITransactionProvider _transactionProvider;
        private ITerritoriesProvider _territoriesProvider;
        private IEventDispatcher _frontDispatcher;
        private String _evtSetUserBackupChanged;
        private ICallsMaker _callsMaker;
        /// <summary>
        /// Marks an outstanding tasks-list request; replies are matched against its action_id, and
        /// IsLoadingTasksList is true while it is set.
        /// </summary>
        private CallActionIn _caiGetTasksList = null;

        /// <summary>
        /// Next tasks list received from the server but not yet applied; it waits here until the
        /// countdown ends or an acceleration purchase completes.
        /// </summary>
        private CAOGetNewTasks _dtoNext;
        private TaskTimed _runningTask = null;
        private TaskInstant _instantTaskRunning = null;
        private ITroopLogicProvider _troopLogicProvider;
        private ICountdownProvider _countdownProvider;
        private IDateProvider _dates;

        public TasksProvider(IEventDispatcher frontDispatcher, String evtSetUserBackupChanged, ITransactionProvider transactionProvider,
                ICallsMaker callsMaker, long territoryId, Troops.ITroopLogicProvider troopLogicProvider, ICountdownProvider countdownProvider
                , IDateProvider dateProvider, ITerritoriesProvider territoriesProvider) {
            this._frontDispatcher = frontDispatcher;
            this._evtSetUserBackupChanged = evtSetUserBackupChanged;
            this._transactionProvider = transactionProvider;
            this._callsMaker = callsMaker;
            this._territoryId = territoryId;
            this._troopLogicProvider = troopLogicProvider;
            this._countdownProvider = countdownProvider;
            this._dates = dateProvider;
            this._territoriesProvider = territoriesProvider;
        }

        /// <summary>
        /// A null backup changes nothing. The available-list part replaces the current list and
        /// countdown, and the running-task part replaces any running task; each part is applied
        /// only when the backup provides it.
        /// </summary>
        public void InitWithBackup(Users.UserDataTasksList backup) {
            if (backup == null) {
                return;
            }

            if (backup.AvailableTasks != null) {
                _releaseAvailableTasks();
                _createTaskList(backup.AvailableTasks);
                // Restores the countdown from the saved start and duration, so time that passed
                // while the app was closed still counts down.
                _createCountdown(backup.AvailableTasksListStartTimestamp, backup.AvailableTasksListDurationSeconds);
                DispatchEvent("EVT_TASKS_LIST_CHANGED");
                _refreshAccelerationPrice();
            }

            if (backup.RunningTask != null) {
                if (_runningTask != null) {
                    _releaseTask(_runningTask, true);
                }
                // The restored running task only listens for the dispose event; it is not given
                // the started and completed handlers used for list tasks.
                _runningTask = new TaskTimed(backup.RunningTask, _frontDispatcher, _evtSetUserBackupChanged, _transactionProvider, _countdownProvider, this, _dates, _territoryId);
                DispatchEvent("EVT_TASKS_LIST_RUNNING_TASK_CHANGED");
                _aIAvailableTasks.Remove(_runningTask);
                _aAvailableTasks.Remove(_runningTask);
                DispatchEvent("EVT_TASKS_LIST_CHANGED");
                _runningTask.AddEventListener("EVT_MDL_SHOULD_DISPOSE", _onTaskToDispose);
                // Given the saved start timestamp so the timed task can resume its own countdown.
                _runningTask.InitWithBackup(backup.RunningTaskStartTimestamp);
            }
        }

        /// <summary>
        /// Builds a snapshot for saving. The list and its countdown are saved together, and the
        /// running task is saved separately with its own start timestamp.
        /// </summary>
        public Users.UserDataTasksList GetBackup() {
            var returned = new Users.UserDataTasksList();

            if (_aAvailableTasks != null) {
                returned.AvailableTasks = new List<Com.NordeVo.Calls.Dto.Task>();
                foreach (var availableTask in _aAvailableTasks) {
                    returned.AvailableTasks.Add(availableTask.Data.ToDto());
                }

                if (_countdown != null) {
                    // Convert.ToInt32 rounds to the nearest second, so a span of 3599.6 s is saved
                    // as 3600.
                    returned.AvailableTasksListDurationSeconds = Convert.ToInt32(_countdown.GetTimeSpan().TotalSeconds);
                    returned.AvailableTasksListStartTimestamp = DateUtils.GetTimestampUTC(_countdown.GetStartDateTime());
                }
            }

            if (_runningTask != null) {
                returned.RunningTask = _runningTask.Data;
                returned.RunningTaskStartTimestamp = _runningTask.countdownStartTimestamp;
            }
            return returned;
        }

        /// <summary>
        /// Fails the pending tasks-list request when the error matches it, or when the call could
        /// not be sent (null result) while a request is outstanding. Any other error is treated as
        /// belonging to the running instant task, whose attack result is cleared so that a new
        /// instant task can start.
        /// </summary>
        public void OnCallActionError(CallActionOut result) {
            if (_disposed) {
                return;
            }

            bool isCallActionGetTasksList = false;

            if (result == null) {
                // error during sending
                if (_caiGetTasksList != null) {
                    isCallActionGetTasksList = true;
                }
            } else {
                isCallActionGetTasksList = _caiGetTasksList != null && result.action_id == _caiGetTasksList.action_id;
            }
            if (isCallActionGetTasksList) {
                _caiGetTasksList = null;
                DispatchEvent("EVT_TASKS_LIST_LOAD_ERROR");
                // Also fails any acceleration purchase waiting on this request, because the
                // purchase flow only continues once the list has loaded.
                OnPurchaseResult(this, TransactionResult.ERROR_CANT_REACH_SERVER);
            } else {
                _instantTaskRunning.AttackResult = null;
                _instantTaskRunning = null;
            }
        }

        /// <summary>
        /// A reply is sorted the same way as in OnCallActionError: it belongs to the tasks-list
        /// request by matching action_id, or when it is null while a request is outstanding. Every
        /// other reply is taken as the result of the instant attack task.
        /// </summary>
        public void OnCallActionResult(CallActionOut result) {
            if (_disposed) {
                return;
            }

            bool isCallActionGetTasksList = false;

            if (result == null) {
                // error during sending
                if (_caiGetTasksList != null) {
                    isCallActionGetTasksList = true;
                }
            } else {
                isCallActionGetTasksList = _caiGetTasksList != null && result.action_id == _caiGetTasksList.action_id;
            }

            if (isCallActionGetTasksList) {
                // The new list is accepted only when it is for this territory and has a tasks
                // collection; otherwise any _dtoNext already parked, such as one restored by
                // _getTasksListFromServer, is used.
                if (result != null && result.get_new_tasks != null && result.get_new_tasks.territory_id == _territoryId && result.get_new_tasks.tasks != null) {
                    _dtoNext = result.get_new_tasks;
                }
                if (_dtoNext == null) {
                    OnCallActionError(null);
                    return;
                }

                // While the current list still has time left, the new list is applied only after
                // the acceleration purchase. Once the countdown is at zero, it is applied
                // immediately.
                if (RemainingTimeInSecondsToNextTasksList > 0) {
                    _purchaseAcceleration();
                } else {
                    _switchToNewTasks();
                }

                DispatchEvent("EVT_TASKS_LIST_LOAD_SUCCESS");
                _caiGetTasksList = null;
            }
            else {
                // A missing reply, or one for another territory, abandons the instant task by
                // clearing its result and freeing the single instant slot.
                if (result == null || result.attack_zombie_task == null || result.attack_zombie_task.territory_id != _territoryId) {
                    _instantTaskRunning.AttackResult = null;
                    _instantTaskRunning = null;
                    return;
                }
                _instantTaskRunning.AttackResult = result.attack_zombie_task;
                // Turns the survivors (MeEnd) of the fight into troop units, skipping entries that
                // do not convert, and sets them as the territory's army.
                var meEndIt = _instantTaskRunning.Fight.MeEnd;
                var meEndTroops = new List<TroopUnit>();
                while (meEndIt.MoveNext()) {
                    var troopUnit = meEndIt.Current.ToUnit(_troopLogicProvider);
                    if (troopUnit == null ) {
                        continue;
                    }
                    meEndTroops.Add((TroopUnit)troopUnit);
                }

                var evtApplyTroop = _evtApplyTroop();
                evtApplyTroop.Army = new TroopArmy(meEndTroops);
                // NO tells the troop controller not to make its own server call, because the
                // attack call has already settled this army on the server.
                evtApplyTroop.ShouldCallServer = TroopEventToController.CallServer.NO;
                evtApplyTroop.TerritoryId = _territoryId;
                _frontDispatcher.DispatchEvent("EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY", evtApplyTroop);
            }
        }

        /// <summary>
        /// IPurchaseListener listener
        /// </summary>
        public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null) {
            // Receives the in-game purchase outcome from the transaction provider, and is also
            // called internally when loading fails. The pending listener and price are taken and
            // cleared before anything else, so later calls see no purchase pending and a second
            // result is dropped.
            if (_disposed) {
                return;
            }

            IPurchaseListener listener = _purchaseListener;
            Transaction priceBack = _purchasedPrice;
            _purchaseListener = null;
            _purchasedPrice = null;

            if (listener == null) {
                return;
            }

            // On failure the caller gets the same state and the list is left as it was.
            if (state != TransactionResult.SUCCESS) {
                listener.OnPurchaseResult(purchased, state);
                return;
            }

            _evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
            var analyticsEventData = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.P3_PLAYER_SPENDS_STRONG_CURRENCY_ON_ACCELERATION);
            analyticsEventData.AddParameter(AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), AnalyticsEventParamValSOLDERA.TasksListRefresh.ToString());
            if(priceBack!=null)
                analyticsEventData.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), Math.Abs(priceBack.GetUniqueItemValue()));
            _evtAnalytics.EventData = analyticsEventData;
            _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);

            // Applies the list parked in _dtoNext. If none is parked, the current list is dropped,
            // leaving no tasks and no countdown, so the next AvailableTasks read requests a fresh
            // list.
            if (!_switchToNewTasks()) {
                _switchToNoTaskNoCountdown();
            }

            listener.OnPurchaseResult(this, TransactionResult.SUCCESS);
        }

        /// <summary>
        /// Starts acceleration. The flow fetches the next list from the server, OnCallActionResult
        /// then starts the in-game purchase, and OnPurchaseResult applies the list and reports to
        /// the listener.
        /// </summary>
        public void AccelerateNextTasksList(IPurchaseListener purchaseListener) {
            if (_disposed) {
                purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_GENERIC);
                return;
            }
            var price = NextTasksListAccelerationPrice;

            // Already running in game purchase here, wait a while and try again
            if (_purchaseListener != null) {
                _purchaseListener = purchaseListener;
                _purchasedPrice = (price == null) ? null : price.Clone();
                return;
            }

            // With no time left there is nothing to pay for, because the list would be refreshed
            // for free.
            if (RemainingTimeInSecondsToNextTasksList <= 0) {
                purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                return;
            }
            _purchaseListener = purchaseListener;
            // The price is cloned because the live transaction keeps changing on every countdown
            // tick.
            _purchasedPrice = (price == null) ? null : price.Clone();
            
            _getTasksListFromServer();
        }

        /// <summary>
        /// Returns null once the countdown reaches zero or after disposal; otherwise returns the
        /// shared live transaction, which is built on first use.
        /// </summary>
        public Transaction NextTasksListAccelerationPrice {
            get {
                if (_disposed || RemainingTimeInSecondsToNextTasksList <= 0) {
                    return null;
                }
                if (_accelerationTransaction == null) {
                    _refreshAccelerationPrice();
                }
                return _accelerationTransaction;
            }
        }

        public bool IsLoadingTasksList { get { return (null != _caiGetTasksList); } }

        /// <summary>
        /// Reading this can change state. An ended countdown clears the list, and a missing
        /// countdown starts a server request. Both cases return null, so callers should treat null
        /// as loading rather than empty.
        /// </summary>
        public List<ITask> AvailableTasks {
            get {
                if (_disposed) {
                    return null;
                }
                
                if (_countdown != null && _countdown.IsEnded()) {
                    _onEndCountdownToNextList();
                    return null;
                }
                if (_countdown == null) {
                    _getTasksListFromServer();
                    return null;
                }
                return _aIAvailableTasks;
            }
        }

        public ITaskTimed RunningTask {
            get {
                if (_disposed) {
                    return null;
                }
                return _runningTask;
            }
        }

        public bool HasTimedTaskToCollect {
            get {
                // A null running task counts as nothing to collect.
                return (RunningTask == null) ? false : RunningTask.IsCollectable;
            }
        }

        public bool IsTimedTaskRunning {
            get {
                if (_disposed) {
                    return false;
                }
                return (null != RunningTask);
            }
        }

        public bool IsInstantTaskRunning {
            get {
                if (_disposed) {
                    return false;
                }
                return (null != _instantTaskRunning);
            }
        }

        /// <summary>
        /// Whole seconds left, clamped at 0. Convert.ToInt32 rounds, so 0.4 s left reads as 0 and
        /// 1.6 s as 2; a countdown already past its end reads as 0.
        /// </summary>
        public Int32 RemainingTimeInSecondsToNextTasksList {
            get {
                if (_disposed || _countdown == null) {
                    return 0;
                }
                return Math.Max(0, Convert.ToInt32(_countdown.GetTimeSpanToEnd().TotalSeconds));
            }
        }

        public Countdown NextTasksListCountdown {
            get {
                if (_disposed) {
                    return null;
                }
                return _countdown;
            }
        }

        /// <summary>
        /// Price and PurchasableName are the purchasable identity handed to the transaction
        /// provider in _purchaseAcceleration.
        /// </summary>
        public Transaction Price {
            get {
                return NextTasksListAccelerationPrice;
            }
        }

        public string PurchasableName {
            get {
                return "building_tasks_list_not_localized";
            }
        }

        #region Dispose
        /// <summary>
        /// Tears down every task, the countdown and pending request markers; a second call does
        /// nothing.
        /// </summary>
        public override void Dispose() {
            if (_disposed) {
                return;
            }

            _releaseAvailableTasks();
            _aIAvailableTasks = null;
            _aAvailableTasks = null;
            _releaseCountdown();

            // Uses a plain release, so no list or backup events are raised while disposing.
            _releaseTask(_runningTask);
            _runningTask = null;

            _instantTaskRunning = null;
            _caiGetTasksList = null;

            this._dates = null;
            this._territoriesProvider = null;

            base.Dispose();
        }

        /// <summary>
        /// The list countdown's start timestamp, or -1 while no countdown exists.
        /// </summary>
        public long countdownStartTimestamp {
            get {
                return _tasksListStartTime;
            }
        }

        /// <summary>
        /// Free available task list memory AND countdown
        /// </summary>
        private void _releaseAvailableTasks() {
            // Each task is released without list bookkeeping, because both lists are cleared in
            // one go right after.
            var i = 0;
            var count = _aIAvailableTasks.Count;
            for (; i < count; i++) {
                _releaseTask(_aIAvailableTasks[i], false);
            }
            _aIAvailableTasks.Clear();
            _aAvailableTasks.Clear();
            _releaseCountdown();
        }

        /// <summary>
        /// Unsubscribes before disposing so that a late tick or end event cannot reach this
        /// provider. Also refreshes the price, which drops to the zero-remaining value.
        /// </summary>
        private void _releaseCountdown() {
            if (_countdown == null) {
                return;
            }
            _countdown.RemoveTickListener(_onTickToNextList);
            _countdown.RemoveEventListener("EVENT_ENDED", _onEndCountdownToNextList);
            _countdown.Dispose();
            _countdown = null;
            _tasksListStartTime = -1;

            _refreshAccelerationPrice();
        }

        /// <summary>
        /// Always unsubscribes and disposes the task. Only when simpleTaskRelease is true does it
        /// also remove the task from the running slot or the available lists and announce the
        /// change; with false the caller is responsible for that bookkeeping.
        /// </summary>
        private void _releaseTask(ITask task, bool simpleTaskRelease = false) {
            if (task == null) {
                return;
            }

            task.RemoveEventListener("EVT_MDL_SHOULD_DISPOSE", _onTaskToDispose);
            task.RemoveEventListener("EVT_TASK_STARTED", _onTaskStarted);
            task.RemoveEventListener("EVT_TASK_COMPLETED", _onTaskCompleted);
            
            task.Dispose();

            if (!simpleTaskRelease) {
                return;
            }

            // A task is either the running timed task or a list entry. When it is a list entry it
            // may also be the instant task in flight, so that slot is freed too.
            if(_runningTask == task) {
                _runningTask = null;
                DispatchEvent("EVT_TASKS_LIST_RUNNING_TASK_CHANGED");    
            } else {
                _aIAvailableTasks.Remove(task);
                _aAvailableTasks.Remove((Task)task);                
                if(_instantTaskRunning == task) {
                    _instantTaskRunning = null;
                }
            }
            
            _frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
            DispatchEvent("EVT_TASKS_LIST_CHANGED");
        }
        #endregion Dispose
        #region de-serialization

        /// <summary>
        /// Try to switch to new AvailableTasks
        /// </summary>
        /// <returns><c>true</c>, if on new tasks was switched, <c>false</c> otherwise.</returns>
        private bool _switchToNewTasks() {
            // Returns false when nothing is parked, which lets callers choose to empty the list
            // instead.
            if (_disposed) {
                return false;
            }

            if (_dtoNext == null) {
                return false;
            }

            _releaseAvailableTasks();
            _createTaskList(_dtoNext.tasks);
            // The new countdown starts now, with the expiry the server gave; the parked reply is
            // then consumed.
            _createCountdown(this._dates.SafeNowTimestampUTC, _dtoNext.expiration_time_sec);
            _dtoNext = null;

            _frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
            DispatchEvent("EVT_TASKS_LIST_CHANGED");

            _refreshAccelerationPrice();
            return true;
        }

        private void _createCountdown(long startTimestamp, Int32 durationSec) {
            _tasksListStartTime = startTimestamp;
            // Durations below 10 s are raised to 10, so an expiration_time_sec of 0 gives a
            // 10-second countdown, while 3600 stays 3600.
            _countdown = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(startTimestamp), Math.Max(10, durationSec), false);
            // A per-second tick keeps the acceleration price current as time runs down.
            _countdown.AddTickListener(_onTickToNextList, TickInterval.SECOND_1);
            _countdown.AddEventListener("EVENT_ENDED", _onEndCountdownToNextList);
        }

        private void _createTaskList(List<Com.NordeVo.Calls.Dto.Task> tasks) {
            int i = 0, count = tasks.Count;
            for (; i < count; i++) {
                Task newTask;
                TaskData data = TaskData.FromDto(tasks[i], _troopLogicProvider);
                // The data decides the concrete type. Instant tasks resolve through a server
                // attack call, and timed tasks run their own countdown.
                if (data.IsInstantTask) {
                    newTask = new TaskInstant(data, _transactionProvider, this, _frontDispatcher, _dates, _territoryId);
                } else {
                    newTask = new TaskTimed(data, _frontDispatcher, _evtSetUserBackupChanged, _transactionProvider, _countdownProvider, this, _dates, _territoryId);
                }
                newTask.AddEventListener("EVT_MDL_SHOULD_DISPOSE", _onTaskToDispose);
                newTask.AddEventListener("EVT_TASK_STARTED", _onTaskStarted);
                newTask.AddEventListener("EVT_TASK_COMPLETED", _onTaskCompleted);
                _aIAvailableTasks.Add(newTask);
                _aAvailableTasks.Add(newTask);
            }
        }

        /// <summary>
        /// Leaves no tasks and no countdown, so the next AvailableTasks read asks the server for a
        /// new list.
        /// </summary>
        private void _switchToNoTaskNoCountdown() {
            if (_disposed) {
                return;
            }

            _releaseAvailableTasks();
            _frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
            DispatchEvent("EVT_TASKS_LIST_CHANGED");
        }

        #endregion  de-serialization
        #region AvailableTasks list

        /// <summary>
        /// Get next available tasks list from server
        /// </summary>
        /// <returns><c>true</c>, if we are loading the list, <c>false</c> otherwise.</returns>
        private Boolean _getTasksListFromServer() {
            // Returns false when a request is already outstanding, so repeated reads of
            // AvailableTasks send only one call.
            if (_disposed) {
                return false;
            }

            if (IsLoadingTasksList) {
                return false;
            }

            // POC new tasks list in server return, but App avoid to use that
            if (_dtoNext != null) {
                // When a list is already parked, a placeholder request is set and the result
                // handler is called with null. That null routes into the tasks-list branch and
                // reuses the parked list without a server round trip.
                _caiGetTasksList = new CallActionIn();
                OnCallActionResult(null);
                return true;
            }

            // The flag tells the server whether the current list still has time left, that is,
            // whether this is an early (accelerated) refresh.
            _caiGetTasksList = _callsMaker.AddCallAction(Com.NordeVo.Calls.CD2.CallActionsUtility.Instance.BuildGetNewTasks(_territoryId, RemainingTimeInSecondsToNextTasksList > 0), this);
            DispatchEvent("EVT_TASKS_LIST_LOAD_START");
            return true;
        }
        #endregion AvailableTasks list

        /// <summary>
        /// Only runs while an acceleration caller is waiting; without one, the parked list stays in
        /// _dtoNext until a later trigger applies it.
        /// </summary>
        private void _purchaseAcceleration() {
            if (_disposed) {
                return;
            }

            if (_purchaseListener == null) {
                return;
            }

            // Nothing to purchase
            if (RemainingTimeInSecondsToNextTasksList <= 0) {
                // If the countdown ran out while the list was loading, this completes the purchase
                // as a success with no charge, and the new list is applied.
                OnPurchaseResult(this, TransactionResult.SUCCESS);
                return;
            }

            // This provider is both the item and the listener, so the outcome comes back through
            // OnPurchaseResult.
            _transactionProvider.StartInGamePurchase(this, this);
        }

        #region Event handler

        /// <summary>
        /// Called every seconds during countdown to tasks list
        /// </summary>
        /// <param name="countdown">Countdown.</param>
        private void _onTickToNextList(Countdown countdown) {
            _refreshAccelerationPrice();
        }

        /// <summary>
        /// Called at the end of countdown to tasks list
        /// </summary>
        private void _onEndCountdownToNextList() {
            // Clears the expired list before announcing the end, so listeners that read
            // AvailableTasks trigger a new load.
            _switchToNoTaskNoCountdown();
            DispatchEvent("EVT_TASKS_LIST_COUNTDOWN_ENDED");
        }

        /// <summary>
        /// Builds the one-item strong-currency transaction on first use, starting at 0. It then
        /// hands the item and the remaining seconds to the front dispatcher, whose handler may
        /// write the converted value into the item. For example, a value going from 5 to 7 raises
        /// the price-changed event, while an unchanged value raises nothing.
        /// </summary>
        private void _refreshAccelerationPrice() {
            int valBeforeGetConvertTimeToSC = 0;
            if (_accelerationTransaction == null) {
                _accelerationTransaction = new Transaction(new List<TransactionItem>() {
                    (_accelerationPrice = new TransactionItem(CurrencyType.STRONG_CURRENCY, valBeforeGetConvertTimeToSC))
                });
            } else {
                valBeforeGetConvertTimeToSC = (int)_accelerationPrice.Value;
            }

            var _evtShopConv = _evtShopConversion();
            _evtShopConv.DurationInSeconds = RemainingTimeInSecondsToNextTasksList;
            _evtShopConv.TransactionItem = _accelerationPrice;
            _frontDispatcher.DispatchEvent("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASKS_LIST", _evtShopConv);

            // Dispatch event only price changed
            if (valBeforeGetConvertTimeToSC == (int)_accelerationPrice.Value) {
                return;
            }

            DispatchEvent("EVT_TASKS_LIST_ACCELERATION_PRICE_CHANGED");
        }
        #endregion Event handler
        /// <summary>
        /// One conversion event object is reused on every refresh instead of allocating a new one
        /// per tick.
        /// </summary>
        private ShopConversionEvent __evtShopConversion = null;
        private ShopConversionEvent _evtShopConversion() {
            if (__evtShopConversion == null) {
                return __evtShopConversion = new ShopConversionEvent();
            }
            // Fields are reset on reuse so that values from the previous dispatch do not carry
            // over.
            __evtShopConversion.DurationInSeconds = 0;
            __evtShopConversion.TransactionItem = null;
            return __evtShopConversion;
        }
        private TroopEventToController __evtApplyTroop = new TroopEventToController();
        /// <summary>
        /// Returns the shared troop event with every field reset to its empty or -1 value; callers
        /// fill in only what they need.
        /// </summary>
        private TroopEventToController _evtApplyTroop() {
            __evtApplyTroop.Army = null;
            __evtApplyTroop.Fight = null;
            __evtApplyTroop.Listener = null;
            __evtApplyTroop.ShouldCallServer = TroopEventToController.CallServer.UNDEFINED;
            __evtApplyTroop.TerritoryId = -1;
            __evtApplyTroop.Troop = null;
            __evtApplyTroop.SectorId = -1;
            __evtApplyTroop.aboveFactionSoldiersCount = -1;
            __evtApplyTroop.aboveFactionTag = null;
            __evtApplyTroop.ArmyOld = null;
            __evtApplyTroop.underFactionSoldiersCount = -1;
            __evtApplyTroop.underFactionTag = null;
            return __evtApplyTroop;
        }
        private ITerritory _getTerritory() {
            // Can return null, which _onTaskStarted allows for by sending a null territory army.
            return _territoriesProvider.GetTerritory(_territoryId);
        }
        #region Task
        /// <summary>
        /// Disposal requested by a task goes through full release, so the lists, running slot and
        /// backup are all updated.
        /// </summary>
        private void _onTaskToDispose(IEventDispatcher target) {
            if (_disposed || target == null) {
                return;
            }
            var task = (Task)target;
            _releaseTask(task, true);
        }

        private void _onTaskStarted(IEventDispatcher target) {
            if (_disposed || target == null) {
                return;
            }
            var task = (Task)target;
            // A timed task moves from the list to the running slot. Any other running task is
            // fully released first, so only one timed task runs at a time.
            if (task.IsTimedTask) {
                if(_runningTask != null && task != _runningTask) {
                    _releaseTask(_runningTask, true);
                }
                _runningTask = (TaskTimed)task;
                DispatchEvent("EVT_TASKS_LIST_RUNNING_TASK_CHANGED");
                _aIAvailableTasks.Remove(task);
                _aAvailableTasks.Remove(task);
                _frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
                DispatchEvent("EVT_TASKS_LIST_CHANGED");
                return;
            }

            // Only one instant task is in flight at a time, and any later start is ignored until
            // the server replies.
            if (_instantTaskRunning != null) {
                // already doing something
                return;
            }
            _instantTaskRunning = (TaskInstant)task;
            
            var territory = _getTerritory();
            // Sends the attack with the task's army and the territory's current army; the reply
            // arrives in OnCallActionResult, or in OnCallActionError on failure.
            _callsMaker.AddCallAction(Com.NordeVo.Calls.CD2.CallActionsUtility.Instance.BuildAttackZombieTask(this._territoryId,
                _instantTaskRunning.TaskId, (TroopArmy)_instantTaskRunning.TaskArmy, territory == null ? null : (TroopArmy)territory.Army), this);
        }

        private void _onTaskCompleted(IEventDispatcher target) {
            if (_disposed || target == null) {
                return;
            }

            var task = (Task)target;
            // Completion of the running task is announced so that views can show it as ready to
            // collect; the task stays in the running slot.
            if (task == _runningTask) {
                DispatchEvent("EVT_TASKS_LIST_RUNNING_TASK_CHANGED");
            }
        }
        #endregion Task
    }
}
