/*
 * Instant task variant that adds an IFight to the task contract.
 */
using Com.NordeVo.Core.Event;
using System;
using Fight;
using Shop;

namespace SOLDERA.Map
{
	public interface ITaskInstant : IDisposable, IEventDispatcher, ITaskData, ITask, IPurchasable
	{
		IFight Fight { get; }
	}
}
