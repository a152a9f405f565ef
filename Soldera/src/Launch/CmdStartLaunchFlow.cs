/*
 * Runs the game's startup sequence as one macro command made of ordered async sub-commands:
 * database update, forced-update check, server init, social connection check, date and countdown
 * sync, model init, daily reward, zombie attack and inventory sync, then view opening. Each step
 * is mapped to its command's position, so a LaunchEvent can resume the flow mid-way. While
 * running, the app lifecycle is locked and account popups are closed. Success logs a loading
 * analytics event and starts an FPS check. An error either restarts the flow from UPDATE_DBS or
 * shows a native Android alert whose retry button does the same.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Version;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Error;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.LifeCycle;
using System;
using Users;

using Analytics;
using AnalyticsEvent = Analytics.AnalyticsEvent;

using Prime31;

using Quests;
using Com.NordeVo.Dates;
using SOLDERA.Timer;
using SOLDERA.UI;
using static SOLDERA.UI.Popup;
using Com.NordeVo.Utility;
using Influence;
using ZombieAttacks;

using System.Collections.Generic;

using GameSettings;

namespace Launch
{
	public class CmdStartLaunchFlow : BasicMacroCommandAsync
	{
		/// <summary>
		/// Maps each LaunchStep to the position of its command in _commands, which is what _process
		/// jumps to when resuming.
		/// </summary>
		Dictionary<LaunchStep, int> _dCmdByStep;
		ILocalizer _mLocalize;
		IEventDispatcher _frontDispatcher;
		IUserDataManager _mUserData;
		Plugin _plugin;

		/// <summary>
		/// One shared instance: _getLaunchEvent overwrites its step and hands back this same object
		/// on every restart.
		/// </summary>
		LaunchEvent _evt = new LaunchEvent(LaunchStep.NONE);
		
		public CmdStartLaunchFlow(
			IDbVersionsProvider dbVersionsProvider, 
			IEventDispatcher frontDispatcher, 
			ILocalizer localizer, 
			IGameSettingsProvider gameSettingsProvider,
			IUserLogicManager userLogicManager, 
			IUserDataManager userDataManager, 
			Com.NordeVo.Calls.ICallsMaker callsMaker,
			IDateManager mDate,
			Plugin plugin,
			ICountdownManager countdownManager
			)
		{
			_dCmdByStep = new Dictionary<LaunchStep, int> ();
			
			_mLocalize = localizer;
			_frontDispatcher = frontDispatcher;
			_plugin = plugin;
			_mUserData = userDataManager;
			
			// The order of these calls sets both the run order and the step indices. Counting from
			// the first command, UPDATE_DBS is 0, FORCE_UPDATE 1, INIT_SERVER_GAME 2,
			// CHECK_SOCIAL_CONNECTION 3, SYNC_DATE 4 and OPEN_VIEW 10.
			_addCommand(new CmdUpdateDbs(dbVersionsProvider, frontDispatcher), LaunchStep.UPDATE_DBS);
			_addCommand(new CmdCheckForceUpdate(localizer, gameSettingsProvider, dbVersionsProvider), LaunchStep.FORCE_UPDATE);
			
			_addCommand(new CmdInitServerGame(userLogicManager), LaunchStep.INIT_SERVER_GAME);
			_addCommand(new CmdUserCheckSocialConnection(userLogicManager, callsMaker, userDataManager, frontDispatcher), LaunchStep.CHECK_SOCIAL_CONNECTION);

			_addCommand(new Com.NordeVo.Dates.CmdDateSynchronize(mDate), LaunchStep.SYNC_DATE);
			_addCommand(new SOLDERA.Timer.CmdResumeCountdowns(countdownManager), LaunchStep.SYNC_COUNTDOWN);

			_addCommand(new CmdCoreInitProject(plugin), LaunchStep.INIT_PROJECT_MODELS);
			_addCommand(new CmdDailyRewardSynchronize(plugin), LaunchStep.SYNC_DR);
			_addCommand(new CmdZombieAttacksSynchronize(plugin), LaunchStep.SYNC_ZOMBIE_ATTACKS);

			// The cast throws InvalidCastException if callsMaker is any ICallsMaker other than a
			// CallsManager.
			_addCommand(new CmdUserSyncInventory(userLogicManager, (Com.NordeVo.Calls.CallsManager)callsMaker, plugin, gameSettingsProvider), LaunchStep.SYNC_INVENTORY);
			
			_addCommand(new CmdLaunchOpenView(plugin, gameSettingsProvider), LaunchStep.OPEN_VIEW);
		}

		void _addCommand(ICommandAsync cmd, LaunchStep step)
		{
			// The count is read before AddCommand, so it equals the slot the command is about to
			// take. Dictionary.Add throws if the same step is registered twice.
			_dCmdByStep.Add(step, _commands.Count);
			AddCommand(cmd);
		}

		int _getStepIndex(LaunchStep step)
		{
			int value = 0;
			// TryGetValue leaves 0 for an unregistered step, so such a step restarts from the
			// first command.
			_dCmdByStep.TryGetValue(step, out value);
			return value;
		}

		protected override void _setProcessSuccess (IEventData data = null)
		{
			base._setProcessSuccess(data);
			// Tells the front dispatcher the flow has finished, after the base class has recorded
			// success.
			_frontDispatcher.DispatchEvent(LaunchEvent.EVT_CTR_HAS_PROCESSED_LAUNCH_FLOW);
		}

		override protected void _process (string eventType, IEventData data)
		{
			// Starts from the first command by default. Only a LaunchEvent whose step is not NONE
			// moves the start to that step's command.
			_currentIndex = 0;
			if(null != data && data is LaunchEvent)
			{
				LaunchEvent evt = (LaunchEvent)data;
				if(LaunchStep.NONE != evt.LaunchStep)
				{
					_currentIndex = _getStepIndex(evt.LaunchStep);
				}
			}

			// Starting at any of the first four commands, before SYNC_DATE, locks backup server
			// saving. Resuming at SYNC_DATE or later leaves that lock unchanged.
			if(_currentIndex < 4)
			{	// BR-173
				_mUserData.LockBackupServerSaving(true);
			}

			// The launch-flow lifecycle lock is released in both _onCompleteWithError and
			// _onCompleteWithSuccess.
			LifeCycleUtility.Lock(true, LifeCycleLockerType.LAUNCH_FLOW);

			PopupManager.GetInstance().ClosePopupsWithCategory(Category.Account);

			_processCurrentCommand();
		}
		
		protected override void _onCompleteWithError (CallError error = null)
		{
			LifeCycleUtility.Lock(false, LifeCycleLockerType.LAUNCH_FLOW);
			base._onCompleteWithError (error);
			// The error is compared with the one ErrorsUtils returns for 9002. A match restarts
			// silently from UPDATE_DBS. Any other error, null included, shows the retry alert.
			CallError expectedError = ErrorsUtils.GetError(9002);

			if(error != expectedError)
			{
				_showErrorPopup(error);
			}
			else
			{
				_frontDispatcher.DispatchEvent(LaunchEvent.EVT_CTRL_START_LAUNCH_FLOW, _getLaunchEvent(LaunchStep.UPDATE_DBS));	
			}
		}

		protected override void _onCompleteWithSuccess (IEventData data)
		{	
			LifeCycleUtility.Lock(false, LifeCycleLockerType.LAUNCH_FLOW);
			// Logs a LOADING analytics event for Unity before the base success handling runs.
			AnalyticsEvent ae = new AnalyticsEvent();
			AnalyticsEventData aed = AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.LOADING.ToString());
			ae.EventData = aed;
			ae.SenderType = AnalyticsSenderType.Unity;
			_plugin.FrontDispatcher.DispatchEvent(AnalyticsEvent.LOG_EVENT, ae);

			base._onCompleteWithSuccess (data);
			_plugin.DispatchEventToController(Soldera.Map.FpsCheck.FpsCheck.FpsCheckEvent.CTR_EVT_START);
			
		}
  
		protected override void _setProgress(double progressionRatio)
		{
			// Maps this flow into the last 40% of the init progress. For example, a ratio of 0.5
			// gives 0.6 + 0.2 = 0.8.
			_plugin.DispatchInit(0.6 + 0.4* progressionRatio);
		}
		void _showErrorPopup(CallError error = null)
		{
			// BEGIN MCO-349
			string levelName = Application.loadedLevelName;	
			// In any scene other than these two, the player is first sent to the comm room,
			// provided a SceneManager instance exists.
			if(levelName != "introOpening" && levelName != "mainmenu")
			{
				SceneManager sceneManager = SceneManager.Instance;
				if(null != sceneManager)
				{
					sceneManager.GoToCommRoom(null);
				}
			}
			// END MCO-349

			string errorText = string.Empty;
			// Uses the localized text of error.message, with an empty fallback. If that is null or
			// empty, a generic connection-lost message is used instead.
			string localizedError = null;
			if(null != error)
			{
				localizedError = _mLocalize.GetLocalizedText(error.message, errorText);
			}
			if (!string.IsNullOrEmpty(localizedError))
			{
				errorText = localizedError;
			}
			else
			{
				errorText = _mLocalize.GetLocalizedText("NATIVE_LOST_CONNECTION_CONTENT", "Server connection failed. Please verify your connection and retry.");
			}
			// A non-negative code is appended. For example, code 42 turns the text into "...
			// (42)".
			if (null != error && 0 <= error.code)
			{
				errorText += " (" + error.code + ")";
			}
			string errorTitle = _mLocalize.GetLocalizedText("NATIVE_LOST_CONNECTION_TITLE", "Connection error");
			string buttonText = _mLocalize.GetLocalizedText("NATIVE_LOST_CONNECTION_BUTTON", "Retry.");
			
			// The handler is subscribed each time the alert is shown. It is removed again in
			// _onUserPressRetry and in Dispose.
			EtceteraAndroidManager.alertButtonClickedEvent += _onUserPressRetry;
			EtceteraAndroid.showAlert(errorTitle, errorText, buttonText);
		}

		void _onUserPressRetry(string button)
		{
			// Unsubscribes before restarting, so one button press leads to one relaunch.
			EtceteraAndroidManager.alertButtonClickedEvent -= _onUserPressRetry;

			_frontDispatcher.DispatchEvent(LaunchEvent.EVT_CTRL_START_LAUNCH_FLOW, _getLaunchEvent(LaunchStep.UPDATE_DBS));	
		}

		LaunchEvent _getLaunchEvent(LaunchStep step)
		{
			_evt.LaunchStep = step;
			return _evt;
		}
		
		public override void Dispose ()
		{
			_dCmdByStep = null;
			
			// Detaches the static alert handler so the disposed command is not called back.
			EtceteraAndroidManager.alertButtonClickedEvent -= _onUserPressRetry;
			base.Dispose ();
		}
		
	}
}
