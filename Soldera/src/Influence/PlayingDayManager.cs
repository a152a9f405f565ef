using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Error;
using Com.NordeVo.LifeCycle;
using GameSettings;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using Shop;
using Users;

namespace Influence{
	
	/// @ingroup Influence
	/// <summary>
	/// \~english @brief Gestion du nombre de points d'Influence entre autre.
	/// Référence les PlayingDay ended (terminée) et running (en cours)
	/// </summary>
	public class PlayingDayManager : BasicModel, ICallActionHandler, IPlayingDayProvider, IPlayingDayManager, ILifeCycleAware
	{
	
		private ICallsMaker _callsMaker;
		private CallActionIn _caiGetRewards;
		
		private ICoroutiner _coroutiner;
		private string _getRewardsCoroutineId;
		
		private IGameSettingsProvider 		_gameSettingsProvider;
		private ICountdownProvider 			_countdownProvider;
		private IDateProvider 				_dateProvider;
		private IUserBackupProvider			_userBackupProvider;
		private IShopManager	 			_transactionProvider;
		private ITutorialLinearProvider		_tutoLinProvider;
		private ILifeCycleEventsProvider	_lifeCycleProvider;
		
		private PlayingDay _dayEnded;
		private PlayingDay _dayRunning;
		
		private Launch.LaunchEvent		_evtLaunchFlow = new Launch.LaunchEvent(Launch.LaunchStep.OPEN_VIEW);
		private ErrorEvent 				_evtError = new ErrorEvent();
		
		private string _evtSetUserBackupChanged;
		
		private int _refreshFrequencySecondsWhenError = 10;	//en secondes
		
		public PlayingDayManager() : base()
		{
		}
		
		public void InitGameActor(ICallsMaker callsMaker, ICoroutiner coroutiner, ICountdownProvider countdownProvider,
									IGameSettingsProvider gameSettingsProvider, IDateProvider dateProvider,
		                           IUserBackupProvider userBackupProvider, IShopManager transactionProvider, ITutorialLinearProvider tutoLinProvider,
		                           string evtSetUserBackupChanged, ILifeCycleEventsProvider lifeCycleProvider)
		{
			// Initialisation runs only once. Later calls are ignored.
			if(_isInit) { return; }
			
			_callsMaker 		= callsMaker;
			_coroutiner			= coroutiner;
			_dateProvider 		= dateProvider;
			_userBackupProvider = userBackupProvider;
			_countdownProvider 	= countdownProvider;
			_gameSettingsProvider = gameSettingsProvider;
			_lifeCycleProvider	= lifeCycleProvider;
			
			_transactionProvider = transactionProvider;
			_transactionProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_tutoLinProvider = tutoLinProvider;
			_tutoLinProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_evtSetUserBackupChanged = evtSetUserBackupChanged;
			
			InitGameActor();
			// Days are built here if both providers are already ready. Otherwise the ready
			// listeners will build them later.
			_checkReady();
			
			_lifeCycleProvider = lifeCycleProvider;
			_lifeCycleProvider.RegisterLifeCycleAware(this);
		}
		
		/// \~english   
		/// @brief This forces the loading of earnings rewards a day, if there's something to do. Return true if something's going on.<br/>
		/// \~french   
		/// @brief Force le chargement des récompenses de gains d'une journée, s'il y a qqch à faire. Retourne true si qqch doit se passer.<br/>
		/// </summary>
		public bool ForceLoadReward()
		{
			return _loadRewardsFromServer();
		}
		
		/// \~english   
		/// @brief This lets you update the number of daily influence point, if there's a current day item<br/>
		/// \~french   
		/// @brief Permet de mettre à jour le nombre de point d'Influence du jour en cours, si on a bien un jour en cours<br/>
		/// </summary>
		public int RunningDailyInfluencePoints
		{
			get{
				if(null == _dayRunning){ return 0; }
				return _dayRunning.InfluencePoints;
			}
			set{
				if(null == _dayRunning) {
					UnityEngine.Debug.LogError("Tried to set RunningDailyInfluencePoints but _dayRunning is null!");
					return;
				}
				_dayRunning.InfluencePoints = value;
			}
		}
		
		
		
