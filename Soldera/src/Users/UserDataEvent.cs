using Com.NordeVo.Calls.Dto;
using Events = Com.NordeVo.Core.Event;
namespace Users
{
	/// <summary>
	/// This is an instance of `Events.IEventData` interface to manage input
	/// data for event instances.
	/// </summary>
	public class UserDataEvent : Events.IEventData
	{
		#region Event constants
		/// <summary>
		/// Evented when a command to update the local backup must be launched.</summary>
		public const string EVT_USER_CMD_UPDATE_BACKUP = "EVT_USER_CMD_UPDATE_BACKUP";
		/// <summary>
		/// Evented when a command to set the backup changed must be launched.</summary>
		public const string EVT_USER_CMD_SET_BACKUP_CHANGED = "EVT_USER_CMD_SET_BACKUP_CHANGED";
		/// <summary>
		/// Evented when the backup will change but is still the old one.</summary>
		public const string EVT_USER_ON_BACKUP_WILL_CHANGE = "EVT_USER_ON_BACKUP_WILL_CHANGE";
		/// <summary>
		/// Evented when the backup has changed after a server update.</summary>
		public const string EVT_USER_ON_BACKUP_CHANGED = "EVT_USER_ON_BACKUP_CHANGED";
		/// <summary>
		/// Evented when the local backup has been changed with that of the server.</summary>
		public const string EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK = "EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK";
		/// <summary>
		/// Evented when a cheater is detected.</summary>
		public const string EVT_CTR_CHEATER_DETECTED = "EVT_CTR_CHEATER_DETECTED";
		/// <summary>
		/// Evented when the server saving user backup fails.</summary>
		public const string EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR = "EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR";
		/// <summary>
		/// Evented when the server saving user backup succeeds.</summary>
		public const string EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS = "EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS";
		/// <summary>
		/// Evented when rate_this_app is true for the first times.
		/// </summary>
		public const string EVT_CTR_SHOW_RATE_THIS_APP = "EVT_CTR_SHOW_RATE_THIS_APP";

		#endregion
		/// <summary>
		/// Backup payload carried with the backup events.
		/// </summary>
		public UserBackup ProtoUserBackup;
		/// <summary>
		/// Reason carried with EVT_CTR_SHOW_RATE_THIS_APP.
		/// </summary>
		public RTAReason RTAReason;
		/// <summary>
		/// Type of cheat carried with EVT_CTR_CHEATER_DETECTED, together with TimestampLastCheat.
		/// </summary>
		public CheaterType CheaterType;
		public long TimestampLastCheat;
		public UserDataEvent () { }
	}
}
