using System;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Sound;
using UnityEngine;
using SOLDERA.Utility;

namespace Launch
{
	/// <summary>
	/// Reloads the game: unloads everything, then restarts the launch flow.
	/// </summary>
	internal class CmdLaunchReloadGame : BasicController
	{
		private Plugin _plugin;

		// ----- services -----
		private MusicManager __mMusicManager;
		

		public CmdLaunchReloadGame (Plugin plugin)
		{
			_plugin = plugin;
		}

	    public override void HandleEvent(string eventType, IEventData data)
	    {
            // The order matters: the unload must run before the launch flow starts again.
            _dispatchToController("EVT_CTRL_UNLOAD_GAME");
            _plugin.FrontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW");
	    }

		public override void Dispose ()
		{
			// Once _plugin is cleared, dispatches become no-ops.
			_plugin = null;
			
			base.Dispose ();
		}
		
		/// <summary>
		/// Send a command to the specified command registry.
		/// </summary>
		/// <param name="eventType">
		/// Event type.
		/// </param>
		/// <param name="data">
		/// Data.
		/// </param>
		void _dispatchToController (String eventType, IEventData data)
		{
			// Does nothing after Dispose.
			if (null == _plugin) {
				return;
			}
			
			_plugin.FrontDispatcher.DispatchEvent (eventType, data);
		}
		
		/// <summary>
		/// Send a command to the specified command registry.
		/// </summary>
		/// <param name="eventType">
		/// Event type.
		/// </param>
		void _dispatchToController (String eventType)
		{
			_dispatchToController (eventType, null);
		}

		MusicManager _mMusicManager
		{
			get
			{
				if (null != __mMusicManager)
				{
					return __mMusicManager;
				}
				
				return __mMusicManager = _plugin.GetGameActor<MusicManager>();
			}
		}
	}
}
