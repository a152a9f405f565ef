using System;
using UnityEngine;
using Prime31;

namespace Com.NordeVo.Core.Notifications
{
	internal static class NotificationFactory
	{
		#region Method(s)
		/// <summary>
		/// Returns an Android notification configuration from a Notification.
		/// </summary>
		/// <param name="notification">The Notification to convert.</param>
		/// <returns>An Android notification configuration.</returns>
		public static AndroidNotificationConfiguration ToAndroidNotification(INotification notification)
		{
			if (notification == null)
				return null;

			// DateTime.Now is local time, so FireDate must also be in local time for the interval
			// to be right.
			var nowTime = DateTime.Now;
			// The span is truncated to whole seconds below; a fire date 90.7 s away gives a delay
			// of 90.
			var interval = DateUtils.GetDatesTimeSpan(nowTime, notification.FireDate);

			// The title is fixed, and both icons refer to the same drawable name, which must exist
			// in the Android resources.
			var cfg = new AndroidNotificationConfiguration((long)interval.TotalSeconds, "Zombie Zone", notification.AlertBody, string.Empty)
			{
				largeIcon = "icon_pn",
				smallIcon = "icon_pn"
			};

			return cfg;
		}

		/// <summary>
		/// Returns a Notification from an Android notification configuration.
		/// </summary>
		/// <param name="notification">The Android notification configuration.</param>
		/// <returns>A Notification.</returns>
		public static INotification FromAndroidNotification(AndroidNotificationConfiguration notification)
		{
			// Converting back always yields null; no caller can rebuild a notification from an
			// Android configuration.
			return null;
		}
		#endregion // Method(s)
	}
}
