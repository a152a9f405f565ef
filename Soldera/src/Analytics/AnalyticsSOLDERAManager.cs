/*
 * Queues analytics events, saves them in the user backup and sends them to the server in batches.
 * LogEvent checks and fills in each event, then adds it to _toSend. A send moves the whole queue
 * into _sending and issues one call action. A success answer returns that batch to the pool; an
 * error answer puts it back in front of the queue. A stacked coroutine decides when to send: once
 * the cache is full or the maximum delay since the last call has passed, or after a retry delay
 * following an error. Nothing is sent until game settings and user backup are both ready; that
 * step also restores unsent events and starts crash reporting.
 */
namespace Analytics
{
	using UnityEngine;

	using System;
	using System.Collections;
	using System.Collections.Generic;

	using Com.NordeVo.Core.Model;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.Calls;
	using Com.NordeVo.Calls.Dto;
	using Com.NordeVo.Coroutine;
	
	using GameSettings;
	using Users;
	using Com.NordeVo.Version;

	public class AnalyticsSOLDERAManager : BasicModel, IAnalyticsSender, IAnalyticsSOLDERAManager, IAnalyticsSOLDERAProvider, ICallActionHandler
	{
		#region Fields

		private ICallsMaker _callsMaker;
		/// <summary>
		/// The call action currently in flight; while it is non-null no other batch is sent, so at
		/// most one send is pending at a time.
		/// </summary>
		private CallActionIn _cai;
		private IDateProvider _dateProvider;

		// If all analytics events cannot be sent after a certain delay
		// (network errors, etc.), but the game is running, a coroutine is started
		// in order to retry later each X seconds until events are sent...
		private ICoroutiner _coroutiner;
		/// <summary>
		/// Id of the stacked send coroutine; non-null means a send is already scheduled, and
		/// _checkEvents will not schedule a second one.
		/// </summary>
		private string _coroutineId;

		// Settings...
		private IGameSettingsProvider _gameSettings;
		private IDbProvider _dbProvider;

		// Waiting for send...
		private List<AnalyticsEventDataSOLDERA> _toSend = new List<AnalyticsEventDataSOLDERA>();
		// Already sent, waiting for network server response...
		private List<AnalyticsEventDataSOLDERA> _sending = new List<AnalyticsEventDataSOLDERA>();
		// 2 lists are used for improved performances (avoid GC).
		private List<AnalyticsEventDataSOLDERA> _tmp;

		// Call Params
		private List<Com.NordeVo.Calls.Dto.AnalyticsEvent> _callParam = new List<Com.NordeVo.Calls.Dto.AnalyticsEvent>();

		// User related data (last call dates, last afk purchase, etc.)...
		private UserDataAnalytics _userData;
		private IUserBackupProvider _backupProvider;
		/// <summary>
		/// Name of the event dispatched to the controller each time the queued events have been
		/// copied into the user backup.
		/// </summary>
		private string _evtUpdateBackup;

		// Reusable event (avoid GC)...
		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

		#endregion

		#region Public methods

		public AnalyticsSOLDERAManager(): base() {}

		/// <summary>
		/// Only the first call has any effect. Readiness is checked at once as well as through the
		/// listeners, in case both providers are already ready before the listeners are added.
		/// </summary>
		public void InitGameActor(ICallsMaker callsMaker,
                                  ICoroutiner coroutiner,
		                          IGameSettingsProvider gameSettings,
		                          IDateProvider dateProvider,
		                          IUserBackupProvider backupProvider,
		                          string evtUpdateBackup
		                          )
		{
			if (_isInit) {
				return;
			}
			
			_callsMaker = callsMaker;
			_coroutiner = coroutiner;
			_dateProvider = dateProvider;
			_evtUpdateBackup = evtUpdateBackup;

			_backupProvider = backupProvider;
			_backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_gameSettings = gameSettings;
			_gameSettings.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			InitGameActor();
			_checkReady();
		}
		
