using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Users
{
	/// <summary>
	/// Command cheater detected.
	/// Save if cheater and the last date cheated.
	/// </summary>
	public class CmdCheaterDetected : BasicController
	{
		/// <summary>
		/// The _user logic manager.
		/// </summary>
		private IUserLogicManager _userLogicManager;

		/// <summary>
		/// The _dates provider.
		/// </summary>
		private IDateProvider _datesProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="Users.CmdCheaterDetected"/> class.
        /// </summary>
        /// <param name="userLogicManager">User logic manager.</param>
        /// <param name="datesProvider">Dates provider.</param>
		public CmdCheaterDetected (IUserLogicManager userLogicManager, IDateProvider datesProvider)
		{
			this._userLogicManager = userLogicManager;
			this._datesProvider = datesProvider;
		}

		/// <summary>
		/// Handles the event.
		/// </summary>
		/// <param name="eventType">Event type.</param>
		/// <param name="data">Data.</param>
		public override void HandleEvent (string eventType, IEventData data)
		{
			// Only a UserDataEvent is handled when both providers are present; other data is
			// silently ignored.
			base.HandleEvent (eventType, data);
			if (data != null && 
			    data is UserDataEvent && 
			    this._datesProvider != null &&
			    this._userLogicManager != null
			   ) {
				UserDataEvent userData = (UserDataEvent)data;
				// The timestamp comes from the date provider's safe UTC time, not the device
				// clock.
				userData.TimestampLastCheat = this._datesProvider.SafeNowTimestampUTC;
				// The manager receives the event with the updated timestamp as the changed cheater
				// data.
				this._userLogicManager.SetCheaterDataChanged (userData);
			}
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>
		public override void Dispose ()
		{
			base.Dispose ();
			// Clearing the references makes later HandleEvent calls a no-op.
			this._datesProvider = null;
			this._userLogicManager = null;
		}
	}
}
