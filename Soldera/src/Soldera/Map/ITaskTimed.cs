/*
 * Timed task variant: remaining seconds, a Countdown, and acceleration through a purchase listener
 * at a given price.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;
using Shop;
using System;

namespace SOLDERA.Map
{
	public interface ITaskTimed : IDisposable, IEventDispatcher, ITaskData, ITask, IPurchasable
	{
		int RemainingTaskTimeInSeconds { get; }

		Countdown TaskCountdown { get; }

		void Accelerate( IPurchaseListener purchaseListener );

		Transaction TaskAccelerationPrice { get; }
	}
}
