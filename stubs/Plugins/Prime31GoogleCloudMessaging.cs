// Stand-in for Prime31 Google Cloud Messaging (push registration): registration fails, as on a device without Play Services.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;
		public static event Action<Dictionary<string, object>> notificationReceivedEvent;

		internal static void registrationFailed(string error) {
			if (registrationFailedEvent != null) {
				registrationFailedEvent(error);
			}
		}
	}

	public static class GoogleCloudMessaging
	{
		public static void register(string gcmSenderId) {
			GoogleCloudMessagingManager.registrationFailed("push unavailable");
		}

		public static void checkForNotifications() {
		}

		public static void cancelAll() {
		}
	}
}
