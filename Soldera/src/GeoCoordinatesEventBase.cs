/*
 * Base event data for geo-coordinate requests: a latitude/longitude value type, a
 * source/destination pair, and the ConvertToStrings flag that CmdGeoCoordinatesToDistance checks
 * before asking for localized text.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Utils;

public class GeoCoordinatesEventBase : IEventData {

    public struct LatLng {
        public double Lat;
        public double Lng;

        public LatLng(double lat, double lng) {
            Lat = lat;
            Lng = lng;
        }

        public LatLng(TileCoordQr qr) {
            Lat = qr.Lat;
            Lng = qr.Lng;
        }
    }

    public struct LatLngToDistance {
        public LatLng Src;
        public LatLng Dest;
        public LatLngToDistance(LatLng src, LatLng dest) {
            Src = src;
            Dest = dest;
        }

        /// <summary>
        /// Only the latitude and longitude of the coordinates are kept as the destination.
        /// </summary>
        public LatLngToDistance(LatLng src, TileCoordQr coordinates) {
            Src = src;
            Dest = new LatLng(coordinates.Lat, coordinates.Lng);
        }
    }

    public bool ConvertToStrings = false;

}
