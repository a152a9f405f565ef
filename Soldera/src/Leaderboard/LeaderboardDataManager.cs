/*
 * Builds the list of grade definitions from the loaded LeaderboardDb and exposes it to the
 * leaderboard code. The build waits for two things: the database, through its EVT_COMPLETE event,
 * and the localizer, through its ready event. The first build marks the model ready for game init;
 * later builds refill the same lists and dispatch EVT_CHANGE. The minimum territory count for a
 * league comes from the first grade's first subdivision.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Version;
using Leaderboard.Grade;
using Leaderboard;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;

namespace Leaderboard
{
    public class LeaderboardDataManager : BasicModel, IDisposable, ILeaderboardDataProvider
    {
		private IDbProvider _dbManager;
		private ILocalizer _localizer;
		/// <summary>
		/// Both lists hold the same GradeData objects; the interface-typed one is what
		/// GetGradesData enumerates.
		/// </summary>
		private List<IGradeData> _aiGrades;
		private List<GradeData> _aGrades;
		#region LeaderBoard
		
		private static Dictionary<string, int> GRADES_IMAGE;
		
		#endregion
		
		#region ILeaderboardData implementation

		public void InitGameActor (IDbProvider dbProvider, ILocalizer localizer)
		{
			if (_isInit) 
			{
					return;
			}
			_dbManager = dbProvider;
			_dbManager.AddEventListener ("EVT_COMPLETE", _onDbManagerEvent);
			_dbManager.AddEventListener ("EVT_ERROR", _onDbManagerEvent);
			_localizer = localizer;

			InitGameActor ();
			
			// If the database is not loaded yet, the EVT_COMPLETE listener added above triggers
			// the build later.
			if (_dbManager.IsDbLoaded) 
			{
				_buildData ();
			}
		}
		public bool IsReady { get { return IsReadyForGameInit; } }

		public IEnumerator<IGradeData> GetGradesData()
		{
			if (null == _aiGrades)
			{
				// Null until the first build has created the lists.
				return null;
			}
			return _aiGrades.GetEnumerator();
		}
		private int minTerritoryCoutForLeague;
		public int MinTerritoryCoutForLeague
		{
			get { return minTerritoryCoutForLeague; }
		}

		#endregion
		
		public override void Dispose ()
		{
			if (_isInit) 
			{
				_dbManager.RemoveEventListener ("EVT_COMPLETE", _onDbManagerEvent);
				_dbManager.RemoveEventListener ("EVT_ERROR", _onDbManagerEvent);
				_localizer.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _buildData);
			}
			
			base.Dispose ();
		}
		
		private void _onDbManagerEvent (string eventType)
		{
			switch (eventType) {
			case "EVT_COMPLETE":
				_buildData ();
				break;
			case "EVT_ERROR":
				Debug.LogError ("LeaderboardDataManager::_onDbManagerEvent:: Db loading error!");
				break;
			}
		}
		
		private void _buildData ()
		{
			// Removing the listener before possibly adding it again keeps it registered at most
			// once.
			_localizer.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _buildData);
			if (!_localizer.IsReady) {
				_localizer.AddEventListener ("EVT_READY_FOR_GAME_INIT", _buildData);
				return;
			}

			LeaderboardDb _oLeaderboardDb = _dbManager.GetDb<LeaderboardDb> ();

			if (!IsReadyForGameInit)
			{
				_aiGrades = new List<IGradeData>();
				_aGrades = new List<GradeData>();
			}
			else
			{
				_aiGrades.Clear();
				_aGrades.Clear();
			}

			List<Com.NordeVo.Calls.Dto.Grade> lGradesDtoList = null;
			if (null != _oLeaderboardDb && null != _oLeaderboardDb.grade)
			{
				lGradesDtoList = _oLeaderboardDb.grade.grades;
			}
			// A missing database or grade section gives empty lists, yet the build still completes
			// and marks the model ready.
			int iCount = null == lGradesDtoList ? 0 : lGradesDtoList.Count;
			for (int i = 0; i < iCount; i++)
			{
				GradeData gradeData = GradeData.FromDto(lGradesDtoList[i], _localizer);
				_aiGrades.Add(gradeData);
				_aGrades.Add(gradeData); //just for intern usage
			}

			if (_aGrades.Count>0)
			{
				GradeData firstGrade = _aGrades[0];
				// Only the first grade's first subdivision counts. If that entry is null, the
				// previous value (0 at first) stays.
				GradeSubdivisionData subDivisionData = firstGrade.Subdivisions[0];
				if (subDivisionData != null)
				{
					minTerritoryCoutForLeague = subDivisionData.MinimumTerritoriesCount;
				}
			}

			// After a completed build, later database completions no longer trigger a rebuild.
			_dbManager.RemoveEventListener ("EVT_COMPLETE", _onDbManagerEvent);
			if (!IsReadyForGameInit) 
			{
				_setReadyForGameInit ();
			}
			else
			{
				DispatchEvent("EVT_CHANGE");
			}
		}
	}
}
