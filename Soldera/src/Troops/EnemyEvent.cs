/*
 * Event payload for enemy-side changes. It names the enemy event types and carries their values:
 * the enemy territory's id and the PV rate, current count and initial count.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using Fight;
using Shop;
using UnityEngine.Analytics;

namespace Troops
{
	public class EnemyEvent : IEventData
	{
		public const string EVT_ENEMY_ATTACK_RANGE_CHANGED = "EVT_ENEMY_ATTACK_RANGE_CHANGED";

		public const string EVT_ENEMY_PV_CHANGED = "EVT_ENEMY_PV_CHANGED";

		public const string EVT_ENEMY_TIMER_BEGAN = "EVT_ENEMY_TIMER_BEGAN";

		public const string EVT_ENEMY_TIMER_ENDED = "EVT_ENEMY_TIMER_ENDED";

		public const string EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN = "EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN";

		public const string EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED = "EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED";

		public const string EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY = "EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY";

		public const string EVT_ENEMY_DID_SCOUT_NEST = "EVT_ENEMY_DID_SCOUT_NEST";

		public long EnemyTerritoryId;

		public float PVRate;

		public int PVCount;

		public int PVInitialCount;
	}
}
