/*
 * Manages the grade ladder and the user's place on it. Once both the leaderboard data and user
 * backup providers are ready, initGrade flattens every grade's subdivisions into one globally
 * indexed list, also kept grouped per grade, and loads the last grade the user has seen. Each
 * valid server answer updates the previous and current global grade indices and the leaderboard
 * info, and fires change events when the index moves. Comparing the seen index with the current
 * one drives the new, up and down flags until SetCurrentGradePrompted catches them up.
 */
using System.Collections.Generic;

using SOLDERA.Map;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Com.NordeVo.Dates;
using System;

using Quests;
using UnityEngine;

namespace Leaderboard.Grade
{
	public class GradeManager : GenericLeaderboardManager, IGradeManager, IGradeProvider
	{
		public const string UNDEFINED_USER_ID						= "";
		/// <summary>
		/// Static, so it is shared by all instances. It is set from the most recent answer that
		/// carried a leaderboard.
		/// </summary>
		public static string UserID
		{
			get { return userID; }
		} static string userID = string.Empty;

		GradeSubdivisionData defaultGradeSubdivision;
		/// <summary>
		/// -1 means no index is known yet. GetGradeData maps any negative index to
		/// defaultGradeSubdivision.
		/// </summary>
		int userPreviousGlobalGradeIndex							= -1;
		int userCurrentGlobalGradeIndex								= -1;
		int lastUserGradeSeen										= -1;
		public bool HasNewGrade
		{
			get
			{
				return (lastUserGradeSeen != userCurrentGlobalGradeIndex);
			}
		}
		/// <summary>
		/// For example, with 2 seen and 5 current, HasNewGrade and GradeGotUp are true and
		/// GradeGotDown is false.
		/// </summary>
		public bool GradeGotUp
		{
			get
			{
				return (userCurrentGlobalGradeIndex > lastUserGradeSeen);
			}
		}
		public bool GradeGotDown
		{
			get
			{
				return (userCurrentGlobalGradeIndex < lastUserGradeSeen);
			}
		}
		public int LastGradeSeen
		{
			get
			{
				return lastUserGradeSeen;
			}
		}

		List<IGradeSubdivisionData> gradeSubdivisions				= new List<IGradeSubdivisionData>();
		
		List<List<IGrade>> iGrades									= new List<List<IGrade>>();


		protected override void init()
		{
			// Listens on both providers and also tries at once. initGrade returns early until both
			// are ready, so whichever becomes ready last triggers the build.
			leaderboardDataProvider.AddEventListener(GameActorEvent.READY_FOR_GAME_INIT, initGrade);
			_userBackupProvider.AddEventListener(GameActorEvent.READY_FOR_GAME_INIT, initGrade);
			initGrade();

			successEvent = GradeEvent.EVT_GRADE_DATA_REFRESHED;
			errorEvent = GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR;
			callActionGetter = CallActionsUtility.Instance.BuildGetLeaderboardGrade;
		}

		protected override bool IsValidAnswer (CallActionOut result)
		{
			return (result.get_leaderboard_grade != null);
		}

		void initGrade()
		{
			if (!leaderboardDataProvider.IsReady)
			{
				return;
			}
			
			if (!_userBackupProvider.IsReady)
			{
				return;
			}
				
			// Removing both listeners keeps the build to one pass. A second pass would append
			// duplicate entries to gradeSubdivisions and iGrades.
			leaderboardDataProvider.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, initGrade);
			_userBackupProvider.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, initGrade);

			//		GradeSubdivision
			IEnumerator<IGradeData> grades = leaderboardDataProvider.GetGradesData();
			grades.Reset();
			int globalIndex = 0;
			int gradeIndex = 0;			
			// For example, grades with 3 and 2 subdivisions give global indices 0 to 4, grade
			// indices 0 and 1, and subdivision indices 0 to 2 and 0 to 1.
			while (grades.MoveNext())
			{
				IEnumerator<IGradeSubdivisionData> subdivisions = grades.Current.GetSubdivisions();
				int subdivisionIndex = 0;
				List<IGrade> iGradeChild = new List<IGrade>();
				subdivisions.Reset();
				while (subdivisions.MoveNext())
				{
					subdivisions.Current.setIndices(gradeIndex, subdivisionIndex, globalIndex);
					// Subdivisions find their neighbours through this manager, so it has to be set
					// before PreviousGrade or NextGrade is read.
					subdivisions.Current.setManager(this);
					gradeSubdivisions.Add(subdivisions.Current);
					iGradeChild.Add(subdivisions.Current as IGrade);
					
					++subdivisionIndex;
					++globalIndex;
				}
				iGrades.Add(iGradeChild);
				++gradeIndex;
			}
				
			lastUserGradeSeen = _userBackupProvider.UserBackup.LastGradeSeen;

