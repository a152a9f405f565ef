/*
 * Defines the payload and the string identifiers used for local notifications. NotificationEvent
 * carries a fire time and a purpose id between event listeners and names four event types. Three
 * static classes hold fixed user-data keys, action ids and purpose ids. Every identifier string
 * equals the name of the field that holds it, so matching is plain string equality, and purpose
 * ids also pair each name with an integer.
 */
using System;

using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// Event payload whose two public fields start at their defaults: FireDate is DateTime.MinValue
	/// and PurposeId is null until a sender sets them. The event-type names below are const, so
	/// unlike the static readonly identifiers further down they can serve as switch case labels.
	/// </summary>
	public class NotificationEvent : IEventData
	{
		#region Member(s)
		/// <summary>
		/// The date, corresponding to the notification, when it should fire a notification.
		/// </summary>
		public DateTime FireDate;

		/// <summary>
		/// The id of this notification's purpose.
		/// </summary>
		public string PurposeId;
		#endregion // Member(s)

		#region Event
		/// <summary>
		/// Register a NotificationData.
		/// </summary>
		public const string EVT_CTR_LOCAL_REGISTER = "EVT_CTR_LOCAL_REGISTER";
		/// <summary>
		/// Unschedules all the notification data scheduled.
		/// </summary>
		public const string EVT_CTR_LOCAL_UNSCHEDULE_ALL = "EVT_CTR_LOCAL_UNSCHEDULE_ALL";
		/// <summary>
		/// Schedules all the NotificationData registered.
		/// </summary>
		public const string EVT_CTR_LOCAL_SCHEDULE_ALL = "EVT_CTR_LOCAL_SCHEDULE_ALL";
		/// <summary>
		/// Just ask for the application to ask Push Notifications server an up to date token.
		/// </summary>
		public const string EVT_DID_UPDATE_TOKEN = "EVT_DID_UPDATE_TOKEN";
		#endregion // Event
	}

	/*
	 * Registered user data keys.
	 */
	public static class NotificationUserDataKeys
	{
		/// <summary>
		/// These keys are static readonly, not const, so they are set when the type initializes and
		/// cannot be used as case labels or attribute arguments; compare them with string equality
		/// instead.
		/// </summary>
		public static readonly string KEY_UID = "KEY_UID";
		/// <summary>
		/// Like KEY_UID, its value is the same text as its field name.
		/// </summary>
		public static readonly string KEY_SCENE_TO_OPEN = "KEY_SCENE_TO_OPEN";
	}

	/*
	 * Registered notification action ids.
	 */
	public static class NotificationActionIds
	{
		/// <summary>
		/// Each action id is a string equal to its own field name, so an id read back as text
		/// matches the field by value, not by reference.
		/// </summary>
		public static readonly string ACTION_MAP_SEE_SCOUT_READY = "ACTION_MAP_SEE_SCOUT_READY";
		public static readonly string ACTION_MAP_SEE_TROOPS_READY = "ACTION_MAP_SEE_TROOPS_READY";
		public static readonly string ACTION_HQ_SEE_BUILDING_UPGRADED = "ACTION_HQ_SEE_BUILDING_UPGRADED";
		public static readonly string ACTION_HQ_SEE_VEHICLE_UPGRADED = "ACTION_HQ_SEE_VEHICLE_UPGRADED";
		public static readonly string ACTION_HQ_SEE_TROOP_UPGRADED = "ACTION_HQ_SEE_TROOP_UPGRADED";
		public static readonly string ACTION_HQ_SEE_RV_UPGRADED = "ACTION_HQ_SEE_RV_UPGRADED";
		/// <summary>
		/// The three imminent actions (ZNA, nest attack, boss attack) line up by name with the
		/// three NOTIFY_IMMINENT purposes below.
		/// </summary>
		public static readonly string ACTION_MAP_IMMINENT_ZNA = "ACTION_MAP_IMMINENT_ZNA";
		public static readonly string ACTION_MAP_IMMINENT_NEST_ATTACK = "ACTION_MAP_IMMINENT_NEST_ATTACK";
		public static readonly string ACTION_MAP_IMMINENT_BOSS_ATTACK = "ACTION_MAP_IMMINENT_BOSS_ATTACK";
		public static readonly string ACTION_COMMROOM_SEE_DAILY_REWARD = "ACTION_COMMROOM_SEE_DAILY_REWARD";
		public static readonly string ACTION_MAP_TASK_COMPLETED = "ACTION_MAP_TASK_COMPLETED";
		/// <summary>
		/// The numbered variants run 1 to 5 and match the five NOTIFY_LONG_TIME_NO_SEE purposes by
		/// suffix.
		/// </summary>
		public static readonly string ACTION_COMMROOM_LONG_TIME_NO_SEE_1 = "ACTION_COMMROOM_LONG_TIME_NO_SEE_1";
		public static readonly string ACTION_COMMROOM_LONG_TIME_NO_SEE_2 = "ACTION_COMMROOM_LONG_TIME_NO_SEE_2";
		public static readonly string ACTION_COMMROOM_LONG_TIME_NO_SEE_3 = "ACTION_COMMROOM_LONG_TIME_NO_SEE_3";
		public static readonly string ACTION_COMMROOM_LONG_TIME_NO_SEE_4 = "ACTION_COMMROOM_LONG_TIME_NO_SEE_4";
		public static readonly string ACTION_COMMROOM_LONG_TIME_NO_SEE_5 = "ACTION_COMMROOM_LONG_TIME_NO_SEE_5";
	}

	/*
	 * Registered notification ids.
	 * Using KeyValuePair instead of Tuples (which is not compatible with mono 2).
	 */
	public static class NotificationPurposeIds
	{
		/// <summary>
		/// Each purpose is a KeyValuePair whose Key is the id string, equal to the field name, and
		/// whose Value is an integer from -1 to 6. Because KeyValuePair is a struct, reading a
		/// field returns a copy, and the readonly field itself cannot be reassigned.
		/// </summary>
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_SCOUT_IS_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_SCOUT_IS_READY", -1);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_TROOPS_ARE_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_TROOPS_ARE_READY", -1);
		/// <summary>
		/// The values 1 to 6 each occur exactly once in this list: boss attack 1, nest attack 2, RV
		/// 3, troop 4, building 5, vehicle 6.
		/// </summary>
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_UPGRADE_VEHICLE_IS_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_UPGRADE_VEHICLE_IS_READY", 6);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_UPGRADE_RV_IS_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_UPGRADE_RV_IS_READY", 3);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_UPGRADE_BUILDING_IS_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_UPGRADE_BUILDING_IS_READY", 5);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_UPGRADE_TROOP_IS_READY = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_UPGRADE_TROOP_IS_READY", 4);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_IMMINENT_NEST_ATTACK = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_IMMINENT_NEST_ATTACK", 2);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_IMMINENT_BOSS_ATTACK = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_IMMINENT_BOSS_ATTACK", 1);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_IMMINENT_ZNA = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_IMMINENT_ZNA", -1);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_DAILY_REWARD_HAS_ARRIVED = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_DAILY_REWARD_HAS_ARRIVED", -1);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_TASK_COMPLETED = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_TASK_COMPLETED", -1);
		/// <summary>
		/// Value 0 is shared by this entry and all five long-time-no-see entries, and -1 by five
		/// others. Value therefore does not identify a purpose on its own; only Key does.
		/// </summary>
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_STARTER_PACK_END = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_STARTER_PACK_END", 0);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_LONG_TIME_NO_SEE_1 = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_LONG_TIME_NO_SEE_1", 0);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_LONG_TIME_NO_SEE_2 = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_LONG_TIME_NO_SEE_2", 0);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_LONG_TIME_NO_SEE_3 = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_LONG_TIME_NO_SEE_3", 0);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_LONG_TIME_NO_SEE_4 = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_LONG_TIME_NO_SEE_4", 0);
		public static readonly System.Collections.Generic.KeyValuePair<string, int> NOTIFY_LONG_TIME_NO_SEE_5 = new System.Collections.Generic.KeyValuePair<string, int>("NOTIFY_LONG_TIME_NO_SEE_5", 0);
    }
}
