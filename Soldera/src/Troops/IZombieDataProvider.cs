/*
 * Zombie version of troop data lookup, by type and level index. It also lists all zombie data,
 * fetches bosses by index and has a readiness flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface IZombieDataProvider : IDisposable, IEventDispatcher
	{
		Boolean IsReady { get; }
		ITroopData GetZombieData(TroopType type);
		ITroopLevelData GetZombieLevelData (TroopType type, Int32 lvlIdx);

		IEnumerator<ITroopData> ZombiesData { get; }
		IZombieBossData GetBoss (Int32 bossIndex);
	}
}
