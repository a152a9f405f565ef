/*
 * Mid-level sector data for my faction: its sector id and presence flag, shield end and attack UTC
 * timestamps, its troops and territory count, over the pooled faction-on-sector fields.
 */
using Com.NordeVo.Core.Event;
using System;
using Soldera.Utils;
using Troops;

namespace SOLDERA.Map
{
	public interface ISectorMidDetailsAndFightsLight : IDisposable, IEventDispatcher, IPoolable, IFactionOnSector
	{
		int MyFactionSectorId { get; }
		bool MyFactionHasSectorId { get; }
		long ShieldEndTimestampUtc { get; }
		long AttackDateTimestampUtc { get; }
		ITroopUnit MyTroops { get; }
		int MyTerritoriesCount { get; }
	}
}
