/*
 * Keeps a list of active countdowns and drives them all from one looping coroutine, which calls
 * Update on each one about once per second of frame time. The coroutine starts when the list gains
 * its first countdown and stops when the list empties. A countdown leaves the list when it raises
 * DISPOSED. Pausing skips the Update calls but keeps the timer counting. InitGameActor with a
 * coroutiner must run before GetCountdown, because starting the timer uses that coroutiner.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Coroutine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.Timer
{

    public class CountdownManager : BasicModel, ICountdownManager, ICountdownProvider
    {

		private ICoroutiner _coroutiner;
		/// <summary>
		/// A non-null id means the timer coroutine is running.
		/// </summary>
		private string _coroutineId;
		/// <summary>
		/// Seconds of frame time gathered toward the next update; any excess over one second
		/// carries over.
		/// </summary>
		private float _timer;
		private bool _isPaused;

		private List<Countdown> countdowns = new List<Countdown>();

		// CONSTRUCTOR //

		public CountdownManager() { }

		// PUBLIC GETTERS //

		public int CountdownCount { get { return countdowns == null ? 0 : countdowns.Count; } }

		public void InitGameActor ( ICoroutiner coroutiner ) {
			if ( _isInit ) return;
			_coroutiner = coroutiner;
			InitGameActor();
			_setReadyForGameInit();
		}

        // OVERRIDE PUBLIC METHODS //

        public void PauseTicks()
        {
            if (_isPaused)
                return;
            _isPaused = true;
        }

        public void ResumeTicks()
        {
            if (!_isPaused)
                return;
            _isPaused = false;
        }

        // PUBLIC METHODS //

        public void ClearAllCountdowns () {

			if ( countdowns != null ) {

				int l = countdowns.Count;
				Countdown countdown;
				for ( int i = 0; i < l; i++ ) {

					countdown = countdowns[i];

					// The listener is removed before Dispose, so the DISPOSED event does not reach
					// _releaseCountdown and change the list during this loop.
					countdown.RemoveEventListener(Countdown.Event.DISPOSED, _onCountdownDisposed);

					if(!countdown.IsDisposed)
					{
						countdown.Dispose();
					}
				}

				countdowns.Clear();

			}

		}

		public Countdown GetCountdown ( DateTime startDateTime, DateTime endDateTime, bool fromPool = false ) {

			// A pooled countdown needs Init here; a new one is initialized by its constructor.
			Countdown countdown = fromPool ? CountdownPool.GetPooledCountdown() : new Countdown ( startDateTime, endDateTime );
			if(fromPool)
			{
				countdown.Init( startDateTime, endDateTime );
			}


			countdowns.Add ( countdown );

			countdown.AddEventListener(Countdown.Event.DISPOSED, _onCountdownDisposed);

			// Adding the first countdown starts the timer.
			_checkTimer();

			return countdown;

		}

		public Countdown GetCountdown(DateTime startDateTime, long durationSeconds, bool fromPool = false)
		{
            return GetCountdown(startDateTime, startDateTime.AddSeconds(durationSeconds), fromPool);
        }

        public Countdown GetCountdown(DateTime startDateTime, bool fromPool = false)
        {
            return GetCountdown(startDateTime, DateTime.MaxValue, fromPool);
        }

        public Countdown GetCountdown ( int index ) {
			// Uses the list's indexer, so an index outside 0..CountdownCount-1 throws.
			return countdowns[index];
		}

        // PRIVATE METHODS //

        private void _checkTimer () {

			bool isTimerStarted = !( null == _coroutineId );

			int l = countdowns.Count;
			if ( l < 1 && isTimerStarted ) {
				_stopTimer();
			} else if ( l > 0 && !isTimerStarted ) {
				_startTimer();
			}

		}

		private void _startTimer () {

			if ( _coroutineId != null ) return;
			_timer = 0;
			_coroutineId = _coroutiner.StackLoopingCoroutine ( OnTimerUpdate );

		}

		private void _stopTimer () {
			if ( _coroutineId != null ) _coroutiner.UnstackCoroutine ( _coroutineId );
			_coroutineId = null;
		}

		/// <summary>
		/// Each pass waits until at least one second has built up and then updates once; the
		/// looping coroutine restarts it. Example: with frames of 0.4 s, _timer goes 0.4, 0.8, 1.2
		/// and then drops to 0.2, so the next update needs another 0.8 s.
		/// </summary>
		private IEnumerator OnTimerUpdate () {

			while ( _timer < 1 ) {
				yield return null;
				_timer += Time.deltaTime;
			}

			_timer -= 1;

            // While paused, the second is still used up, but no countdown updates or ticks.
            if(_isPaused)
                yield break;

            // A copy is iterated because an Update may lead to a countdown being disposed and
            // removed from the list.
            List<Countdown> clone = new List<Countdown>(countdowns);
            var enumer = clone.GetEnumerator();
            while (enumer.MoveNext()) {
                enumer.Current.Update();
            }

        }

        // PRIVATE EVENT LISTENERS //

        private void _onCountdownDisposed(IEventDispatcher target)
		{

			if(!(target is Countdown))
			{
				return;
			}

			_releaseCountdown ( (Countdown)target );

		}

		private void _releaseCountdown(Countdown countdown)
		{
			if(countdown == null)
			{
				return;
			}

			// Removing the listener first keeps a nested Dispose from calling back into this
			// method.
			countdown.RemoveEventListener(Countdown.Event.DISPOSED, _onCountdownDisposed);

			if(!countdown.IsDisposed)
			{
				countdown.Dispose();
			}

			countdowns.Remove ( countdown );

            // Removing the last countdown stops the timer.
            _checkTimer();

        }

		override public void Dispose () {

			// Only an initialized manager holds a coroutine and countdowns to release.
			if ( _isInit ) {

				if ( _coroutiner != null ) {

					if ( _coroutineId != null ) _coroutiner.UnstackCoroutine( _coroutineId );

					_coroutiner = null;
					_coroutineId = null;

				}

				ClearAllCountdowns();

				countdowns = null;

			}

			base.Dispose();

		}

	}

}
