/*
 * One playing day: influence points, reward, run and end flags, countdown, start and end dates,
 * and collection through Collect, which returns a bool.
 */
using Com.NordeVo.Core.Event;
using Influence;
using Shop;
using System;

namespace Influence
{
	public interface IPlayingDay : IDisposable, IEventDispatcher
	{
		int InfluencePoints { get; }

		Transaction Reward { get; }

		bool IsEnded { get; }

		bool IsRunning { get; }

		SOLDERA.Timer.Countdown Countdown { get; }

		DateTime EndDayDate { get; }

		DateTime StartDayDate { get; }

		bool IsCollectable { get; }

		bool WillBeCollected { get; set; }

		bool Collect();
	}
}
