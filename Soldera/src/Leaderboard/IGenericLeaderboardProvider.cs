/*
 * Leaderboard source that reports the time elapsed since its last refresh.
 */
using Com.NordeVo.Core.Event;

namespace Leaderboard
{
	public interface IGenericLeaderboardProvider : System.IDisposable, Com.NordeVo.Calls.ICallActionHandler, IEventDispatcher
	{
		int GetElapedTimeSinceLastRefresh();
	}
}
