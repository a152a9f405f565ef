
/*
 * Cancels every scheduled local notification whenever any event reaches it, whatever its type or
 * data.
 */
using Com.NordeVo.Core.Notifications;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;



namespace Com.NordeVo.Core.Notifications
{
	class CmdUnscheduleAllLocalNotifications : BasicController
	{
		// private providers
		private INotificationScheduler scheduler;
		
		
		public CmdUnscheduleAllLocalNotifications( INotificationScheduler i_scheduler ) : base()
		{
			scheduler = i_scheduler;
		}
		
		public override void HandleEvent(string eventType, IEventData data)
		{
			// The scheduler must be non-null here.
			scheduler.UnscheduleAll();

		}
		
	}
}
