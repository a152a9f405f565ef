namespace SOLDERA.Timer {

	/// <summary>
	/// M06 : Interface description for timer manager (vs interface for countdown provider)
	/// Added possibility to pause or resume ticking, then clearing all
	/// </summary>
	public interface ICountdownManager : ICountdownProvider {

		/// <summary>
		/// Stops tick events without dropping countdowns; ResumeTicks starts them again.
		/// </summary>
		void PauseTicks ();
		void ResumeTicks ();
		void ClearAllCountdowns ();
	}
}
