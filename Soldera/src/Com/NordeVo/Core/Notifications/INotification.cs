using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// Platform's values for a notification, configur is fire date, possible actions, sound, and open scene's destination.
	/// </summary>
	public interface INotification
	{
		/// <summary>
		/// Gets the UID of the current notification.
		/// </summary>
		/// <value>The UID.</value>
		string UID { get; }
		
		/// <summary>
		/// Gets the identifier about the purpose of the notification.
		/// </summary>
		/// <value>The I d.</value>
		NotificationId PurposeId { get; }
		/// <summary>
		/// Gets the date at which the notification has to show up.
		/// </summary>
		/// <value>The fire date.</value>
		DateTime FireDate { get; }
		/// <summary>
		/// Gets a value indicating whether this instance has action.
		/// </summary>
		/// <value><c>true</c> if this instance has action; otherwise, <c>false</c>.</value>
		bool HasAction { get; }
		/// <summary>
		/// Gets or sets the action.
		/// </summary>
		/// <value>The action.</value>
		INotificationAction Action { get; set; }
		/// <summary>
		/// Gets the alert body.
		/// </summary>
		/// <value>The alert body.</value>
		string AlertBody { get; }
		/// <summary>
		/// Gets the sound identifier.
		/// </summary>
		/// <value>The sound identifier.</value>
		string SoundId { get; }
		/// <summary>
		/// Gets the user info.
		/// </summary>
		/// <value>The user info.</value>
		IDictionary UserInfo { get; }
		/// <summary>
		/// Gets a value from the priority list, which makes the notification more or less high in the stack.
		/// </summary>
		/// <value>The priority.</value>
		int Priority { get; }
	}
}
