/*
 * Adds Invalidate to the local leaderboard provider; the re-listed base interfaces are already
 * inherited through it.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using System;

namespace Leaderboard.LocalLeaderboard
{
	public interface ILocalLeaderboardManager : IDisposable, ICallActionHandler, IEventDispatcher, ILocalLeaderboardProvider, IGenericLeaderboardProvider
	{
		void Invalidate();
	}
}
