/*
 * A leaderboard grade subdivision with territory bounds and a daily strong currency bonus, linked
 * to the previous and next grades.
 */
namespace Leaderboard.Grade
{
	public interface IGrade
	{
		string Title { get; }

		int GradeIndex { get; }

		int SubdivisionIndex { get; }

		int GlobalIndex { get; }

		int MinimumTerritoriesCount { get; }

		int MaximumTerritoriesCount { get; }

		int DailyBonusStrongCurrency { get; }

		string SpriteId { get; }

		IGrade PreviousGrade { get; }

		IGrade NextGrade { get; }
	}
}
