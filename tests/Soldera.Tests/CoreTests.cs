/*
 * Checks that one dispatched event reaches listeners registered for its type in every parameter
 * shape, each getting the dispatcher and the same data object, and that a listener added through
 * AddListener hears every event type.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Xunit;

namespace Soldera.Tests
{
	public class CoreTests
	{
		[Fact]
		public void DispatchedEventReachesAListenerOfEveryShape()
		{
			EventDispatcher dispatcher = new EventDispatcher();
			// The listeners compare by reference against this instance, so a "True" in their
			// output means the dispatcher passed on the very object given to DispatchEvent.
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
			// No typed listener is registered for EVT_Y, so only the AddListener one should hear
			// it.
			dispatcher.DispatchEvent("EVT_Y", data);

			// The expected order requires typed listeners to run in registration order, before the
			// catch-all, for each dispatch.
			Assert.Equal(new[] { "plain", "EVT_X", "target True", "data True", "EVT_X target True", "EVT_X data True", "target data True", "EVT_X target data True", "all EVT_X True", "all EVT_Y True" }, heard);
		}
	}
}
