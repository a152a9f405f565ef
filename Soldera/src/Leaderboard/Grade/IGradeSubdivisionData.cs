using Com.NordeVo.Utility;

namespace Leaderboard.Grade
{
	/// <summary>
	/// One subdivision of a grade: its entry threshold and its daily strong-currency bonus.
	/// </summary>
	public interface IGradeSubdivisionData
	{
		Description Description { get; }

		/// <summary>
		/// Territories needed to reach this subdivision.
		/// </summary>
		int MinimumTerritoriesCount { get; }
		
		int DailyBonusStrongCurrency { get; }

		/// <summary>
		/// Set the relevant indices.
		/// </summary>
		/// <param name="gradeIndex"></param>
		/// <param name="subdivisionIndex"></param>
		void setIndices( int gradeIndex, int subdivisionIndex, int globalIndex );
		
		/// <summary>
		/// Sets the manager.
		/// </summary>
		/// <param name="gradeManager">Grade manager.</param>
		void setManager( GradeManager gradeManager );
	}
}
