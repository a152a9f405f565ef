/*
 * Carries a leaderboard id and score along with the names of the request and outcome events.
 * SocialLeaderboardManager reuses one instance for every dispatch, so handlers see only the latest
 * values.
 */
using Com.NordeVo.Core.Event;

namespace Social {
	public class SocialLeaderboardEvent : IEventData
	{
		/**
		 * Event
		 */
		public const string EVT_SCORE_SEND_STARTED = "EVT_SCORE_SEND_STARTED";
		public const string EVT_SCORE_SEND_SUCCEED = "EVT_SCORE_SEND_SUCCEED";
		public const string EVT_SCORE_SEND_FAILED = "EVT_SCORE_SEND_FAILED";
		public const string EVT_SCORE_RETRIEVE_STARTED = "EVT_SCORE_RETRIEVE_STARTED";
		public const string EVT_SCORE_RETRIEVE_SUCCEED = "EVT_SCORE_RETRIEVE_SUCCEED";
		public const string EVT_SCORE_RETRIEVE_FAILED = "EVT_SCORE_RETRIEVE_FAILED";
		public const string EVT_CTRL_SCORE_SEND = "EVT_CTRL_SCORE_SEND";
		public const string EVT_CTRL_SCORE_REGISTERED = "EVT_CTRL_SCORE_REGISTERED";

		/**
		 * Public
		 */
		public string LeaderboardId;
		public long Score;
	}
}
