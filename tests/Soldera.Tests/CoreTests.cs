using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Threading;
using Player;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Soldera.Tests
{
	[Collection("EngineRunLoop")]
	public class CoreTests
	{
		public CoreTests()
		{
			PlayerLoop.Reset();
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

			CoroutineFactory coroutiner = new GameObject("Coroutiner").AddComponent<CoroutineFactory>();
			coroutiner.InitGameActor();
			coroutiner.StackCoroutine(job.Run(), CoroutineChannel.PROTO_SER);
			Assert.True(new Host().RunFrames(500, () => heard.Count > 0, 2));

			Assert.Equal(new[] { "EVT_ERROR" }, heard);
			Assert.Equal(Environment.CurrentManagedThreadId, reportedOn);
			Assert.NotEqual(reportedOn, job.WorkedOn);
		}
	}
}
