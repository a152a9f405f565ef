using SOLDERA.Map.Utils;


/// <summary>
/// Computes the distance from either the user's last known position or the sector centre to the
/// sector centre.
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
        // When UseUserPosition is false both points are the sector centre, so the distance is that
        // of a point to itself.
        if(geoEvent.UseUserPosition)
        {
            userLatLng = new GeoCoordinatesEventBase.LatLng(locationManager.LastKnownPosition);
        }
        else
        {
            userLatLng = new GeoCoordinatesEventBase.LatLng(geoEvent.SectorCoordinates.CentralTerritoryQr);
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
