/*
 * Declares a local leaderboard with top and neighbor rankings, RefreshData and IsInvalid. It also
 * has a settable CurrentType, of the LeaderboardType nested in LocalLeaderboardManager, and
 * current, country and region names.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Leaderboard.LocalLeaderboard
{
	public interface ILocalLeaderboardProvider : IDisposable, ICallActionHandler, IEventDispatcher, IGenericLeaderboardProvider
	{
		List<LeaderboardUser> GetTopRanking();
		
		List<LeaderboardUser> GetNeighborRanking();

		void RefreshData();
		
		bool IsInvalid { get; }

		LocalLeaderboardManager.LeaderboardType CurrentType { get; set; }

		long RegionTerritoryId { get; }

		string CurrentName { get; }

		string CountryName { get; }

		string RegionName { get; }
	}
}