		/// \~english   
		/// @brief Query if a Day has ended (and hasn't been collected). This information is available right now.<br/>
		/// \~french   
		/// @brief Demande si une Journée a été finie (et n'a pas été récoltée). Cette observation est immédiate.<br/>
		/// </summary>
		public bool HasFinishedDay
		{
			// Nothing counts as finished while the linear tutorial is incomplete.
			get{ return !IsLocked && null != _dayEnded; }
		}
		/// \~english   
		/// @brief Query if a Day has ended, without being collected and for which reward informations have been loaded (or wait should be useless). These informations aren't immediate.<br/>
		/// \~french   
		/// @brief Demande si une Journée a été finie, sans avoir été récoltée et pour laquelle on aura ou on a reçu les informations de gain. Ces informations ne sont pas immédiates.<br/>
		/// </summary>
		public bool HasCollectableFinishedDayToProcess
		{
			get{ return HasFinishedDay && _dayEnded.IsCollectable; }
		}
		
		
		public Countdown CountdownToDayEnd
		{
			get{
				if(null == _dayRunning){ return null; }
				return _dayRunning.Countdown;
			}
		}
		
		/// \~english   
		/// @brief Is this manager locked ? <br/>
		/// \~french   
		/// @brief Est-ce que ce gestionnaire est vérouillé ? <br/>
		/// </summary>
		public bool IsLocked
		{
			get{
				return !_tutoLinProvider.LinearIsComplete;
			}
		}
		
		public IPlayingDay RunningDay
		{
			get{return _dayRunning;}
		}
		
		public IPlayingDay EndedDay
		{
			get{return _dayEnded;}
		}
		
		//API From ILifeCycleAware
		public int DidBecomActiveCycleRank
		{
			get {
				return 999999;
			}
		}
		
		public void OnAppDidBecomeActive()
		{
		}
		
		public int WillResignActiveCycleRank
		{
			get {
				return 999999;
			}
		}
		
		public void OnAppWillResignActive()
		{
			// When the app goes to the background, a day already marked for collection is
			// collected so its reward is applied.
			if(!IsReadyForGameInit){ return; }
			if(null != _dayEnded && _dayEnded.WillBeCollected){
				_dayEnded.Collect();
			}
		}
		
		private bool _loadRewardsFromServer()
		{
			_stopCoroutineGetRewardsFromServer();
			
			// A day already marked for collection keeps its reward, so no request is sent. Any
			// pending retry is cancelled first, either way.
			if(null == _dayEnded || _dayEnded.WillBeCollected){
				return false;
			}
			
			_caiGetRewards = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetDailyRewards(_dayEnded.InfluencePoints), this);
			return true;
		}
		
		private void _stopCoroutineGetRewardsFromServer()
		{
			if(null == _getRewardsCoroutineId || null == _coroutiner){ return; }
			_coroutiner.UnstackCoroutine(_getRewardsCoroutineId);
			_getRewardsCoroutineId = null;
		}
		
		private void _startCoroutineGetRewardsFromServer(float delaySeconds = -1)
		{
			_stopCoroutineGetRewardsFromServer();
			if(null == _coroutiner){ return; }
			_getRewardsCoroutineId = _coroutiner.StackCoroutine(_callLater(delaySeconds), CoroutineChannel.DEFAULT);
		}
	
		private System.Collections.IEnumerator _callLater(float delaySeconds = -1)
		{
			// A negative delay falls back to the error retry interval of 10 s.
			if(delaySeconds < 0){ delaySeconds = _refreshFrequencySecondsWhenError; }
			yield return new UnityEngine.WaitForSeconds(delaySeconds);
			_loadRewardsFromServer();
		}
		
		private bool _isCallAnswerForMeGetRewards(CallActionOut answer)
		{
			if(null == _caiGetRewards){ return false; }
			if(null == answer){ return false; }
			if(answer.action_id != _caiGetRewards.action_id){ return false; }
			return true;
		}
		
		public void OnCallActionError(CallActionOut result)
		{
			if(_isCallAnswerForMeGetRewards(result)) {
				_caiGetRewards = null;
				_startCoroutineGetRewardsFromServer(_refreshFrequencySecondsWhenError);
				DispatchEvent(BasicEventTypes.ERROR, _getErrorEvent(null == result?null:result.error));
				return;
			}
		}
		
