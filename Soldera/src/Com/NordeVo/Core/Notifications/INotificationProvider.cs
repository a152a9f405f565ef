using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// This interface gives access to notification's related data from outside views.
	/// </summary>
	public interface INotificationProvider : IDisposable, IEventDispatcher, INotificationConfigProvider
	{
		/// <summary>
		/// Gets the scheduled notifications.
		/// </summary>
		/// <value>The scheduled notifications.</value>
		IEnumerator<INotification> ScheduledNotifications { get; }

		/// <summary>
		/// Gets the count number the notifications has been registered.
		/// </summary>
		/// <value>The register count.</value>
		int RegisterCount { get; }

		/// <summary>
		/// Gets a value indicating whether the player should be asked for notification register.
		/// </summary>
		/// <value><c>true</c> if the player should be asked for register; otherwise, <c>false</c>.</value>
		bool ShouldAskForRegister { get; }

		/// <summary>
		/// Gets the max schedulable notifications according to the platform restrictions.
		/// </summary>
		/// <value>The max schedulable notifications according to the platform's restriction.</value>
		int MaxSchedulableNotifications { get; }

		/// <summary>
		/// Gets the remote notifications schedule by the game's staff.
		/// </summary>
		/// <value>The remote notifications.</value>
		IEnumerator<INotification> RemoteNotifications { get; }
	}
}
