/*
 * Integration tests of the launched game's life cycle: the console opened from map input, pause
 * and resume through PlayerLoop, text and DB updates served by the test server, the forced store
 * update alert and the events web view poll. A test that needs changed server data calls _serve,
 * which restarts the server on an edited copy of the bundled data. It then runs a
 * background/foreground cycle so the game reruns its launch flow and picks up the change. Each
 * test owns a GameRun that is disposed after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Protobuf;
using GameSettings;
using Prime31;
using SOLDERA.Map.Input;
using SOLDERA.WebView;
using Soldera.Console;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Soldera.Tests
{
	/// <summary>
	/// Console, life cycle, localization, forced update / DB update / reload, events web view.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class LifeCycleAndUpdateTests : IDisposable
	{
		private readonly GameRun _game = new GameRun();
		/// <summary>
		/// Collects engine log messages. Only the store update test attaches it to
		/// Application.logMessageReceived.
		/// </summary>
		private readonly List<string> _logs = new List<string>();

		public void Dispose()
		{
			_game.Dispose();
		}

		/// <summary>
		/// Restarts the server on a copy of the bundled data, one file changed by edit(file name, text).
		/// </summary>
		private void _serve(string file, Func<string, string> edit)
		{
			// The copy goes under the run's work folder, so GameRun.Data keeps the bundled files.
			// Files are overwritten, so a second call in one test starts again from the bundled
			// data.
			string dir = Path.Combine(_game.Work, "served");
			Directory.CreateDirectory(dir);
			foreach (string f in Directory.GetFiles(GameRun.Data))
			{
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
			}
			File.WriteAllText(Path.Combine(dir, file), edit(File.ReadAllText(Path.Combine(dir, file))));
			// The server is stopped before it is started again with the new folder on the same
			// port.
			_game.Server.Stop();
			_game.Server.Start(_game.Port, dir);
		}

		private void _backgroundAndForeground()
		{
			// A pause followed at once by a resume is the return from background that the tests
			// below rely on.
			PlayerLoop.SetApplicationPause(true);
			PlayerLoop.SetApplicationPause(false);
		}

		[Fact]
		public void ConsoleOpenedWithTheCKeyOnTheMapReachesTheActorsCommands()
		{
			// These commands are unregistered first, so the later hasConsoleCommand checks only
			// pass if opening the console registers them again.
			string[] nested = { "znacall", "bosstime", "loclog", "geolog", "randomlocation", "notifsleepstart", "notifsleepend", "notifsleepreset", "rtafights" };
			foreach (string name in nested)
			{
				SolderaConsole.unregisterCommand(name);
			}
			// Hidden first, so the assertion after the key press proves that the press opened the
			// console.
			SolderaConsole.showConsole = false;
			Plugin plugin = _game.LaunchReady();
			MapInputMouse input = new MapInputMouse();
			input.init(null);
			Assert.True(_game.RunUntil(() => SceneManager.Instance.LevelHasLoaded));

			// Releasing C and then running one input update is how MapInputMouse is made to open
			// the console.
			PlayerLoop.ReleaseKey(KeyCode.C);
			input.update();

			Assert.True(SolderaConsole.showConsole);
			Assert.NotNull(plugin.GetComponent<SolderaConsole>());
			Assert.All(nested, name => Assert.True(SolderaConsole.hasConsoleCommand(name), name));
			// Counted before the command, so the wait below needs a new call and not the one made
			// at launch. The command is typed in a different case from its registered name.
			int calls = _game.Logged("GET_ZOMBIE_NIGHT_ATTACKS ok");
			SolderaConsole.ProcessCommand("ZNACall");
			Assert.True(_game.RunUntil(() => _game.Logged("GET_ZOMBIE_NIGHT_ATTACKS ok") > calls));
		}

		[Fact]
		public void BackgroundPausesTheClockAndForegroundCountsASessionAndRelaunchesTheFlow()
		{
			Plugin plugin = _game.LaunchReady();
			IDateManager dates = _game.Actor<IDateManager>();
			int sessions = plugin.SessionsCount;

			PlayerLoop.SetApplicationPause(true);
			// Pausing drops the date sync, so the clock has to be synced again after the resume.
			Assert.False(dates.IsSynchonized);
			PlayerLoop.SetApplicationPause(false);

			Assert.Equal(sessions + 1, plugin.SessionsCount);
			// Counts of 2 show that the launch flow, INIT_GAME and GET_DBS included, ran a second
			// time after the resume.
			Assert.True(_game.RunUntil(() => _game.Logged("INIT_GAME ok") == 2 && dates.IsSynchonized));
			Assert.Equal(2, _game.Logged("GET_DBS ok"));
		}

		[Fact]
		public void WhileTheIntroHoldsTheLifeCycleNeitherBackgroundNorForegroundStopsOrRelaunchesTheGame()
		{
			GameServer.Server server = _game.StartServer();
			Plugin plugin = _game.Launch(null);
			Assert.True(_game.RunUntil(() => plugin.IsReady && Application.loadedLevelName == "introOpening"));
			// The intro scene holds the life-cycle lock. While it is held, a pause keeps the date
			// sync, and a resume counts a session but fetches no DBs again.
			Assert.True(LifeCycleUtility.IsLocked);
			int sessions = plugin.SessionsCount;

			PlayerLoop.SetApplicationPause(true);
			Assert.True(_game.Actor<IDateManager>().IsSynchonized);
			PlayerLoop.SetApplicationPause(false);
			// Runs frames so that a relaunch, had one started, would have reached the server
			// before GET_DBS is counted.
			_game.Host.RunFrames(30, null, 2);

			Assert.Equal(sessions + 1, plugin.SessionsCount);
			Assert.Equal(1, _game.Logged("GET_DBS ok"));
		}

		[Fact]
		public void TextsComeFromTheBundledLanguageAndATextUpdateFromTheServerReplacesThemNowAndAtTheNextStart()
		{
			Plugin plugin = _game.LaunchReady();
			ILocalizer texts = _game.Actor<ILocalizer>();
			Assert.Equal("The Butcher", texts.GetLocalizedText("BOSS_1_TITLE", "?"));
			Assert.Equal("?", texts.GetLocalizedText("NO_SUCH_KEY", "?"));
			// The served text file gets a higher version and one changed title.
			_serve("text_default.json", json => json.Replace("\"version\": 1", "\"version\": 2").Replace("The Butcher", "The Cleaver"));

			_backgroundAndForeground();

			Assert.True(_game.RunUntil(() => texts.GetLocalizedText("BOSS_1_TITLE", "?") == "The Cleaver" && plugin.IsReady && Application.loadedLevelName == "CommRoom"));
			// the player is closed and started again on the same device: the texts are there before
			// the server is asked
			PlayerLoop.Reset();
			plugin = _game.Host.Start();
			Assert.True(_game.RunUntil(() => plugin.GetGameActor<ILocalizer>() != null && plugin.GetGameActor<ILocalizer>().IsReady));
			Assert.Equal("The Cleaver", plugin.GetGameActor<ILocalizer>().GetLocalizedText("BOSS_1_TITLE", "?"));
		}

		[Fact]
		public void NewerDbOnTheServerIsSavedAndReloadsTheGameFromTheMainMenu()
		{
			_game.LaunchReady();
			IGameSettingsProvider settings = _game.Actor<IGameSettingsProvider>();
			IWebviewEventsProvider events = _game.Actor<IWebviewEventsProvider>();
			// Raises the DB version, points its protobuf endpoint at this run's port and changes
			// the events URL path, so the reload shows in EventsWebViewUrl.
			_serve("game_settings.json", json => json.Replace("\"version\": 1", "\"version\": 2").Replace("8431/protobuf", _game.Port + "/protobuf").Replace("/events?", "/events2?"));
			List<string> levels = new List<string>();

			_backgroundAndForeground();

			// Records every scene seen while waiting, because mainmenu is passed through and left
			// before CommRoom is reached.
			Assert.True(_game.RunUntil(() =>
			{
				levels.Add(Application.loadedLevelName);
				return _game.Plugin.IsReady && Application.loadedLevelName == "CommRoom" && levels.Contains("mainmenu");
			}));
			Assert.Contains("/events2?", settings.EventsWebViewUrl);
			// A new events provider instance shows that the reload rebuilt the game's actors.
			Assert.NotSame(events, _game.Actor<IWebviewEventsProvider>());
			// The DB is read back from the persistent data path, to show the newer version was
			// written to disk and not only loaded.
			GameSettingsDb saved = ProtoLoader.deserializeProtoObject<GameSettingsDb>(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "game_settings", "dt.soldera")));
			Assert.Equal(2, saved.version);
		}

		[Fact]
		public void NewerBuildOnTheStoreHoldsTheLaunchAtAnAlertThatOpensTheStore()
		{
			_game.StartServer().StoreBuild = 372;
			Plugin plugin = _game.Launch(GameRun.ReturningPlayer());
			// Attached after the launch, so only messages logged from here on are collected.
			Application.logMessageReceived += (text, stack, type) => _logs.Add(text);
			Assert.True(_game.RunUntil(() => EtceteraAndroid.PendingAlert != null));
			Assert.Equal("Update", EtceteraAndroid.PendingAlert[0]);

			Assert.True(EtceteraAndroid.PressAlertButton(EtceteraAndroid.PendingAlert[2]));

			Assert.Contains("[engine] OpenURL " + plugin.GetGameActor<IGameSettingsProvider>().StoreUrl, _logs);
			Assert.True(_game.RunUntil(() => EtceteraAndroid.PendingAlert != null));
			// The log must match exactly: the token fetch, then GET_DBS at launch and again after
			// the press, and no later launch action.
			Assert.Equal(new[] { "GET_TOKEN ok", "GET_DBS ok", "GET_DBS ok" }, _game.Server.Log);
			Assert.False(plugin.IsReady);

			// once the store offers no newer build, the next press lets the launch go on
			_game.Server.StoreBuild = 0;
			Assert.True(EtceteraAndroid.PressAlertButton(EtceteraAndroid.PendingAlert[2]));
			Assert.True(_game.RunUntil(() => plugin.IsReady && Application.loadedLevelName == "CommRoom"));
		}

		[Fact]
		public void RunningEventIsReportedAtStartAndAskedAgainAfterTheSettingsDelay()
		{
			_game.LaunchReady();
			IWebviewEventsProvider events = _game.Actor<IWebviewEventsProvider>();
			Assert.True(_game.RunUntil(() => events.IsDataLoaded));
			// data/events.json: one event has ended, one runs until the end of 2099
			Assert.Equal(WebviewEventsLoadingState.HAS_EVENTS, events.LoadingState);
			Assert.Equal(1, events.EventsCount);
			Assert.Equal(new DateTime(2099, 12, 31, 0, 0, 0, DateTimeKind.Utc), events.EventCountdown.GetEndDateTime());
			int polls = _game.Logged("GET_EVENTS ok");

			// A single frame spanning the settings' delay between events calls is enough to set
			// off the next GET_EVENTS.
			PlayerLoop.RunFrame(_game.Actor<IGameSettingsProvider>().DelaySecondsBetweenTwoCallsGetEvents);

			Assert.True(_game.RunUntil(() => _game.Logged("GET_EVENTS ok") > polls));
		}
	}
}
