/*
 * Shared notification scheduler model that waits until both the user backup and the notifications
 * database are loaded before it builds its state. It then loads the registration count and
 * per-install setting, and fills a map of notification configs from the db, with built-in defaults
 * when the db or its list is missing or empty. Callers queue notifications with Schedule and then
 * call ApplySheduling, which re-sorts the queue by ascending priority. Platform subclasses
 * override the virtual hooks to hand notifications to the OS and to register for push. The
 * register prompt follows victory thresholds and an ask limit read from the db, and three console
 * commands set or reset the static postpone hours.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;

using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.App;
using Users;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;
using Dto = Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Core.Notifications
{
	public class NotificationScheduler_Base : BasicMonoBehaviourModel, INotificationConfigProvider, INotificationSubscriber, INotificationProvider, INotificationScheduler
	{

		#region [Log - Console]
		/// <summary>
		/// Console command notifsleepstart: with no argument it prints the forced start hour, where
		/// -1 means none; a parsed integer is clamped to 0..23, so 30 becomes 23, and is stored in
		/// the static forcePostopneStart.
		/// </summary>
		private class ChangeRescheduleDateBegin : Soldera.Console.SolderaConsoleCommand
		{
			public ChangeRescheduleDateBegin(NotificationScheduler_Base i_manager) : base("notifsleepstart", "Use this command to choose from what time the notification should be postponed") 
			{
			}

			public override void command(string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write( NotificationScheduler_Base.forcePostopneStart == -1 ? "Notification sleep start is not forced to any value right now." : "Notifications will be postponed from : " + NotificationScheduler_Base.forcePostopneStart +" h.");
					return;
				}
				int _value;
				if (int.TryParse(args[0], out _value))
				{
					NotificationScheduler_Base.forcePostopneStart = Mathf.Clamp( _value, 0 , 23);
					Soldera.Console.SolderaConsole.write(  "Notifications will be postponed from : " + NotificationScheduler_Base.forcePostopneStart +" h.");
				}
				else
				{
					Soldera.Console.SolderaConsole.writeError("Nicolas cage could not read this value.");
				}
			}
		}
		/// <summary>
		/// Works like notifsleepstart, but for the end hour, which it stores in forcePostponeEnd.
		/// </summary>
		private class ChangeRescheduleDateEnd : Soldera.Console.SolderaConsoleCommand
		{
			public ChangeRescheduleDateEnd(NotificationScheduler_Base i_manager) : base("notifsleepend", "Use this command to choose until what time the notification should be postponed") 
			{
			}

			public override void command(string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write( NotificationScheduler_Base.forcePostponeEnd == -1 ? "Notification sleep end is not forced to any value right now." : "Notifications will be postponed until : " + NotificationScheduler_Base.forcePostponeEnd +" h.");
					return;
				}
				int _value;
				if (int.TryParse(args[0], out _value))
				{
					NotificationScheduler_Base.forcePostponeEnd = Mathf.Clamp( _value, 0 ,23);
					Soldera.Console.SolderaConsole.write( "Notifications will be postponed until : " + NotificationScheduler_Base.forcePostponeEnd +" h.");
				}
				else
				{
					Soldera.Console.SolderaConsole.writeError("Nicolas cage could not read this value.");
				}
			}
		}

		/// <summary>
		/// Sets both forced hours back to -1, the unforced value, and ignores any arguments.
		/// </summary>
		private class ResetRescheduleDates : Soldera.Console.SolderaConsoleCommand
		{
			public ResetRescheduleDates(NotificationScheduler_Base i_manager) : base("notifsleepreset", "Use this command to reset notification sleep times") 
			{
			}

			public override void command(string[] args)
			{
				forcePostopneStart = -1;
				forcePostponeEnd = -1;

				Soldera.Console.SolderaConsole.write( "Did reset notifiocation sleep times");
			}
		}
		#endregion

		/// <summary>
		/// Static, so all scheduler instances and the nested console commands share them; -1 means
		/// no forced hour, and the commands keep set values within 0..23.
		/// </summary>
		public static int forcePostopneStart = -1;
		public static int forcePostponeEnd = -1;

		/********************************
		 * Traductions.
		 */

		protected ILocalizer localizer;

		/**
		 * Reference to the lifecycle provider.
		 */
		private ILifeCycleEventsProvider lifeCycleProvider;

		// Tutorial provider
		protected ITutorialProvider tutoProvider;

		// In order to get datetime on the server
		protected IDateProvider dates;

		/**
		 * Reference to db loader.
		 */
		private IDbProvider dbProvider;

		/**
		 * Reference to user token provider.
		 */
		private IAppTokenProvider appTokenProvider;

		// User backup provider
		protected IUserBackupProvider backupProvider;
		/// <summary>
		/// Event name supplied at init and dispatched to the controller each time Register or
		/// updateBackup runs.
		/// </summary>
		protected string evtSetUserBackupChanged;

		/// <summary>
		/// Fallback thresholds; build overwrites all three from the notifications db.
		/// </summary>
		private int minVictoriesSecondRound = 20;
		private int nbAskMaxRegister = 2;
		private int minVictoriesCountForRegister = 1;

		/**
		 * You can access notification information via map.
		 * Each NotificationId Uid references one NotificationData which is the 
		 *	core of the Notification logic. 
		 * NotificationData itselef is using NotificationInfos which references
		 *	the user data for this specific notification.
		 */
		private Dictionary<NotificationId, NotificationData> dataDb;

		/// <summary>
		/// Queued notifications keyed by UID, so Schedule keeps the first one per UID;
		/// ApplySheduling rebuilds it in ascending priority order.
		/// </summary>
		protected Dictionary<string, INotification> scheduledNotifications = new Dictionary<string, INotification>();

		protected List<INotification> _remoteNotifications;

		/// <summary>
		/// Holds priority -1 notifications set aside by a subclass's ApplySheduling pass; the
		/// Android scheduler empties it at the end of that pass.
		/// </summary>
		protected List<INotification> minusPriorityNotifications = new List<INotification>();


		// base data : what kind of data shoul be scheduled by this app ?

		private int maxSchedulableNotifications = 0;


		/**
		 * The regiter count.
		 */
		private int registerCount;

		// User Settings Data :
		private NotificationSettingsUserData userData;


		// is this app setted to be notified for thetypes of notifs it should ?
		protected bool isActiveInGameSettings = false;

		// is this app setted to be notified for thetypes of notifs it should at OS level ?
		protected bool isActiveNative = false;

		// is the device token up to date ?
		protected bool hasUpdatedDeviceToken = true;

		/**
		 * Time of expiration of the device token.
		 */
		protected float deviceTokenUpdateEndTime;

		/// <summary>
		/// Push registration token; the Android subclass sets it on registration success and sets
		/// it to null on failure.
		/// </summary>
		protected string deviceToken;

		public NotificationScheduler_Base()
		{
		}

		/// <summary>
		/// Runs once, since a second call returns at once. Listeners go on the backup and db
		/// providers before checkReady, so a provider still loading calls checkReady again from its
		/// ready event; if both are ready, build runs within this call.
		/// </summary>
		public void InitGameActor(ILocalizer i_localizer, IUserBackupProvider i_backupProvider, IDbProvider i_dbProvider, IAppTokenProvider i_appTokenProvider, string setUserBackupChangedEvent, ITutorialProvider i_tutoProvider, IDateProvider i_dates)
		{
			if(_isInit == true) {
				return;
			}

			evtSetUserBackupChanged = setUserBackupChangedEvent;

			localizer = i_localizer;

			appTokenProvider = i_appTokenProvider;
			// Created only if absent, so RemoteNotifications returns null until this point.
			if(_remoteNotifications == null) {
				_remoteNotifications = new List<INotification>();
			}
			backupProvider = i_backupProvider;
			backupProvider.AddEventListener( "EVT_READY_FOR_GAME_INIT" , checkReady );

			dbProvider = i_dbProvider;
			dbProvider.AddEventListener( "EVT_COMPLETE" , onDbProviderEvent );
			dbProvider.AddEventListener( "EVT_ERROR" , onDbProviderEvent );
			tutoProvider = i_tutoProvider;
			dates = i_dates;

			registerConsoleCommands();

			InitGameActor ();

			checkReady();
		}

		/// <summary>
		/// Only completion retries the ready check; an error is logged and the listeners stay
		/// attached.
		/// </summary>
		private void onDbProviderEvent( string eventType ) {
			switch ( eventType )
			{
			case "EVT_COMPLETE":
				checkReady();
				break;
			case "EVT_ERROR":
				Debug.LogError ( "LocalNotificationScheduler_Base::onDbProviderEvent:: Db loading error!");
				break;
			}
		}

		private void checkReady() {
			// Critical.
			// Check if read for init, if not wait for event.
			if ( !backupProvider.IsReady || !dbProvider.IsDbLoaded ) {
				return;
			}

			// Removing the ready listeners means later ready or complete events do not run build
			// again.
			backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT" , checkReady );
			dbProvider.RemoveEventListener( "EVT_COMPLETE" , onDbProviderEvent );

			// Use this for local data init.
			build();
		}

		/// <summary>
		/// Saves the in-game flag under this install id and notifies the controller; it does
		/// nothing until build has set userData.
		/// </summary>
		protected virtual void updateBackup() {
			if(userData != null) {
				userData.UpdateSetting(appTokenProvider.GetInstallID(), isActiveInGameSettings);
				DispatchEventToController( evtSetUserBackupChanged);
			}
		}

		/// <summary>
		/// Reloads the user's registration state, clears the queue, re-registers if needed, then
		/// fills dataDb from the db, adding built-in defaults where the db is missing or empty, and
		/// finally signals readiness.
		/// </summary>
		protected void build() {

			// loading registration informations
			registerCount = backupProvider.UserBackup.NotificationRegisterCount;
			userData = backupProvider.UserBackup.SettingsData.NotificationSettings;
			if(userData == null) {
				userData = new NotificationSettingsUserData();
			}

			isActiveInGameSettings = userData.IsActive(appTokenProvider.GetInstallID());

			UnscheduleAll();

			// Re-registers only when the user had registered before and left notifications
			// enabled; Register increments registerCount, so a saved count of 1 becomes 2 in
			// memory.
			if(IsActiveInGameSettings && registerCount > 0) {
				Debug.Log("Will register to notifs from model build with register count : " + registerCount + " isactivein game settings " + IsActiveInGameSettings);
				Register();
			}

			NotificationsDb _db = dbProvider.GetDb<NotificationsDb> ();
			// dataDb survives repeated builds, and the loop below does not replace entries already
			// in it.
			if(dataDb == null) {
				dataDb = new Dictionary<NotificationId, NotificationData>();
			}

			// Hard-coded fallback thresholds: the player is asked at most twice, after 1 victory
			// and then after 20, and the limit is 2 schedulable purposes.
			if(_db == null) {
				Debug.LogError("Notification Db is null ! Creating it from scratch");
				_db = new NotificationsDb();
				_db.nb_ask_max = 2;
				_db.victory_count_min = 1;
				_db.victory_count_min_second_round = 20;
				_db.max_schedulable_notifications = 2;
			}
			if(_db.notifications == null) {
				Debug.LogError("Notification list in Db is null ! Creating it from scratch");
				_db.notifications = new List<Dto.NotificationData>();
			}

			// Default configs when the db has none. In the Android scheduler, priority -1 only
			// fills leftover slots, 0 is scheduled whatever the count, and positive values count
			// toward the limit, lowest first; every default postpones within hours 0 to 8.
			if(_db.notifications.Count < 1) {
				Debug.LogError("Notification list in Db has 0 data ! Creating it from scratch");
				Dto.NotificationData _notifData = null;

				// Each Add assigns the new dto to _notifData so the lines after it fill that
				// entry.
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.DETECT_MINE;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CLEAR_MINE;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.GIFT_30;
				_notifData.priority = 5;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				// The defaults with a postpone_hour of 8 are GIFT_30, EPIC_30, ALLY_ONLINE_30,
				// COMM_ROOM and FRIEND_30; the rest use -1.
				_notifData.postpone_hour = 8;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.EPIC_30;
				_notifData.priority = 6;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = 8;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.ALLY_ONLINE_30;
				_notifData.priority = 4;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = 8;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.COMM_ROOM;
				_notifData.priority = 3;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = 8;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.UPGRADE_OK_3;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.PRODUCTION_OK_120;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.BACK_TO_GAME_7;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				// Along with FRIEND_30, one of the two defaults with repeat_count 7.
				_notifData.repeat_count = 7;
				_notifData.audio_asset = "warning_notification_sound";

				// This one should be priorized
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.OUT_OF_HP_2;
				_notifData.priority = 2;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "warning_notification_sound";

				// This one should be priorized too
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.COMPLETED_QUEST_1;
				_notifData.priority = 1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "warning_notification_sound";

				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.FRIEND_30;
				_notifData.priority = -1;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = 8;
				_notifData.repeat_count = 7;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_1;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_2;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_3;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_4;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_5;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";

				// Campaign
				_db.notifications.Add( _notifData = new Dto.NotificationData() );
				_notifData.id = Dto.NotificationId.CAMPAIGN_6;
				_notifData.priority = 0;
				_notifData.postpone_start_hour = 0;
				_notifData.postpone_end_hour = 8;
				_notifData.postpone_hour = -1;
				_notifData.repeat_count = 0;
				_notifData.audio_asset = "default_notification_sound";


			}

			// Db values replace the field defaults, so MinVictoriesCountForRegister and
			// MaxSchedulableNotifications follow the db.
			minVictoriesCountForRegister = _db.victory_count_min;
			minVictoriesSecondRound = _db.victory_count_min_second_round;
			nbAskMaxRegister = _db.nb_ask_max;
			maxSchedulableNotifications = _db.max_schedulable_notifications;

			int _notifCount = _db.notifications.Count;
			// Each dto id is mapped through NotificationIdUtility.FromDto; the first config for an
			// id wins, and its texts are localized once when the entry is added.
			for(int i = 0; i < _notifCount; i++)
			{
				NotificationId _id = NotificationIdUtility.FromDto( _db.notifications[i].id );
				if ( !dataDb.ContainsKey ( _id ) )
				{
					NotificationData _data = NotificationData.FromDto( _db.notifications[i] );
					_data.LocalizeText ( localizer );
					dataDb.Add ( _id, _data );
				}
			}
					
			_setReadyForGameInit();
		}

		/**
		 * This method should be overrided in child classes in order to initialize the local-notification-scheduler.
		 * The ideal case is to use for this an call to backup provider in order to verify the last notif registration was
		 *	previous to one hour.
		 */
		protected virtual void registerNotificationsFromUserBackup()
		{
		}


		/**
		 * This method should be override in child classes in order to fill the local notification scheduler.
		 */
		protected virtual void fillScheduledNotifications()
		{
			// The base version only empties the queue.
			scheduledNotifications.Clear ();
		}

		/**
		 * Implement INotificationConfigProvider
		 */
		public NotificationData GetData( NotificationId i_id )
		{
			// Returns null when the id has no config.
			NotificationData _res = null;
			dataDb.TryGetValue ( i_id, out _res );
			return _res;
		}

		public virtual void RefreshRemoteNotificationList()
		{
		}

		public virtual void RegisterForNotificationTypes( NotificationType notifTypes )
		{
		}
			
		/**
		 * Implement INotificationProvider and IPushNotificationProvider
		 */
		public IEnumerator<INotification> ScheduledNotifications {
			get {
				// Values of the queue; after ApplySheduling the dictionary has been rebuilt from a
				// priority-sorted sequence.
				return scheduledNotifications.Values.GetEnumerator ();
			}
		}

		public IEnumerator<INotification> RemoteNotifications {
			get {
				if(_remoteNotifications == null) {
					return null;
				}
				return _remoteNotifications.GetEnumerator ();
			}
		}

		/// <summary>
		/// Zero until build reads max_schedulable_notifications.
		/// </summary>
		public int MaxSchedulableNotifications {
			get {
				return maxSchedulableNotifications;
			}
		}

		// Will be VICTORY_MIN_REGISTER on first time, and VICTORY_MIN_SECOND_REGISTER second time.
		public int MinVictoriesCountForRegister
		{ 
			get
			{
				// With nbAskMaxRegister 2: a count of 0 gives minVictoriesCountForRegister, a
				// count of 1 gives minVictoriesSecondRound, and 2 or more gives -1, meaning stop
				// asking.
				if(registerCount < nbAskMaxRegister)
				{
					if( registerCount == 0)
					{
						return minVictoriesCountForRegister;
					}
					return minVictoriesSecondRound;
				}
				return -1;
			}
		}

		// Should display the popup register ?
		public bool ShouldAskForRegister
		{ 
			get
			{
				// Becomes false once the register count reaches the ask limit.
				return MinVictoriesCountForRegister != -1;
			}
		}

		// Researve de register count
		public int RegisterCount
		{
			get
			{
				return registerCount;
			}
		}

		// USer settings, hold active settings between apps
		public NotificationSettingsUserData UserData
		{
			get 
			{
				return userData;
			}
		}

		// Related to current app user settings
		// Not influenced by native registration
		public bool IsActiveInGameSettings
		{
			get 
			{ 
				// Reads the saved setting for this install on every get and caches it in the field
				// that Schedule checks; false before init or build.
				if(userData == null || appTokenProvider == null) {
					return false;
				}
				isActiveInGameSettings = userData.IsActive(appTokenProvider.GetInstallID()); 
				return isActiveInGameSettings;
			}
			set
			{
				// Setting the same value does nothing; switching off clears the queue, switching
				// on calls Register, and both then save via updateBackup. The log shows the value
				// from before the change.
				if(isActiveInGameSettings == value) {
					return;
				}
				Debug.Log( "Is setting is active in game to : " + isActiveInGameSettings);
				isActiveInGameSettings = value;
				if(!isActiveInGameSettings) {
					UnscheduleAll();
				} else {
					Debug.Log("Will register to notifs from is active setter");
					Register();
				}
				updateBackup();
			}
		}

		// Global game active flag
		public bool IsActiveGlobal
		{
			get 
			{ 
				// True only when notifications are enabled both in the game settings and at OS
				// level.
				return IsActiveInGameSettings && IsActiveNative;
			}
		}

		/**
		 * Returns true if the game is able to send notification locally.
		 * If not, tell the player to enable them or use on-demands notifications.
		 */
		public bool IsActiveNative
		{
			// Only platform subclasses set this, as the Android registration callbacks do.
			get 
			{ 
				return isActiveNative; 
			}
		}

		public virtual void Schedule( INotification notification ) {
			if( notification == null ) {
				return;
			}
			// Checks the cached field rather than the getter, so it reflects the last value read
			// or set.
			if(!isActiveInGameSettings) {
				return;
			}
			// A second notification with the same UID is ignored.
			if(!scheduledNotifications.ContainsKey(notification.UID)) {
				scheduledNotifications.Add(notification.UID, notification);
			}
		}

		public virtual void ApplySheduling()
		{
			if( scheduledNotifications != null )
			{
				// Ascending order puts -1 first, then 0, then positive priorities; OrderBy is
				// stable, so equal priorities keep their queue order.
				scheduledNotifications = (from _el in scheduledNotifications orderby _el.Value.Priority ascending select _el).ToDictionary(x => x.Key, x => x.Value);
			}
		}

		public virtual void Register() {
			// Each call counts as one ask: registerCount grows by one, which moves
			// MinVictoriesCountForRegister to its next threshold, and the controller is told.
			RegisterForNotificationTypes (NotificationType.ALERT | NotificationType.BADGE | NotificationType.SOUND);
			registerCount++;
			DispatchEventToController( evtSetUserBackupChanged);
		}

		public string DeviceToken
		{
			get {
				return deviceToken;
			}
		}

		public virtual void UnscheduleAll() {
			// The Android subclass cancels its device notifications before calling this.
			scheduledNotifications.Clear ();
		}

		public override void Dispose ()
		{
			// Cleanup runs only after init; it empties the queue and config map and detaches from
			// the providers so their events no longer reach this object.
			if(_isInit)
			{
				UnscheduleAll();
				scheduledNotifications.Clear ();
				if(dataDb != null) {
					dataDb.Clear();
					dataDb = null;
				}
				if(dbProvider != null) {
					dbProvider.RemoveEventListener( "EVT_COMPLETE" , onDbProviderEvent );
					dbProvider.RemoveEventListener( "EVT_ERROR" , onDbProviderEvent );
					dbProvider = null;
				}
				if(backupProvider != null) {
					backupProvider.RemoveEventListener( "EVT_READY_FOR_GAME_INIT" , checkReady );
					backupProvider = null;
				}
				dates = null;
			}
			base.Dispose ();
		}

		/********************/
		/* Register console */
		/********************/
		private void registerConsoleCommands()
		{
			// Registers one command object per console command name each time InitGameActor passes
			// its init check.
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeRescheduleDateBegin(this));
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeRescheduleDateEnd(this));
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ResetRescheduleDates(this));
		}
	}
}
