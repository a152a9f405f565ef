/*
 * Pairs a configured NewValue with a Diff, both as integers.
 */
using System;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopConfigPropComparator : IDisposable, IEventDispatcher
	{
		Int32 NewValue { get; }
		Int32 Diff { get; }
    }
}
