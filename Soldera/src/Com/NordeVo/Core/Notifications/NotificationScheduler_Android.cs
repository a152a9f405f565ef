/*
 * Sends the base class's queued local notifications to Android through EtceteraAndroid and
 * registers the device with Google Cloud Messaging. ApplySheduling first lets the base sort the
 * queue by ascending priority, then schedules under a limit and stores each returned id so
 * UnscheduleAll can cancel them. RegisterForNotificationTypes subscribes to the GCM result events
 * before registering. Either outcome removes the handlers, sets the token and active flags, saves
 * them through updateBackup and dispatches EVT_DID_UPDATE_TOKEN.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Prime31;

namespace Com.NordeVo.Core.Notifications
{
	public class NotificationScheduler_Android : NotificationScheduler_Base
	{

		private const string GCM_SENDER_ID_DEV    = "GCM_SENDER_ID_PLACEHOLDER";
		private const string GCM_SENDER_ID_TEST   = "GCM_SENDER_ID_PLACEHOLDER";
		private const string GCM_SENDER_ID_PROD   = "GCM_SENDER_ID_PROD_PLACEHOLDER";


		private string gcmSenderId = string.Empty;

		/// <summary>
		/// Holds the ids returned by EtceteraAndroid.scheduleNotification; UnscheduleAll cancels
		/// each one and then empties the list.
		/// </summary>
		private List<int> scheduledNotificationIds = new List<int>();

		public override void ApplySheduling()
		{
			base.ApplySheduling ();
			// Distinct purpose ids of scheduled notifications with a positive priority; its Count
			// is measured against the limit, so several notifications sharing a purpose use one
			// slot.
			Dictionary<NotificationId, NotificationId> notifPurposesMap = new Dictionary<NotificationId, NotificationId>();
			foreach(KeyValuePair<string, INotification> _entry in scheduledNotifications) {
				if(_entry.Value.Priority != -1) {

					// Priority 0 is scheduled whatever the count; other priorities only while
					// fewer than MaxSchedulableNotifications purposes are used. With a limit of 2
					// and priorities 1, 2, 3 on separate purposes, only 1 and 2 go out, and
					// priority -1 is set aside.
					if(_entry.Value.Priority == 0 || notifPurposesMap.Count < MaxSchedulableNotifications) {

						scheduledNotificationIds.Add(EtceteraAndroid.scheduleNotification(NotificationFactory.ToAndroidNotification(_entry.Value)));
						if(_entry.Value.Priority != 0 && !notifPurposesMap.ContainsKey(_entry.Value.PurposeId)) {
							notifPurposesMap.Add(_entry.Value.PurposeId, _entry.Value.PurposeId);
						}
					}
				} else {
					minusPriorityNotifications.Add(_entry.Value);
				}
			}



			// Deferred -1 notifications fill the remaining slots; each is scheduled before the
			// count is checked, so the loop stops right after the purpose that reaches the limit.
			if(notifPurposesMap.Count < MaxSchedulableNotifications) {
				for (int i = 0; i < minusPriorityNotifications.Count; i++) {

					scheduledNotificationIds.Add(EtceteraAndroid.scheduleNotification(NotificationFactory.ToAndroidNotification(minusPriorityNotifications[i])));
					if( !notifPurposesMap.ContainsKey( minusPriorityNotifications[i].PurposeId ) ) {
						notifPurposesMap.Add( minusPriorityNotifications[i].PurposeId, minusPriorityNotifications[i].PurposeId );
					}
					if(notifPurposesMap.Count == MaxSchedulableNotifications) {
						break;
					}
				}
			}
			minusPriorityNotifications.Clear();
		}

		public override void RegisterForNotificationTypes( NotificationType notifTypes )
		{
			base.RegisterForNotificationTypes (notifTypes);

			if( string.IsNullOrEmpty( gcmSenderId ) ) {
				gcmSenderId = GCM_SENDER_ID_PROD;
			}

			// The handlers are added before register is called so that its result events are
			// caught.
			registerToGCMEvents();
			GoogleCloudMessaging.register( gcmSenderId );
		}
			
		private void registerToGCMEvents() {
			GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationSuccess;
			GoogleCloudMessagingManager.registrationFailedEvent += onRegistrationFailure;
		}


		private void unregisterFromGCMEvents() {
			GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationSuccess;
			GoogleCloudMessagingManager.registrationFailedEvent -= onRegistrationFailure;
		}

		private void onCheckForNotifications( Dictionary<string,object> i_received )
		{
			GoogleCloudMessagingManager.notificationReceivedEvent -= onCheckForNotifications;
		}
			
		private void onRegistrationSuccess( string i_registrationId ) {
			// Both handlers are removed on either outcome because registerToGCMEvents adds them
			// again on each registration call.
			unregisterFromGCMEvents();
			deviceToken = i_registrationId;
			isActiveNative = true;
			isActiveInGameSettings = true;
			updateBackup();
			DispatchEvent( "EVT_DID_UPDATE_TOKEN" );
		}
			
		private void onRegistrationFailure( string i_registrationId ) {
			unregisterFromGCMEvents();
			deviceToken = null;
			isActiveNative = false;
			isActiveInGameSettings = false;
			updateBackup();
			DispatchEvent( "EVT_DID_UPDATE_TOKEN" );
		}

		public override void UnscheduleAll()
		{
			for(int i = scheduledNotificationIds.Count, j = 0; j < i; j++) {
				EtceteraAndroid.cancelNotification(scheduledNotificationIds[j]);
			}
			scheduledNotificationIds.Clear();
			base.UnscheduleAll ();
		}

		public override void RefreshRemoteNotificationList ()
		{
			_remoteNotifications.Clear ();
			GoogleCloudMessagingManager.notificationReceivedEvent += onCheckForNotifications;
			GoogleCloudMessaging.checkForNotifications();
			GoogleCloudMessaging.cancelAll();
			GoogleCloudMessagingManager.notificationReceivedEvent -= onCheckForNotifications;
			base.RefreshRemoteNotificationList ();
		}
	}
}
