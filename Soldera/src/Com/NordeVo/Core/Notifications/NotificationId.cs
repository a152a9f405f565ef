/*
 * Two enums for notifications: NotificationId names the purpose that INotification.PurposeId and
 * INotificationConfigProvider.GetData refer to, and NotificationType holds the kinds requested
 * through INotificationSubscriber.RegisterForNotificationTypes.
 */
namespace Com.NordeVo.Core.Notifications
{
	public enum NotificationId
	{
		NONE	= 0,

		// Local notifications for mobile
		NOTIFICATION_LOCAL_SCOUT_READY = 1,
		NOTIFICATION_LOCAL_ATTACK_READY = 2,
		NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE = 3,
		NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE = 4,
		NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE = 5,
		NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE = 6,
		NOTIFICATION_LOCAL_TASK_COMPLETE = 7,
		NOTIFICATION_LOCAL_TASK_REFRESHED = 8,
		NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT = 9,
		NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT = 10,
		NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT = 11,
		NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY = 12,
		NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1 = 13,
		NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2 = 14,
		NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3 = 15,
		NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4 = 16,
		NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5 = 17,
		NOTIFICATION_LOCAL_STARTER_PACK_END = 18
	}

	public enum NotificationType
	{
		NONE = 0,
		BADGE = 1,
		SOUND = 2,
		/// <summary>
		/// BADGE, SOUND and ALERT each occupy a separate bit, so they can be OR-ed together; SOUND
		/// | ALERT gives 6.
		/// </summary>
		ALERT = 4
	}
}