		public UserDataAnalytics UserDataAnalytics
		{
			get
			{
				return _userData;
			}
		}
		
		/// <summary>
		/// Sends at once only if the date is synchronized; otherwise it schedules the error-mode
		/// retry, which first waits for date sync.
		/// </summary>
		public void SendNowIfNeeded()
		{
			if (!_isReadyForGameInit) {
				return;
			}
			
			if (!_dateProvider.IsSynchonized) {
				_checkEvents(true);
				return;
			}
			
			if (_toSend.Count > 0) {
				_sendAnalyticsToServer();
			}
		}

		public bool IsReady
		{
			get
			{
				return _isReadyForGameInit;
			}
		}
		
		#endregion

		#region IAnalyticsSender implementation

		public void StartSession()
		{
		}

		public void StopSession()
		{
		}

		/// <summary>
		/// Only events of the SOLDERA data type are taken. Upgrade events get a derived parameter.
		/// Rejected events go straight back to the pool. Every event, kept or not, triggers a cache
		/// trim, a backup update and a send check.
		/// </summary>
		public void LogEvent(IAnalyticsEventData eventData)
		{
			if (!(eventData is AnalyticsEventDataSOLDERA)) {
				return;
			}

			AnalyticsEventDataSOLDERA data = (AnalyticsEventDataSOLDERA) eventData;
			data.DateTimestamp = _dateProvider.SafeNowTimestampUTC;

			bool valid = true;
			long time;
			Com.NordeVo.Calls.Dto.AnalyticsEvent evt = data.ToDto();

			// Security to avoid being sure any client param/value (duration, etc.) is sent to server
			if (_userData == null &&
			    (AnalyticsEventType.BUILDING_UPGRADED == evt.type ||
			     AnalyticsEventType.RV_UPGRADED == evt.type ||
			     AnalyticsEventType.VEHICLE_UPGRADED == evt.type)) {
				// Without user data no elapsed time or count can be computed, so the event is dropped.
				valid = false;
			} else
			if (AnalyticsEventType.BUILDING_UPGRADED == evt.type) {
				// Example: last upgrade stored at 1000 ms and event at 4000 ms gives ElapsedTimeMs
				// 3000. With no earlier date (0 or less) there is no baseline, so the event is
				// dropped, but its date is still stored for the next upgrade.
				time = _userData.LastBuildingOrVehicleUpgradeOrConstructionDate;
				if (time <= 0) {
					valid = false;
				}
				
				_userData.LastBuildingOrVehicleUpgradeOrConstructionDate = data.DateTimestamp;
				data.AddParameter(AnalyticsEventParamNameSOLDERA.ElapsedTimeMs.ToString(), data.DateTimestamp - time);
			} else
			if (AnalyticsEventType.RV_UPGRADED == evt.type) {
				time = _userData.LastRvUpgradeDate;
				if (time <= 0) {
					valid = false;
				}
				
				_userData.LastRvUpgradeDate = data.DateTimestamp;
				data.AddParameter(AnalyticsEventParamNameSOLDERA.ElapsedTimeMs.ToString(), data.DateTimestamp - time);
			} else
			if (AnalyticsEventType.VEHICLE_UPGRADED == evt.type) {
				object cancel = data.GetParameterValue("cancel");
				// A cancelled vehicle upgrade undoes one count and is not sent. The count is
				// raised back to 0 before the next increment, so a cancel while it is 0 leaves it
				// at 1 after the next upgrade.
				if (cancel != null && (bool) cancel == true) {
					_userData.VehiclesUpgradesCount--;
					valid = false;
				} else {
					if (_userData.VehiclesUpgradesCount < 0) {
						_userData.VehiclesUpgradesCount = 0;
					}
					
					_userData.VehiclesUpgradesCount++;
					data.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), _userData.VehiclesUpgradesCount);
				}
			}

			if (valid) {
				_toSend.Add(data);
			} else {
				AnalyticsEventSOLDERAPool.ReleasePooledEvent(data);
			}

