/*
 * A poolable countdown between a start and an end date, measured against the date provider's safe
 * UTC now. Each Update recomputes the spans and progress and raises STARTED and ENDED at most once
 * each. While the countdown runs, Update calls the 1-second listeners on every call and the 30 and
 * 60 listeners on every 30th and 60th call. Init resets the state and is also how a pooled
 * instance is reused. Dispose raises DISPOSED, hands the instance to CountdownPool and drops its
 * listeners.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Soldera.Utils;
using System;

namespace SOLDERA.Timer
{

	public class Countdown : EventDispatcher, IDisposable, IPoolable
	{

		public static class Event {
			public const string STARTED 	= "EVENT_STARTED";
			public const string ENDED 		= "EVENT_ENDED";
			public const string DISPOSED	= "EVENT_DISPOSED";
		}

		private bool shouldDispatchOnStartCountdownEvent = false;
		private bool shouldDispatchOnEndCountdownEvent   = false;

        /// <summary>
        /// An end of DateTime.MaxValue is used for open-ended countdowns built from a start date
        /// only.
        /// </summary>
        private DateTime startDateTime = DateTime.MinValue;
        private DateTime endDateTime = DateTime.MinValue;

		private bool _isCountdownDisposed;

		private TickListener _tick30Listeners;
		private TickListener _tick60Listeners;
		private TickListener _tick1Listeners;

		/// <summary>
		/// These count down once per running Update. Starting from 0, the first running Update
		/// fires both the 30 and 60 listeners. Init does not reset them.
		/// </summary>
		private int _tick60Count;
		private int _tick30Count;

		private DateTime _curDateTime;
		private TimeSpan _timeToStart;
		private TimeSpan _timeToEnd;
		private TimeSpan _timeFromStart;
		private TimeSpan _timeFromEnd;
		private bool _isStarted;
		private bool _isEnded;
		private TimeSpan _timeSpan = TimeSpan.MinValue;
		private double _progressPercentage;

		/// <summary>
		/// Cached date provider; Reset clears it so the next use fetches it again.
		/// </summary>
		private IDateProvider __dates;

		public Countdown () {}

		internal Countdown ( DateTime startDateTime ) : this( startDateTime, DateTime.MaxValue ) {}

        /// <summary>
        /// Example: a start of 12:00:00 with 90 seconds gives an end of 12:01:30.
        /// </summary>
        internal Countdown ( DateTime startDateTime, long durationSeconds) : this ( startDateTime, startDateTime.AddSeconds(durationSeconds) ) {}

        internal Countdown ( DateTime startDateTime, DateTime endDateTime ) {
			Init ( startDateTime, endDateTime );
		}

		private Plugin plugin { get { return Plugin.Instance; } }
		private IDateProvider _dates
		{
			get
			{
				if (__dates != null)
				{
					return __dates;
				}
				// Fetched from the plugin on first use and then cached.
				return __dates = plugin.GetGameActor<IDateProvider>();
			}
		}

		public void Init ( DateTime startDateTime ) {
			Init ( startDateTime, DateTime.MaxValue );
		}

        public void Init(DateTime startDateTime, long durationSeconds) {
            Init(startDateTime, startDateTime.AddSeconds(durationSeconds));
        }

        public void Init ( DateTime startDateTime, DateTime endDateTime ) {

			// A countdown taken again from the pool went there disposed: it is in use again.
			_disposed = false;
			_isCountdownDisposed = false;

			shouldDispatchOnStartCountdownEvent = false;
			shouldDispatchOnEndCountdownEvent   = false;

			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;

			_timeSpan = TimeSpan.MinValue;
			_isStarted = false;
			_isEnded = false;

			// The spans are computed first so that the checks below see the current time.
			_update();

			// The events are armed only if the date is still ahead of now or exactly now. A
			// countdown created after its start never raises STARTED, and one created after its
			// end never raises ENDED.
			if (GetTimeSpanToStart().TotalMilliseconds >= 0 )
			{
				shouldDispatchOnStartCountdownEvent = true;
			}

			if (GetTimeSpanToEnd().TotalMilliseconds >= 0 )
			{
				shouldDispatchOnEndCountdownEvent = true;
			}

		}

		public DateTime GetStartDateTime () {
			return startDateTime;
		}

		public DateTime GetEndDateTime () {
			return endDateTime;
		}

		public void AddTickListener ( TickListener listener ) {
			AddTickListener( listener, TickInterval.SECOND_1 );
		}

		public void AddTickListener ( TickListener listener, TickInterval interval ) {

			// Removing first means a listener sits in only one interval and is never added twice.
			// An unknown interval leaves it removed.
			RemoveTickListener(listener);

			switch ( interval ) {

				case TickInterval.SECOND_1:
					_tick1Listeners += listener;
					break;

				case TickInterval.SECOND_30:
					_tick30Listeners += listener;
					break;

				case TickInterval.SECOND_60:
					_tick60Listeners += listener;
					break;

				default:
					break;

			}

		} 

		public void RemoveTickListener ( TickListener listener ) {

			_tick1Listeners -= listener;
			_tick30Listeners -= listener;
			_tick60Listeners -= listener;

		}

		public void Update () {

			_update();


			if ( shouldDispatchOnStartCountdownEvent && IsStarted() ) {
				DispatchEvent ( Event.STARTED );
				// Clearing the flag makes STARTED fire only once per Init.
				shouldDispatchOnStartCountdownEvent = false;
			}

			if ( shouldDispatchOnEndCountdownEvent && IsEnded() ) {
				DispatchEvent ( Event.ENDED );
				shouldDispatchOnEndCountdownEvent = false;
			}

			// Ticks fire only between start and end. Once the countdown has ended, they stop for
			// good.
			if ( IsStarted() && !IsEnded() ) {

				if ( _tick1Listeners != null) _tick1Listeners(this);

				_tick30Count--;
				if ( _tick30Count <= 0 ) {
					_tick30Count = 30;
					if ( _tick30Listeners != null) _tick30Listeners(this);
				}

				_tick60Count--;
				if ( _tick60Count <= 0 ) {
					_tick60Count = 60;
					if ( _tick60Listeners != null) _tick60Listeners(this);
				}

			}

		}

		public bool IsStarted () {
			return _isStarted;
		}

		public bool IsEnded () {
			return _isEnded;
		}

		public TimeSpan GetTimeSpan () {

			// TimeSpan.MinValue marks the span as not yet computed. The cached value is reset
			// when Init is called again with new dates.
			if ( TimeSpan.MinValue == _timeSpan ) _timeSpan = GetEndDateTime() - GetStartDateTime();
			return _timeSpan;

		}

		public TimeSpan GetTimeSpanToStart () {
			return _timeToStart;
		}

		public TimeSpan GetTimeSpanFromStart () {
			return _timeFromStart;
		}

		public TimeSpan GetTimeSpanToEnd () {
			return _timeToEnd;
		}

		public TimeSpan GetTimeSpanFromEnd () {
			return _timeFromEnd;
		}

		public double GetProgressPercentage () {
			return _progressPercentage;
		}

		private void _update () {

			_curDateTime = _dates.SafeNowUTC;

			_timeToStart = startDateTime - _curDateTime;
			_timeFromStart = _curDateTime - startDateTime;

			_timeToEnd = endDateTime - _curDateTime;
			_timeFromEnd   = _curDateTime - endDateTime;

			
			// The flags only ever go from false to true, so a clock moving backwards does not
			// un-start or un-end the countdown.
			if ( !_isEnded ) _isEnded = _timeToEnd.TotalMilliseconds <= 0;
			if ( !_isStarted ) _isStarted = _timeToStart.TotalMilliseconds <= 0;

			if ( _isEnded ) _progressPercentage = 1;
			else if ( !_isStarted ) _progressPercentage = 0;
			else _progressPercentage = _timeFromStart.TotalSeconds / GetTimeSpan().TotalSeconds;

		}

		override public void Dispose () {

			// _disposed is the base dispatcher's flag. Init clears it so a pooled instance can be
			// disposed again.
			if ( _disposed ) return;

			if ( !_isCountdownDisposed )
			{
				// DISPOSED is dispatched before the flag is set and before listeners are dropped,
				// so its listeners still run.
				DispatchEvent( Event.DISPOSED );
				_isCountdownDisposed = true;
			}

			// The instance goes back to the pool first; Reset then drops the tick listeners and
			// the cached provider, so the pooled object keeps no references to them.
			Release();
			Reset();

			base.Dispose();
		}

		public void Release()
		{
			CountdownPool.ReleasePooledObject( this );			
		}

		public bool IsDisposed
		{
			get{ return this._isCountdownDisposed; }
		}

		~Countdown(){}

		public void Reset()
		{
			_tick1Listeners = null;
			_tick30Listeners = null;
			_tick60Listeners = null;

			__dates = null;
		}

	}

	/// <summary>
	/// A static pool shared by all countdowns, used by CountdownManager when a pooled countdown is
	/// requested.
	/// </summary>
	public static class CountdownPool
	{
		private static ManagedPool<Countdown> countdownPool = new ManagedPool<Countdown>(-1);

		public static Countdown GetPooledCountdown()
		{
			return countdownPool.GetItem();
		}
	
		public static void ReleasePooledObject( Countdown i_countdown )
		{
			// A null countdown is ignored.
			if ( i_countdown == null )
				return;

			countdownPool.ResetItem( i_countdown );
		}

		public static int GetTotalCount()
		{
			return countdownPool.TotalCount;
		}

		public static int GetUsedCount()
		{
			return countdownPool.UsedCount;
		}
	}

}
