/*
 * Drives a launched game through GameRun and checks its system jobs from the outside. Each test
 * launches either with no backup (a fresh player) or with a returning player's backup. It then
 * sends controller events and front-dispatcher events and advances frames with PlayerLoop. It
 * checks the results in the game's actors, in PlayerPrefs, in the backup file written under the
 * work folder, in the fake server's log and in the captured Unity log lines. Quality and
 * PlayerPrefs are engine statics shared across tests, which is why Dispose puts quality back and
 * the class sits in one xUnit collection, whose tests do not run in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Notifications;
using Com.NordeVo.Protobuf;
using Prime31;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using UnityEngine;
using UnityEngine.Internal;
using Users;
using Xunit;
using AnalyticsEvent = Analytics.AnalyticsEvent;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace Soldera.Tests
{
	/// <summary>
	/// The player's system jobs as the launched game runs them: intro and tutorial, notifications,
	/// settings, backup and sync, analytics and the FPS check.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class SystemJobsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so each test gets its own
		/// launch, and Dispose tears it down.
		/// </summary>
		private readonly GameRun _game = new GameRun();
		/// <summary>
		/// Every Unity log message received after the launch; tests search it for analytics lines
		/// and the support mail line.
		/// </summary>
		private readonly List<string> _logs = new List<string>();

		/// <summary>
		/// Quality is restored while the plugin is still ready, before _game.Dispose runs.
		/// </summary>
		public void Dispose()
		{
			// The quality is a static of the game: a test that lowered it gives it back.
			if (_game.Plugin != null && _game.Plugin.IsReady && QualityManager.IsLowQuality())
			{
				QualityManager.SetAutoQuality(QualityManager.Quality.High, true);
			}
			_game.Dispose();
		}

		/// <summary>
		/// The log handler is added only after LaunchReady returns, so messages logged during the
		/// launch itself are not captured in _logs.
		/// </summary>
		private Plugin _launch(UserBackup saved)
		{
			Plugin plugin = _game.LaunchReady(saved);
			Application.logMessageReceived += (message, stack, type) => _logs.Add(message);
			return plugin;
		}

		/// <summary>
		/// Decodes the backup the game wrote to persistent/user/bup.soldera under the work folder;
		/// tests read its backup and saved_on_server fields.
		/// </summary>
		private LocalUserData _savedOnDevice()
		{
			return ProtoLoader.deserializeProtoObject<LocalUserData>(File.ReadAllBytes(Path.Combine(_game.Work, "persistent", "user", "bup.soldera")));
		}

		/// <summary>
		/// Sends the event through the front dispatcher as LOG_EVENT, the same path game code uses
		/// for analytics.
		/// </summary>
		private void _logEvent(AnalyticsSenderType sender, IAnalyticsEventData data)
		{
			_game.Plugin.FrontDispatcher.DispatchEvent("LOG_EVENT", new AnalyticsEvent { SenderType = sender, EventData = data });
		}

		[Fact]
		public void FreshPlayerEndsTheLinearTutorialThenTheDailyRewardTutorialAndGetsHisFirstHint()
		{
			Plugin plugin = _launch(null);
			Assert.Equal("introOpening", Application.loadedLevelName);
			Assert.False(QualityManager.IsLowQuality());

			// The intro scene's frames, at 4 frames a second, then its end.
			for (int i = 0; i < 4; i++)
			{
				plugin.DispatchEventToController("CTR_EVT_UPDATE");
				// Four frames of 0.25 s make one second at 4 frames a second, so the median stored
				// below is 4 and the game is expected to drop to low quality, while the 30 fps
				// test keeps it high.
				PlayerLoop.RunFrame(0.25f);
			}
			plugin.DispatchEventToController("INTRO_OPENING_ENDED");
			plugin.DispatchEventToController("CTR_EVT_STOP_AND_COLLECT");
			Assert.True(QualityManager.IsLowQuality());
			Assert.Equal(4, PlayerPrefs.GetInt(Soldera.Map.FpsCheck.FpsCheck.ExtendedMedianFps));

			ITutorialManager tuto = _game.Actor<ITutorialManager>();
			plugin.FrontDispatcher.DispatchEvent("EVT_CTR_ON_END_RV_INTRODUCTION");
			Assert.True(tuto.LinearHasBeenStarted);
			// Only the current step can be completed.
			plugin.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", new TutorialEvent { TutorialId = TutorialId.TUT_LINEAR_MAIN, LinearStepType = tuto.LinearGetStep(1).Type });
			// The completion sent for step 1 was ignored, so the current step still has global
			// index 0.
			Assert.Equal(0, tuto.LinearCurrentStep.IndexInGlobal);
			int steps = 0;
			// The cap stops the loop at 100 events, so a step that never completes fails the count
			// check instead of hanging. steps counts the events sent, and here 28 are needed to
			// finish the linear tutorial.
			while (!tuto.LinearIsComplete && steps++ < 100)
			{
				plugin.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", new TutorialEvent { TutorialId = TutorialId.TUT_LINEAR_MAIN, LinearStepType = tuto.LinearCurrentStep.Type });
			}

			Assert.Equal(28, steps);
			// RunUntil waits for exactly one logged server call and for the flag recording that
			// the server got the completion.
			Assert.True(_game.RunUntil(() => _game.Logged("SET_LINEAR_TUTO_COMPLETE ok") == 1 && ((TutorialManager)tuto).UserDataTutorial.LinearData.WasLinearCompletionSentToServer));

			// The daily rewards popup opens: its event tutorial starts, then its step is done.
			plugin.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_EVENT_TUTORIAL_START", new TutorialEvent { Tag = CmdTutoEventTutorialStart.TAG_POPUP_DAILY_REWARDS });
			// The popup tag maps to the daily reward tutorial, which has started by the time
			// GetTutorial returns it.
			ITutorialLinearProvider daily = tuto.GetTutorial(TutorialId.TUT_EVT_DAILY_REWARD);
			Assert.True(daily.LinearHasBeenStarted);
			plugin.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", new TutorialEvent { TutorialId = TutorialId.TUT_EVT_DAILY_REWARD, LinearStepType = daily.LinearCurrentStep.Type });
			Assert.True(tuto.IsTutorialComplete(TutorialId.TUT_EVT_DAILY_REWARD));

			// The new player's first hint shows; once tapped it is seen and not shown again.
			IContextualHintProvider hints = _game.Actor<IContextualHintProvider>();
			hints.ShowHint("CONTEXTUAL_HINT_WELCOME_HQ");
			UIContextualHints shown = UnityEngine.Object.FindObjectOfType<UIContextualHints>();
			Assert.NotNull(shown);
			// A null argument stands for the tap; the zero-length frame lets the UI handle it
			// without advancing time.
			shown.OnTouchNext(null);
			PlayerLoop.RunFrame(0f);
			Assert.True(hints.HasSeen("CONTEXTUAL_HINT_WELCOME_HQ"));
			hints.ShowHint("CONTEXTUAL_HINT_WELCOME_HQ");
			// A hint already seen creates no hint UI when shown again.
			Assert.Null(UnityEngine.Object.FindObjectOfType<UIContextualHints>());
		}

		[Fact]
		public void PushRegistrationTurnsNotificationsOnSoBackgroundSchedulesTheLocalOnesAndForegroundCancelsThem()
		{
			_launch(GameRun.ReturningPlayer());
			INotificationScheduler scheduler = _game.Actor<INotificationScheduler>();
			// Baseline of platform-scheduled notifications, used to check that pausing adds some
			// and resuming removes them.
			int before = EtceteraAndroid.ScheduledNotifications.Count;

			// The launch ends as a foreground: the game registers for push and gets its token.
			Assert.Equal(1, scheduler.RegisterCount);
			Assert.True(scheduler.IsActiveGlobal);
			Assert.NotNull(scheduler.DeviceToken);
			// Pausing is the move to background, which schedules the local notifications.
			PlayerLoop.SetApplicationPause(true);

			Assert.True(EtceteraAndroid.ScheduledNotifications.Count > before);
			var purposes = new List<Com.NordeVo.Core.Notifications.NotificationId>();
			// ScheduledNotifications is an enumerator, so it is walked with MoveNext rather than
			// foreach.
			for (IEnumerator<INotification> it = scheduler.ScheduledNotifications; it.MoveNext();) purposes.Add(it.Current.PurposeId);
			Assert.Contains(Com.NordeVo.Core.Notifications.NotificationId.NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT, purposes);
			UserBackup onDisk = _savedOnDevice().backup;
			Assert.Equal(1, onDisk.notifications_register_count);
			// Single also requires exactly one settings entry for this install id.
			Assert.True(onDisk.settings_data.notification_settings.Single(s => s.instal_id == "install-1").has_enabled_notifications);
			PlayerLoop.SetApplicationPause(false);
			Assert.Equal(before, EtceteraAndroid.ScheduledNotifications.Count);
			// Coming back to foreground registers for push again, so the count goes from 1 to 2.
			Assert.Equal(2, scheduler.RegisterCount);
		}

		[Fact]
		public void SettingsNameThePlayerMuteTheMusicAndOpenTheSupportMail()
		{
			Plugin plugin = _launch(null);
			IUserLogicManager user = _game.Actor<IUserLogicManager>();
			// The cast to the concrete type reaches IsInOffMode and the child AudioSources.
			MusicManager music = (MusicManager)MusicManager.Instance;
			AudioSource[] sources = music.GetComponentsInChildren<AudioSource>();
			Assert.NotEmpty(sources);
			Assert.All(sources, s => Assert.Equal(1f, s.volume));

			// Only the middle call is accepted; the new name reaches UserName only after the round
			// trip that RunUntil waits for.
			Assert.False(user.SetUsername("B"));
			Assert.True(user.SetUsername("Bob"));
			Assert.False(user.SetUsername("Bobby"));
			Assert.True(_game.RunUntil(() => user.UserName == "Bob"));
			music.IsInOffMode = true;
			plugin.FrontDispatcher.DispatchEvent("EVT_CTR_MAIL_SHOW");

			Assert.Equal(1, _game.Logged("SET_USERNAME ok"));
			// Off mode sets every music source's volume from 1 to 0.
			Assert.All(sources, s => Assert.Equal(0f, s.volume));
			// The Etcetera stub only logs the mail request; the install id appears in both the
			// recipient and the subject.
			Assert.Contains("Etcetera: mail to support.zz+install-1@helpdesk.example \"[SOLDERA][Zombie Zone][install-1] Support\"", _logs);
			// The name and the music setting must reach both the server and the device file before
			// the backup is read.
			Assert.True(_game.RunUntil(() => _game.Logged("SET_BACKUP ok") > 0 && _savedOnDevice().saved_on_server));
			UserBackup saved = _savedOnDevice().backup;
			Assert.Equal("Bob", saved.username);
			Assert.False(saved.settings_data.music_on);
		}

		[Fact]
		public void DetectedCheatIsSavedInTheBackupOnTheDeviceAndTheServer()
		{
			Plugin plugin = _launch(GameRun.ReturningPlayer());
			int saves = _game.Logged("SET_BACKUP ok");
			// Milliseconds since the epoch, the unit of timestamp_last_cheat; the ±60000 range
			// below allows one minute either way.
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

			plugin.FrontDispatcher.DispatchEvent("EVT_CTR_CHEATER_DETECTED", new UserDataEvent { CheaterType = CheaterType.SPEED });

			Assert.True(_game.RunUntil(() => _game.Logged("SET_BACKUP ok") > saves && _savedOnDevice().saved_on_server));
			// Single requires the cheat to be recorded exactly once.
			CheatData cheat = _savedOnDevice().backup.cheat_data.Single();
			Assert.Equal("SPEED", cheat.cheat_type);
			Assert.InRange(cheat.timestamp_last_cheat, now - 60000, now + 60000);
		}

		[Fact]
		public void FpsCheckCollectsTheMedianAndTheBatchCarriesItToTheServer()
		{
			Plugin plugin = _launch(GameRun.ReturningPlayer());
			UserDataAnalytics analytics = _game.Actor<AnalyticsSOLDERAManager>().UserDataAnalytics;
			// Baseline of analytics sends, so the wait below needs a send made after the check.
			int sent = _game.Logged("SEND_ANALYTICS ok");
			for (int i = 0; i < 10; i++)
			{
				plugin.DispatchEventToController("CTR_EVT_UPDATE");
				// Ten frames of 1/30 s give a median of 30 fps, which keeps high quality.
				PlayerLoop.RunFrame(1f / 30f);
			}

			plugin.DispatchEventToController("CTR_EVT_STOP_AND_COLLECT");

			Assert.Equal(30, PlayerPrefs.GetInt(Soldera.Map.FpsCheck.FpsCheck.ExtendedMedianFps));
			Com.NordeVo.Calls.Dto.AnalyticsEvent fps = analytics.Events.Single(e => e.type == AnalyticsEventType.FPS);
			Assert.Equal(30, fps.event_parameters.Single(p => p.name == "MedianFPS").value_int);
			Assert.False(QualityManager.IsLowQuality());
			// The FPS event leaves the pending list once a later batch has been sent.
			Assert.True(_game.RunUntil(() => _game.Logged("SEND_ANALYTICS ok") > sent && analytics.Events.Count == 0));
		}

		[Fact]
		public void FpsCheckAddsUpTheSessionsBetweenItsStopsAndStartsUntilItsTimeIsReached()
		{
			Plugin plugin = _launch(GameRun.ReturningPlayer());
			// Two sessions of 40 s, each ended as a background ends it and started again as the
			// relaunch does (the relaunch stops at the CommRoom here): the check's 60 s are reached
			// in the second.
			for (int session = 0; session < 2; session++)
			{
				// Each session runs 1200 frames of 1/30 s, which is 40 s. After the first session
				// the 60 s are not reached, so no median is stored; at the end of the second
				// session the total is 80 s.
				Assert.False(PlayerPrefs.HasKey(Soldera.Map.FpsCheck.FpsCheck.ExtendedMedianFps));
				plugin.DispatchEventToController("CTR_EVT_START");
				for (int i = 0; i < 40 * 30; i++)
				{
					plugin.DispatchEventToController("CTR_EVT_UPDATE");
					PlayerLoop.RunFrame(1f / 30f);
				}
				plugin.DispatchEventToController("CTR_EVT_STOP");
			}
			Assert.Equal(30, PlayerPrefs.GetInt(Soldera.Map.FpsCheck.FpsCheck.ExtendedMedianFps));
		}

		[Fact]
		public void NewUserFunnelStepsGoOutOnceAndInOrderWhileOtherEventsKeepTheirName()
		{
			_launch(GameRun.ReturningPlayer());
			// The launch logged the funnel up to 02_00 (LOADING).

			_logEvent(AnalyticsSenderType.Unity, AnalyticsEventData.Create("ANALYTICS_TUTLIN_EVENT__05_00_INTRO_SCREEN_3_CAR"));
			_logEvent(AnalyticsSenderType.Unity, AnalyticsEventData.Create("ANALYTICS_TUTLIN_EVENT__04_00_INTRO_SCREEN_2_ZOMBIES"));
			_logEvent(AnalyticsSenderType.Unity, AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.APP_LAUNCHED.ToString()));
			_logEvent(AnalyticsSenderType.Unity, AnalyticsEventData.Create("INTRO_START"));

			Assert.Equal(new[] { "03_00_INTRO_SCREEN_1_EARTH", "04_00_INTRO_SCREEN_2_ZOMBIES", "05_00_INTRO_SCREEN_3_CAR", "APP_LAUNCHED", "INTRO_START" },
				_logs.Where(l => l.StartsWith("[Analytics] CustomEvent ")).Select(l => l.Substring(24, l.IndexOf(" {") - 24)));
		}

		[Fact]
		public void ServerRefusingTheDeviceRaisesTheDesyncAlertAndReloadRestartsTheLaunch()
		{
			Plugin plugin = _launch(GameRun.ReturningPlayer());
			// A server that no longer knows this install answers every call with the device sync error 204.
			_game.Server.Stop();
			_game.StartServer();

			plugin.FrontDispatcher.DispatchEvent("EVT_USER_CMD_SET_BACKUP_CHANGED");
			// Waits both for the server to log the refused call and for the alert to be shown.
			Assert.True(_game.RunUntil(() => _game.Server.Log.Length > 0 && EtceteraAndroid.PendingAlert != null));
			Assert.Equal("SET_BACKUP error 204", _game.Server.Log.Single());
			Assert.Equal("Lost connection", EtceteraAndroid.PendingAlert[0]);
			// The button is looked up by its label; the test requires the call to return true.
			Assert.True(EtceteraAndroid.PressAlertButton("Reload"));

			// The game unloads and its launch flow starts again from the DBs update.
			Assert.True(_game.RunUntil(() => _game.Server.Log.Contains("GET_DBS error 204")));
			// The reload took the game back to the host's first scene, and the plugin is no longer
			// ready.
			Assert.Equal(Player.Host.FirstScene, Application.loadedLevelName);
			Assert.False(plugin.IsReady);
		}
	}
}
