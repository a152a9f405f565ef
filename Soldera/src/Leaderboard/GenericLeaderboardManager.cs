/*
 * Base class for leaderboard models that load their data through a server call action and refresh
 * it on timers. RefreshData queues at most one call at a time, tracked in _leaderboardCAI, and
 * answers are accepted only when their action_id matches. A valid answer marks the data valid,
 * starts a NORMAL_TIMER invalidation timer, lets the subclass build Leaderboard, records the time
 * and dispatches successEvent. Errors and invalid answers retry after ERROR_TIMER seconds. Only
 * one coroutine is stacked at once, so a new timer cancels the pending one. Subclasses set
 * callActionGetter and the event names in init.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using UnityEngine;
using Com.NordeVo.Core.Model;
using Leaderboard.WorldLeaderboard;
using SOLDERA.Map.Location;
using SOLDERA.Map;
using System;

namespace Leaderboard
{
	public abstract class GenericLeaderboardManager : BasicModel, IDisposable, ICallActionHandler, IGenericLeaderboardProvider
	{
		#region members

		/// <summary>
		/// 5*60 = 300 seconds before valid data is marked invalid again; the retry delay after a
		/// failure is 10 seconds.
		/// </summary>
		public const int NORMAL_TIMER = 5*60;
		public const int ERROR_TIMER = 10;
		
		private ICoroutiner coRoutiner;
		private string coroutineId;

		protected ILeaderboardDataProvider leaderboardDataProvider;
		protected IDateProvider dateProvider;
		private ICallsMaker callsMaker;
		private CallActionIn _leaderboardCAI = null;
		protected string successEvent;
		protected string errorEvent;

		protected ILocationProvider _locationProvider;
		protected ITerritoriesProvider _territoriesProvider;
		protected string _setUserBackupChangedEvent;
		protected delegate CallActionIn CallActionGetter();
		protected CallActionGetter callActionGetter;
		protected Users.IUserBackupProvider _userBackupProvider;
		/// <summary>
		/// Starts true, so the data reads as invalid until the first valid answer arrives.
		/// </summary>
		private bool invalidData = true;
		public bool IsInvalid
		{
			get { return invalidData; }
		}

		public LeaderboardInfo Leaderboard
		{
			get;
			protected set;
		}
		/// <summary>
		/// -1 means no valid refresh yet; otherwise it holds the dateProvider timestamp in
		/// milliseconds.
		/// </summary>
		private long lastValidRefresh = -1;
		
		private ErrorEvent _evtErr = new ErrorEvent();
		#endregion

		public void InitGameActor (ICoroutiner coRoutiner,IDateProvider dateProvider, ICallsMaker callsMaker,
			ILeaderboardDataProvider leaderboardDataProvider,ILocationProvider locationProvider, ITerritoriesProvider territoriesProvider, string setUserBackupChangedEvent,Users.IUserBackupProvider backupProvider)
		{
			// Repeated calls after initialization are ignored, and the dependencies are kept from
			// the first call.
			if (_isInit) 
				return;

			this.coRoutiner = coRoutiner;
			this.leaderboardDataProvider = leaderboardDataProvider;
			this.dateProvider = dateProvider;
			this.callsMaker = callsMaker;
			_locationProvider = locationProvider;
			_territoriesProvider = territoriesProvider;
			_userBackupProvider = backupProvider;
			_setUserBackupChangedEvent = setUserBackupChangedEvent;
			// Dependencies are assigned before init, so a subclass's init can already use them.
			InitGameActor ();
			init ();
		}

		protected virtual void init()
		{

		}
		protected void LeaderboardIsReady()
		{
			_setReadyForGameInit();
		}

		public void Invalidate()
		{
			invalidData = true;
		}

		public void RefreshData()
		{
			// While a call is in flight, further requests are dropped; the field is cleared only
			// when an answer or error for that call is handled.
			if (_leaderboardCAI != null)
				return;
			_leaderboardCAI = callsMaker.AddCallAction (callActionGetter(), this);
		}

		/// <summary>
		/// Return the time in seconds elapsed since the last refresh. returns -1 if no refresh were done.
		/// </summary>
		/// <returns>The time elapsed since last refresh in seconds.</returns>
		public int GetElapedTimeSinceLastRefresh()
		{
			if (lastValidRefresh == -1) {
				return -1;
			}
			// Millisecond difference divided by 1000, e.g. now 1,125,000 and last refresh
			// 1,000,000 give 125 seconds.
			return (int)(dateProvider.SafeNowTimestampUTC - lastValidRefresh) / 1000 ;
		}

		private void SetCoroutine(IEnumerator coroutine)
		{
			// Unstacking the previous coroutine cancels any pending retry or invalidation timer
			// before the new one starts.
			if (coroutineId != null)
				coRoutiner.UnstackCoroutine (coroutineId);
			
			coroutineId = coRoutiner.StackCoroutine (coroutine, CoroutineChannel.DEFAULT);
		}
		/*****************************/
		// from and ICallActionHandler

		public void OnCallActionError (CallActionOut result)
		{
			// An answer that does not match the pending call changes no state.
			if (!_isCallAnswerForMe (result))
				return;
			_leaderboardCAI = null;
			DispatchEvent (errorEvent, _getErrorEvent (result == null ? null : result.error));
			SetCoroutine(OnCallActionErrorAsync());
			CallActionError(result);
		}

		private ErrorEvent _getErrorEvent (CallError error = null)
		{
			// Without an error from the answer, error code 2001 is used; the same ErrorEvent
			// instance is reused for every dispatch.
			_evtErr.Error = (error == null) ? ErrorsUtils.GetError (2001) : error;
			return _evtErr;
		}
		
		private IEnumerator OnCallActionErrorAsync()
		{
			Debug.Log("Waiting " + ERROR_TIMER + " seconds before retryingserver call: " + callActionGetter);
			
			yield return new WaitForSeconds (ERROR_TIMER);
			RefreshData ();
		}

		public void OnCallActionResult (CallActionOut result)
		{
			if (_isCallAnswerForMe (result))
			{
				// An invalid answer schedules a retry but dispatches no error event.
				if (!IsValidAnswer(result))
				{
					SetCoroutine(OnCallActionErrorAsync());
					_leaderboardCAI = null;
					return;
				}

				invalidData = false;
				SetCoroutine (InvalidateAsync ());

				// The previous snapshot's pooled users are reset before the subclass may build a
				// new Leaderboard.
				if (Leaderboard != null)
					Leaderboard.ResetAll ();
				
				CallActionSuccess(result);
				lastValidRefresh = dateProvider.SafeNowTimestampUTC;
				DispatchEvent (successEvent);
			}
			else
			{
				// For an answer not matched to the pending call, a retry is still scheduled and
				// the pending call is cleared.
				SetCoroutine(OnCallActionErrorAsync());
			}
			_leaderboardCAI = null;
		}

		protected abstract void CallActionSuccess(CallActionOut result);
		protected abstract void CallActionError(CallActionOut result);
		protected abstract bool IsValidAnswer(CallActionOut result);


		private IEnumerator InvalidateAsync ()
		{
			yield return new WaitForSeconds (NORMAL_TIMER);
			
			invalidData = true;
		}

		private bool _isCallAnswerForMe (CallActionOut answer)
		{
			if (_leaderboardCAI == null)
			{
				Debug.Log ("_leaderboardCAI is null");
				return false;
			}
			if (answer == null) {
				Debug.Log ("answer is null");
				return false;
			}
			if (answer.action_id != _leaderboardCAI.action_id) {
				Debug.Log ("action id not matching");
				return false;
			}
			return true;
		}
		
		
		#region IDisposable

		/// <summary>
		/// The current leaderboard's user pool is disposed before the base model.
		/// </summary>
		public override void Dispose ()
		{
			if (Leaderboard != null)
			{
				Leaderboard.Dispose ();					
			}

			base.Dispose ();
		}
		#endregion
	}
}
