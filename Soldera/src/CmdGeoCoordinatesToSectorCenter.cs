using SOLDERA.Map.Utils;


/// <summary>
/// Computes the distance from either the position given on the event or the user's last known
/// position to the sector centre.
/// </summary>
class CmdGeoCoordinatesToSectorCenter : CmdGeoCoordinatesBase
{
    public CmdGeoCoordinatesToSectorCenter(SOLDERA.Map.Location.ILocationManager locationManager, Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher)
        :base(locationManager, frontDispatcher)
    {
    }

    public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
    {
        if (data == null)
            return;

        CmdGeoCoordinatesToSectorCenterEvent geoEvent = data as CmdGeoCoordinatesToSectorCenterEvent;
        if(geoEvent == null)
            return;

        GeoCoordinatesEventBase.LatLng userLatLng;
        // UseUserPosition is set when the event carries the user's position in LatLngValue;
        // otherwise the last known position is used.
        if(geoEvent.UseUserPosition)
        {
            userLatLng = geoEvent.LatLngValue;
        }
        else
        {
            userLatLng = new GeoCoordinatesEventBase.LatLng(locationManager.LastKnownPosition);
        }
        GeoCoordinatesEventBase.LatLng sectorCenter = new GeoCoordinatesEventBase.LatLng(geoEvent.SectorCoordinates.CentralTerritoryQr);

        geoEvent.Distance = Get(userLatLng, sectorCenter);

        if(geoEvent.ConvertToStrings)
        {
            // The string comes back through the event the dispatch fills, so Strings must hold at
            // least one entry after the dispatch returns.
            DistanceToStringEvent distToStrEvent = new DistanceToStringEvent(
                geoEvent.Distance, countryCode);
            frontDispatcher.DispatchEvent("EVT_CTR_DISTANCE_TO_STRING_PROCESS_DATA", distToStrEvent);
            geoEvent.DistanceString = distToStrEvent.Strings[0];
        }
    }
}
