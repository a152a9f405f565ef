namespace SOLDERA.Timer {
	/// <summary>
	/// Encode the possible time interval between ticks for Timer to send TICK event.
	/// </summary>
	public enum TickInterval {
		
		/// <summary>
		/// Values are the enum indices 0 to 2, not seconds.
		/// </summary>
		SECOND_1	= 0,
		SECOND_30	= 1,
		SECOND_60	= 2
	}
}
