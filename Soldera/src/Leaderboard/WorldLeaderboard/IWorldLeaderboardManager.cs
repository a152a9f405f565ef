/*
 * Adds Invalidate to the world leaderboard provider; the re-listed base interfaces are already
 * inherited through it.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using System;

namespace Leaderboard.WorldLeaderboard
{
	public interface IWorldLeaderboardManager : IDisposable, ICallActionHandler, IEventDispatcher, IGenericLeaderboardProvider, IWorldLeaderboardProvider
	{
		void Invalidate();
	}
}
