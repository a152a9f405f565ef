using System;
using Com.NordeVo.Core.Event;

namespace Activities
{
	/// <summary>
	/// This interface is the management interface for Activiy's manager.
	/// Useful for client to manage Activity's manager connections.
	/// </summary>
	public interface IActivityManager : IDisposable, IActivityProvider, IEventDispatcher
	{
		/// <summary>
		/// Adds the activity.
		/// </summary>
		/// <returns>
		/// True if the <paramref name="activity"/> was added succesfully, otherwise false.
		/// </returns>
		/// <param name='activity'>
		/// the activity to add
		/// </param>
		bool AddActivity(IActivity activity);

		/// <summary>
		/// Gets the number of active activities
		/// </summary>
		/// <returns>The number of activities currently active.</returns>
		int NumberActivitiesFinished();

		/// <summary>
		/// Removes the activity.
		/// </summary>
		/// <param name='uniqueId'>
		/// unique identifier of the Activity to remove
		/// </param>
		void RemoveActivity(string uniqueId);
	}
}
