/*
 * Answers a GeoCoordinatesToDistanceEvent by measuring each coordinate pair, after pairing any
 * bare LatLngs with the last known position. When ConvertToStrings is set, it dispatches a
 * DistanceToStringEvent on the front dispatcher to get display text.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using SOLDERA.Utils;

class CmdGeoCoordinatesToDistance : CmdGeoCoordinatesBase {

	public CmdGeoCoordinatesToDistance(SOLDERA.Map.Location.ILocationManager locationManager, IEventDispatcher frontDispatcher)
        : base(locationManager, frontDispatcher) {
    }

	public override void HandleEvent (string eventType, IEventData data) {
		if (data == null) return;
		var evt = data as GeoCoordinatesToDistanceEvent;
		if (evt != null) {
			// When LatLngs are given, pairs left from an earlier dispatch of the reused event are
			// dropped and built again from them against the last known position. Pairs supplied
			// without LatLngs are kept.
			if (evt.LatLngs != null) {
				evt.LatLngCouples = null;
			}
			if (evt.LatLngCouples == null && evt.LatLngs != null) {
                evt.LatLngCouples = new GeoCoordinatesEventBase.LatLngToDistance[evt.LatLngs.Length];
				for (int i = 0; i < evt.LatLngs.Length; i++) {
                    evt.LatLngCouples[i] = new GeoCoordinatesEventBase.LatLngToDistance(evt.LatLngs[i], locationManager.LastKnownPosition);
				}
			}
			if (evt.LatLngCouples == null) return;
			// Strings is reset to an array of nulls here and is replaced only when conversion is
			// requested.
			evt.Distances = new double[evt.LatLngCouples.Length];
			evt.Strings = new string[evt.LatLngCouples.Length];
			for (int i = 0; i < evt.Distances.Length; i++) {
                GeoCoordinatesEventBase.LatLngToDistance pair = evt.LatLngCouples[i];
                // Pairs with an endpoint at (0, 0) get -1 rather than a distance.
                evt.Distances[i] = CmdGeoCoordinatesBase.Get(pair.Src.Lat, pair.Src.Lng, pair.Dest.Lat, pair.Dest.Lng);
            }
            if (evt.ConvertToStrings) {
                var evtDistancesToString = new DistanceToStringEvent(evt.Distances, countryCode);
                frontDispatcher.DispatchEvent(DistanceToStringEvent.EVT_CTR_DISTANCE_TO_STRING_PROCESS_DATA, evtDistancesToString);
                // Strings is read right after DispatchEvent returns. It holds text only if a
                // handler such as CmdDistanceToString fills it during that call.
                evt.Strings = evtDistancesToString.Strings;
            }
        }
	}
}
