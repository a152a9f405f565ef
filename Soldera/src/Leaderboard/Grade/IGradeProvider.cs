/*
 * Declares a grade source that also disposes, handles call actions and dispatches events. It looks
 * grades up by global index or by territory count, and reports change flags and the remaining time
 * both as seconds and as a TimeSpan.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Leaderboard.Grade
{
	public interface IGradeProvider : IDisposable, ICallActionHandler, IEventDispatcher, IGenericLeaderboardProvider
	{
		IGrade GetCurrentUserGradeData();

		IGrade GetCurrentUserPreviousGradeData();
		
		IGrade GetGradeDataFromTerritoryCount( int count );

		/// <summary>
		/// Takes a global index, while GetSubGrades takes a grade index, so the two index spaces
		/// differ.
		/// </summary>
		IGrade GetGradeData( int globalIndex );

		List<List<IGrade>> GetAllGrades();

		List<IGrade> GetSubGrades(int gradeIndex );

		List<LeaderboardUser> GetRanking();

		void RefreshData();

		bool IsInvalid { get; }
		bool HasNewGrade { get; }
		bool GradeGotUp { get; }
		bool GradeGotDown { get; }

		void SetCurrentGradePrompted();

		long GetRemainingSeconds();

		TimeSpan GetRemainingTimeSpan();

		LeaderboardUser Me { get; }
	}
}
