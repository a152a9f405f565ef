/*
 * Holds one target's outcome within a turn, with every value set directly by the caller.
 */
using Fight;

namespace FightAnimationSystem_FAKE_DATA
{
	public class FA_TurnResults_FAKE_DATA : IFightTurnResults
	{
		public FA_TurnResults_FAKE_DATA()
		{
		}
		public IFighterId DamagedFighter { get; set; }
		public int RemainingTroopsCount { get; set; }
		public int RemainingLifePointsCount { get; set; }
		public int SustainedDamages { get; set; }
	}
}
