/*
 * Read-only view of an enemy: its EnemyType, an army with a HasArmy flag, and timing given as a
 * Countdown, an end timestamp, total seconds and an ended flag. It also gives current and initial
 * attack range, zombie boss data and index, territory, and PV rate and count.
 */
using System;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;

namespace Troops
{
	public interface IEnemy : IDisposable, IEventDispatcher
	{
		EnemyType EnemyType { get; }
		
		Boolean HasArmy{ get; }
		ITroopArmy Army { get; }
		Countdown EnemyCountdown { get; }
		Int64 EnemyEndTimestampUtc { get; }
		Int32 TotalTimeSec { get; }
		Int32 CurrentAttackRange { get; }
		Int32 InitialAttackRange { get; }
		Int32 ZombieBossIndex { get; }
		IZombieBossData ZombieBoss { get; }
		ITerritory EnemyTerritory { get; }
		Boolean TimerEnded { get; }
		Single CurrentPVRate { get; }
		Int32 InitialPVCount { get; }
	}
}
