using System;
using Com.NordeVo.Core.Event;
namespace Influence
{
	public interface IPlayingDayProvider : System.IDisposable, IEventDispatcher
	{
		//! Points d'influence du jour en cours
		int RunningDailyInfluencePoints { get; }

		//! Si une journée achevé est présente, mais non traitée
		bool HasCollectableFinishedDayToProcess { get; }


		/// <summary>
		/// Counts down to the end of the running day.
		/// </summary>
		SOLDERA.Timer.Countdown CountdownToDayEnd { get; }

		bool IsLocked { get; }


		/// <summary>
		/// The day in progress, separate from the ended day.
		/// </summary>
		IPlayingDay RunningDay { get; }

		IPlayingDay EndedDay { get; }
	}
}
