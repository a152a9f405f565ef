/*
 * Handles a desync event by showing a native Android alert with localized title, message and
 * button text. When the button is pressed, it dispatches EVT_CTRL_UNLOAD_RELOAD_GAME. The
 * _isRunning flag ignores further events while the alert is open, and it is reset after the press.
 * The localizer is fetched from the plugin on first use and then cached.
 */
using UnityEngine;
using Prime31;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;


namespace Users
{
	public class CmdUserOnDeviceDesync: BasicController
	{
		private Com.NordeVo.Core.Plugin _plugin;
		private bool _isRunning = false;
		#region localizer

			
			private ILocalizer __mLocalizer;
			private ILocalizer _mLocalizer
			{
				get
				{
					if(__mLocalizer!=null)
						return __mLocalizer;
					
					// A null lookup result is not cached, so the next access tries the plugin
					// again.
					return __mLocalizer = _plugin.GetGameActor<ILocalizer>();
				}
			}
		#endregion
		
		private Launch.LaunchEvent _evt = new Launch.LaunchEvent(Launch.LaunchStep.NONE);

		public CmdUserOnDeviceDesync(Com.NordeVo.Core.Plugin plugin)
		{
			_plugin = plugin;
		}
		
		
		public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			// Repeated desync events while the alert is showing are dropped, so only one alert and
			// one reload happen at a time.
			if(_isRunning)
				return;
			
			_isRunning = true;
			_showErrorPopup();
		}
		
		private void _showErrorPopup()
		{
			string title		= _mLocalizer.GetLocalizedText("NATIVE_ANOTHER_DEVICE_CONNECTED_TITLE", "Lost connection");
			string content		= _mLocalizer.GetLocalizedText("NATIVE_ANOTHER_DEVICE_CONNECTED_CONTENT", "Another device is connected to this game.");
			string buttonString	= _mLocalizer.GetLocalizedText("NATIVE_ANOTHER_DEVICE_CONNECTED_BUTTON", "Reload");
			// The handler unsubscribes itself on the first press, so one alert produces one reload
			// dispatch.
			EtceteraAndroidManager.alertButtonClickedEvent += _onUserPressReload;
			EtceteraAndroid.showAlert(title, content, buttonString);
		}
		
		private void _onUserPressReload(string button)
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= _onUserPressReload;
			
			_dispatchToController("EVT_CTRL_UNLOAD_RELOAD_GAME");
			// in this case I must reload the app to avoid ressetting the user data after user data manager initialisation.
			
			_isRunning = false;
		}
		
		/// <summary>
		/// Sets the step on the single shared LaunchEvent and returns it, so every call hands back
		/// the same object.
		/// </summary>
		private Launch.LaunchEvent _getLaunchEvent(Launch.LaunchStep step)
		{
			_evt.LaunchStep = step;
			return _evt;
		}
		
		public override void Dispose()
		{
			_plugin = null;
			_evt = null;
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
