/*
 * On any handled event, after the base handling, asks the front controller to unload the game by
 * dispatching EVT_CTRL_UNLOAD_GAME. Dispatching is skipped once Dispose has cleared the plugin.
 */
using UnityEngine;

namespace Users
{
	public class CmdUserOnBackupWillBeReplaced: Com.NordeVo.Core.Controller.BasicController
	{
		private Com.NordeVo.Core.Plugin _plugin;

		public CmdUserOnBackupWillBeReplaced(Com.NordeVo.Core.Plugin plugin)
		{
			_plugin = plugin;
		}
		
		public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			base.HandleEvent(eventType, data);
			_dispatchToController("EVT_CTRL_UNLOAD_GAME");
		}
		
		public override void Dispose()
		{
			_plugin = null;
			base.Dispose();
		}

#region dispatch
		private void _dispatchToController(string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			if(null == _plugin)
				return;
			
			_plugin.FrontDispatcher.DispatchEvent(eventType, data);
		}
		private void _dispatchToController(string eventType)
		{
			_dispatchToController(eventType, null);
		}
#endregion
	}
}
