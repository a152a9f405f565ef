/*
 * Record of one fight between the current user and an opponent. It holds each side's fighters at
 * start and end, as sequences or looked up by fighter id, plus opponent life points and summed
 * abilities. It also gives the attack order, turn log, territory and timestamp, and per-side
 * averages and fighter counts.
 */
using System.Collections.Generic;

namespace Fight
{
	public interface IFightResult
	{
		bool OpponentWins { get; }

		IEnumerator<IFighterState> MeStart { get; }

		IEnumerator<IFighterState> OpponentStart { get; }

		IEnumerator<IFighterState> MeEnd { get; }

		IEnumerator<IFighterState> OpponentEnd { get; }

		long TerritoryId { get; }

		long Timestamp { get; }

		IFighterState GetStateFromMeStart(IFighterId fighterId);

		IFighterState GetStateFromMeEnd(IFighterId fighterId);

		IFighterState GetStateFromOpponentStart(IFighterId fighterId);

		IFighterState GetStateFromOpponentEnd(IFighterId fighterId);

		int OpponentLifePointsStart { get; }

		int OpponentLifePointsEnd { get; }


		FightingAbilities TotalAbilitiesMe { get; }

		FightingAbilities TotalAbilitiesOpponent { get; }

		IEnumerator<IFightTurn> AttackOrder { get; }

		IEnumerator<IFightTurn> FightTurns { get; }

		/// <summary>
		/// Gives the length of FightTurns, which an IEnumerator cannot report itself.
		/// </summary>
		int FightTurnsCount { get; }

		//==========================================
		// ARMIES CHARACTERISTICS

		//Average attack
		int AverageAttackMe { get; }
		int AverageAttackOpponent { get; }

		//Average defense
		int AverageDefenseMe { get; }
		int AverageDefenseOpponent { get; }

		//Average speed
		int AverageSpeedMe { get; }
		int AverageSpeedOpponent { get; }

		//Fighting power <=> troops count

		//And the Number of different type of troops
		int FightersCountMe { get; }
		int FightersCountOpponent { get; }
	}
}
