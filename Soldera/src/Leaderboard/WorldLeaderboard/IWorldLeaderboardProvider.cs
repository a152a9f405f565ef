/*
 * Declares a world leaderboard with top and neighbor rankings, RefreshData and IsInvalid, plus a
 * Me entry and a territory count.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Leaderboard.WorldLeaderboard
{
	public interface IWorldLeaderboardProvider: IDisposable, ICallActionHandler, IEventDispatcher, IGenericLeaderboardProvider
	{
		List<LeaderboardUser> GetTopRanking();
		
		List<LeaderboardUser> GetNeighborRanking();

		void RefreshData();
		
		bool IsInvalid { get; }

		LeaderboardUser Me { get; }

		int MyTerritoryCount { get; }
	}
}
