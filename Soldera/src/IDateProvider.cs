/*
 * Read-only time source that dispatches events and must be disposed: it reports readiness and
 * synchronization, gives the current UTC time and its timestamp and the UTC-to-local offset, and
 * formats time spans and timestamps as localized strings.
 */
using System;
using Com.NordeVo.Core.Event;


/// <summary>
/// IDate provider interface.
/// </summary>
public interface IDateProvider : IDisposable, IEventDispatcher
{
    bool IsReady { get; }

    bool IsSynchonized { get; }

    string NOW_STRING { get; }

    DateTime SafeNowUTC { get; }

    /// <summary>
    /// IDateManager declares this property again with a setter as well.
    /// </summary>
    TimeSpan UTCToLocalOffset { get; }

    long SafeNowTimestampUTC { get; }

    string GetTimeSpanToLocalizedString(TimeSpan timeSpan);

    string GetTimeSpanToLocalizedShortString(TimeSpan timeSpan);

    string GetTimeSpanToLocalizedString(TimeSpan timeSpan, string timeFormat);

    string GetTimestampToLocalizedString(long timestamp);

    string GetTimestampToLocalizedString(long timestamp, bool localTime);

    string GetTimestampToLocalizedString(long timestamp, string timeFormat);

    string GetTimestampToLocalizedString(long timestamp, string timeFormat, bool localTime);
}
