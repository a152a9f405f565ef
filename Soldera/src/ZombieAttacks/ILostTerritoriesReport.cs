/*
 * A territory range report that can merge another report of the same kind.
 */
using System;
using SOLDERA.Map;

namespace ZombieAttacks
{
	public interface ILostTerritoriesReport : ITerritoryRange,IDisposable
	{
		void Merge(ILostTerritoriesReport i_toMerge);
	}
}
