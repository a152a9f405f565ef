using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Users
{
    /// <summary>
    /// Command to set backup changed.
    /// </summary>
    public class CmdSetUserBackupChanged : BasicController
    {

        /// <summary>
        /// The _user data manager.
        /// </summary>
        private IUserDataManager _userDataManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="Users.CmdSetUserBackupChanged"/> class.
        /// </summary>
        /// <param name="userDataManager">User data manager.</param>
        public CmdSetUserBackupChanged(IUserDataManager userDataManager) : base()
        {
            this._userDataManager = userDataManager;
        }

        /// <summary>
        /// Handles the event.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="data">Data.</param>
        public override void HandleEvent(string eventType, IEventData data)
        {
            base.HandleEvent(eventType, data);
            // Marks the backup as changed for any event type, whatever the data, including null.
            this._userDataManager.SetBackupChanged();
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
