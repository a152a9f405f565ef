/*
 * Event data that carries millisecond timestamps in and receives the matching display strings when
 * CmdTimeToString handles it.
 */
using Com.NordeVo.Core.Event;


public class TimeToStringEvent : IEventData
{
    public const string EVT_CTR_TIME_TO_STRING_PROCESS_DATA = "EVT_CTR_TIME_TO_STRING_PROCESS_DATA";

    public long[] Timestamps;

    public string[] Strings;

    public TimeToStringEvent()
    {

    }

	public TimeToStringEvent( long[] timestamps )
	{
		Timestamps = timestamps;
	}
}
