/*
 * Event names for headquarters vehicle and inventory notifications, together with the payload sent
 * with them. Each constant's value equals its name. The payload fields are public and unvalidated,
 * so each receiver reads the ones it needs, as CmdVehicleLevelChanged does with Vehicle.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;
using Shop;

namespace HQ
{
    public class HQEvent : IEventData
    {
        public const string EVT_HQ_CMD_CHECK_INVENTORY = "EVT_HQ_CMD_CHECK_INVENTORY";
        public const string EVT_HQ_VEHICLE_LEVEL_CHANGED = "EVT_HQ_VEHICLE_LEVEL_CHANGED";
        public const string EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED = "EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED";
        public const string EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED = "EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED";
        public const string EVT_HQ_VEHICLE_CONSTRUCTION_STARTED = "EVT_HQ_VEHICLE_CONSTRUCTION_STARTED";
        public const string EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED = "EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED";
        public const string EVT_HQ_VEHICLE_TRAVEL_STARTED = "EVT_HQ_VEHICLE_TRAVEL_STARTED";
        public const string EVT_HQ_VEHICLE_TRAVEL_FINISHED = "EVT_HQ_VEHICLE_TRAVEL_FINISHED";
        public const string EVT_HQ_VEHICLE_TRAVEL_CANCELLED = "EVT_HQ_VEHICLE_TRAVEL_CANCELLED";
        public const string EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED = "EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED";
        public const string EVT_HQ_VEHICLE_LOCK_STATE_CHANGED = "EVT_HQ_VEHICLE_LOCK_STATE_CHANGED";
        public const string EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED = "EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED";
        public const string EVT_HQ_VEHICLE_GRID_COORD_CHANGED = "EVT_HQ_VEHICLE_GRID_COORD_CHANGED";
        public const string EVT_HQ_VEHICLE_PRODUCTION_TO_COLLECT_CHANGED = "EVT_HQ_VEHICLE_PRODUCTION_TO_COLLECT_CHANGED";
        public const string EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED = "EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED";
        public const string EVT_HQ_VEHICLE_PRODUCTION_COLLECTED = "EVT_HQ_VEHICLE_PRODUCTION_COLLECTED";
        public const string EVT_HQ_INVENTORY_NEW_VEHICLE_OWNED = "EVT_HQ_INVENTORY_NEW_VEHICLE_OWNED";
        public const string EVT_HQ_INVENTORY_REMOVED_VEHICLE_OWNED = "EVT_HQ_INVENTORY_REMOVED_VEHICLE_OWNED";
        public const string EVT_HQ_INVENTORY_VEHICLES_TO_BE_VIEWED_COUNT_CHANGED = "EVT_HQ_INVENTORY_VEHICLES_TO_BE_VIEWED_COUNT_CHANGED";
        public const string EVT_HQ_CMD_START_TRAVEL = "EVT_HQ_CMD_START_TRAVEL";
        public const string EVT_HQ_CMD_VEHICLE_LEVEL_CHANGED = "EVT_HQ_CMD_VEHICLE_LEVEL_CHANGED";

        /// <summary>
        /// The vehicle concerned. CmdVehicleLevelChanged accepts it only when it is a VehicleOwned
        /// and ignores the event otherwise.
        /// </summary>
        public IVehicleOwned Vehicle;
        public int TimeInSeconds;
        public long TravelStartTimestamp;
        /// <summary>
        /// Result of a collection, next to the travel duration and start timestamp; these are plain
        /// fields with no defaults beyond the language's zero and null.
        /// </summary>
        public Shop.CollectResult collectResult;
    }
}
