/*
 * Holds what the geo-coordinate commands share: the location manager, the front dispatcher and the
 * device country code, which is read once at construction. It also provides static helpers that
 * measure the distance between two points.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;

abstract class CmdGeoCoordinatesBase : BasicController {

    protected ILocationManager locationManager { get; private set; }
    protected IEventDispatcher frontDispatcher { get; private set; }

    protected string countryCode { get; private set; }

    public CmdGeoCoordinatesBase(ILocationManager locationManager, IEventDispatcher frontDispatcher) {
        this.locationManager = locationManager;
        this.frontDispatcher = frontDispatcher;
        countryCode = SOLDERA.Utils.SolderaDeviceInfo.GetDeviceCountryCode();
    }

    public override void Dispose() {
        frontDispatcher = null;
        locationManager = null;
        base.Dispose();
    }

    public static double Get(GeoCoordinatesEventBase.LatLng src, GeoCoordinatesEventBase.LatLng dest) {
        return Get(src.Lat, src.Lng, dest.Lat, dest.Lng);
    }

    /// <summary>
    /// A point at exactly (0, 0) counts as unset and makes the result -1, which CmdDistanceToString
    /// later turns into an empty string.
    /// </summary>
    public static double Get(double srcLat, double srcLng, double destLat, double destLng) {
        if((srcLat == 0 && srcLng == 0)
            || (destLat == 0 && destLng == 0)) return -1;
        return MapCoordConvert.GetDistance(srcLat, srcLng, destLat, destLng);
    }

}
