/*
 * A fight result extended with each side's losses.
 */
using System.Collections.Generic;

namespace Fight
{
	public interface IFight : IFightResult
	{
		IEnumerator<IFighterState> MeLosses { get; }

		IEnumerator<IFighterState> OpponentLosses { get; }
	}
}
