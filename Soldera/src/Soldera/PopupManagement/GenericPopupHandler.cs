/*
 * Base for popup handlers. GoBack restarts the launch flow by dispatching the start-launch-flow
 * event, with an open-view step, to the dispatcher given at construction.
 */
using UnityEngine;
using Launch;
using Com.NordeVo.Core.Event;

namespace Soldera.PopupManagement {
	public abstract class GenericPopupHandler
	{
		protected LaunchEvent _evtLaunchFlow = new LaunchEvent(LaunchStep.OPEN_VIEW);
		private IEventDispatcher frontDispatcher;
		
		public GenericPopupHandler (SceneManagerPopupManager manager, IEventDispatcher frontDispatcher)
		{
			this.frontDispatcher = frontDispatcher;
		}
		
		protected void GoBack()
		{
			frontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlow);
		}
	}
}
