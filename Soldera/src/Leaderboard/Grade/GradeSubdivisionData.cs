/*
 * One rung of the grade ladder: a subdivision of a GradeData with its own description, minimum
 * territory count and daily strong-currency bonus. GradeManager sets its indices and assigns
 * itself after creation. Neighbours are looked up through the manager by global index, so
 * PreviousGrade, NextGrade and MaximumTerritoriesCount depend on setManager having run first.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;

namespace Leaderboard.Grade
{
	public class GradeSubdivisionData : IGradeSubdivisionData, IGrade
	{
		#region Public Members
		public Description Description
		{
			get
			{
				return _description;
			}
		}
		public int MinimumTerritoriesCount
		{
			get
			{
				return _minTerritories;
			}
		}
		public int MaximumTerritoriesCount
		{
			get
			{
				// The maximum is derived from the next rung. For example, if the next rung starts
				// at 20, this rung's maximum is 19. The top rung has no next rung and returns -1.
				if(NextGrade != null)
				{
					return NextGrade.MinimumTerritoriesCount - 1;
				}
				return -1;
			}
		}
		public int DailyBonusStrongCurrency
		{
			get
			{
				return _bonusSc;
			}
		}

		public void setIndices(int gradeIndex, int subdivisionIndex, int globalIndex)
		{
			this._gradeIndex = gradeIndex;
			this._subdivisionIndex = subdivisionIndex;
			this._globalIndex = globalIndex;
		}
		public void setManager(GradeManager gradeManager)
		{
			this._manager = gradeManager;
		}
		
		public string Title
		{
			get
			{
				// Prefixes the parent grade's title when it has one. For example, grade "Captain"
				// and subdivision "II" give "Captain II". Otherwise only the subdivision title is
				// returned.
				if (grade.Description != null
				    && grade.Description.Title != null
				    && grade.Description.Title.Length > 0)
				{
					return grade.Description.Title + " " + Description.Title;
				}
				return Description.Title;
			}
		}
		public int GradeIndex
		{
			get
			{
				return _gradeIndex;
			}
		}
		public int SubdivisionIndex
		{
			get
			{
				return _subdivisionIndex;
			}
		}
		public int GlobalIndex
		{
			get
			{
				return _globalIndex;
			}
		}
		public string SpriteId
		{
			get
			{
				// The sprite comes from the parent grade's asset, so all subdivisions of one grade
				// share it.
				if (grade.Description != null
				    && grade.Description.Asset != null)
				{
					return grade.Description.Asset.Id;
				}
				return null;
			}
		}
		public IGrade PreviousGrade
		{	
			get
			{
				// At global index 0 this asks for index -1, which the manager answers with its
				// default subdivision rather than null.
				return _manager.GetGradeData(GlobalIndex - 1);
			}
		}
		public IGrade NextGrade
		{	
			get
			{
				return _manager.GetGradeData(GlobalIndex + 1);
			}
		}
		#endregion
		
		#region Static Implementation
		public static GradeSubdivisionData FromDto(
			Com.NordeVo.Calls.Dto.GradeSubdivision dto,
			ILocalizer localizer,
			GradeData gradeData)
		{
			if (dto == null)
			{
				return null;
			}

			// The object initializer can set the private fields because it runs inside the class.
			GradeSubdivisionData subdivision = new GradeSubdivisionData()
			{
				_description = Description.FromDto(dto.desc, localizer),
				_minTerritories = dto.min_territories_count,
				_bonusSc = dto.daily_bonus_sc,
				grade = gradeData
			};
			return subdivision;
		}
		#endregion

		#region Private Members
		Description												_description;
		int														_minTerritories;
		int														_bonusSc;

		GradeData												grade;
		int														_gradeIndex;
		int														_subdivisionIndex;
		int														_globalIndex;

		GradeManager											_manager;

		GradeSubdivisionData() { }
		#endregion
	}
}
