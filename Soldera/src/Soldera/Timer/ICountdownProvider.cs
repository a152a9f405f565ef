using System;

namespace SOLDERA.Timer {
	/// <summary>
	/// M06 : Interface description for countdown provider object (vs interface for timer manager)
	/// </summary>
	public interface ICountdownProvider {

		/// <summary>
		/// Duration is in seconds; with fromPool the countdown is taken from a pool rather than
		/// created new.
		/// </summary>
		Countdown GetCountdown (DateTime startDateTime, long durationSeconds, bool fromPool=false);
		Countdown GetCountdown (DateTime startDateTime, DateTime endDateTime, bool fromPool=false);
		/// <summary>
		/// Has no end, so it only measures time since the start.
		/// </summary>
		Countdown GetCountdown (DateTime startDateTime, bool fromPool=false);

	}
}
