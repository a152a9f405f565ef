/*
 * Event payload carrying the LaunchStep the launch flow should start from, plus the event names
 * used to start the flow, report it processed and unload or reload the game.
 */
using Com.NordeVo.Core.Event;

namespace Launch
{
	public class LaunchEvent : IEventData
	{
		public const string EVT_CTRL_UNLOAD_GAME						=	"EVT_CTRL_UNLOAD_GAME";
		public const string EVT_CTRL_UNLOAD_RELOAD_GAME					=	"EVT_CTRL_UNLOAD_RELOAD_GAME";
		
		public const string EVT_CTRL_START_LAUNCH_FLOW					=	"EVT_CTRL_START_LAUNCH_FLOW";
		public const string EVT_CTR_HAS_PROCESSED_LAUNCH_FLOW			= "EVT_CTR_HAS_PROCESSED_LAUNCH_FLOW";

		public LaunchStep LaunchStep;

		public LaunchEvent(LaunchStep step = LaunchStep.NONE)
		{
			this.LaunchStep = step;
		}
	}
}
