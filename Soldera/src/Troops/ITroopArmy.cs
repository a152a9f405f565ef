/*
 * Collection of troop units that can be reached by enumerator, list, troop type or index. It also
 * gives totals of soldiers, influence points, production, price and fighting abilities.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Troops
{
	public interface ITroopArmy : IDisposable
	{
		IEnumerator<ITroopUnit> GetUnits();
		List<ITroopUnit> GetUnitsAsList();

		Int32 UnitsCount{ get; }
		ITroopUnit GetUnit(TroopType troopType);
		ITroopUnit GetUnitAt(Int32 index);

		Int32 TotalSoldiers { get; }
		Int32 TotalInfluencePoints { get; }
		Shop.Transaction TotalProduction { get; }
		Shop.Transaction TotalPrice { get; }
		Fight.FightingAbilities TotalAbilities { get; }
	}
}