			LeaderboardIsReady();
		}

		public void SetCurrentGradePrompted()
		{
			// The prompted event is dispatched every time. The backup-changed controller event is
			// sent only when the seen index actually changed.
			bool hadNewGrade = (lastUserGradeSeen != userCurrentGlobalGradeIndex);
			lastUserGradeSeen = userCurrentGlobalGradeIndex;
			DispatchEvent(GradeEvent.EVT_GRADE_CHANGE_PROMPTED);
			if (hadNewGrade)
				DispatchEventToController(_setUserBackupChangedEvent);
			Debug.LogWarning("SetCurrentGradePrompted");
		}
		
		public IGrade GetCurrentUserGradeData()
		{
			return GetGradeData(userCurrentGlobalGradeIndex);
		}
		
		public IGrade GetCurrentUserPreviousGradeData()
		{
			return GetGradeData(userPreviousGlobalGradeIndex);
		}

		/// <summary>
		/// Returns the first subdivision in ladder order whose range contains count, or null if
		/// none does. A maximum of -1 marks the open-ended top rung. For example, 12 matches a rung
		/// with minimum 10 whose next rung starts at 20, since its maximum is 19.
		/// </summary>
		public IGrade GetGradeDataFromTerritoryCount(int count)
		{
			List<List<IGrade>> iGrades = GetAllGrades();
			foreach (List<IGrade> child in iGrades)
			{
				foreach (IGrade iGrade in child)
				{
					if (count >= iGrade.MinimumTerritoriesCount
					    && (count <= iGrade.MaximumTerritoriesCount || iGrade.MaximumTerritoriesCount == -1))
					{
						return iGrade;
					}
				}
			}
			return null;
		}

		public IGrade GetGradeData(int globalIndex)
		{
			if (globalIndex < 0)
			{
				return defaultGradeSubdivision;
			}
			else if (globalIndex >= gradeSubdivisions.Count)
			{
				// Past the last subdivision, null is returned.
				return null;
			}
			else
			{
				return gradeSubdivisions[globalIndex] as IGrade;
			}
		}

		public List<List<IGrade>> GetAllGrades()
		{
			return iGrades;
		}

		public List<IGrade> GetSubGrades(int gradeIndex)
		{
			if (iGrades == null || iGrades.Count == 0)
			{
				return null;
			}

			// Returns null when no grades are loaded or the index is past the last grade.
			if(gradeIndex >= iGrades.Count)
			{
				return null;
			}
			return iGrades[gradeIndex];
		}

		public List<LeaderboardUser> GetRanking()
		{
			if (Leaderboard == null)
				return null;
			else
				return Leaderboard.topUsers;
		}
		public LeaderboardUser Me
		{
			get
			{
				return Leaderboard == null ? null : Leaderboard.Me;
			}
		}
		public long GetRemainingSeconds()
		{
			// Returns 0 when no grade leaderboard has been received yet.
			if (!(Leaderboard is LeaderboardGradeInfo))
				return 0;
			return (Leaderboard as LeaderboardGradeInfo).GetRemainingSeconds();
		}
		public TimeSpan GetRemainingTimeSpan()
		{
			if (!(Leaderboard is LeaderboardGradeInfo))
				return DateUtils.GetSecondsToTimeSpan(0);
			return (Leaderboard as LeaderboardGradeInfo).GetRemainingTimeSpan();
		}

		#region
		protected override void CallActionSuccess(CallActionOut result)
		{
			// The change is computed before the overwrite. The previous index is replaced even
			// when the value is unchanged, so after such a refresh previous equals current.
			bool gradeIndexHasChanged = userCurrentGlobalGradeIndex != result.get_leaderboard_grade.grade_index;
			userPreviousGlobalGradeIndex = userCurrentGlobalGradeIndex;
			userCurrentGlobalGradeIndex = result.get_leaderboard_grade.grade_index;
			
			// Without a leaderboard in the answer, UserID and Leaderboard keep their earlier
			// values.
			if (result.get_leaderboard_grade.leaderboard != null)
			{
				userID = result.get_leaderboard_grade.leaderboard.user_id;
				Leaderboard = new LeaderboardGradeInfo(result.get_leaderboard_grade, dateProvider);
			}
			
			if (gradeIndexHasChanged)
			{
				DispatchEvent(GradeEvent.EVT_GRADE_CHANGED);
				DispatchEventToController(GradeEvent.EVT_CTR_GRADE_CHANGED);
			}
		}
		protected override void CallActionError (CallActionOut result)
		{
		}
		#endregion

		#region IDisposable implementation
		public override void Dispose ()
		{
			_userBackupProvider.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, initGrade);
			base.Dispose ();
		}
		#endregion

		/// <summary>
		/// These explicit interface members forward to the base class implementations.
		/// </summary>
		void IGradeManager.Invalidate()
		{
			Invalidate();
		}

		void IGradeProvider.RefreshData()
		{
			RefreshData();
		}

		bool IGradeProvider.IsInvalid
		{
			get
			{
				return IsInvalid;
			}
		}
	}
}
