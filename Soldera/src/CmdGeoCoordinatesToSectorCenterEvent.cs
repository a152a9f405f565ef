/*
 * Event payload for a sector-centre distance request. The caller sets the sector, whether a
 * display string is wanted and, optionally, the position to measure from. The handler then writes
 * Distance and DistanceString back onto the same object.
 */
using SOLDERA.Map.Utils;


public class CmdGeoCoordinatesToSectorCenterEvent : GeoCoordinatesEventBase
{
    public const string EVT_CTR_GEOCOORDINATES_TO_SECTOR_CENTER_PROCESS_DATA = "EVT_CTR_GEOCOORDINATES_TO_SECTOR_CENTER_PROCESS_DATA";

    public CmdGeoCoordinatesToSectorCenterEvent(LatLng latLng, ISectorCoordQr sectorCoordinates, bool convertToStrings)
        : this(sectorCoordinates, convertToStrings)
    {
        LatLngValue = latLng;
        // Only this constructor sets the flag, so the handler measures from LatLngValue. With the
        // two-argument constructor the flag stays false and the handler uses the last known
        // position.
        UseUserPosition = true;
    }

    public CmdGeoCoordinatesToSectorCenterEvent(ISectorCoordQr sectorCoordinates, bool convertToStrings)
    {
        SectorCoordinates = sectorCoordinates;
        ConvertToStrings = convertToStrings;
    }

    public bool UseUserPosition { get; private set; }

    public LatLng LatLngValue;
    public ISectorCoordQr SectorCoordinates;
    public double Distance;
    public string DistanceString;
}
