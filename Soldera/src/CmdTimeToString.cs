/*
 * Turns millisecond timestamps into localized "time ago" strings. HandleEvent fills a
 * TimeToStringEvent's Strings from its Timestamps through the static Get methods. The threshold
 * table is static, so all instances share it; each constructor rebuilds it, and Get rebuilds it
 * when it is empty. Each timestamp's age is the provider's safe current timestamp minus the value.
 * That age selects the format key of the first threshold it falls under, and ages beyond the
 * largest threshold are capped and prefixed with ">".
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;


class CmdTimeToString : BasicController
{

    private static bool USE_FAKE_DATA = false;
    struct TimeSpanInfo
    {
        public TimeSpan threshold;
        public string format;

        public TimeSpanInfo(TimeSpan threshold, string format)
        {
            this.threshold = threshold;
            this.format = format;
        }
    }

    /// <summary>
    /// Kept in ascending order of threshold, because Get picks the first entry whose threshold is
    /// above the age.
    /// </summary>
    private static List<TimeSpanInfo> thresholds = new List<TimeSpanInfo>();

    private IDateProvider dateProvider;

    public CmdTimeToString(IDateProvider i_dateProvider)
    {
        dateProvider = i_dateProvider;

        init();
    }

    public override void HandleEvent(string eventType, IEventData data)
    {
        if (data == null)
        {
            return;
        }

        TimeToStringEvent timeToStringEvent = data as TimeToStringEvent;

        if (timeToStringEvent != null)
        {
            timeToStringEvent.Strings = Get(timeToStringEvent.Timestamps, dateProvider);
        }
    }

    private static void init()
    {
        // Clearing first means that repeated calls, one per constructed instance, do not add
        // duplicate entries.
        thresholds.Clear();

        thresholds.Add(new TimeSpanInfo(new TimeSpan(0, 1, 0), "TIME_FORMAT_MINUTE_AGO")); // Il y a moins d'une minute
        thresholds.Add(new TimeSpanInfo(new TimeSpan(1, 0, 0), "TIME_FORMAT_MINUTE_AGO")); // minium X minutes
        thresholds.Add(new TimeSpanInfo(new TimeSpan(1, 0, 0, 0), "TIME_FORMAT_HOUR_MINUTE_AGO"));
        thresholds.Add(new TimeSpanInfo(new TimeSpan(100, 0, 0, 0), "TIME_FORMAT_DAY_HOUR_AGO")); // minium X jours
        thresholds.Add(new TimeSpanInfo(new TimeSpan(1000, 0, 0, 0), "TIME_FORMAT_DAY_AGO")); // minium X jours
    }

    /// <summary>
    /// Transform a list of timestamp into a string to display
    /// 
    /// time 10.15.30 timeString array
    /// 
    /// "Il y a 2 jours et 17:15"
    /// "Il y a 18h15"
    /// "Il y a 12 min 15"
    /// 
    /// </summary>
    public static string[] Get(long[] times, IDateProvider dateProvider)
    {
        // A null array gives null and an empty array gives an empty array, so callers get back the
        // same shape they passed in.
        if (times == null)
        {
            return null;
        }

        if (times.Length == 0)
        {
            return new string[0];
        }

        string[] strings = new string[times.Length];
        for (int i = 0; i < times.Length; i++)
        {
            strings[i] = Get(times[i], dateProvider);
        }

        return strings;
    }

    public static string Get(long time, IDateProvider dateProvider)
    {
        if (thresholds == null || thresholds.Count == 0)
        {
            init();
        }

        TimeSpan diff = TimeSpan.FromMilliseconds(dateProvider.SafeNowTimestampUTC - time);
        if (USE_FAKE_DATA)
        {
            // FOUND : OK - pour controler l'état de la string
            // FOUND : Pour voir/update la string décrivant un timestamp, il suffit de changer le time
            diff = TimeSpan.FromSeconds(time);
        }

        // Ages under one minute return the provider's NOW string. This includes negative ages from
        // timestamps in the future.
        if (diff < thresholds[0].threshold)
        {
            return dateProvider.NOW_STRING;
        }

        // This is the fallback when the age is not below any threshold. Index 0 can never match in
        // the loop, because of the early return above. Example: an age of 3 hours is not under 1
        // minute or 1 hour but is under 1 day, so it selects TIME_FORMAT_HOUR_MINUTE_AGO.
        TimeSpanInfo timeSpanInfo = thresholds[thresholds.Count - 1];
        for (int i = 0; i < thresholds.Count; i++)
        {
            if (diff < thresholds[i].threshold)
            {
                timeSpanInfo = thresholds[i];
                break;
            }
        }

        string inferiorSign = string.Empty;
        // Ages strictly over 1000 days are shown as ">" followed by exactly 1000 days. An age of
        // exactly 1000 days gets no prefix.
        if (diff > thresholds[thresholds.Count - 1].threshold)
        {
            inferiorSign = ">";
            diff = thresholds[thresholds.Count - 1].threshold;
        }

        string localized= dateProvider.GetTimeSpanToLocalizedString(diff, timeSpanInfo.format);
        return inferiorSign + localized;
    }
}
