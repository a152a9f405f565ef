/*
 * Models one play day: a start/end window, an obscured influence-point count and an optional
 * reward transaction. While the end lies in the future a Countdown runs. When it fires, the
 * countdown is released and EVT_PLAYING_DAY_ENDED is dispatched, after which the day counts as
 * ended. Once the day has ended, has a reward set and is marked WillBeCollected, Collect executes
 * the reward transaction and dispatches EVT_PLAYING_DAY_IP_COLLECTED.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using Shop;
using Users;

namespace Influence
{
	
	internal class PlayingDay : EventDispatcher, IDisposable, IEventDispatcher, IPlayingDay
	{
		private bool _willBeCollected = false;
		private ObscuredInt _ips = 0;
		
		private Transaction _rewards;
		private Countdown _countdown;

		private DateTime _end;
		private DateTime _start;
		
		private IDateProvider 				_mDate;
		private ICountdownProvider 			_mCountdown;
		private ITransactionProvider 		_mTransaction;
		
		public PlayingDay(IDateProvider mDate, ICountdownProvider mCountdown, ITransactionProvider mTransaction, DateTime start, DateTime end, int ips)
		{
			_init(mDate, mCountdown, mTransaction, start, end, ips);
		}
		public PlayingDay(IDateProvider mDate, ICountdownProvider mCountdown, ITransactionProvider mTransaction, UserDataInfluence userDayData)
		{
			long start = userDayData.DailyStartDate;
			// When a stored start lies at or after the end, the start is reset to exactly 24 hours
			// (86,400,000 ms) before the end.
			if(start >= userDayData.DailyEndDate) {
				start = userDayData.DailyEndDate - (1000 * 60 * 60 * 24);
			}
			_init(mDate, mCountdown, mTransaction,
				DateUtils.DateUTCFromTimestamp(start), DateUtils.DateUTCFromTimestamp(userDayData.DailyEndDate), userDayData.DailyCount);
		}
		private void _init(IDateProvider mDate, ICountdownProvider mCountdown, ITransactionProvider mTransaction, DateTime start, DateTime end, int ips)
		{
			_mDate = mDate;
			_mCountdown = mCountdown;
			_mTransaction = mTransaction;
			_ips = ips;
			_end = end;
			_start = start;
			// A day whose end has already passed gets no countdown, so it is ended from
			// construction.
			if(_mDate.SafeNowUTC < _end){
				
				_initCountdown();
			}
		}
		
		public bool Collect()
		{
			// Collection needs the day ended, a reward assigned and WillBeCollected set;
			// otherwise, or after disposal, it returns false.
			if(_disposed || !IsCollectable || !_willBeCollected){ return false; }
			
			_mTransaction.ExecuteTransactionAndGetRemainder(_rewards, true, false);
			DispatchEvent(PlayingDayEvent.EVT_PLAYING_DAY_IP_COLLECTED);			
			return true;
		}
		
		public int InfluencePoints
		{
			get{
				if(_disposed){ return 0; }
				// Re-encrypts the stored value with a fresh key on each read.
				_ips.RandomizeCryptoKey();
				return _ips;
			}
			set{
				// Points are frozen once the day is marked for collection. Any change clears the
				// reward, so IsCollectable turns false until a new reward is set.
				if( _disposed || _willBeCollected ){ return; }
				_ips = value;
				_rewards = null;
				DispatchEvent(PlayingDayEvent.EVT_PLAYING_DAY_IP_CHANGED);
			}
		}
		
		public Transaction Reward
		{
			get{
				// A reward is visible only after the day has ended.
				if(_disposed || !IsEnded){ return null; }
				return _rewards;
			}
			set{
				if(_disposed){ return; }
				_rewards = value;
			}
		}
		
		public bool IsEnded
		{
			// Ended means there is no countdown: either none was started, or it was released when
			// it fired or on disposal.
			get{ return null == _countdown; }
		}
		
		public bool IsRunning
		{
			get{ return !IsEnded; }
		}
		
		public Countdown Countdown
		{
			get{
				if(_disposed){ return null; }
				return _countdown;
			}
		}
		
		public DateTime EndDayDate
		{
			get{ return _end; }
		}
		
		public DateTime StartDayDate
		{
			get{ return _start; }
		}

		public bool IsCollectable
		{
			get{ return !_disposed && IsEnded && null != _rewards;  }
		}
		
		public bool WillBeCollected
		{
			get{
				if( _disposed ){ return false; }
				return _willBeCollected;
			}
			set{
				if( _disposed ){ return; }
				_willBeCollected = value;
			}
		}
		
		public override void Dispose ()
		{
			if(_disposed){ return; }
			
			_ips = 0;
			
			_releaseCountdown();
			_mTransaction = null;
			
			_rewards = null;
			_willBeCollected = false;
			
			_mCountdown = null;
			_mDate = null;
			
			base.Dispose ();
		}
		
		private void _releaseCountdown()
		{
			if(null == _countdown){ return; }
			// Unsubscribes before disposing, so the countdown holds no reference back to this day.
			_countdown.RemoveEventListener("EVENT_ENDED", _onEndCountdown);
			_countdown.Dispose();
			_countdown = null;
		}
	
		private void _initCountdown()
		{
			if(_disposed){ return; }
			_countdown = _mCountdown.GetCountdown(_start, _end);
			_countdown.AddEventListener("EVENT_ENDED", _onEndCountdown);
		}
		
		private void _onEndCountdown()
		{
			_releaseCountdown();
			DispatchEvent(PlayingDayEvent.EVT_PLAYING_DAY_ENDED);
		}
	}
}
