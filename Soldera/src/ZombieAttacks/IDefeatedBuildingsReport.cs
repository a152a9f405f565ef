/*
 * A territory range report with a lost troop count, which can merge another report of the same
 * kind.
 */
using System;
using Com.NordeVo.Core.Event;
using Shop;
using SOLDERA.Map;

namespace ZombieAttacks
{
	public interface IDefeatedBuildingsReport :ITerritoryRange,IDisposable
	{
		Int32 LostTroopsCount{ get; }
		void Merge(IDefeatedBuildingsReport i_toMerge);
	
	}
}
