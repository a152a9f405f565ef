/*
 * Playing day provider with settable running points, a finished-day flag and forced reward
 * loading.
 */
using Com.NordeVo.Core.Event;

namespace Influence
{
	public interface IPlayingDayManager : System.IDisposable, IEventDispatcher, IPlayingDayProvider
	{
		int RunningDailyInfluencePoints { get; set; }

		bool HasFinishedDay { get; }

		bool ForceLoadReward();
	}
}
