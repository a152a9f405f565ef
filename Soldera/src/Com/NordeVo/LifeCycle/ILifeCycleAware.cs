namespace Com.NordeVo.LifeCycle
{
	/// <summary>
	/// This interface represents a client that can receive application in foreground / background life cycle calls.
	/// </summary>
	public interface ILifeCycleAware
	{
		/// <summary>
		/// Gets the did become active cycle rank for life cycle aware order processing sorting.
		/// </summary>
		/// <value>
		/// The did become active cycle rank.
		/// </value>
		int DidBecomActiveCycleRank {get;}

		/// <summary>
		/// Called from an ILifeCycleEventsProvider when the application did become active.
		/// </summary>
		void OnAppDidBecomeActive();

		/// <summary>
		/// Gets the will enter foreground cycle rank for life cycle aware order processing sorting.
		/// </summary>
		/// <value>
		/// The will enter foreground cycle rank.
		/// </value>
		int WillResignActiveCycleRank {get;}

		/// <summary>
		/// Called from an ILifeCycleEventsProvider when the application will resign active.
		/// </summary>
		void OnAppWillResignActive();
	}
}
