using System;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Notifications;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// This interface define how client can communicate with a notification manager.
	/// Notifications can be triggered for certains events, to develop a sense recall for the players.
	/// A max number of scheduled notifcations by date is applyed according the platform, so manage list carefully (more than ~100)
	/// </summary>
	public interface INotificationScheduler : IDisposable, IEventDispatcher, INotificationConfigProvider, INotificationSubscriber, INotificationProvider
	{
		/// <summary>
		/// The in-game setting is kept apart from the OS permission reported by IsActiveNative.
		/// </summary>
		bool IsActiveInGameSettings { get; set; }

		/// <summary>
		/// Combines the in-game setting and the OS permission.
		/// </summary>
		bool IsActiveGlobal { get; }
		
		/// <summary>
		/// Reflects whether the OS allows notifications, which the game cannot set.
		/// </summary>
		bool IsActiveNative { get; }

		/// <summary>
		/// Holds the stored notification settings for the player.
		/// </summary>
		NotificationSettingsUserData UserData { get;}
		
		/// <summary>
		/// Schedule a notification, and applies edited intent flags before applying intent. 
		/// Note that Scheduling and applying intent are synchroneously done, because scheduling triggers two intents : 
		/// Schedule then Cancel and all is sent in the same time to the OS.
		/// </summary>
		/// <param name='notification'>
		/// Notification to schedule.
		/// </param>
		void Schedule(INotification notification);

		/// <summary>
		/// To use in case some notifications are open, but other than INotification are registered in the OS.
		/// Allow the manager to be synchronised with the platform.
		/// </summary>
		void ApplySheduling();

		/// <summary>
		/// Ask the OS for allowed types of remote notifications.
		/// </summary>
		void Register();

		/// <summary>
		/// Cancels all Action
		/// </summary>
		void UnscheduleAll();
	}
}
