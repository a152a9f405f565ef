/*
 * One troop type at a level index, with its soldier count, totals of influence, production, price
 * and abilities, and the abilities of a single troop.
 */
using System;

using Fight;

namespace Troops
{
	public interface ITroopUnit
	{
		TroopType TroopType { get; }

		Int32 SoldiersCount { get; }
		Int32 TroopLevelIndex { get; }
		Int32 TotalInfluencePoints { get; }
		Shop.Transaction TotalProduction { get; }
		Shop.Transaction TotalPrice { get; }
		FightingAbilities TotalAbilities { get; }
		FightingAbilities TroopAbilities { get; }
	}
}