			_checkCache();
			_updateBackup();
			
			_checkEvents();
		}

		#endregion

		#region IAnalyticsSender implementation

		public AnalyticsSenderType Type
		{
			get
			{
				return AnalyticsSenderType.SOLDERA;
			}
		}

		public bool CanValidateTransaction
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Private
		
		/// <summary>
		/// Swaps the two lists instead of copying them: _sending becomes the batch in flight, and
		/// the old _sending list, cleared, becomes the new empty queue. When the system is switched
		/// off in settings, the events stay queued and a retry is scheduled.
		/// </summary>
		private void _sendAnalyticsToServer()
		{
			_stopCoroutine();
			if (null != _cai) {
				return;
			}
			
			if (_toSend.Count < 1) {
				_checkEvents();
				return;
			}
			
			if (!_gameSettings.IsSOLDERAAnalyticsSystemOn) {
				_checkEvents(true);
				return;
			}
			
			_tmp = _sending;
			_sending = _toSend;
			_toSend = _tmp;
			_toSend.Clear();
			
			_callParam.Clear();
			for (int i = 0, l = _sending.Count; i < l; ++i) {
				_callParam.Add(_sending[i].ToDto());
			}
			// The returned call action marks this batch as in flight until OnCallActionResult or
			// OnCallActionError sees an answer with the same action id.
			_cai = _callsMaker.AddCallAction(Com.NordeVo.Calls.CD2.CallActionsUtility.Instance.BuildSendAnalytics(_callParam), this);
		}

		private void _stopCoroutine()
		{
			if (_coroutineId == null || _coroutiner == null) {
				return;
			}
			
			_coroutiner.UnstackCoroutine(_coroutineId);
			_coroutineId = null;
		}

		private void _startCoroutine(bool followingError = false)
		{
			_stopCoroutine();
			if (_coroutiner == null) {
				return;
			}
			
			_coroutineId = _coroutiner.StackCoroutine(_callLater(followingError), CoroutineChannel.DEFAULT);
		}

		/// <summary>
		/// Error mode waits the retry delay, then keeps waiting until the date is synchronized,
		/// then sends. Normal mode polls every 10 s until the queue reaches the cache limit or the
		/// max delay has passed. Example: LastCallDate 1,000,000 ms with a 60 s max delay sends
		/// once now reaches 1,060,000 ms.
		/// </summary>
		private IEnumerator _callLater(bool followingError = false)
		{
			// By default, coroutine methods are called AFTER the first frame
			// has been displayed, let's stick with this policy...
			yield return null;
			
			if (followingError) {
				yield return new WaitForSeconds(_gameSettings.DelaySecondsToRetryAnalyticsCalls);
				
				// First, wait for date sync completion...
				while (!_dateProvider.IsSynchonized) {
					yield return new WaitForSeconds(_gameSettings.DelaySecondsToRetryAnalyticsCalls);
				}
				
				_sendAnalyticsToServer();
				yield break;
			}
			
			while (_toSend.Count < _gameSettings.MaxCachedAnalyticsEventsCount &&
			       _dateProvider.SafeNowTimestampUTC < _userData.LastCallDate + Convert.ToInt64(_gameSettings.MaxDelaySecondsBetweenTwoCallsAnalyltics * 1000)) {
				// We update each 10s at least, whatever the max delay between
				// two calls analytics is (if a very low value is configured, anyway).
				yield return new WaitForSeconds(10);
			}
			
			_sendAnalyticsToServer();
		}

		/// <summary>
		/// Only answers to the call this manager issued are handled, matched by action id.
		/// </summary>
		private bool _isCallAnswerForMe(CallActionOut answer)
		{
			if (null == _cai) {
				return false;
			}
			
			if (null == answer) {
				return false;
			}
			
			if (answer.action_id != _cai.action_id) {
				return false;
			}
			
			return true;
		}
		
		#region ICallActionHandler implementation
		
		public void OnCallActionError(CallActionOut result)
		{
			if(_isCallAnswerForMe(result)) {
				_cai = null;
				
				// Events logged while the call was in flight are appended after the failed batch,
				// so the failed events keep their place at the front. The swap then makes the
				// merged list the queue.
				_sending.AddRange(_toSend);
				
				_tmp = _toSend;
				_toSend = _sending;
				_sending = _tmp;
				_sending.Clear();
				
				_checkEvents(true);
			}
		}

		public void OnCallActionResult(CallActionOut result)
		{
			if(_isCallAnswerForMe(result)) {
				_cai = null;
				
				// Releasing all events sent to server at once
				// from memory, in order to save memory
				// and performances (less GC pickups)...
				for (int i = 0, l = _sending.Count; i < l; ++i) {
					AnalyticsEventSOLDERAPool.ReleasePooledEvent(_sending[i]);
				}
				
				_sending.Clear();
				
				// Stamping the successful call time resets the max-delay window used by
				// _callLater.
				_userData.LastCallDate = _dateProvider.SafeNowTimestampUTC;
				
				_updateBackup();
				
				_checkEvents();
			}
		}
		
		#endregion

		#endregion

		#region BasicModel overriden

		public override void Dispose()
		{
			if (_isInit) {
				_stopCoroutine();
				_cai = null;

				if (_gameSettings != null) {
					_gameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
					_gameSettings = null;
				}

				if (_backupProvider != null) {
					_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
					_backupProvider = null;
				}
				
				_sending.Clear();
				_toSend.Clear();
				
				try {
					// The handlers may already have been removed by an exception handler; any
					// failure while unsubscribing is ignored.
					Application.logMessageReceived -= _onDebugLogCallbackHandler;
					AppDomain.CurrentDomain.UnhandledException -= _onUnresolvedExceptionHandler;
				} catch {}
			}
			
			base.Dispose();
		}

		#endregion

		#region Misc

		private void _checkEvents(bool followingError = false)
		{
			if (_toSend.Count > 0 && _coroutineId == null) {
				_startCoroutine(followingError);
			}
		}

		/// <summary>
		/// Rebuilds the backup list as in-flight events followed by queued ones, the same order a
		/// failed send would restore, so _build can requeue them all after a restart.
		/// </summary>
		private void _updateBackup()
		{
			if (_userData == null) {
				return;
			}

			if (_userData.Events == null) {
				_userData.Events = new List<Com.NordeVo.Calls.Dto.AnalyticsEvent>();
			}
			
			_userData.Events.Clear();

			for (int i = 0, l = _sending.Count; i < l; ++i) {
				_userData.Events.Add(_sending[i].ToDto());
			}
			
			for (int i = 0, l = _toSend.Count; i < l; ++i) {
				_userData.Events.Add(_toSend[i].ToDto());
			}

			DispatchEventToController(_evtUpdateBackup);
		}

		/// <summary>
		/// Drops the oldest events first, in-flight ones before queued ones, until the total fits.
		/// Example: limit 3 with 2 sending and 2 queued removes the first sending event.
		/// </summary>
		private void _checkCache()
		{
			var max_cached = _gameSettings.MaxCachedAnalyticsEventsCount;
			
			// Cleaning cache if necessary...
			while (_sending.Count + _toSend.Count > max_cached) {
				// "Oldest" events are removed first..
				if (_sending.Count > 0) {
					AnalyticsEventSOLDERAPool.ReleasePooledEvent(_sending[0]);
					_sending.RemoveAt(0);
				} else if (_toSend.Count > 0) {
					AnalyticsEventSOLDERAPool.ReleasePooledEvent(_toSend[0]);
					_toSend.RemoveAt(0);
				} else {
					break;
				}
			}
		}
		
		/// <summary>
		/// Runs once both providers are ready; the listeners are removed first so _build happens
		/// only once.
		/// </summary>
		private void _checkReady()
		{
			if (!_gameSettings.IsReady ||
			    !_backupProvider.IsReady) {
				return;
			}

			_gameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);

			_build();
		}
		
		private void _build()
		{
			_userData = _backupProvider.UserBackup.Analytics;
			
			// Events saved in the backup by an earlier run are queued again for sending.
			if (_userData.Events != null) {
				for (int i = 0, l = _userData.Events.Count; i < l; ++i) {
					_toSend.Add(AnalyticsEventDataSOLDERA.Create(_userData.Events[i]));
				}
			}

			try {
				// Each handler is removed before it is added, so repeated builds never leave it
				// attached twice.
				Application.logMessageReceived -= _onDebugLogCallbackHandler;
				Application.logMessageReceived += _onDebugLogCallbackHandler;
				AppDomain.CurrentDomain.UnhandledException -= _onUnresolvedExceptionHandler;
				AppDomain.CurrentDomain.UnhandledException += _onUnresolvedExceptionHandler;
			} catch {}
			
			_setReadyForGameInit();
		}

		/// <summary>
		/// Builds a text with the innermost exception first, each entry holding type name, message
		/// and stack. The list stops a loop of inner exceptions that point back to one already
		/// seen. An exception with no stack trace gives an empty string.
		/// </summary>
		private string _stackTrace(Exception e)
		{
			string stack = e.StackTrace;
			List<Exception> exceptions = new List<Exception>();
			exceptions.Add(e);
			if (stack != null) {
				stack = e.GetType().FullName + " : " + e.Message + "\r\n" + stack;
				for (Exception ei = e.InnerException; ei != null && exceptions.IndexOf(ei) < 0; ei = ei.InnerException) {
					exceptions.Add(ei);
					stack = ei.GetType().FullName + " : " + ei.Message + "\r\n" + ei.StackTrace + "\r\n" + stack;
				}
			} else {
				stack = "";
			}
			return stack;
		}
		
		private void _onUnresolvedExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			// Both handlers detach before reporting, so one crash produces a single exception
			// event, not one from each hook.
			Application.logMessageReceived -= _onDebugLogCallbackHandler;
			AppDomain.CurrentDomain.UnhandledException -= _onUnresolvedExceptionHandler;
			
			if (args == null || args.ExceptionObject == null) {
				return;
			}
			
			try {
				Exception e = args.ExceptionObject as Exception;
				if (e != null) {
					AnalyticsEventDataSOLDERA data = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.EXCEPTION);
					if (e.GetType().FullName != null) {
						data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashType.ToString(), e.GetType().FullName);
					}
					if (e.Message != null) {
						data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashMessage.ToString(), e.Message);
					}
					data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashStackTrace.ToString(), _stackTrace(e));
					_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
					_evtAnalytics.EventData = data;
					// The crash event goes through the controller as a LOG_EVENT, not straight
					// into the queue.
					DispatchEventToController("LOG_EVENT", _evtAnalytics);
				}
			} catch {}
		}
		
		private void _onDebugLogCallbackHandler(string name, string stack, LogType type)
		{
			// Only log messages of type Exception become crash events; errors, warnings and plain
			// logs are ignored.
			bool error = LogType.Exception == type;
			
			if (error) {
				Application.logMessageReceived -= _onDebugLogCallbackHandler;
				AppDomain.CurrentDomain.UnhandledException -= _onUnresolvedExceptionHandler;
				
				AnalyticsEventDataSOLDERA data = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.EXCEPTION);
				if (name != null) {
					data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashType.ToString(), name);
					data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashMessage.ToString(), name);
				}
				if (stack != null) {
					data.AddParameter(AnalyticsEventParamNameSOLDERA.CrashStackTrace.ToString(), stack);
				}
				_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
				_evtAnalytics.EventData = data;
				DispatchEventToController("LOG_EVENT", _evtAnalytics);
			}
		}
		
		#endregion
	}
}
