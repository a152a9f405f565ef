/*
 * Effect of a turn on one fighter: damage taken and what remains.
 */
namespace Fight
{
	public interface IFightTurnResults
	{
		IFighterId DamagedFighter { get; }

		int RemainingTroopsCount { get; }

		int RemainingLifePointsCount { get; }

		int SustainedDamages { get; }
	}
}
