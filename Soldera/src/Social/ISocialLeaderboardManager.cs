/*
 * Bundles leaderboard lookup, leaderboard callbacks, event dispatch and disposal into one manager
 * contract.
 */
using System;
using Com.NordeVo.Core.Event;

namespace Social
{
	public interface ISocialLeaderboardManager : IDisposable, IEventDispatcher, ISocialLeaderboardProvider, ISocialLeaderboardListener
	{
	}
}
