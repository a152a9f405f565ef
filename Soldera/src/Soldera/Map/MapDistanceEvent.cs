/*
 * Map event data for EVT_MAP_CTRL_CALCULATE_DISTANCE_TIME_PRICE, carrying a duration in seconds, a
 * distance and a price.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Shop;
using Com.NordeVo.Utility;

namespace SOLDERA.Map
{
    public class MapDistanceEvent : MapEvent
    {
        public const string EVT_MAP_CTRL_CALCULATE_DISTANCE_TIME_PRICE = "EVT_MAP_CTRL_CALCULATE_DISTANCE_TIME_PRICE";

        public int DurationInSeconds;
        public float Distance;
        public Transaction Price;
    }
}
