/*
 * Task list source: available tasks, the running timed task, running and collectable flags, and a
 * countdown to the next list. That countdown can be accelerated through a purchase listener at a
 * given price.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;
using SOLDERA.Timer;
using Troops;
using Shop;

namespace SOLDERA.Map
{
	public interface ITasksProvider : IDisposable, IEventDispatcher, IPurchasable
	{
		bool IsLoadingTasksList { get; }

		void AccelerateNextTasksList( IPurchaseListener purchaseListener );

		Transaction NextTasksListAccelerationPrice { get; }

		List<ITask> AvailableTasks { get; }

		ITaskTimed RunningTask { get; }

		bool IsTimedTaskRunning { get; }

		bool IsInstantTaskRunning { get; }

		bool HasTimedTaskToCollect { get; }

		int RemainingTimeInSecondsToNextTasksList { get; }

		Countdown NextTasksListCountdown { get; }
	}
}
