/*
 * Event payload carrying an influence-point amount, plus the event names used by the add-points
 * controller and by PlayingDay state changes.
 */
using Com.NordeVo.Core.Event;

namespace Influence
{
	public class PlayingDayEvent : IEventData
	{
		public const string EVT_CTR_INFLUENCE_ADD_POINTS 	= "EVT_CTR_INFLUENCE_ADD_POINTS";
		public const string EVT_PLAYING_DAY_IP_CHANGED		= "EVT_PLAYING_DAY_IP_CHANGED";
		public const string EVT_PLAYING_DAY_IP_COLLECTED	= "EVT_PLAYING_DAY_IP_COLLECTED";
		public const string EVT_PLAYING_DAY_ENDED			= "EVT_PLAYING_DAY_ENDED";
		public int InfluencePoints;
	}
}
