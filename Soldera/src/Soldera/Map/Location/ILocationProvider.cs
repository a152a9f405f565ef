/*
 * Read-only location status: located-once flag, state, mode, native-disable and manual flags, last
 * position, lock flag, and distance between locked and current positions.
 */
using System;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Location
{
	public interface ILocationProvider : IDisposable, IEventDispatcher
	{
		bool HasBeenLocatedOnce { get; }
		LocationState LocationState { get; }
		LocationMode LocationMode { get; }
		bool HasDisabledNative { get; }
		TileCoordQr LastKnownPosition { get; }
		bool IsInManualMode { get; }

		bool IsLockedLocation { get; }
		float DistanceBetweenLockedAndCurrent { get; }

		bool HadBestGeoloc();
	}
}
