using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Achievements
{	
	/// <summary>
	/// This interface gives an access to user's Achievements which lives on a social network
	/// (like Apple, Google, FaceBook etc.).
	/// </summary>
	public interface IAchievementsProvider : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Sends the Achievement to the social network associated with the identifier.
		/// Client will be notified using its listeners => AddListener()
		/// If the achievement is already unlock nothing is done.
		/// </summary>
		/// <param name='identifier'>
		/// Achievement Identifier.,
		/// </param>
		void SendAchievement(string identifier);

		/// <summary>
		/// Sends the Achievement to the social network associated with the identifier.
		/// Client will be notified using its listeners => AddListener()
		/// If the achievement is already unlock nothing is done.
		/// </summary>
		/// <param name='identifier'>
		/// Achievement Identifier.,
		/// </param>
		/// <param name='percent'>
		/// The value must lie between 0.0 and 100.0.
		/// </param>
		void SendAchievement(string identifier, float percent);

		/// <summary>
		/// Open Achievement page of the social network.
		/// </summary>
		void ShowAchievements();
		
		/// <summary>
		/// Has no listener-driven summary of its own; listeners are told through
		/// OnResetAchievements.
		/// </summary>
		void ResetAchievements();

		/// <summary>
		/// Gets the list of listeners.
		/// Should never be used because of read-only issue.
		/// </summary>
		/// <returns>
		/// A copy of the list of listeners.
		/// </returns>
		List<IAchievementsListener> GetListeners();
		
		/// <summary>
		/// Adds the listener to the collection of listeners.
		/// </summary>
		/// <param name='listener'>
		/// Listener implements IAchievementsListener.
		/// </param>
		void AddListener(IAchievementsListener listener);
		
		/// <summary>
		/// Removes the listener from the collection of listeners.
		/// </summary>
		/// <param name='listener'>
		/// Listener implements IAchievementsListener.
		/// </param>
		void RemoveListener(IAchievementsListener listener);

		/// <summary>
		/// Removes all listeners.
		/// </summary>
		void RemoveListeners();
	}
}