		public void OnCallActionResult(CallActionOut result)
		{
			// A null result is also treated as an answer. The day then gets Transaction.ZERO as
			// its reward.
			if(_isCallAnswerForMeGetRewards(result) || null == result) {
				_caiGetRewards = null;
				Transaction rewards = Transaction.ZERO;
				
				if(null != result && null != result.get_daily_rewards && null != result.get_daily_rewards.earnings){
					rewards = Transaction.FromDto(result.get_daily_rewards.earnings);
				}
				
				// A day marked for collection keeps its existing reward. The reply is ignored for
				// it, but EVT_COMPLETE is still dispatched.
				if(null != _dayEnded && !_dayEnded.WillBeCollected) {
					_dayEnded.Reward = rewards;
					DispatchEventToController(Launch.LaunchEvent.EVT_CTRL_START_LAUNCH_FLOW, _evtLaunchFlow);
				}
				
				DispatchEvent(BasicEventTypes.COMPLETE);
			return;
			}
		}
	
		public override void Dispose ()
		{
			if(_isInit)
			{
				if(null != _transactionProvider)
				{_transactionProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);}
				
				if(null != _tutoLinProvider)
				{_tutoLinProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				 _tutoLinProvider.RemoveEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, _onTutoStepChanged);}

				if(null != _lifeCycleProvider)
				{
					_lifeCycleProvider.UnregisterLifeCycleAware(this);
					_lifeCycleProvider = null;
				}
				
				_releaseDay(_dayRunning);
				_releaseDay(_dayEnded);
				_dayRunning = _dayEnded = null;
				
				_evtError = null;
				
				_stopCoroutineGetRewardsFromServer();
				_coroutiner = null;
				
				_caiGetRewards = null;

