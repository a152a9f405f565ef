/*
 * A grade's description and its sequence of subdivision data.
 */
using Com.NordeVo.Utility;
using System.Collections.Generic;

namespace Leaderboard.Grade
{
	public interface IGradeData
	{
		Description Description { get; }

		IEnumerator<IGradeSubdivisionData> GetSubdivisions();
	}
}
