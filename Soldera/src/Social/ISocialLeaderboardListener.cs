/*
 * Callbacks for showing leaderboards and for sending and retrieving scores. Each score transfer
 * has a start, a success and a failure callback, and the failure callbacks carry an error string.
 */
using System;


using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Social
{
	public interface ISocialLeaderboardListener
	{
		void OnShowLeaderboards();
		void OnShowLeaderboard(String leaderboardId);

		void OnStartSendScore(String leaderboardId, Int64 score);
		void OnSuccessSendScore();
		void OnFailSendScore(String error);

		void OnStartRetrieveScore(String leaderboardId);
		void OnSuccessRetrieveScore(Int64 score);
		void OnFailRetrieveScore(String error);
	}
}
