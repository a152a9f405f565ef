/*
 * Two lists of fighter ids, named favorite and worst.
 */
using System.Collections.Generic;

namespace Fight
{
	public interface IFighterFavorites
	{
		IEnumerator<FighterId> FavoriteFighters { get; }

		IEnumerator<FighterId> WorstFighters { get; }
	}
}
