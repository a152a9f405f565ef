/*
 * An asynchronous command that resumes the countdown manager's ticks and reports success at once;
 * if ticks are not paused, resuming changes nothing.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;


namespace SOLDERA.Timer
{
	public class CmdResumeCountdowns : BasicCommandAsync
	{

		private ICountdownManager _mCountdown;

		public CmdResumeCountdowns ( ICountdownManager mCountdown ) : base ( 1,0f ) {
			_mCountdown = mCountdown;
		}

		override protected void _process ( string eventType, IEventData data ) {
			_mCountdown.ResumeTicks();
			_setProcessSuccess( null );
		}

		override public void Dispose () {
			_mCountdown = null;
			base.Dispose();
		}

	}

}
