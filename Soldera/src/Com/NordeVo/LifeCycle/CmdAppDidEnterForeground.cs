/*
 * Runs each time the app returns to the foreground, using the dependencies injected in the
 * constructor. It tells the popup manager, resets the rate-this-app cycle when the stored version
 * differs from "1.0.2", and asks for all local notifications to be unscheduled. It then clears a
 * refusal flag, wakes lifecycle-aware objects, re-registers notifications, refreshes the user
 * email, flushes analytics and ends any boss dialog. Finally it either restarts the controller or
 * dispatches the launch-flow start event. Dispose drops every reference, so HandleEvent must not
 * run after it.
 */
using Analytics;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Notifications;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Localization;
using Launch;
using SOLDERA.UI;
using SOLDERA.Utils;
using Users;
using UnityEngine;
using Com.NordeVo.Core;

namespace Com.NordeVo.LifeCycle
{
	public class CmdAppDidEnterForeground : BasicController
	{
		private IEventDispatcher frontDispatcher;
		private IUserLogicManager _mUser;
		private INotificationScheduler _notifs;
		private IUserBackupProvider backupProvider;
		private Plugin _plugin;
		private string evtOnBackupChanged;
		/// <summary>
		/// A single instance is reused on every foreground pass and is sent with the launch-flow
		/// event only while LifeCycleUtility.IsLocked is true.
		/// </summary>
		private LaunchEvent _evtLaunchFlow = new LaunchEvent (LaunchStep.OPEN_VIEW);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Com.NordeVo.LifeCycle.CmdAppDidEnterForeground"/> class.
		/// </summary>
		/// <param name="i_frontDispatcher">Front to send commands to.</param>
		public CmdAppDidEnterForeground (IEventDispatcher i_frontDispatcher, IUserLogicManager mUser, Plugin plugin, INotificationScheduler i_notifs, IUserBackupProvider i_backupProvider, string i_evtOnBackupChanged)
		{
			frontDispatcher = i_frontDispatcher;
			_mUser = mUser;
			_plugin = plugin;
			_notifs = i_notifs;
			backupProvider = i_backupProvider;
			evtOnBackupChanged = i_evtOnBackupChanged;
		}
		
		public override void HandleEvent (string eventType, IEventData data)
		{
			if (PopupManager.IsInstance())
				PopupManager.GetInstance().OnDidEnterForeground();

            //reset cycle if new app version
            UserDataRateThisApp rateStatus = backupProvider.UserBackup.RateThisApp;
			// A null RateThisApp record is skipped; dispatching evtOnBackupChanged after the reset
			// lets listeners react to the changed backup.
			if (rateStatus != null && "1.0.2" != rateStatus.AppVersion)
			{
				rateStatus.ResetCycle("1.0.2");
				frontDispatcher.DispatchEvent (evtOnBackupChanged);
			}


			
			
			frontDispatcher.DispatchEvent ("EVT_CTR_LOCAL_UNSCHEDULE_ALL");
			_mUser.ResetProgressionRecoveryRefusal();
			var lAware = _plugin.GetLifeCycleAwaresBecomeActive ();
			// The null check lets the plugin return no enumerator when there are no aware objects.
			while (null != lAware && lAware.MoveNext ())
			{
				lAware.Current.OnAppDidBecomeActive ();
			}
			
			string currentScene = Application.loadedLevelName;
			bool isInLobby = false;
			// The user counts as in the lobby only outside the "introOpening" and "mainmenu"
			// scenes, and only when a CommRoom instance exists and reports inCommRoom.
			if (currentScene != "introOpening" && currentScene != "mainmenu" && Soldera.CommRoom.CommRoom.instance != null && Soldera.CommRoom.CommRoom.instance.inCommRoom) {
				isInLobby = true;
			}
			
			_notifs.Register ();
			_mUser.UserEmail = SolderaDeviceInfo.GetUserEmail ();
			_plugin.GetGameActor<IAnalyticsSOLDERAManager>().SendNowIfNeeded();
			if (Soldera.CommRoom.CommRoom.instance != null && Soldera.CommRoom.CommRoom.instance.BossDialogManager != null)
			{
				Soldera.CommRoom.CommRoom.instance.BossDialogManager.EndProcess();
			}
			// Locked and outside the lobby, the controller is restarted with CTR_EVT_START.
			// Otherwise the launch flow starts with the OPEN_VIEW event if locked, or with null
			// data if unlocked.
			if  (LifeCycleUtility.IsLocked && !isInLobby) {
				_plugin.DispatchEventToController ("CTR_EVT_START");
			} else {
				frontDispatcher.DispatchEvent ("EVT_CTRL_START_LAUNCH_FLOW",(LifeCycleUtility.IsLocked ? _evtLaunchFlow : null));
			}

		}

		public override void Dispose ()
		{
			frontDispatcher = null;
			_mUser = null;
			_plugin = null;
			_notifs = null;
            backupProvider = null;
            evtOnBackupChanged = null;
		}
	}
}