				_callsMaker = null;
				_dateProvider = null;
				_gameSettingsProvider = null;
				_userBackupProvider = null;
				_countdownProvider = null;
				_transactionProvider = null;
				_tutoLinProvider = null;
			}
			
			base.Dispose ();
		}
		
		/*********************/
		/***** INTERNAL  *****/
		/*********************/
		
		/// \~english   
		/// @brief Get the shared ErrorEvent filled with the given error, or null if there is no error<br/>
		/// \~french   
		/// @brief Récupère l'ErrorEvent partagé rempli avec l'erreur donnée, ou null s'il n'y a pas d'erreur<br/>
		/// </summary>
		private ErrorEvent _getErrorEvent(CallError error = null)
		{
			// A null error gives null event data, not the shared event.
			if(null == error){  return null; }
			// The same ErrorEvent instance is refilled on each error, so listeners must not keep a
			// reference to it.
			_evtError.Error = error;
			return _evtError;
		}
		
		private void _checkReady()
		{
			if(!_transactionProvider.IsReady || !_tutoLinProvider.IsReady){ return; }
			_transactionProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_tutoLinProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_build();
		}

		private void _build()
		{
			IEnumerator<UserDataInfluence> uddS = _userBackupProvider.UserBackup.GetInfluenceData();
			if(null != uddS)
			{
				// The first stored entry becomes the running day and the second the ended day.
				// Reading stops once both exist.
				while(uddS.MoveNext() && null == _dayEnded)
				{
					if(null == _dayRunning)
						{_dayRunning = _buildDay(uddS.Current);}
					else
						{_dayEnded = _buildDay(uddS.Current);}
				}
			}
			_checkDays(false);
			
			if(!_tutoLinProvider.LinearIsComplete){
				_tutoLinProvider.AddEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, _onTutoStepChanged);
			}
			
			_setReadyForGameInit();
			DispatchEventToController("EVT_QUESTS_DAILY_COUNTDOWN_STARTED");
		}
		
		private void _onTutoStepChanged()
		{
			if(!_tutoLinProvider.LinearIsComplete){ return; }
			_tutoLinProvider.RemoveEventListener(TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, _onTutoStepChanged);
			_checkDays(true);
		}
		
		private void _checkDays(bool dispatchCountdownStart = true)
		{
			bool setChanged = false;
			bool getRewards = false;
			// A day ending while the ended day is marked for collection stays the running day until
			// that day is collected.
			if(null != _dayRunning && _dayRunning.IsEnded && (null == _dayEnded || !_dayEnded.WillBeCollected))
			{
				if(null == _dayEnded)
				{
					_dayEnded = _dayRunning;
					getRewards = true;
				}
				else if(!_dayEnded.WillBeCollected)
				{
					// A second day ending while the previous reward is still uncollected merges
					// into one day. It spans from the old start to the new end, sums the points
					// and fetches rewards again.
					PlayingDay old = _dayEnded;
					_dayEnded = _buildDay(old.StartDayDate, _dayRunning.EndDayDate, old.InfluencePoints + _dayRunning.InfluencePoints);
					_releaseDay(old);
					_releaseDay(_dayRunning);
					getRewards = true;
				}

				_dayRunning = null;
				setChanged = true;
			}

			if(null == _dayRunning)
			{
				TimeSpan tsEndOffset = _gameSettingsProvider.DailyInfluenceEndTime;
				tsEndOffset -= _dateProvider.UTCToLocalOffset;
				// Example: a 02:00 end time with a +3 h local offset gives -1 h. Adding 24 h makes
				// it 23:00 UTC.
				if(tsEndOffset.Hours < 0){ tsEndOffset = tsEndOffset.Add(TimeSpan.FromHours(24)); };
				
				DateTime nowUTC = _dateProvider.SafeNowUTC;
				// The end is the next UTC midnight plus the offset, so a day started late can last
				// less than 24 hours.
				DateTime end = nowUTC.Date.AddDays(1);
				end = end.Add(tsEndOffset);

				_dayRunning = _buildDay(nowUTC, end, 0);
					
				DispatchEventToController("EVT_QUESTS_DAILY_COUNTDOWN_STARTED");
				setChanged = true;
			}

			if(setChanged){
				// The backup is saved before the reward request, after any change to the day set.
				DispatchEventToController(_evtSetUserBackupChanged);
			}
			
			if(getRewards){
				_loadRewardsFromServer();
			}
		}
		
		private PlayingDay _buildDay(DateTime start, DateTime end, int ips)
		{
			PlayingDay result = new PlayingDay(
				_dateProvider, _countdownProvider, 
				_transactionProvider, 
				start, end, ips);
			_initDay(result);
			return result;
		}
	
		private PlayingDay _buildDay(UserDataInfluence userDayData)
		{
			PlayingDay result = new PlayingDay(
				_dateProvider, _countdownProvider, 
				_transactionProvider, userDayData);
			_initDay(result);
			return result;
		}
		
		private void _initDay(PlayingDay day)
		{
			if(null == day){ return; }
			day.AddEventListener(PlayingDayEvent.EVT_PLAYING_DAY_ENDED, _onDayEnded);
			day.AddEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED, _onDayIpChanged);
			day.AddEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_COLLECTED, _onDayCollected);
		}
		
		private void _releaseDay(PlayingDay day)
		{
			if(null == day){ return; }
			day.RemoveEventListener(PlayingDayEvent.EVT_PLAYING_DAY_ENDED, _onDayEnded);
			day.RemoveEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED, _onDayIpChanged);
			day.RemoveEventListener(PlayingDayEvent.EVT_PLAYING_DAY_IP_COLLECTED, _onDayCollected);
			day.Dispose();
		}
		
		private void _onDayEnded(IEventDispatcher target)
		{
			if(null == target){ return; }
			// Only the running day's end triggers a rollover. Events from older days are ignored.
			if(target == _dayRunning)
			{
				_checkDays();
			}
		}
		
		private void _onDayIpChanged(IEventDispatcher target)
		{
			if(null == target){ return; }
			if(target == _dayRunning)
			{
				DispatchEvent(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED);
				DispatchEventToController(_evtSetUserBackupChanged);
			}
		}
		
		private void _onDayCollected(IEventDispatcher target)
		{
			if(null == target){ return; }
			if(target == _dayEnded)
			{
				_releaseDay(_dayEnded);
				_dayEnded = null;
				DispatchEvent(PlayingDayEvent.EVT_PLAYING_DAY_IP_COLLECTED);
				_checkDays();
			}
		}
	}
}
