/*
 * Mutable location control over the provider: settable state, mode and last position, switching
 * between auto and manual, and location requests. It also places the player at a position or at
 * the screen center, counts disables, and locks or unlocks the position.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Utils;
using System;

namespace SOLDERA.Map.Location
{
	public interface ILocationManager : IDisposable, IEventDispatcher, ILocationProvider
	{
		LocationState LocationState { get; set; }
		LocationMode LocationMode { get; set; }

		TileCoordQr LastKnownPosition { get; set; }

		void StartAutoLocatingPlayer();

		void SwitchToManualMode();

		void RequestLocation();

		void PlacePlayerAtPosition( TileCoordQr pos );

		void PlacePlayerAtScreenCenter();

		int GeolocDisabledInGameCount { get; }

		bool NeedToSwitchToAutoModeOnEnable { get; }

		void LockPlayerPosition();
		void UnlockPlayerPosition();
	}
}
