// Stand-in for Prime31 Etcetera for Android: native alerts, local notifications, inline web view, mail composer, store review page.
// Alerts are logged and kept as the pending alert; EtceteraAndroid.PressAlertButton(label) is the stand-in's own call that
// presses one of its buttons (a person or a test answering the dialog). Nothing presses a button by itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string subtitle;
		public string largeIcon;
		public string smallIcon;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText) {
			this.secondsFromNow = secondsFromNow;
			this.subtitle = subtitle;
		}
	}

	public static class EtceteraAndroidManager
	{
		/// <summary>
		/// Raised with the label of the pressed alert button.
		/// </summary>
		public static event Action<string> alertButtonClickedEvent;

		internal static void alertButtonClicked(string label) {
			if (alertButtonClickedEvent != null) {
				alertButtonClickedEvent(label);
			}
		}
	}

	public static class EtceteraAndroid
	{
		/// <summary>
		/// The alert on screen: title, message, then the button labels. Null when none is shown.
		/// </summary>
		public static string[] PendingAlert { get; private set; }

		/// <summary>
		/// The scheduled local notifications, by the id scheduleNotification returned.
		/// </summary>
		public static readonly Dictionary<int, AndroidNotificationConfiguration> ScheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();

		private static int _lastNotificationId;

		public static void showAlert(string title, string message, string positiveButton) {
			_showAlert(new string[] { title, message, positiveButton });
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
			_showAlert(new string[] { title, message, positiveButton, negativeButton });
		}

		private static void _showAlert(string[] alert) {
			Debug.Log("Etcetera: alert \"" + alert[0] + "\": " + alert[1] + " [" + string.Join("] [", alert, 2, alert.Length - 2) + "]");
			PendingAlert = alert;
		}

		/// <summary>
		/// Presses the button with this label on the pending alert: the alert closes and
		/// alertButtonClickedEvent is raised with the label. Returns false, and does nothing, when
		/// no alert is shown or it has no such button.
		/// </summary>
		public static bool PressAlertButton(string label) {
			if (PendingAlert == null || Array.IndexOf(PendingAlert, label, 2) < 0) {
				Debug.Log("Etcetera: no alert button \"" + label + "\" to press");
				return false;
			}
			PendingAlert = null;
			EtceteraAndroidManager.alertButtonClicked(label);
			return true;
		}

		public static int scheduleNotification(AndroidNotificationConfiguration config) {
			int id = ++_lastNotificationId;
			ScheduledNotifications.Add(id, config);
			Debug.Log("Etcetera: notification " + id + " in " + config.secondsFromNow + " s: " + config.subtitle);
			return id;
		}

		public static void cancelNotification(int notificationId) {
			ScheduledNotifications.Remove(notificationId);
		}

		public static void inlineWebViewShow(string url, int x, int y, int width, int height) {
			Debug.Log("Etcetera: web view " + url + " at " + x + "," + y + " " + width + "x" + height);
		}

		public static void inlineWebViewClose() {
			Debug.Log("Etcetera: web view closed");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) {
			Debug.Log("Etcetera: mail to " + toAddress + " \"" + subject + "\"");
		}

		public static void openReviewPageInPlayStore(bool openInBrowser) {
			Debug.Log("Etcetera: Play Store review page");
		}
	}
}
