using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Config;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Threading;
using Com.NordeVo.Version;
using Soldera.Console;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Soldera.Tests
{
	[Collection("EngineRunLoop")]
	public class CoreTests
	{
		readonly string _root = Path.Combine(Path.GetTempPath(), "soldera-core-" + Guid.NewGuid().ToString("N"));

		public CoreTests()
		{
			Application.dataPath = _root;
			Application.persistentDataPath = _root + "/save";
			PlayerLoop.Reset();
		}

		static CoroutineFactory _coroutiner()
		{
			CoroutineFactory coroutiner = new GameObject("Coroutiner").AddComponent<CoroutineFactory>();
			coroutiner.InitGameActor();
			return coroutiner;
		}

		static void _runFramesUntil(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				PlayerLoop.RunFrame(0.02f);
				Thread.Sleep(2);
			}
		}

		[Fact]
		public void DispatchedEventReachesAListenerOfEveryShape()
		{
			EventDispatcher dispatcher = new EventDispatcher();
			IEventData data = new SOLDERA.Map.MapEvent();
			List<string> heard = new List<string>();
			dispatcher.AddEventListener("EVT_X", () => heard.Add("plain"));
			dispatcher.AddEventListener("EVT_X", (string type) => heard.Add(type));
			dispatcher.AddEventListener("EVT_X", (IEventDispatcher target) => heard.Add("target " + (target == dispatcher)));
			dispatcher.AddEventListener("EVT_X", (IEventData d) => heard.Add("data " + (d == data)));
			dispatcher.AddEventListener("EVT_X", (string type, IEventDispatcher target) => heard.Add(type + " target " + (target == dispatcher)));
			dispatcher.AddEventListener("EVT_X", (string type, IEventData d) => heard.Add(type + " data " + (d == data)));
			dispatcher.AddEventListener("EVT_X", (IEventDispatcher target, IEventData d) => heard.Add("target data " + (target == dispatcher && d == data)));
			dispatcher.AddEventListener("EVT_X", (string type, IEventDispatcher target, IEventData d) => heard.Add(type + " target data " + (target == dispatcher && d == data)));
			dispatcher.AddListener((string type, IEventDispatcher target, IEventData d) => heard.Add("all " + type + " " + (target == dispatcher && d == data)));

			dispatcher.DispatchEvent("EVT_X", data);
			dispatcher.DispatchEvent("EVT_Y", data);

			Assert.Equal(new[] { "plain", "EVT_X", "target True", "data True", "EVT_X target True", "EVT_X data True", "target data True", "EVT_X target data True", "all EVT_X True", "all EVT_Y True" }, heard);
		}

		[Fact]
		public void ProtoLoaderRoundTripsADbFileAndACallResponse()
		{
			string path = _root + "/new/folder/game_settings.soldera";
			ProtoLoader.saveObjectToPath(path, new GameSettingsDb { version = 3, calls_url = "http://127.0.0.1:8431/protobuf" });
			CallResponse response = new CallResponse { server_timestamp = 1700000000000L };
			response.responses = new List<CallActionOut> { new CallActionOut { action_type = ActionType.GET_TOKEN, action_id = "a1", success = true } };

			GameSettingsDb db = ProtoLoader.deserializeProtoObject<GameSettingsDb>(File.ReadAllBytes(path));
			CallResponse back = ProtoLoader.deserializeProtoObject<CallResponse>(ProtoLoader.serializeProtoObject(response));

			Assert.Equal(3, db.version);
			Assert.Equal("http://127.0.0.1:8431/protobuf", db.calls_url);
			Assert.Equal(1700000000000L, back.server_timestamp);
			Assert.Equal("a1", back.responses[0].action_id);
			Assert.True(back.responses[0].success);
		}

		[Fact]
		public void BundledDbLoadsOffTheFrameThreadAndCompletesOnIt()
		{
			ProtoLoader.saveObjectToPath(_root + "/StreamingAssets/tutorials/dt.soldera", new TutorialsDb { version = 4, loading_hints_general = new List<int> { 3, 5 } });
			CoroutineFactory coroutiner = _coroutiner();
			Conf conf = new Conf();
			conf.InitGameActor();
			VersionsManager versions = new VersionsManager();
			versions.InitGameActor(null, coroutiner);
			BasicDbUpdateAware<TutorialsDb> tutorials = new BasicDbUpdateAware<TutorialsDb>("TUTORIALS", versions, conf, coroutiner, "TutorialsDataManager");
			int completedOn = -1;
			tutorials.AddEventListener("EVT_COMPLETE", () => completedOn = Environment.CurrentManagedThreadId);

			_runFramesUntil(() => tutorials.IsDbLoaded);

			Assert.Equal(Environment.CurrentManagedThreadId, completedOn);
			Assert.Equal(4, tutorials.Db.version);
			Assert.Equal(new List<int> { 3, 5 }, tutorials.Db.loading_hints_general);
		}

		class BadBytesJob : ThreadedJob
		{
			public int WorkedOn = -1;

			protected override void _threadedFunction()
			{
				WorkedOn = Environment.CurrentManagedThreadId;
				ProtoLoader.deserializeProtoObject<TutorialsDb>(new byte[] { 0x08, 0xFF, 0xFF });
			}
		}

		[Fact]
		public void JobThatFailsOnBadBytesReportsErrorOnTheFrameThread()
		{
			BadBytesJob job = new BadBytesJob();
			List<string> heard = new List<string>();
			int reportedOn = -1;
			job.AddEventListener("EVT_COMPLETE", (string type) => heard.Add(type));
			job.AddEventListener("EVT_ERROR", (string type) => { heard.Add(type); reportedOn = Environment.CurrentManagedThreadId; });

			_coroutiner().StackCoroutine(job.Run(), CoroutineChannel.PROTO_SER);
			_runFramesUntil(() => heard.Count > 0);

			Assert.Equal(new[] { "EVT_ERROR" }, heard);
			Assert.Equal(Environment.CurrentManagedThreadId, reportedOn);
			Assert.NotEqual(reportedOn, job.WorkedOn);
		}

		[Fact]
		public void ConsoleRegistersItsCommandsAndRunsOneByName()
		{
			Screen.SetResolution(1000, 800, true);
			new GameObject("Root").AddComponent<SolderaConsole>();

			Assert.True(SolderaConsole.hasConsoleCommand("Commands"));
			SolderaConsole.ProcessCommand("RESOLUTION 0.5");

			Assert.Equal(500, Screen.width);
		}
	}
}
