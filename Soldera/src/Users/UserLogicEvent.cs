using Com.NordeVo.Calls.Dto;
using Users;
using Events = Com.NordeVo.Core.Event;
namespace Users
{
	/// <summary>
	/// This is an instance of `Events.IEventData` interface to manage input
	/// data for event instances.
	/// </summary>
	public class UserLogicEvent : Events.IEventData
	{
		#region Event constants
		/// <summary>
		/// Evented when create name failed.
		/// </summary>
		public const string EVT_USER_CREATE_NAME_ON_ERROR = "EVT_USER_CREATE_NAME_ON_ERROR";
		/// <summary>
		///  Evented when create name succeeds.
		/// </summary>
		public const string EVT_USER_CREATE_NAME_ON_SUCCESS = "EVT_USER_CREATE_NAME_ON_SUCCESS";
		/// <summary>
		/// Evented when change social connection state.
		/// </summary>
		public const string EVT_USER_SOCIAL_CONNECTION_CHANGED = "EVT_USER_SOCIAL_CONNECTION_CHANGED";
		/// <summary>
		/// Evented when init game failed.
		/// </summary>
		public const string EVT_USER_INITGAME_ON_ERROR = "EVT_USER_INITGAME_ON_ERROR";
		/// <summary>
		/// Evented when init game succeeds.
		/// </summary>
		public const string EVT_USER_INITGAME_ON_SUCCESS = "EVT_USER_INITGAME_ON_SUCCESS";
		/// <summary>
		/// Evented when link social id failed.
		/// </summary>
		public const string EVT_USER_LINK_SOCIAL_ID_ON_ERROR = "EVT_USER_LINK_SOCIAL_ID_ON_ERROR";
		/// <summary>
		/// Evented when link social id succeeds.
		/// </summary>
		public const string EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS = "EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS";
		/// <summary>
		/// Evented when device desyn is detected.
		/// </summary>
		public const string EVT_CTRL_USER_ON_DEVICE_DESYNC = "EVT_CTRL_USER_ON_DEVICE_DESYNC";
		/// <summary>
		/// Evented when get near by users failed.
		/// </summary>
		public const string EVT_USER_GET_NEAR_BY_USERS_ON_ERROR = "EVT_USER_GET_NEAR_BY_USERS_ON_ERROR";
		/// <summary>
		/// Evented when get near by users succeeds.
		/// </summary>
		public const string EVT_USER_GET_NEAR_BY_USERS_ON_SUCCESS = "EVT_USER_GET_NEAR_BY_USERS_ON_SUCCESS";
		/// <summary>
		/// Evented when get near by users data is updated.
		/// </summary>
		public const string EVT_USER_GET_NEAR_BY_USERS_ON_UPDATE = "EVT_USER_GET_NEAR_BY_USERS_ON_UPDATE";

		#endregion
		/// <summary>
		/// Carries only event names. No payload fields are defined here.
		/// </summary>
		public UserLogicEvent () { }
	}
}
