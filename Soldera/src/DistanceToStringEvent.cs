using Com.NordeVo.Core.Event;
using System;
using System.Globalization;

public class DistanceToStringEvent : IEventData {

    public const string EVT_CTR_DISTANCE_TO_STRING_PROCESS_DATA = "EVT_CTR_DISTANCE_TO_STRING_PROCESS_DATA";

    public bool ConvertToMiles;
    public double[] Distances;
    public string[] Strings;

    public DistanceToStringEvent() {
    }

    /// <summary>
    /// Miles are used only when a region is known and is not metric. Without a region, one is
    /// built from the country code; an invalid code is ignored.
    /// </summary>
    public DistanceToStringEvent(double[] distances, RegionInfo region, string countryCode) {
        bool convertToMiles = false;
        if(region == null) {
            try {
                region = new RegionInfo(countryCode);
                convertToMiles = !region.IsMetric;
            } catch(System.ArgumentException) {
            }
        } else {
            convertToMiles = !region.IsMetric;
        }

        ConvertToMiles = convertToMiles;
        Distances = distances;
    }

    public DistanceToStringEvent(double[] distances, string countryCode)
        : this(distances, RegionInfo.CurrentRegion, countryCode) {
    }

    public DistanceToStringEvent(double distance, string countryCode)
        : this(new double[] { distance }, RegionInfo.CurrentRegion, countryCode) {
    }
}
