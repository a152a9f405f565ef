// Stand-in for Prime31 Google Cloud Messaging (push registration): registration succeeds with a registration id the
// stand-in makes (one for the life of the process, as a device keeps its id); no push message ever arrives.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;
		public static event Action<Dictionary<string, object>> notificationReceivedEvent;

		internal static void registrationSucceeded(string registrationId) {
			if (registrationSucceededEvent != null) {
				registrationSucceededEvent(registrationId);
			}
		}
	}

	public static class GoogleCloudMessaging
	{
		private static readonly string _registrationId = Guid.NewGuid().ToString("N");

		/// <summary>
		/// There is no service to wait for: registrationSucceededEvent is raised with the registration id
		/// before register returns, on the caller's thread.
		/// </summary>
		public static void register(string gcmSenderId) {
			GoogleCloudMessagingManager.registrationSucceeded(_registrationId);
		}

		public static void checkForNotifications() {
		}

		public static void cancelAll() {
		}
	}
}
