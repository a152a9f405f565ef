/*
 * String event types passed as eventType to IEventDispatcher's AddEventListener,
 * RemoveEventListener and DispatchEvent; all eight values are distinct.
 */
namespace Com.NordeVo.Core.Event
{
	/// <summary>
	/// Basic event types.
	/// </summary>
	public static class BasicEventTypes {
		public const string CHANGE			= "EVT_CHANGE";
		public const string COMPLETE		= "EVT_COMPLETE";
		public const string ERROR			= "EVT_ERROR";
		public const string CANCEL			= "EVT_CANCEL";
		public const string READY			= "EVT_READY";
		public const string TIME_OUT		= "EVT_TIME_OUT";
		public const string TOUCH			= "EVT_TOUCH";
		public const string WILL_DISPOSE	= "EVT_WILL_DISPOSE";
	}
}
