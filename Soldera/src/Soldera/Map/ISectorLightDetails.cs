/*
 * Minimal sector data; the inner using Utils is looked up relative to SOLDERA.Map first, so it
 * finds SOLDERA.Map.Utils.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Map
{
	using Utils;

	public interface ISectorLightDetails : IDisposable, IEventDispatcher
	{
		long SectorId { get; }
		ISectorCoordQr SectorCoord { get; }
		bool HasLeader { get; }
		int PrestigePoints { get; }
		string LeaderFactionTag { get; }
		int LeaderFactionBlazonId { get; }
	}
}
