/*
 * Leaderboard service that sends and retrieves scores and shows one leaderboard or all of them. It
 * keeps a list of ISocialLeaderboardListener objects that can be added, removed one at a time or
 * removed all at once.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;

namespace Social
{
	public interface ISocialLeaderboardProvider : IDisposable, IEventDispatcher
	{
		void RetrieveScore (String leaderboardId);
		void SendScore (String leaderboardId, Int64 score);
		
		#region LeaderBoard
		void ShowLeaderboards();
		void ShowLeaderboard(String leaderboardId);
		#endregion
		
		#region ISocialLeaderboardListener
		List<ISocialLeaderboardListener> GetListeners();
		void AddListener(ISocialLeaderboardListener listener);
		void RemoveListener(ISocialLeaderboardListener listener);
		void RemoveListeners();
		#endregion
	}
}
