/*
 * Grade provider that also handles call actions, can be invalidated and tracks the last grade
 * seen.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;

namespace Leaderboard.Grade
{
	public interface IGradeManager : System.IDisposable, ICallActionHandler, IEventDispatcher, IGradeProvider, Leaderboard.IGenericLeaderboardProvider
	{
		void Invalidate();

		int LastGradeSeen { get; }
	}
}
