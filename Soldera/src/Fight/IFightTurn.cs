/*
 * One turn: the attacker, which side attacks, and the fighters it damaged.
 */
using System.Collections.Generic;

namespace Fight
{
	public interface IFightTurn
	{
		bool OpponentAttacks { get; }

		IEnumerator<IFightTurnResults> DamagedFightersResults { get; }

		IFighterId Attacker { get; }
	}
}
