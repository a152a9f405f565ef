namespace SOLDERA.Tutorial
{
	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.LifeCycle;
	using Users;

	/// <summary>
	/// On event "EVT_TUTO_CTRL_INTRO_ON_STEPS_COMPLETE".
	/// 
	/// Means that :
	/// - the intro steps are done
	/// </summary>
	public class CmdOnIntroStepsComplete : BasicController
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="plugin"></param>
		/// <param name="frontDispatcher"></param>
		public CmdOnIntroStepsComplete( Plugin plugin
		                              , IEventDispatcher frontDispatcher)
		{
			_plugin = plugin;
			_frontDispatcher = frontDispatcher;
		}
		
		/**
		 * @see Controller.handleEvent
		 */
		override public void HandleEvent(string eventType, IEventData data)
		{
			// Setting the flag before dispatching matters: the check command reads
			// HasSeenIntroCommroomSteps, and without it the commroom intro steps would be launched
			// again instead of moving on to the map.
			_mTuto.HasSeenIntroCommroomSteps = true;
			_frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP");
		}
		
		/**
		 * @see Controller.dispose
		 */
		override public void Dispose()
		{
			_frontDispatcher = null;
			_plugin = null;
			
			base.Dispose();
		}
		
		
		#region PRIVATE
		
		/// <summary>
		/// Looked up on every access rather than cached, so it reflects whatever tutorial actor the
		/// plugin holds at that moment.
		/// </summary>
		private ITutorialManager _mTuto
		{
			get
			{
				return _plugin.GetGameActor<ITutorialManager>();
			}
		}
		
		private IEventDispatcher			_frontDispatcher;
		
		/**
		 * The creator.
		 */
		private Plugin						_plugin;
		
		#endregion
	}
}
