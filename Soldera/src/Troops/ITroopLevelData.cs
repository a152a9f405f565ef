/*
 * Data for one troop level: fighter stats, XP gains, level price, description, recruit price,
 * production, influence points and whether a next level exists.
 */
using System;

using Fight;
using SOLDERA.Timer;
using Level;
using Shop;
using Com.NordeVo.Utility;

namespace Troops
{
	public interface ITroopLevelData : IFighter, IFighterFavorites, IFighterId
	{
		Int32 XpGains { get; }
		LevelDataPrice LevelPrice { get; }

		Boolean HasNextLevel{ get; }
		Description Description { get; }

		Transaction RecruitPrice { get; }
		Transaction Production { get; }
		Int32 InfluencePoints { get; }
	}
}
