/*
 * Names the XP and level events and carries the current level and an XP amount; CmdAddLevelXp
 * reads AddedXp and UserLevelManager fills CurrentLevel.
 */
using Com.NordeVo.Core.Event;

namespace Users
{
	public class UserLevelEvent: IEventData
	{
		/**
		 * Events
		 */ 
		public const string EVT_CTR_ADD_LEVEL_XP = "EVT_CTR_ADD_LEVEL_XP";
		public const string EVT_CURRENT_LEVEL_WAS_REFRESHED = "EVT_CURRENT_LEVEL_WAS_REFRESHED";
		public const string EVT_USER_LEVEL_UP = "EVT_USER_LEVEL_UP";
		public const string EVT_USER_XP_UP = "EVT_USER_XP_UP";

		/**
		 * Public
		 */
		public IUserLevel CurrentLevel;
		public int AddedXp;
	}
}
