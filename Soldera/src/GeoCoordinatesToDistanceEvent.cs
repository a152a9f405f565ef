/*
 * Event payload for distance requests. It carries either coordinate pairs or a list of points as
 * input, plus Distances and Strings arrays for a handler to fill. ConvertToStrings asks for the
 * text form as well.
 */
using System;


public class GeoCoordinatesToDistanceEvent: GeoCoordinatesEventBase
{
    public const string EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA = "EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA";

    public GeoCoordinatesToDistanceEvent(bool convertToStrings = false)
    {
        ConvertToStrings = convertToStrings;
    }

    /// <summary>
    /// Both input constructors chain to the flag-only one, so ConvertToStrings is always set. The
    /// input array that was not supplied stays null.
    /// </summary>
    public GeoCoordinatesToDistanceEvent(LatLngToDistance[] latLngCouples, bool convertToStrings)
        :this(convertToStrings)
    {
        LatLngCouples = latLngCouples;
    }

    public GeoCoordinatesToDistanceEvent(LatLng[] latLng, bool convertToStrings) : this(convertToStrings)
    {
        LatLngs = latLng;
    }

    public LatLngToDistance[] LatLngCouples;
    public LatLng[] LatLngs;
    public double[] Distances;
    public String[] Strings;
}
