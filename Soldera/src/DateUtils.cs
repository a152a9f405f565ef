/*
 * Static helpers that convert between DateTime values and millisecond Unix timestamps, format and
 * parse with one shared pattern, and build local times of day, including moving a time out of a
 * night window.
 */
using System;
using Com.NordeVo.Utility;
using Com.NordeVo.Localization;
using UnityEngine;

public static class DateUtils{
	
	public const int TeaTime = 17;
	private static readonly DateTime epoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

    /// <summary>
    /// Shared by GetDateTimeToString and GetStringToDateTime, so changing it through DateTimeFormat
    /// affects every caller.
    /// </summary>
    private static string dateTimeFormat="yyyy-MM-dd HH:mm:ss";
	
	public static DateTime EPOCH {
		get {
			return epoch;
		}
	}
	
	/// <summary>
	/// Unspecified dates are read as UTC and local ones are converted first. Fractions of a
	/// millisecond are truncated, so 1970-01-01 00:00:01.0009 UTC gives 1000.
	/// </summary>
	public static long GetTimestampUTC(DateTime date)
    {
		if (date.Kind == DateTimeKind.Unspecified){
			date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
		}
		
		if (date.Kind == DateTimeKind.Local){
			date = date.ToUniversalTime();
		}

        return (long)(date - epoch).TotalMilliseconds;
    }
	
	public static DateTime DateUTCFromTimestamp(long timestamp){
		return DateUtils.EPOCH.AddMilliseconds(timestamp);
	}

    public static string DateTimeFormat
    {
        get
        {
            return dateTimeFormat;
        }
        set
        {
            dateTimeFormat = value;
        }
    }
	
	public static string GetDateTimeToString(DateTime dateTime){
		return dateTime.ToString(dateTimeFormat);
	}

    /// <summary>
    /// ParseExact with a null provider uses the current culture and throws when the text does not
    /// match the pattern.
    /// </summary>
    public static DateTime GetStringToDateTime(string dateTime)
    {
       return DateTime.ParseExact(dateTime, dateTimeFormat, null);
    }

    public static TimeSpan GetDatesTimeSpan(DateTime startDateTime, DateTime endDateTime)
    {
        return endDateTime - startDateTime;
    }

    public static TimeSpan GetSecondsToTimeSpan(int seconds)
    {
        return TimeSpan.FromSeconds(seconds);
    }
	
	public static DateTime GetTodayTeaTime(){
		return DateUtils.GetTodayDateTimeAt(TeaTime, 0, 0);
	}
	
	/// <summary>
	/// Builds a Local-kind time on the device's current date.
	/// </summary>
	public static DateTime GetTodayDateTimeAt(int hours, int minutes = 0, int seconds = 0)
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hours, minutes, seconds, DateTimeKind.Local);
    }
	
	public static DateTime GetTomorrowDateTimeAt(int hours, int minutes = 0, int seconds = 0)
    {
        return GetDaysFromNowDateTimeAt(1, hours, minutes, seconds);
    }
	
	public static DateTime GetDaysFromNowDateTimeAt(int days, int hours, int minutes = 0, int seconds = 0)
    {
        return GetTodayDateTimeAt(hours, minutes, seconds).AddDays(days);
    }
	
	/// <summary>
	/// The hour is clamped into the window between morning and evening. Example with morning 8,
	/// evening 22 and specificHour 10: 03:00 moves to 10:00 the same day, 23:00 moves to 10:00 the
	/// next day, and 15:00 is returned unchanged. If evening is not after morning, only early hours
	/// move.
	/// </summary>
	public static DateTime GetSleepSafeDateTime(DateTime dateTime, int specificHour, int morningSafeTime, int eveningSafeTime)
    {
		if (eveningSafeTime > morningSafeTime){
			specificHour = Math.Min(eveningSafeTime,Math.Max(morningSafeTime, specificHour));
		} else {
			specificHour = Math.Max(morningSafeTime, specificHour);
		}
		
        if (dateTime.Hour < morningSafeTime){
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, specificHour, 0, 0, DateTimeKind.Local);
		} else if (dateTime.Hour >= eveningSafeTime && eveningSafeTime > morningSafeTime){
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, specificHour, 0, 0, DateTimeKind.Local).AddDays(1);
		} else {
			return dateTime;
        }
    }
	
	/// <summary>
	/// Uses the same window as GetSleepSafeDateTime, so it is true exactly for the hours that
	/// method would move.
	/// </summary>
	public static bool IsInSleepSafeZone(DateTime dateTime, int morningSafeTime, int eveningSafeTime){
		if (eveningSafeTime > morningSafeTime){
			return (dateTime.Hour < morningSafeTime) || (dateTime.Hour >= eveningSafeTime);
		} else {
			return dateTime.Hour < morningSafeTime;
	    }
	}
	
	/// <summary>
	/// Measured against the local clock and truncated toward zero; past times give negative values.
	/// </summary>
	public static long GetRemainingSecondsTo(DateTime dateTime) {
		return (long)(dateTime - DateTime.Now).TotalSeconds;
	}
}
