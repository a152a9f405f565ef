/*
 * Event data type that holds the names of the world leaderboard success and error events and
 * carries no payload.
 */
using Com.NordeVo.Core.Event;

namespace Leaderboard.WorldLeaderboard
{
	internal class WorldLeaderboardEvent : IEventData
	{
		public const string EVT_WORLD_LEADERBOARD_DATA_REFRESHED = "EVT_WORLD_LEADERBOARD_DATA_REFRESHED";
		public const string EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR = "EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR";
		
		public WorldLeaderboardEvent ()
		{
		}
	}
}
