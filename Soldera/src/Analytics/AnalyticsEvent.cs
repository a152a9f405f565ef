/*
 * Message carrying one analytics payload, the sender type it targets, and the session and log
 * event names.
 */
using Com.NordeVo.Core.Event;

namespace Analytics
{
	public class AnalyticsEvent : IEventData
	{
		public const string START_SESSION = "START_SESSION";
		public const string END_SESSION = "END_SESSION";
		public const string LOG_EVENT = "LOG_EVENT";

		public AnalyticsSenderType SenderType;
		public IAnalyticsEventData EventData;
	}
}
