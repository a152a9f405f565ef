/*
 * Leaderboard configuration: readiness, a grade data sequence and the minimum territory count for
 * a league.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;

namespace Leaderboard
{
	public interface ILeaderboardDataProvider : System.IDisposable, IEventDispatcher
	{
		bool IsReady { get; }
		IEnumerator<Grade.IGradeData> GetGradesData();
		int MinTerritoryCoutForLeague { get; }
	}
}
