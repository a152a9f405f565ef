/*
 * Supplies intro hint strings through GetNextHint, with a readiness flag.
 */
using Com.NordeVo.Core.Event;
using System;

namespace Intro
{
	public interface IIntroHints : IDisposable, IEventDispatcher
	{
		string GetNextHint();

		bool IsReady { get; }
	}
}
