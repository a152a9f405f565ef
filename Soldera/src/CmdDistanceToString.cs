/*
 * Turns distances into localized display strings. The code treats the distances as kilometres,
 * since the metre format multiplies by 1000. HandleEvent fills a DistanceToStringEvent's Strings
 * from its Distances through the static Get overloads. Get picks a format from an ascending
 * threshold table: a value under a threshold is shown as "<" plus that threshold, and a value
 * beyond the last threshold is shown as itself. GetDistanceToLocalizedString then renders the
 * chosen number with a localized pattern.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using System.Collections.Generic;
using UnityEngine;

class CmdDistanceToString : BasicController {

    private ILocalizer localizer;

    public CmdDistanceToString(ILocalizer i_localizer)
    {
        localizer = i_localizer;
        init();
    }


    struct DistanceSpanInfo
    {
        public double threshold;
        public string format;
        public DistanceSpanInfo(double threshold, string format)
        {
            this.threshold = threshold;
            this.format = format;
        }
    }

    /// <summary>
    /// Shared by every instance and by the static calls. Entries must stay in ascending threshold
    /// order, because Get takes the first entry the distance is below.
    /// </summary>
    static List<DistanceSpanInfo> thresholds = new List<DistanceSpanInfo>();

    public override void HandleEvent(string eventType, IEventData data) {
        if(data == null) return;
        var dtse = data as DistanceToStringEvent;
        if(dtse != null) {
            // A null Distances leaves Strings null, and an empty one gives an empty array.
            dtse.Strings = Get(dtse.Distances, localizer, dtse.ConvertToMiles);
        }

    }

    static void init()
    {
        // Clearing first keeps repeated calls, one per constructed controller, from piling up
        // duplicate entries.
        thresholds.Clear();
        thresholds.Add(new DistanceSpanInfo(0.5, "DISTANCE_FORMAT_METER"));
        thresholds.Add(new DistanceSpanInfo(1  , "DISTANCE_FORMAT_KILOMETER"));
    }

    public static string[] Get(double[] distances, ILocalizer localizer, bool convertToMiles = false) {
        if(distances == null) return null;
        if(distances.Length == 0) return new string[] { };
        var stats = new string[distances.Length];
        for(int i = 0; i < distances.Length; ++i) {
            stats[i] = Get(distances[i],localizer,convertToMiles);
        }
        return stats;
    }

    public static string Get(double distance, ILocalizer localizer, bool convertToMiles = false) {
        // Fills the table on demand, so the static Get also works when no controller has been
        // constructed.
        if(CmdDistanceToString.thresholds == null || CmdDistanceToString.thresholds.Count == 0) CmdDistanceToString.init();
        // A negative distance, such as the -1 that CmdGeoCoordinatesBase.Get returns for an unset
        // point, yields an empty string.
        if (distance < 0)
        {
            return string.Empty;
        }

        if(convertToMiles) {
            distance = distance * 0.621371192237334;
        }

        // t is a struct copy, so changing its threshold or format below never alters the shared
        // table. Traces: 0.3 picks (0.5, metre) and gives "<" with 500 in the metre pattern. 0.7
        // picks (1, kilometre) and gives "<1". 3.4 matches nothing, keeps the last entry and is
        // shown as 3. Exactly 1 is not above the last threshold, so it still gets "<".
        var t = thresholds[thresholds.Count - 1];
        for(int i = 0; i < thresholds.Count; ++i) {
            if(distance < thresholds[i].threshold) {
                t = thresholds[i];                            break;
            }
        }
        // Beyond the last threshold, the actual distance is shown instead of the threshold
        if(distance > thresholds[thresholds.Count - 1].threshold) {
            t.threshold = distance;
        }

        // In miles the thresholds are compared against the converted value, and the mile pattern
        // is always used. For example, 0.3 becomes about 0.19 and is shown as "<" with 0.5.
        if (convertToMiles) {
            t.format = "DISTANCE_FORMAT_MILE";
        }

        var s = distance > CmdDistanceToString.thresholds[thresholds.Count - 1].threshold ? string.Empty : "<";
        var s2 = GetDistanceToLocalizedString(t.threshold, t.format, localizer);
        return s + s2;
    }

    /// <summary>
    /// Converts the given distance to a localized string (with the proper format)
    /// </summary>
    public static string GetDistanceToLocalizedString(double distance, string distanceFormat, ILocalizer localizer)
    {
        string localizedFmt = localizer.GetLocalizedText("DISTANCE_FORMAT_KILOMETER", "{0}km");
        string localizedFmtMeter = localizer.GetLocalizedText("DISTANCE_FORMAT_METER", "{0}m");
        string localizedFmtMile  = localizer.GetLocalizedText("DISTANCE_FORMAT_MILE" , "{0}m");

        string actualFmt = null;
        string[] args = null;
        if (distanceFormat == "DISTANCE_FORMAT_KILOMETER") //"km rounding" measurement
        {
            actualFmt = localizedFmt;
            // The cast drops the fraction, so 3.9 is shown as 3.
            args = new string[] { ((int)distance).ToString() }; //rounded km
        }
        else if (distanceFormat == "DISTANCE_FORMAT_METER") //"meter" measurement (no rounding)
        {
            actualFmt = localizedFmtMeter;
            args = new string[] { ((int)(distance * 1000)).ToString() }; // meters
        }
        else if(distanceFormat == "DISTANCE_FORMAT_MILE") {
            actualFmt = localizedFmtMile;
            // Below one mile one decimal is kept, in the current culture's number format. From 1
            // up, the fraction is dropped.
            args = new string[] { (distance < 1 ? distance.ToString("n1") : ((int)distance).ToString()) }; //rounded mile
        }
        else
        {
            // An unknown format key is returned as this message text instead of throwing.
            string errorMsg = "GetDistanceToLocalizedString: Unsupported distance format (" + distanceFormat + ")";
            return errorMsg;
        }
        return StringUtility.InjectVars(actualFmt, args);
    }
}
