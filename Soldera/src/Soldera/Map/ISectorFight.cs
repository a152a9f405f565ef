/*
 * Pooled record of one sector fight: fight and sector ids, a UTC timestamp, my reward, both
 * factions, my troops before and after, the result, and whether my faction collected it.
 */
using Com.NordeVo.Core.Event;
using System;
using Soldera.Utils;
using Shop;
using Troops;

namespace SOLDERA.Map
{
	public interface ISectorFight : IDisposable, IPoolable
	{
		long FightId { get; }
		long SectorId { get; }
		long FightTimestampUtc { get; }
		Transaction MyReward { get; }
		IFactionInFight AttackingFaction { get; }
		IFactionInFight DefendingFaction { get; }
		ITroopUnit MyTroopsBefore { get; }
		ITroopUnit MyTroopsAfter { get; }
		FactionFightResultType ResultType { get; }
		bool IsFightCollectedMyFaction { get; }
	}
}
