/*
 * Runnable, collectable task over task data: Run takes a purchase listener, and Collect returns a
 * bool.
 */
using Com.NordeVo.Core.Event;
using Troops;
using Shop;
using System;

namespace SOLDERA.Map
{
	public interface ITask : IDisposable, IEventDispatcher, ITaskData, IPurchasable
	{
		bool IsCollectable { get; }

		bool Collect();

		void Run( IPurchaseListener purchaseListener );

		bool IsRunning { get; }
	}
}
