/*
 * Turns the current game state into a batch of local notifications each time an event arrives.
 * HandleEvent runs ten scheduling passes in a fixed order. Each pass reads one provider or a fixed
 * calendar, usually picks the soonest item of its kind, and passes what a create method returns to
 * the scheduler. Every create method loads the config for its notification id and ends in one of
 * the two createNotification overloads. These turn a delay or a date into a fire date, and return
 * null for past times, missing config, or non-postponable times inside the sleep window.
 * ApplySheduling runs once after all passes have queued their notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using Com.NordeVo.Core.Notifications;

using SOLDERA.Primitive;
using SOLDERA.Map;
using SOLDERA.Timer;

using HQ;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Influence;
using Boss;
using ZombieAttacks;
using Activities;
using Troops;
using Com.NordeVo.Utility;


namespace Com.NordeVo.Core.Notifications
{
	class CmdScheduleLocalNotifications : BasicController
	{
		// private providers
		private IActivityProvider activityProvider;
		private ITroopLogicProvider troopsProvider;
		private IHQInventoryProvider hqInventory;
		private IMapLogicProvider mapInventory;
		private INotificationScheduler scheduler;
		private IZombieBossProvider zombieBossProvider;
		/// <summary>
		/// Filled lazily by _notifConfigProvider; read it through that property so the lookup
		/// happens on first use.
		/// </summary>
		private INotificationConfigProvider __notifConfigProvider;
		/// <summary>
		/// Keys pair a string with an int; the constructor registers two entries.
		/// </summary>
		private Dictionary<KeyValuePair<string,int>, string> purposeIdToActionId = new Dictionary<KeyValuePair<string,int>, string>();
		/// <summary>
		/// Scratch buffer shared by the create methods that inject names and levels. Each method
		/// fills it, reads it with GetParameters and clears it, so it is empty again before the
		/// next notification is built.
		/// </summary>
		private StringParameters stringParameters = StringParameters.Create();



		/// <summary>
		/// Keeps the scheduler and the map, HQ, troop, boss and activity providers until Dispose
		/// nulls them.
		/// </summary>
		public CmdScheduleLocalNotifications( INotificationScheduler i_scheduler,

			IMapLogicProvider i_mapInventory,
			IHQInventoryProvider i_hqInventory,
			ITroopLogicProvider i_troopsProvider,
			IPlayingDayProvider i_influenceProvider,
			IZombieNightProvider i_zombieNightProvider,
            IZombieBossProvider i_zombieBossProvider,
            IActivityProvider i_activityProvider) : base()
		{
			activityProvider = i_activityProvider;
			troopsProvider = i_troopsProvider;
			hqInventory = i_hqInventory;
			mapInventory = i_mapInventory;
			zombieBossProvider = i_zombieBossProvider;
			scheduler = i_scheduler;

			// Dictionary.Add throws on a duplicate key, so each purpose pair can be registered
			// only once.
			purposeIdToActionId.Add( NotificationPurposeIds.NOTIFY_SCOUT_IS_READY, NotificationActionIds.ACTION_MAP_SEE_SCOUT_READY );
			purposeIdToActionId.Add( NotificationPurposeIds.NOTIFY_UPGRADE_BUILDING_IS_READY, NotificationActionIds.ACTION_HQ_SEE_BUILDING_UPGRADED );
		}

		/// <summary>
		/// Fetches the provider from Plugin.Instance on first access and caches it; a null result
		/// is not cached, so later reads ask again.
		/// </summary>
		private INotificationConfigProvider _notifConfigProvider
		{
			get
			{
				if( __notifConfigProvider != null )
				{
					return __notifConfigProvider;
				}
				
				return __notifConfigProvider = Plugin.Instance.GetGameActor<INotificationConfigProvider>();
			}
		}
		
		/// <summary>
		/// eventType and data are not read: any event reschedules the whole set. Nothing happens
		/// while the scheduler is null (as after Dispose) or no config provider can be found.
		/// </summary>
		public override void HandleEvent(string eventType, IEventData data)
		{
			if( scheduler == null ) 
			{
				return;
			
			}

			if( _notifConfigProvider == null)
			{
				return;
			}
			
			ScheduleUpgradedBuilding();
			ScheduleUpgradedVehicle();
			ScheduleVehiclesMoving();
			ScheduleTroopUpgraded();
			ScheduleImminentNestAndBossAttacks();   
			ScheduleImminentZNA();
			ScheduleCompletedTasks();
			ScheduleRefreshedTasks();
			ScheduleDailyInfluenceReward();
			ScheduleLongTimeNoSees();

			// Called once, after every pass has queued its notifications, so the scheduler applies
			// the batch as a whole.
			scheduler.ApplySheduling();
		
		}

		#region private ScheduleMethods

		/// <summary>
		/// The provider exposes a single upgrading building, and its remaining upgrade time becomes
		/// the delay.
		/// </summary>
		private void ScheduleUpgradedBuilding()
		{
			if (mapInventory != null)
			{
				IBuildingOwned upgraded = mapInventory.OwnedBuildingCurrentlyUpgrading;

				if(upgraded != null)
				{
					scheduler.Schedule( createBuildingUpgradedNotification( upgraded ) );
				}
			}
		}

		private void ScheduleUpgradedVehicle()
		{
			if (hqInventory != null)
			{
				IVehicleOwned upgraded = hqInventory.OwnedVehicleCurrentlyUnderContruction;
				
				if(upgraded != null)
				{					
					// RV upgrades use their own config id and inject only the level; every other
					// vehicle type injects a name and a level.
					if(upgraded.Type == VehicleType.RV)
					{
						scheduler.Schedule( createRvUpgradedNotification( upgraded ) );
					}
					else
					{
						scheduler.Schedule( createVehicleUpgradedNotification( upgraded ) );
					}
				}
			}
		}

		/// <summary>
		/// Announces only the earliest arrival per type, so at most one scout and one troop
		/// transport notification; other vehicle types are ignored. Example: scouts due in 300 s
		/// and 120 s schedule only the 120 s one. The strict less-than keeps the first one seen on
		/// a tie.
		/// </summary>
		private void ScheduleVehiclesMoving()
		{
			if ( mapInventory != null )
			{
				// find existing vehicles 
				IEnumerator<IVehicleComing> allVehiclesComingIterator = mapInventory.AllVehiclesComing;

				if( allVehiclesComingIterator != null )
				{
					IVehicleOwned faster_scout = null;
					IVehicleOwned faster_troopVehicle = null;

					// find for each type the fastest one
					allVehiclesComingIterator.Reset();

					while( allVehiclesComingIterator.MoveNext() ) 
					{
						IVehicleOwned vehicleIterator = allVehiclesComingIterator.Current.Vehicle;

						// Entries that carry no vehicle are skipped.
						if( vehicleIterator == null )
						{
							continue;
						}
							
						if( vehicleIterator.Type == VehicleType.SCOUT )
						{
							if ( faster_scout == null || vehicleIterator.RemainingTravelTimeInSeconds < faster_scout.RemainingTravelTimeInSeconds ) 
							{
								faster_scout = vehicleIterator;
							}
						}

						else if( vehicleIterator.Type ==  VehicleType.TROOPS_TRANSPORT )
						{
							if ( faster_troopVehicle == null || vehicleIterator.RemainingTravelTimeInSeconds < faster_troopVehicle.RemainingTravelTimeInSeconds ) 
							{
								faster_troopVehicle = vehicleIterator;
							}
						}
					}
					
					// schedule
					if(faster_scout != null)
					{
						scheduler.Schedule( createScoutArrivedNotification( faster_scout ) );
					}
						
					if(faster_troopVehicle != null)
                    {
						scheduler.Schedule( createTroopsArrivedNotification( faster_troopVehicle ) );

					}
				}
			}
		   
		}

		private void ScheduleTroopUpgraded()
		{
			if (troopsProvider != null)
			{
				ITroop upgraded = troopsProvider.TroopCurrentlyUpgrading;
				
				if (upgraded != null)
				{
					scheduler.Schedule( createTroopsUpgradedNotification( upgraded ) );
				}
			}
		}



		/// <summary>
		/// Two independent parts: the nest activity whose countdown ends soonest, then the current
		/// boss.
		/// </summary>
		private void ScheduleImminentNestAndBossAttacks()
		{
			if (activityProvider != null)
			{
				IEnumerator<IActivity> activitiesIterator = activityProvider.AllActivities;
				
				if( activitiesIterator != null)
				{
					IActivity fastest_attackToComeActivity = null;
				
					// find the fastest activity
					activitiesIterator.Reset();

					while( activitiesIterator.MoveNext()) 
					{
						IActivity activityIterator = activitiesIterator.Current;

						if( activityIterator == null )
						{
							continue;
						}
						
						// Only NEST_LOCATED activities that have a countdown take part, compared
						// by the seconds left on each countdown.
						if (activityIterator.ActivityType == ActivityType.NEST_LOCATED && activityIterator.ActivityCountdown != null )
						{
							if( fastest_attackToComeActivity == null || activityIterator.ActivityCountdown.GetTimeSpanToEnd().TotalSeconds < fastest_attackToComeActivity.ActivityCountdown.GetTimeSpanToEnd().TotalSeconds ) 
							{
								fastest_attackToComeActivity = activityIterator;
							}
						}

					}
					
					// schedule
					if(fastest_attackToComeActivity != null)
					{
						scheduler.Schedule( createImminentNestAttackNotification( fastest_attackToComeActivity.ActivityCountdown ) );
					}
				}
			}


			// Looks up the boss territory by the provider's current territory id and schedules
			// only if that territory's enemy is still a zombie boss with a countdown.
			if ( zombieBossProvider.CurrentBossData != null )
			{
				ITerritory ZombieBossTerritory = mapInventory.GetTerritory( zombieBossProvider.CurrentBossTerritoryId );
				
				if( ZombieBossTerritory.Enemy != null && ZombieBossTerritory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && ZombieBossTerritory.Enemy.EnemyCountdown != null)
				{
					scheduler.Schedule( createImminentBossAttackNotification ( ZombieBossTerritory.Enemy.EnemyCountdown ) );
				}
			}
				
		}

		/// <summary>
		/// Does not depend on game state: one notification for each day offset from 1 through 7,
		/// all built with the time arguments 19, 0, 0.
		/// </summary>
		private void ScheduleImminentZNA()
		{
			// Each created notification is passed to the scheduler.
			for(int i = 1; i < 8; i++) {
                scheduler.Schedule( createZombieNightAttackNotification(i) );
			}
		}


		/// <summary>
		/// Picks the running territory task with the smallest positive remaining time among owned
		/// buildings; tasks at zero or below are never chosen.
		/// </summary>
		private void ScheduleCompletedTasks()
		{
			// find completed tasks
			if (mapInventory != null)
			{
				IEnumerator<IBuildingOwned> buldingsIt = mapInventory.AllOwnedBuildings;
				ITaskTimed fastest_taskCompleted = null;
				
				buldingsIt.Reset();
				
				while(buldingsIt.MoveNext())
				{
					if( buldingsIt.Current.Territory!=null && buldingsIt.Current.Territory.RunningTask != null )
					{
						ITaskTimed taskIterator = buldingsIt.Current.Territory.RunningTask;
						
						// The remaining-time test comes before the comparison, so the comparison
						// is only reached once a candidate exists.
						if( fastest_taskCompleted == null && taskIterator.RemainingTaskTimeInSeconds > 0 )
						{
							fastest_taskCompleted = taskIterator;
						}
						else if( taskIterator.RemainingTaskTimeInSeconds > 0 && taskIterator.RemainingTaskTimeInSeconds < fastest_taskCompleted.RemainingTaskTimeInSeconds )
						{
							fastest_taskCompleted = taskIterator;
						}
					}
				}
				
				// schedule  
				if(fastest_taskCompleted != null && fastest_taskCompleted.TaskCountdown != null)
				{
					// The countdown check above is needed because createTaskCompletedNotification
					// reads the delay from TaskCountdown, not from RemainingTaskTimeInSeconds.
					scheduler.Schedule( createTaskCompletedNotification( fastest_taskCompleted ) );
				}
			}
		}

		/// <summary>
		/// Zero means "nothing found" both for a territory and for the result. Example: territories
		/// reporting 0, 900 and 400 seconds schedule one notification at 400.
		/// </summary>
		private void ScheduleRefreshedTasks()
		{
			// find refreshed task list
			if (mapInventory != null)
			{
				IEnumerator<IBuildingOwned> buldingsIt = mapInventory.AllOwnedBuildings;
				int fastest_taskRefreshed = 0;
				
				buldingsIt.Reset();
				
				while(buldingsIt.MoveNext())
				{
					ITerritory TerritoryIterator = buldingsIt.Current.Territory;

					if( TerritoryIterator != null && TerritoryIterator.RemainingTimeInSecondsToNextTasksList != 0 )
					{
						if( fastest_taskRefreshed == 0)
						{
							fastest_taskRefreshed = TerritoryIterator.RemainingTimeInSecondsToNextTasksList;
						}
						else if( TerritoryIterator.RemainingTimeInSecondsToNextTasksList < fastest_taskRefreshed )
						{
							fastest_taskRefreshed = TerritoryIterator.RemainingTimeInSecondsToNextTasksList;
						}
					}
				}
				
				// schedule 
				if( fastest_taskRefreshed != 0 )
				{
					scheduler.Schedule( createTaskListRefreshedNotification( fastest_taskRefreshed ) );
				}
			}
		}
		
		
		/// <summary>
		/// Seven notifications, for day offsets 1 through 7, whatever the game state.
		/// </summary>
		private void ScheduleDailyInfluenceReward()
		{
			for(int i = 1; i < 8; i++) {
				Notification_Base daily_reward_notif = createDailyInfluenceRewardNotification( i );
				scheduler.Schedule( daily_reward_notif );				
			}
		}

		/// <summary>
		/// Five reminders at day offsets 3, 5, 10, 20 and 30, each with the time arguments 17, 0,
		/// 0. The postponable flag is null-checked here because GetData may return null;
		/// createNotification then returns null for that entry.
		/// </summary>
		private void ScheduleLongTimeNoSees()
		{
			if(_notifConfigProvider == null)
				return;

			NotificationData data1 = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1);
			scheduler.Schedule( this.createNotification(data1, DateUtils.GetDaysFromNowDateTimeAt( 3,17,0,0), data1 != null && data1.IsPostponable));

			NotificationData data2 = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2);
			scheduler.Schedule( this.createNotification(data2, DateUtils.GetDaysFromNowDateTimeAt( 5,17,0,0), data2 != null && data2.IsPostponable));
			
			NotificationData data3 = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3);
			scheduler.Schedule( this.createNotification(data3, DateUtils.GetDaysFromNowDateTimeAt( 10,17,0,0), data3 != null && data3.IsPostponable));
			
			NotificationData data4 = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4);
			scheduler.Schedule( this.createNotification(data4, DateUtils.GetDaysFromNowDateTimeAt( 20,17,0,0), data4 != null && data4.IsPostponable));
			
			NotificationData data5 = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5);
			scheduler.Schedule( this.createNotification(data5, DateUtils.GetDaysFromNowDateTimeAt( 30,17,0,0), data5 != null && data5.IsPostponable));
			
		}
		
		#endregion

		#region private NotificationCreators

		private Notification_Base createBuildingUpgradedNotification( IBuildingOwned upgradedBuilding )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE);
			// Delay is the building's remaining upgrade time; zero or less yields no notification.
			int time = upgradedBuilding.RemainingTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			return createNotification( data, time, data.IsPostponable );
		}


		private Notification_Base createVehicleUpgradedNotification( IVehicleOwned upgradedVehicle )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE);
			int time = upgradedVehicle.RemainingTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			Notification_Base notif = createNotification( data, time, data.IsPostponable );


			// Add additionnal string to notification
			if (upgradedVehicle != null)
			{				
				if(upgradedVehicle.Description != null)
                {
                    // The description title fills the vehicle name. The level is LevelIndex plus
                    // one, so index 0 appears as 1.
                    stringParameters.AddValue(upgradedVehicle.Description.Title, StringParametersTags.VEHICLE_NAME);
                }
				stringParameters.AddValue(upgradedVehicle.LevelIndex+1, StringParametersTags.VEHICLE_LEVEL);

				string[] paramList = stringParameters.GetParameters();

				// The body is replaced only when parameters exist; otherwise it keeps the
				// LocalizedText copied by InitNotification.
				if(notif != null && paramList != null && paramList.Length > 0) 
				{
					notif.AlertBody = StringUtility.InjectVars( data.LocalizedText, paramList );
				}

				// Required because the buffer is a shared field; without it the next notification
				// would get these values too.
				stringParameters.Clear();
			}

						
			return notif;
		}

		private Notification_Base createRvUpgradedNotification( IVehicleOwned upgradedVehicle )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE);
			int time = upgradedVehicle.RemainingTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			Notification_Base notif = createNotification( data, time, data.IsPostponable );
			
			
			// Add additionnal string to notification
			if (upgradedVehicle != null)
			{


				// RV notifications carry only the level, shown as LevelIndex plus one.
				stringParameters.AddValue(upgradedVehicle.LevelIndex + 1, StringParametersTags.RV_LEVEL);

				string[] paramList = stringParameters.GetParameters();
				
				if(notif != null && paramList != null && paramList.Length > 0) 
				{
					notif.AlertBody = StringUtility.InjectVars( data.LocalizedText, paramList );
				}
				
				stringParameters.Clear();
			}
			
			
			return notif;
		}

		private Notification_Base createScoutArrivedNotification( IVehicleOwned scout )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_SCOUT_READY);
			// Delay is the scout's remaining travel time.
			int time = scout.RemainingTravelTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			return createNotification( data, time, data.IsPostponable );
		}

		private Notification_Base createTroopsArrivedNotification( IVehicleOwned troopsVehicle )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_ATTACK_READY);
			// Delay is the transport's remaining travel time.
			int time = troopsVehicle.RemainingTravelTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			return createNotification( data, time, data.IsPostponable );
		}

		private Notification_Base createImminentNestAttackNotification( Countdown countdown )
		{
			if(_notifConfigProvider == null)
				return null;

			if(countdown == null)
			{
				return null;
			}

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT);
			// Fires halfway through the remaining countdown: 3600 s left gives a delay of 1800 s.
			// The int cast drops fractions.
			int time = (int)(countdown.GetTimeSpanToEnd().TotalSeconds/2);
			
			if(data == null)
			{
				return null;
			}
			
			return createNotification( data, time, data.IsPostponable );
		}

        private Notification_Base createImminentBossAttackNotification(Countdown countdown)
        {
            if (_notifConfigProvider == null)
                return null;

            if (countdown == null)
            {
                return null;
            }

            NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT);
            // Fires one hour before the countdown ends: 5400 s left gives 1800 s. With an hour or
            // less left the delay is zero or negative, and createNotification returns null.
            int time = (int)(countdown.GetTimeSpanToEnd().TotalSeconds) - 60 * 60;

            if (data == null)
            {
                return null;
            }

            Notification_Base notif = createNotification(data, time, data.IsPostponable);

            // Add additionnal string to notification
            if ( zombieBossProvider.CurrentBossData != null )
            {
                if (zombieBossProvider.CurrentBossData.BossName != null)
                {
                    // The boss name is injected only when the boss data has one.
                    stringParameters.AddValue(zombieBossProvider.CurrentBossData.BossName, StringParametersTags.ZOMBIE_BOSS_NAME);
                }

                string[] paramList = stringParameters.GetParameters();
                
                if (notif != null && paramList != null && paramList.Length > 0)
                {
                    notif.AlertBody = StringUtility.InjectVars(data.LocalizedText, paramList);
                }

                stringParameters.Clear();
            }

            return notif;
        }

		private Notification_Base createTroopsUpgradedNotification( ITroop upgradedTroop )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE);
			int time = upgradedTroop.RemainingTimeInSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			Notification_Base notif = createNotification( data, time, data.IsPostponable );
			
			
			// Add additionnal string to notification
			if (upgradedTroop != null)
			{

				if(upgradedTroop.Description != null)
                {
                    stringParameters.AddValue(upgradedTroop.Description.Title, StringParametersTags.FIGHTER_NAME);
                }
				// The description title fills the fighter name; the level is LevelIndex plus one.
				stringParameters.AddValue(upgradedTroop.LevelIndex+1, StringParametersTags.FIGHTER_LEVEL);
				
				string[] paramList = stringParameters.GetParameters();
				
				if(notif != null && paramList != null && paramList.Length > 0) 
				{
					notif.AlertBody = StringUtility.InjectVars( data.LocalizedText, paramList);
				}
				
				stringParameters.Clear();
			}
			
			
			return notif;
		}

		private Notification_Base createZombieNightAttackNotification( int daysFromToday ) 
        {
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT);
			// The fire date comes from the day offset and the time arguments 19, 0, 0.
			DateTime fireDate = DateUtils.GetDaysFromNowDateTimeAt( daysFromToday,19,0,0 );

			if(data == null)
			{
				return null;
			}

			
			return createNotification( data, fireDate, data.IsPostponable );
		}

        private Notification_Base createDailyInfluenceRewardNotification(int daysFromToday)
        {
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY);

			if(data == null)
			{
				return null;
			}

            // The config's PostponeEndTime is passed as the hour argument.
            DateTime fireDate = DateUtils.GetDaysFromNowDateTimeAt(daysFromToday, data.PostponeEndTime, 0, 0);

            return createNotification(data, fireDate, data.IsPostponable);
        }

		private Notification_Base createTaskCompletedNotification( ITaskTimed task )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_TASK_COMPLETE);
			// Delay is the whole seconds left on the task countdown.
			int time = (int)task.TaskCountdown.GetTimeSpanToEnd().TotalSeconds;
			
			if(data == null)
			{
				return null;
			}
			
			return createNotification( data, time, data.IsPostponable );
		}
		
		private Notification_Base createTaskListRefreshedNotification( int time )
		{
			if(_notifConfigProvider == null)
				return null;

			NotificationData data = _notifConfigProvider.GetData(NotificationId.NOTIFICATION_LOCAL_TASK_REFRESHED);
			
			if(data == null)
			{
				return null;
			}
			
			return createNotification( data, time, data.IsPostponable );
		}

		/// <summary>
		/// Relative overload: a delay of zero or less gives null. Otherwise the fire date is now
		/// plus the delay (90 gives 90 s from now), and the date overload does the rest.
		/// </summary>
		private Notification_Base createNotification( NotificationData data, int remainingTimeInSeconds, bool rescheduleIfInSafeZone )
		{
			if( remainingTimeInSeconds <= 0 )
			{
				return null;
			}

			return createNotification( data, System.DateTime.Now.Add( System.TimeSpan.FromSeconds( (double)remainingTimeInSeconds ) ), rescheduleIfInSafeZone );
		}

		private Notification_Base createNotification( NotificationData data, System.DateTime dateTime, bool rescheduleIfInSafeZone )
		{
			// Past dates give null before the config is even checked.
			if( dateTime < System.DateTime.Now )
			{
				return null;
			}

			if( data == null )
			{
				return null;
			}

			// The static overrides on NotificationScheduler_Base replace the config's sleep window
			// whenever they are not -1.
			int notificationPostponeEndTime = NotificationScheduler_Base.forcePostponeEnd == -1 ? data.PostponeEndTime : NotificationScheduler_Base.forcePostponeEnd;
			int notificationPostponeStartTime = NotificationScheduler_Base.forcePostopneStart == -1 ? data.PostponeStartTime : NotificationScheduler_Base.forcePostopneStart;

			// Non-postponable notifications inside the sleep window are dropped; postponable ones
			// go on, and GetSleepSafeDateTime moves their fire date.
			if( !rescheduleIfInSafeZone && DateUtils.IsInSleepSafeZone( dateTime, notificationPostponeEndTime,notificationPostponeStartTime ) )
			{
				return null;
			}

			Notification_Base notification = new Notification_Base();
            // When forcePostponeEnd is set, it also replaces the postpone hour.
            int notificationPostponeHour = NotificationScheduler_Base.forcePostponeEnd == -1 ? data.PostponeHour : NotificationScheduler_Base.forcePostponeEnd;

            notification.InitNotification( data, DateUtils.GetSleepSafeDateTime( dateTime, notificationPostponeHour, notificationPostponeEndTime, notificationPostponeStartTime ) );						

			return notification;
		}
		#endregion
		
		/// <summary>
		/// After this, HandleEvent returns at once because the scheduler is null.
		/// </summary>
		public override void Dispose ()
		{
			activityProvider = null;
			troopsProvider = null;
			hqInventory = null;
			mapInventory = null;
			scheduler = null;
			zombieBossProvider = null;
            __notifConfigProvider = null;

			base.Dispose ();
		}

	}
}
