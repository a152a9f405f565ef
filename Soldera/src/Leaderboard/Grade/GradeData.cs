/*
 * Holds one grade built from a server DTO: its localized description and its subdivisions. FromDto
 * converts each subdivision DTO and links it back to this grade. The same subdivision objects are
 * stored in two lists: one typed by interface for GetSubdivisions, one by concrete class for
 * Subdivisions. The private constructor leaves FromDto as the only way to create an instance.
 */
using System;
using System.Collections.Generic;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;
using UnityEngine;

namespace Leaderboard.Grade
{
	public class GradeData : IGradeData
	{
		#region Public Members
		public Description Description
		{
			get
			{
				return _description;
			}
		}

		public IEnumerator<IGradeSubdivisionData> GetSubdivisions()
		{
			if (_iSubdivisions == null)
				return null;
			// The boxed List enumerator implements IEnumerator<IGradeSubdivisionData>, so this
			// cast yields a usable enumerator rather than null.
			return _iSubdivisions.GetEnumerator() as IEnumerator<IGradeSubdivisionData>;
		}
		public List<GradeSubdivisionData> Subdivisions
		{
			get
			{
				return _subdivisions;
			}
		}
		#endregion
		
		#region Static Implementation
		public static GradeData FromDto(Com.NordeVo.Calls.Dto.Grade dto, ILocalizer localizer)
		{
			if (dto == null)
			{
				return null;
			}
			GradeData grade = new GradeData();

			grade._description = Description.FromDto(dto.desc, localizer);

			grade._iSubdivisions = new List<IGradeSubdivisionData>();	// interface for communication
			grade._subdivisions = new List<GradeSubdivisionData>();		// usefull data
			{
				// A null subdivision list counts as zero entries, which gives a grade with two
				// empty lists.
				int lengthSubdivisions = (dto.subdivisions == null ? 0 : dto.subdivisions.Count);
				GradeSubdivisionData subdivision;
				for (int indexSubdivisions = 0; indexSubdivisions < lengthSubdivisions; ++indexSubdivisions)
				{
					// GradeSubdivisionData.FromDto returns null for a null DTO, and that null is
					// added to both lists.
					subdivision = GradeSubdivisionData.FromDto(dto.subdivisions[indexSubdivisions], localizer, grade);
					grade._iSubdivisions.Add(subdivision);
					grade._subdivisions.Add(subdivision);
				}
			}
			return grade;
		}
		#endregion

		#region Private Members
		Description												_description;
		List<IGradeSubdivisionData>								_iSubdivisions;
		List<GradeSubdivisionData>								_subdivisions;

		GradeData() { }
		#endregion
	}
}
