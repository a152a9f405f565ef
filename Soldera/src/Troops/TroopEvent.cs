/*
 * Base event payload about a single troop, together with the names of the troop state events.
 */
using Com.NordeVo.Core.Event;

namespace Troops
{
	public class TroopEvent : IEventData
	{
		/// <summary>
		/// The string value carries an HQ prefix that the constant's name lacks, as do the three
		/// construction events; listeners must match on the constants, not on names built from
		/// them.
		/// </summary>
		public const string EVT_TROOP_LEVEL_CHANGED = "EVT_HQ_TROOP_LEVEL_CHANGED";

		public const string EVT_TROOP_ACTIVE_LEVEL_CHANGED = "EVT_TROOP_ACTIVE_LEVEL_CHANGED";

		public const string EVT_TROOP_CONSTRUCTION_FINISHED = "EVT_HQ_TROOP_CONSTRUCTION_FINISHED";

		public const string EVT_TROOP_CONSTRUCTION_STARTED = "EVT_HQ_TROOP_CONSTRUCTION_STARTED";

		public const string EVT_TROOP_CONSTRUCTION_CANCELLED = "EVT_HQ_TROOP_CONSTRUCTION_CANCELLED";

		public const string EVT_TROOP_ACCELERATION_PRICE_CHANGED = "EVT_TROOP_ACCELERATION_PRICE_CHANGED";

		public const string EVT_TROOP_LOCK_STATE_CHANGED = "EVT_TROOP_LOCK_STATE_CHANGED";

		public const string EVT_TROOP_UNLOCKED_NUM_CHANGED = "EVT_TROOP_UNLOCKED_NUM_CHANGED";

		public const string EVT_TROOP_TROOPS_TO_BE_VIEWED_COUNT_CHANGED = "EVT_TROOP_TROOPS_TO_BE_VIEWED_COUNT_CHANGED";

		public ITroop Troop;
	}
}
