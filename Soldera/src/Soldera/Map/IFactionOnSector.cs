/*
 * Pooled view of a faction on a sector: read-only FoS-prefixed stats, flags for own faction and
 * shield, and a RankIndex that, unlike FoSRankIndex, is also settable.
 */
using Com.NordeVo.Core.Event;
using System;
using Soldera.Utils;

namespace SOLDERA.Map
{
	public interface IFactionOnSector : IDisposable, IPoolable
	{
		string FoSTag { get; }
		int FoSBlazonId { get; }
		string FoSName { get; }
		int FoSRankIndex { get; }
		int FoSRankProgression { get; }
		int FoSTotalTroopsCount { get; }
		int FoSTotalTerritoriesCount { get; }
		int FoSPrestigePoints { get; }
		int FoSAverageLifePoints { get; }
		int FoSAverageAttack { get; }
		int FoSAverageSpeed { get; }

		bool IsMyFaction { get; }
		bool HasShield { get; }

		int RankIndex { get; set; }
	}
}
