/*
 * Keeps the game's current UTC time by adding a millisecond offset to the device clock, where the
 * offset comes from server reference timestamps. It also formats spans and timestamps with
 * localized templates. Initialisation wires it to a user backup provider, whose data supplies the
 * UTC-to-local hour offset once ready. SynchronizeNow queues at most one timestamp call at a time,
 * and that call's result or error clears it. SetReferenceTimestamp is what moves the offset and
 * marks the manager synchronized.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Calls;
using Com.NordeVo.Localization;
using System;
using Com.NordeVo.Core;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Error;
using Com.NordeVo.Utility;
using UnityEngine;
using Users;

public class DateManager : BasicModel, ICallActionHandler, IDateManager, IDateProvider
{
    // DEPENDANCIES
	private ILocalizer localizer;
	private ICallsMaker callsMaker;
	
	// UTILS
    private int desynchroDiff = 10;
	/// <summary>
	/// Pending timestamp call. It is non-null while a request is in flight and is used to match the
	/// reply by action id.
	/// </summary>
	private CallActionIn timestampCAIn;
	private string _evtSetUserBackupChanged;
	/// <summary>
	/// One instance is reused for every error dispatch, so a listener that keeps it will see its
	/// Error replaced by the next failure.
	/// </summary>
	private ErrorEvent _evtError = new ErrorEvent();
	private IUserBackupProvider _backupProvider;
	
	private long serverTimestamp = 0;
	/// <summary>
	/// Milliseconds added to the device's UTC clock to get SafeNowTimestampUTC. It stays 0 until a
	/// reference timestamp has been applied.
	/// </summary>
	private long safeTimeOffset;
	private bool isSynchronized = false;
	
	public string _NOW_STRING = null;
	/// <summary>
	/// Cached after the first read, so localizer must already be set, and a later change of
	/// localized text is not picked up.
	/// </summary>
	public string NOW_STRING {
		get {
			if (_NOW_STRING == null) {
				_NOW_STRING = localizer.GetLocalizedText("TIME_FORMAT_NOW", "now");
			}
			return _NOW_STRING;
		}
	}

	/// <summary>
	/// Holds one hour until initWithBackup replaces it with the backup's or the device's offset.
	/// </summary>
	private TimeSpan utcToLocalOffset = new TimeSpan(1, 0 ,0);
	private bool hasSetInitRvLocation = false;
	
	/// <summary>
	/// Stores dependencies and listens for backup changes and readiness. _checkReady runs once
	/// immediately, so a provider that is already ready is built and marked ready before this
	/// returns.
	/// </summary>
	public void InitGameActor(ILocalizer i_localizer, ICallsMaker i_callsMaker, IUserBackupProvider backupProvider, string setUserBackupChangedEvent) {
		
		if (_isInit) {
			return;
		}
		
		callsMaker = i_callsMaker;
        localizer = i_localizer;
		_evtSetUserBackupChanged = setUserBackupChangedEvent;
		_backupProvider = backupProvider;
		
		_backupProvider.AddEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
		_backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
		_checkReady();
		
		InitGameActor();
	}
	
	private void _onBackupChanged() {
		_build();
	}
	
    private void _build () {
		initWithBackup();
    }
	
	/// <summary>
	/// Does nothing until the provider is ready. Then it unsubscribes itself, so the build and the
	/// ready signal happen only once through this path.
	/// </summary>
	private void _checkReady() {
		if (!_backupProvider.IsReady) {
			return;
		}
		_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
		_build();
		_setReadyForGameInit();
	}
	
	private void initWithBackup() {
		if (!_backupProvider.IsReady) {
			return;
		}
		UserDataBackup backup = _backupProvider.UserBackup;
		if (backup == null){
			return;
		}
		
		hasSetInitRvLocation = backup.HasInitRvLocation;
		// A saved location wins; otherwise the device zone is used in whole hours, so an offset of
		// +5:30 becomes 5 and the minutes are lost.
		int offset = hasSetInitRvLocation ? backup.JetLag : TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Hours;
		utcToLocalOffset = new TimeSpan(offset, 0, 0);
	}

	public bool IsSynchonized {
		get {
			return isSynchronized;
		}
	}
	
	public void Desynchronize() {
		isSynchronized = false;
	}

	/// <summary>
	/// Always returns true. While a call is pending, no second request is queued and the pending
	/// one is kept.
	/// </summary>
	public bool SynchronizeNow() {
		if (timestampCAIn != null){
			return true;
		}
		
		timestampCAIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetTimestamp(), this);
		return true;
	}

	public bool IsReady {
		get {
			return IsReadyForGameInit;
		}
	}
	
	public DateTime SafeNowUTC {
		get {
			return DateUtils.DateUTCFromTimestamp(SafeNowTimestampUTC);
		}
	}
	
	/// <summary>
	/// Example: a device clock at 1,000,000 ms with an offset of 5,000 gives 1,005,000.
	/// </summary>
	public long SafeNowTimestampUTC {
		get {
			return DateUtils.GetTimestampUTC(DateTime.UtcNow) + safeTimeOffset;
		}
	}

	public TimeSpan UTCToLocalOffset {
		get {
			return utcToLocalOffset;
		}
		// Takes effect only while no location has been set, either from the backup or by an
		// earlier set. After that, values are ignored and no events are sent.
		set {
			if (hasSetInitRvLocation) {
				return;
			}
			hasSetInitRvLocation = true;
			utcToLocalOffset = value;
			DispatchEventToController(_evtSetUserBackupChanged);
			DispatchEvent(DateEvent.EVT_DATES_JETLAG_OFFSET_CHANGED);
		}
	}

	
    public bool HasSetInitRvLocation {
        get {
            return hasSetInitRvLocation;
        }
    }
	
	public void SetReferenceTimestamp(long i_timestamp) {
		refreshTimeReference(i_timestamp);
	}

    /// <summary>
    /// Starts from the largest positive unit. Days show days, hours and minutes; hours show hours,
    /// minutes and seconds; minutes show minutes and seconds. So 1d2h3m4s gives 1d2h3m with the
    /// default template. Negative spans fall through to the seconds branch, so -90s shows as -30s.
    /// </summary>
    public string GetTimeSpanToLocalizedString(TimeSpan timeSpan)
    {
        string strDayHourMinuteSecond = localizer.GetLocalizedText("TIME_FORMAT_DAY_HOUR_MINUTE_SECOND", "{0}d{1}h{2}m");
        string strHourMinuteSecond = localizer.GetLocalizedText("TIME_FORMAT_HOUR_MINUTE_SECOND", "{0}h{1}m{2}s");
        string strMinuteSecond = localizer.GetLocalizedText("TIME_FORMAT_MINUTE_SECOND", "{0}m{1}s");
        string strSecond = localizer.GetLocalizedText("TIME_FORMAT_SECOND", "{0}s");

        string retVal = null;
        string[] args = null;

        if (timeSpan.Days > 0){
            retVal = strDayHourMinuteSecond;
            args = new string[]{timeSpan.Days.ToString(), timeSpan.Hours.ToString(), timeSpan.Minutes.ToString()};
        } else if (timeSpan.Hours > 0) {
            retVal = strHourMinuteSecond;
            args = new string[]{timeSpan.Hours.ToString(), timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString()};
        } else if (timeSpan.Minutes > 0) {
            retVal = strMinuteSecond;
            args = new string[]{timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString()};
        } else {
            retVal = strSecond;
            args = new string[]{timeSpan.Seconds.ToString()};
        }
        return StringUtility.InjectVars(retVal, args);
    }

    /// <summary>
    /// Like the long form but with at most two units, so 1d2h3m gives 1d2h.
    /// </summary>
    public string GetTimeSpanToLocalizedShortString(TimeSpan timeSpan)
    {
        string strDayHour = localizer.GetLocalizedText("TIME_FORMAT_DAY_HOUR", "{0}d{1}h");
        string strHourMinute = localizer.GetLocalizedText("TIME_FORMAT_HOUR_MINUTE", "{0}h{1}m");
        string strMinuteSecond = localizer.GetLocalizedText("TIME_FORMAT_MINUTE_SECOND", "{0}m{1}s");
        string strSecond = localizer.GetLocalizedText("TIME_FORMAT_SECOND", "{0}s");

        string retVal = null;
        string[] args = null;

        if (timeSpan.Days > 0){
            retVal = strDayHour;
            args = new string[]{timeSpan.Days.ToString(), timeSpan.Hours.ToString()};
        } else if (timeSpan.Hours > 0) {
            retVal = strHourMinute;
            args = new string[]{timeSpan.Hours.ToString(), timeSpan.Minutes.ToString()};
        } else if (timeSpan.Minutes > 0) {
            retVal = strMinuteSecond;
            args = new string[]{timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString()};
        } else {
            retVal = strSecond;
            args = new string[]{timeSpan.Seconds.ToString()};
        }
        return StringUtility.InjectVars(retVal, args);
    }

    /// <summary>
    /// Units come from the requested format, not from the span's size. A 2-day span with
    /// TIME_FORMAT_MINUTE_AGO shows "0m ago". An unknown format returns a diagnostic text instead
    /// of throwing.
    /// </summary>
    public string GetTimeSpanToLocalizedString(TimeSpan timeSpan, string timeFormat)
    {
        string strDayAgo = localizer.GetLocalizedText("TIME_FORMAT_DAY_AGO", "{0}d ago");
        string strDayHourAgo = localizer.GetLocalizedText("TIME_FORMAT_DAY_HOUR_AGO", "{0}d{1}h ago");
        string strHourMinuteAgo = localizer.GetLocalizedText("TIME_FORMAT_HOUR_MINUTE_AGO", "{0}h{1}m ago");
        string strMinuteAgo = localizer.GetLocalizedText("TIME_FORMAT_MINUTE_AGO", "{0}m ago");

        string retVal = null;
        string[] args = null;

        if (timeFormat == "TIME_FORMAT_DAY_AGO") {
            retVal = strDayAgo;
            args = new string[]{timeSpan.Days.ToString()};
        } else if (timeFormat == "TIME_FORMAT_DAY_HOUR_AGO") {
            retVal = strDayHourAgo;
            args = new string[]{timeSpan.Days.ToString(), timeSpan.Hours.ToString()};
        } else if (timeFormat == "TIME_FORMAT_HOUR_MINUTE_AGO") {
            retVal = strHourMinuteAgo;
            args = new string[]{timeSpan.Hours.ToString(), timeSpan.Minutes.ToString()};
        } else if (timeFormat == "TIME_FORMAT_MINUTE_AGO") {
            retVal = strMinuteAgo;
            args = new string[]{timeSpan.Minutes.ToString()};
        } else {
            return "GetTimeSpanToLocalizedString: Unsupported time format (" + timeFormat + ")";
        }
        return StringUtility.InjectVars(retVal, args);
    }

    public string GetTimestampToLocalizedString(long timestamp)
    {
        return GetTimestampToLocalizedString(timestamp, false);
    }

    public string GetTimestampToLocalizedString(long timestamp, bool localTime)
    {
        string strTime = localizer.GetLocalizedText("DATE_FORMAT_HOUR_MINUTE", "HH:mm");

        return GetTimestampToLocalizedString(timestamp, strTime, localTime);
    }

    public string GetTimestampToLocalizedString(long timestamp, string timeFormat)
    {
        return GetTimestampToLocalizedString(timestamp, timeFormat, false);
    }

    /// <summary>
    /// The timestamp is in milliseconds since the Unix epoch, as produced by
    /// DateUtils.GetTimestampUTC. Without localTime the result stays in UTC.
    /// </summary>
    public string GetTimestampToLocalizedString(long timestamp, string timeFormat, bool localTime)
    {
        DateTime result = DateUtils.DateUTCFromTimestamp(timestamp);
        if (localTime){
            // The offset is added. With a +2h offset, 12:00 UTC shows as 14:00.
            result = result.Add(UTCToLocalOffset);
        }
        return result.ToString(timeFormat);
    }

    /// <summary>
    /// Matches by action id against the one pending call only; other call results reaching this
    /// handler are ignored.
    /// </summary>
    private bool isResultFromServerTimestamp(CallActionOut result) {
        return (timestampCAIn != null && result != null && result.action_id == timestampCAIn.action_id);
    }

    /// <summary>
    /// Clearing the pending call lets SynchronizeNow queue a retry. A reply that has no error
    /// object dispatches EVT_ERROR with null data.
    /// </summary>
    public void OnCallActionError(CallActionOut result)
    {
        if (isResultFromServerTimestamp(result)) {
            timestampCAIn = null;
            DispatchEvent("EVT_ERROR", _getErrorEvent(result == null ? null : result.error));
        }
    }

    /// <summary>
    /// Only clears the pending call; the returned timestamp is not applied here.
    /// </summary>
    public void OnCallActionResult(CallActionOut result)
    {
        if (isResultFromServerTimestamp(result)) {
            timestampCAIn = null;
        }
    }
	
	private ErrorEvent _getErrorEvent(CallError error = null) {
		if (error == null) {
			return null;
		}
		
		_evtError.Error = error;
		return _evtError;
	}
	
    /// <summary>
    /// Compares the previously stored server timestamp with the current safe time. Beyond
    /// desynchroDiff ms, the new reference is stored and the offset becomes the reference minus
    /// device UTC time; for example, 1,005,000 minus 1,000,000 gives 5,000. EVT_COMPLETE fires on
    /// each change from unsynchronized to synchronized, including after Desynchronize.
    /// </summary>
    private void refreshTimeReference(long i_refTimestamp) {
		long diff = serverTimestamp - SafeNowTimestampUTC;
		
		if (Math.Abs(diff) > desynchroDiff) {
			serverTimestamp = i_refTimestamp;
			safeTimeOffset = serverTimestamp - DateUtils.GetTimestampUTC(DateTime.UtcNow);
		}
		
		bool _isSync = isSynchronized;
		isSynchronized = true;
		
		if (!_isSync) {
			DispatchEvent("EVT_COMPLETE");
		}
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
