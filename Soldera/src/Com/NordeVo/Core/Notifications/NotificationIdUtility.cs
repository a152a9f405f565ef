/*
 * Maps server notification ids to the core NotificationId enum. NotificationData.FromDto uses it
 * to set PurposeId.
 */
using Com.NordeVo.Core.Notifications;

namespace Com.NordeVo.Core.Notifications
{
public static class NotificationIdUtility
{
	
	/// <summary>
	/// Each GAMEACTOR_-prefixed DTO value maps to the core value with the same name minus that
	/// prefix. Adding a DTO value means adding a case here; otherwise it falls to NONE.
	/// </summary>
	public static NotificationId FromDto (Com.NordeVo.Calls.Dto.NotificationId dto) {
		switch( dto ) { 
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_SCOUT_READY: 
			return NotificationId.NOTIFICATION_LOCAL_SCOUT_READY; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_ATTACK_READY: 
			return NotificationId.NOTIFICATION_LOCAL_ATTACK_READY; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE: 
			return NotificationId.NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE: 
			return NotificationId.NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE: 
			return NotificationId.NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE: 
			return NotificationId.NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_TASK_COMPLETE: 
			return NotificationId.NOTIFICATION_LOCAL_TASK_COMPLETE; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_TASK_REFRESHED: 
			return NotificationId.NOTIFICATION_LOCAL_TASK_REFRESHED; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT: 
			return NotificationId.NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT: 
			return NotificationId.NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT: 
			return NotificationId.NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY: 
			return NotificationId.NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1: 
			return NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2: 
			return NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3: 
			return NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4: 
			return NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4; 
			
			
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5: 
			return NotificationId.NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5; 
			
			
		// Mapped like the other ids, although no scheduling pass above requests this id.
		case Com.NordeVo.Calls.Dto.NotificationId.GAMEACTOR_NOTIFICATION_LOCAL_STARTER_PACK_END: 
			return NotificationId.NOTIFICATION_LOCAL_STARTER_PACK_END; 
			
		// Any unlisted value, including DTO values added later, becomes NONE rather than throwing,
		// so callers should treat NONE as unrecognised.
		default:  
			return NotificationId.NONE;
		}
	}
}
}
