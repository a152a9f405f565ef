/*
 * A fighter's identity, abilities, specialties, and favorite and worst fighter lists.
 */
using System.Collections.Generic;

namespace Fight
{
	public interface IFighter : IFighterFavorites, IFighterId
	{
		FightingAbilities Abilities { get; }

		IEnumerator<FightingSpecialty> Specialties { get; }
	}
}
