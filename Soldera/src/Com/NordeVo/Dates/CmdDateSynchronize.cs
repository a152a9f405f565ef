/*
 * An asynchronous command that makes sure the date manager is synchronized. It succeeds at once if
 * the manager is already synchronized and fails if a synchronization cannot be started. Otherwise
 * it waits for the manager's COMPLETE or ERROR event and reports that outcome.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;


namespace Com.NordeVo.Dates {
	public class CmdDateSynchronize : BasicCommandAsync {

		private IDateManager _mDate;

		public CmdDateSynchronize ( IDateManager mDate ) : base ( 3,1 ) {
			_mDate = mDate;
		}

		override protected void _process ( string eventType, IEventData data ) {

			if ( _mDate.IsSynchonized ) {
				_setProcessSuccess( null );
				return;
			}

			if ( !_mDate.SynchronizeNow() ) {
				_setProcessFailure( null );
				return;
			}

			_mDate.AddEventListener ( BasicEventTypes.ERROR,_onDateSyncResult );
			_mDate.AddEventListener ( BasicEventTypes.COMPLETE,_onDateSyncResult );

		}

		private void _onDateSyncResult ( string eventType,IEventData data ) {
			// Both listeners are removed on the first result, so only one outcome is reported.
			_mDate.RemoveEventListener ( BasicEventTypes.ERROR,_onDateSyncResult );
			_mDate.RemoveEventListener ( BasicEventTypes.COMPLETE,_onDateSyncResult );
			// On error, the failure carries the ErrorEvent's Error when the data is an ErrorEvent,
			// and null otherwise.
			if ( eventType == BasicEventTypes.ERROR ) _setProcessFailure ( data != null && data is  ErrorEvent ? ((ErrorEvent)data).Error : null );
			else _setProcessSuccess(data);
		}

		override public void Dispose () {
			if ( _mDate != null ) {
				// Detaching here means that a result arriving after disposal does not reach this
				// command.
				_mDate.RemoveEventListener ( BasicEventTypes.ERROR,_onDateSyncResult );
				_mDate.RemoveEventListener ( BasicEventTypes.COMPLETE,_onDateSyncResult );
				_mDate = null;
			}
			base.Dispose();
		}

	}

}
