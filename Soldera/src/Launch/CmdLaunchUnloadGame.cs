/*
 * Tears the running game down for a reload. It stops animated interpolators and music and closes
 * side panels, toasts, bubbles and popups. When another scene is loaded it returns to mainmenu. It
 * then resets user logic, the user backup and geolocation, disposes the plugin's reloadable
 * actors, unloads the scene manager and clears countdowns. The whole teardown runs synchronously
 * inside HandleEvent.
 */
using System;
using SOLDERA.Sound;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Utility;
using UnityEngine;
using SOLDERA.Map.Sprite;
using SOLDERA.UI;
using SOLDERA.Timer;
using SOLDERA.Map.UI;

namespace Launch
{
	internal class CmdLaunchUnloadGame : BasicController
	{
		private Plugin _plugin;

		// ----- services -----
		private MusicManager __mMusicManager;


		public CmdLaunchUnloadGame (Plugin plugin)
		{
			_plugin = plugin;
		}

        public override void HandleEvent(string eventType, IEventData data)
        {
            AnimatedInterpolatorManager.unregisterAllAnimatedInterpolators();
            _mMusicManager.Stop();

            MapLeftMenuUI.CloseAllSidePanels();
            ToastManager.GetInstance().CloseAllToasts();
            BubbleManager.GetInstance().CloseAllBubbles();
            PopupManager.GetInstance().CloseAllPopups();

			// Only a scene other than mainmenu is cleaned and replaced; when mainmenu is already
			// loaded, no level is loaded here.
			string lCurrentScene = Application.loadedLevelName;
			// Cleanup resources before loading the main menu.
			if (lCurrentScene != "mainmenu") {
				NGUIUtility.Clean ();
				UnityEngine.Application.LoadLevel ("mainmenu");
			}
			
			
            // These three resets run before DisposeActorsForGameReloading, while the actors are
            // still fetched through the plugin.
            _plugin.GetGameActor<Users.IUserLogicManager>().ResetForReload();
            _plugin.GetGameActor<Users.IUserDataManager>().RefreshUserBackupInRAM();
            _plugin.GetGameActor<SOLDERA.Map.Location.LocationManager>().ResetGeoloc();
            _plugin.DisposeActorsForGameReloading();

                        
            SceneManager.Instance.Unload();

            // remove all the countdowns
            ICountdownManager countdownMgr = Plugin.Instance.GetGameActor<ICountdownManager>();
            // The countdown manager comes from the static plugin instance and may be absent, in
            // which case there is nothing to clear.
            if (countdownMgr != null)
            {
                countdownMgr.ClearAllCountdowns();
            }
        }

		/// <summary>
		/// Once _plugin is cleared, _dispatchToController returns without dispatching.
		/// </summary>
		public override void Dispose ()
		{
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

		/// <summary>
		/// The result is cached after the first non-null lookup from the plugin.
		/// </summary>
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
