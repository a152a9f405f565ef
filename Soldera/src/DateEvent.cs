/*
 * Event payload carrying a server timestamp, plus three event-name string constants used with date
 * events.
 */
using Com.NordeVo.Core.Event;

public class DateEvent : IEventData
{
	public const string EVT_CTR_DATES_HAS_NEW_TIMESTAMP = "EVT_CTR_DATES_HAS_NEW_TIMESTAMP";
	public const string EVT_DATES_NEED_SERVER_SYNCHRO = "EVT_DATES_NEED_SERVER_SYNCHRO";
	public const string EVT_DATES_JETLAG_OFFSET_CHANGED = "EVT_DATES_JETLAG_OFFSET_CHANGED";
	
	public long ServerTimestamp;
}
