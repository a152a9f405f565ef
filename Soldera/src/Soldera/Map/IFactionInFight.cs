/*
 * Pooled snapshot of one faction in a fight: tag, blazon, name, average abilities, and before and
 * after prestige points, rank index and troop counts.
 */
using Com.NordeVo.Core.Event;
using System;
using Soldera.Utils;
using Fight;
using Troops;

namespace SOLDERA.Map
{
	public interface IFactionInFight : IDisposable, IPoolable
	{
		string FactionTag { get; }
		int BlazonId { get; }
		string FactionName { get; }
		int PrestigePointsAfter { get; }
		int PrestigePointsBefore { get; }
		int RankIndexAfter { get; }
		int RankIndexBefore { get; }
		FightingAbilities TotalAverageAbilities { get; }
		int TotalTroopsCountAfter { get; }
		int TotalTroopsCountBefore { get; }
	}
}
