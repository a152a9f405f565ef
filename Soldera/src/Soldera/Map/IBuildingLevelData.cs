/*
 * Describes one building level: XP gains, protection radius, level and moving prices, hourly
 * production, troop slot and count limits, and whether a next level exists.
 */
using Com.NordeVo.Core.Event;
using Fight;
using Level;
using Shop;
using Com.NordeVo.Utility;

namespace SOLDERA.Map
{
	public interface IBuildingLevelData : IFighter, IFighterFavorites, IFighterId
	{
		Description Description { get; }

		int XpGains { get; }

		int ProtectionRadius { get; }

		LevelDataPrice LevelPrice { get; }

		Transaction MovingPrice { get; }

		bool HasNextLevel { get; }

		Transaction ProductionPerHour { get; }

		int UnlockedTroopsSlotsCount { get; }

		int TroopsMaxCount { get; }
	}
}
