/*
 * Handles date events by passing a positive server timestamp from a DateEvent to the injected
 * DateManager as its reference time; null data, other event data and zero or negative timestamps
 * leave the reference unchanged.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Dates;


class CmdSetServerTimestamp : BasicController
{

	private DateManager dateManager;

    private DateEvent dateEvent = new DateEvent();


    public CmdSetServerTimestamp(DateManager i_dateManager) {

		dateManager = i_dateManager;

    }



    override public void HandleEvent(string eventType, IEventData data) {

		if ( data == null )
			return;

		if ( data is DateEvent ) {
			dateEvent = data as DateEvent;
            long timestamp = dateEvent.ServerTimestamp;
            if(timestamp > 0)
            {
                dateManager.SetReferenceTimestamp( dateEvent.ServerTimestamp);
            }

		}

	}

	override public void Dispose()
	{
		dateManager = null;
		base.Dispose();
	}

}
