/*
 * Tracks every tutorial the game knows, builds them once its database, user backup, user logic and
 * localizer are all ready, and reports the main linear tutorial's completion to the server.
 * InitGameActor wires the providers' ready and load events to _checkReady, which calls _build only
 * after all four report ready. _build takes the saved tutorial state from the user backup, sets up
 * the main linear tutorial and one TutorialLinearManager per event entry in the database, then
 * marks the actor ready for game init. Queries about the linear tutorial go to the main manager. A
 * completion call that fails is resent ten seconds later, and only one call is outstanding at a
 * time.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Users;



namespace SOLDERA.Tutorial
{
	public class TutorialManager : BasicModel, IDisposable, ICallActionHandler, ITutorialManager
	{
		/// <summary>
		/// Every built tutorial keyed by id, including the main linear one; it is refilled from
		/// scratch on each _build.
		/// </summary>
		Dictionary<TutorialId, TutorialLinearManager>	registeredTutos = new Dictionary<TutorialId, TutorialLinearManager>();
		TutorialLinearManager mainLinearTuto;
		/// <summary>
		/// One event object reused by every RedispatchEvent call, so dispatches do not allocate.
		/// </summary>
		TutorialEvent		evt;

		bool _hasSeenIntroCommrommSteps;
		IDbProvider			_dbProvider;
		UserDataTutorial	_userDataTuto;
		IUserBackupProvider	_backupProvider;
		string				_evtSetUserBackupChanged;
		IUserLogicProvider	_mUserLogic;
		ILocalizer 			_mLocalizer;
		ICallsMaker			_callsMaker;
		ICoroutiner			_mCoroutiner;
		/// <summary>
		/// The completion call currently waiting for a server answer; answers are matched to it by
		/// action_id, and while it is set no second call is sent.
		/// </summary>
		CallActionIn		_linearCai;
		string				_linearRetryCallCoroutineId;
		/// <summary>
		/// Cached from the user backup in _build and set again when the server confirms, so
		/// completion is sent once per user.
		/// </summary>
		bool				_linearCompletionWasSentToServer;
		TutorialLinearManager runningTutorial;



		#region HYDRATE/DEHYDRATE
		public void InitGameActor( IDbProvider dbProvider, IUserLogicProvider userLogicProvider,
		                          IUserBackupProvider backupProvider, string evtSetUserBackupChanged,
		                          ILocalizer mLocalizer, ICallsMaker callsMaker, ICoroutiner mCoroutiner )
		{
			// Repeated calls do nothing, so listeners are never registered twice.
			if( _isInit ) return;

			// database provider
			_dbProvider = dbProvider;
			// EVT_COMPLETE leads to _checkReady; EVT_ERROR is only logged.
			_dbProvider.AddEventListener( "EVT_COMPLETE", _onDbProviderEvent );
			_dbProvider.AddEventListener( "EVT_ERROR",    _onDbProviderEvent );

			// user backup provider
			_evtSetUserBackupChanged = evtSetUserBackupChanged;
			_backupProvider = backupProvider;
			_backupProvider.AddEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );

			// user logic provider
			_mUserLogic = userLogicProvider;
			_mUserLogic.AddEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );

			// localizer
			_mLocalizer = mLocalizer;
			_mLocalizer.AddEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );

			// server calls
			_callsMaker = callsMaker;

			// coroutiner
			_mCoroutiner = mCoroutiner;

			// common dispatch event
			evt = new TutorialEvent();

			// ok
			InitGameActor();
			// Checked right away because the providers may already have become ready before these
			// listeners were added.
			_checkReady();
		}
		public override void OnGameInit()
		{
			base.OnGameInit();
			// Requires _build to have run, since mainLinearTuto is only created there.
			mainLinearTuto.Start();
		}
		public UserDataTutorial UserDataTutorial
		{
			get{ return _userDataTuto; }
		}
		public bool HasSeenIntroCommroomSteps
		{
			get{ return _hasSeenIntroCommrommSteps; }
			set{ _hasSeenIntroCommrommSteps = value; }
		}
		public bool IsReady
		{
			get{ return _isReadyForGameInit; }
		}
		public bool IsTutorialComplete(TutorialId i_id)
		{
			// The main linear tutorial answers from its own manager; every other id is looked up
			// in the saved user data.
			if( i_id == TutorialId.TUT_LINEAR_MAIN ) return LinearIsComplete;
			return _userDataTuto.IsTutorialComplete(i_id);
		}
		#endregion HYDRATE/DEHYDRATE

		public ITutorialLinearProvider GetTutorial( TutorialId i_id )
		{
			TutorialLinearManager mgr = null;
			// An id that was never registered leaves mgr null, so callers get null.
			registeredTutos.TryGetValue( i_id, out mgr );
			return mgr;
		}

		public ITutorialLinearProvider RunningTutorial
		{
			get { return runningTutorial; }
		}

		public void ResetRunningTutorial()
		{
			runningTutorial = null;
			Debug.Log( "ResetRunningTutorial" );
		}

		public void SetTutorialStarted(TutorialId i_tutorialId)
		{
			TutorialLinearManager mgr = null;
			// Unknown or already completed tutorials are ignored, and the running tutorial stays
			// as it was.
			if( registeredTutos.TryGetValue(i_tutorialId, out mgr) && !mgr.LinearIsComplete )
			{
				runningTutorial = mgr;
				mgr.SetLinearTutoStarted();
			}
		}

		#region MAIN LINEAR TUTORIAL
		public bool LinearSetStepComplete( TutorialsLinearStepType completeStepType )
		{
			if( mainLinearTuto == null ) return false;
			
			return mainLinearTuto.LinearSetStepComplete( completeStepType );
		}

		/// <summary>
		/// only allow first time...
		/// </summary>
		public void SetLinearTutoStarted()
		{
			// Does nothing once the main tutorial has been started or finished, so the start is
			// recorded only once.
			if( LinearHasBeenStarted || LinearIsComplete )	return;

			if( mainLinearTuto != null )
			{
                runningTutorial = mainLinearTuto;
				mainLinearTuto.SetLinearTutoStarted();
			}
		}
		
		public TutorialId TutorialId
		{
			get
			{
				// Until _build creates the main manager, these properties return neutral values:
				// NONE, 0, null or false.
				return ( mainLinearTuto != null )? mainLinearTuto.TutorialId : TutorialId.NONE;
			}
		}

		public int         LinearStepsCount
		{
			get{  return ( mainLinearTuto != null )? mainLinearTuto.LinearStepsCount : 0; }
		}
		public int         LinearSectionsCount
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearSectionsCount : 0; }
		}
		public Shop.Transaction LinearWelcomeReward
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearWelcomeReward : null; }
		}

		public ITutorialLinearStep    LinearGetStep(int    stepGlobalIndex)
		{
			return ( mainLinearTuto != null )? mainLinearTuto.LinearGetStep(stepGlobalIndex) : null;
		}
		public ITutorialLinearStep    LinearGetStep(TutorialsLinearStepType stepType)
		{
			return ( mainLinearTuto != null )? mainLinearTuto.LinearGetStep(stepType) : null;
		}
		public ITutorialLinearSection LinearGetSection(int sectionIndex)
		{
			return ( mainLinearTuto != null )? mainLinearTuto.LinearGetSection(sectionIndex) : null;
		}
		public ITutorialLinearSection LinearGetSection(TutorialsLinearSectionType sectionType)
		{
			return ( mainLinearTuto != null )? mainLinearTuto.LinearGetSection(sectionType) : null;
		}

		public bool  LinearHasBeenStarted
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearHasBeenStarted : false; }
		}
		public bool  LinearIsComplete
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearIsComplete : false; }
		}

		public IEnumerator<ITutorialLinearSection> GetLinearSections()
		{
			return ( mainLinearTuto != null )? mainLinearTuto.GetLinearSections() : null;
		}
		public IEnumerator<ITutorialLinearStep> GetLinearSteps()
		{
			return ( mainLinearTuto != null )? mainLinearTuto.GetLinearSteps() : null;
		}
		
		public ITutorialLinearSection LinearCurrentSection
		{
			get{  return ( mainLinearTuto != null )? mainLinearTuto.LinearCurrentSection : null; }
		}
		public ITutorialLinearStep    LinearCurrentStep
		{
			get{  return ( mainLinearTuto != null )? mainLinearTuto.LinearCurrentStep : null; }
		}
		public ITutorialLinearStep    LinearPreviousStep
		{
			get{  return ( mainLinearTuto != null )? mainLinearTuto.LinearPreviousStep : null; }
		}

		public double LinearProgressionInCurrentSection
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearProgressionInCurrentSection : 0d; }
		}
		public double LinearProgressionInGlobal
		{
			get{ return ( mainLinearTuto != null )? mainLinearTuto.LinearProgressionInGlobal : 0d; }
		}
		#endregion MAIN LINEAR TUTORIAL

		#region IDISPOSABLE
		public override void Dispose()
		{
			// Only a manager that got through InitGameActor has listeners to remove and references
			// to drop.
			if( _isInit )
			{
				if( _dbProvider != null )
				{
					_dbProvider.RemoveEventListener( "EVT_COMPLETE", _onDbProviderEvent );
					_dbProvider.RemoveEventListener( "EVT_ERROR",    _onDbProviderEvent );
					_dbProvider = null;
				}
				if( _backupProvider != null )
				{
					_backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );
					_backupProvider = null;
				}
				if( _mUserLogic != null )
				{
					_mUserLogic.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
					_mUserLogic = null;
				}
				if( _mLocalizer != null )
				{
					_mLocalizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
					_mLocalizer = null;
				}

				if( registeredTutos != null )
				{
					// Disposes every registered tutorial, the event ones as well as the main one,
					// which _build also stores here.
					foreach( KeyValuePair<TutorialId, TutorialLinearManager> kvp in registeredTutos )	kvp.Value.Dispose();
					registeredTutos.Clear();
				}

				if(mainLinearTuto != null)
				{
					mainLinearTuto.Dispose();
					mainLinearTuto = null;
				}

				// stop call retry
				_linearStopRetryCallCoroutine();
				// The retry coroutine is stopped before the coroutiner is dropped, because
				// stopping needs it.
				_mCoroutiner = null;
				
				// last server call
				_linearCai = null;
				_callsMaker = null;
			}
			
			base.Dispose();
		}
		#endregion IDISPOSABLE

		#region CALLS
		bool _linearIsCallAnswerForMe(CallActionOut answer)
		{
			// Only the one pending completion call is ours; any other answer through this handler
			// is ignored.
			if( _linearCai == null )							return false;
			if( answer == null )								return false;
			if( answer.action_id != _linearCai.action_id )		return false;
			return true;
		}
		public void OnCallActionError(CallActionOut result)
		{
			if( !_linearIsCallAnswerForMe(result) ) return;
			
			// null _linearCai
			_linearCai = null;
			
			// retry later...
			_linearStartRetryCallCoroutine();
		}
		public void OnCallActionResult(CallActionOut result)
		{
			if( !_linearIsCallAnswerForMe(result) ) return;
			
			// null _linearCai
			_linearCai = null;
			
			// The flag is only set while the linear tutorial is complete.
			if( !LinearIsComplete ) return;
			
			// tutorial complete should be good on server
			_linearCompletionWasSentToServer = true;
			// Written into the user backup as well, and the backup-changed event is raised so it
			// is saved and no later session sends it again.
			_userDataTuto.LinearData.WasLinearCompletionSentToServer = true;
			DispatchEventToController("EVT_CTR_MAKE_ZNA_CALL");
			DispatchEventToController( _evtSetUserBackupChanged );
		}
		
		void _checkSectionCompletion( ITutorialLinearStep step )
		{
			if( step == null ) return;
			if( !step.IsComplete ) return;
			// Only the last step of a section closes it: with StepsCount 4, a complete step at
			// IndexInSection 3 marks the section complete, at index 2 it returns.
			if( step.IndexInSection < step.Section.StepsCount-1 ) return;
			// complete step is in this section ; so section has just been done ; complete it
			( (TutorialLinearSection) step.Section ).IsComplete = true;
		}
		
		void _linearStartRetryCallCoroutine()
		{
			// Any earlier retry is removed first, so at most one retry is waiting.
			_linearStopRetryCallCoroutine();
			_linearRetryCallCoroutineId = _mCoroutiner.StackCoroutine( _linearRetryCallLater(), CoroutineChannel.DEFAULT  );
		}
		void _linearStopRetryCallCoroutine()
		{
			if( _linearRetryCallCoroutineId == null ) return;
			_mCoroutiner.UnstackCoroutine( _linearRetryCallCoroutineId );
			_linearRetryCallCoroutineId = null;
		}
		IEnumerator _linearRetryCallLater()
		{
			yield return new WaitForSeconds(10f);
			// Runs the same guards again, so a retry sends nothing if the call was confirmed in
			// the meantime.
			LinearCallServerNowIfNeeded();
		}
		
		public void LinearCallServerNowIfNeeded()
		{
			// remove eventual coroutine for server call
			_linearStopRetryCallCoroutine();
			
			// if already done, or sending, return
			if( !LinearIsComplete || _linearCompletionWasSentToServer || _linearCai != null )	return;
			
			// send "server save" to backend
			_linearCai = _callsMaker.AddCallAction( CallActionsUtility.Instance.BuildSetLinearTutoComplete(), this );
		}
		#endregion CALLS

		#region BUILD
		void _onDbProviderEvent(string eventType)
		{
			switch( eventType )
			{
			case "EVT_COMPLETE":
				_checkReady();
				break;
				
			case "EVT_ERROR":
				Debug.LogError("TutorialManager::_onDbProviderEvent:: Db loading error!");
				break;
			}
		}
		
		void _checkReady()
		{
			// Runs for every provider event, but builds only once all four providers are ready.
			if( !_dbProvider.IsDbLoaded || !_backupProvider.IsReady || !_mUserLogic.IsReady || !_mLocalizer.IsReady ) return;
			
			_backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT", _checkReady );
			_mUserLogic.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_mLocalizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			// The EVT_ERROR listener stays attached and is removed in Dispose.
			_dbProvider.RemoveEventListener( "EVT_COMPLETE", _onDbProviderEvent );
			
			_build();
		}
		
		void _build()
		{
			TutorialsDb tutorialsDb = _dbProvider.GetDb<TutorialsDb>();
			
			// get user backup
			_userDataTuto = _backupProvider.UserBackup.Tutorial;
			
			// eventually, first init! (soft launch!)
			if( _userDataTuto.WasCreatedWithoutAnyBackup && _mUserLogic.HasUserName ) 
			{
				// A backup made without saved data, for a user who already has a name, gets the
				// soft-launch tutorial state, and the backup-changed event saves it at once.
				_userDataTuto.InitForSoftLaunchUsers();
				// save
				DispatchEventToController( _evtSetUserBackupChanged );
			}
			
			// check if already sent to back
			_linearCompletionWasSentToServer = _userDataTuto.LinearData.WasLinearCompletionSentToServer;
			
			// create tutorial
			if( mainLinearTuto == null ) mainLinearTuto = new TutorialLinearManager();

			// An existing main manager is kept and initialised again instead of being replaced.
			mainLinearTuto.Init(_frontDispatcher, this, _evtSetUserBackupChanged, _mLocalizer, tutorialsDb.linear);

            // The main tutorial counts as running until it is complete.
            if (!mainLinearTuto.LinearIsComplete)
                runningTutorial = mainLinearTuto;

			registeredTutos.Clear();
			registeredTutos.Add(mainLinearTuto.TutorialId, mainLinearTuto);
			
			// register tutos
			if( tutorialsDb.events != null )
			{
				for( int i = 0, count = tutorialsDb.events.Count; i < count; ++i )
				{
					// An id that is already registered, the main tutorial's included, keeps its
					// first manager; later database entries with that id are skipped.
					TutorialId id = TutorialIdUtility.FromDto(tutorialsDb.events[i].tutorial_id);
					if( !registeredTutos.ContainsKey(id))
					{
						TutorialLinearManager tutoMgr = new TutorialLinearManager();
						tutoMgr.Init(_frontDispatcher, this, _evtSetUserBackupChanged, _mLocalizer, tutorialsDb.events[i] );
						registeredTutos.Add(tutoMgr.TutorialId, tutoMgr);
					}
				}
			}
			
			// token
			_setReadyForGameInit();
		}
		#endregion BUILD

        public void RedispatchEvent(string eventType, bool i_fromHere, bool i_toController, ITutorialLinearProvider i_linearTutorial = null)
        {
            // Always the shared instance, reset first; a listener that keeps it sees its fields
            // change on the next dispatch.
            TutorialEvent tutoEvent = getEvent();
            

			// While the main tutorial is incomplete, any redispatch changes the running tutorial,
			// and it becomes null if none is passed.
			if (!LinearIsComplete)
				runningTutorial = i_linearTutorial as TutorialLinearManager;
			
            if (i_linearTutorial != null)
            {
                tutoEvent.LinearTutorial = i_linearTutorial;
                if (i_linearTutorial.LinearCurrentStep != null)
                    tutoEvent.LinearStepType = i_linearTutorial.LinearCurrentStep.Type;
                
                tutoEvent.TutorialId = i_linearTutorial.TutorialId;

            }
            // The two flags pick the target; with both false the event is built but not
            // dispatched.
            if (i_fromHere && i_toController)
            {
                DispatchEventToControllerAndFromHere(eventType, tutoEvent);
            }
            else if (!i_fromHere && i_toController)
            {
                DispatchEventToController(eventType, tutoEvent);
            }
            else if (i_fromHere && !i_toController)
            {
                DispatchEvent(eventType, tutoEvent);
            }
        }

        private TutorialEvent getEvent()
        {
            if (evt == null)
                evt = new TutorialEvent();

            evt.LinearStepType = TutorialsLinearStepType.NONE;
            evt.LinearTutorial = null;
            evt.TutorialId = TutorialId.NONE;
            return evt;
        }

	}
}
