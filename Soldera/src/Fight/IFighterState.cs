/*
 * A fighter's count, abilities and settable remaining defense, convertible to a troop unit; the
 * provider argument defaults to null.
 */
using Troops;

namespace Fight
{
	public interface IFighterState
	{
		IFighterId FighterId { get; }

		FightingAbilities Abilities { get; }

		int ActualRemainingDefense { get; set; }

		int FightersCount { get; }

		ITroopUnit ToUnit(ITroopLogicProvider troopLogicProvider = null);
	}
}
