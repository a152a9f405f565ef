/*
 * Protobuf-net message grouping a player's analytics state: a list of events, three 64-bit date
 * fields and a vehicle-upgrade counter. All fields are optional; ToString prints the events list
 * only when it is non-null and always prints the four scalar values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserAnalyticsData
    {
        [ProtoMember(1, IsRequired = false, Name = @"events")]
        public List<AnalyticsEvent> events;
        /// <summary>
        /// Optional numeric fields left at 0 are normally omitted by protobuf-net, so an absent
        /// date reads back as 0 rather than failing.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"last_call_date")]
        public long last_call_date;
        [ProtoMember(3, IsRequired = false, Name = @"last_building_or_vehicle_upgrade_or_construction_date")]
        public long last_building_or_vehicle_upgrade_or_construction_date;
        [ProtoMember(4, IsRequired = false, Name = @"last_rv_upgrade_date")]
        public long last_rv_upgrade_date;
        [ProtoMember(5, IsRequired = false, Name = @"vehicles_upgrades_count")]
        public int vehicles_upgrades_count;
        public override string ToString()
        {
            var result = "{\n";
            // Each event is printed through its own ToString, one per line.
            if (null != events) {
                result = result + "events" + ":[\n";
                foreach (var val in events) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "last_call_date" + ":";
            // Dates print as raw longs, e.g. "last_call_date: 0" when never set.
            result = result + " " + last_call_date;
            result = result + "\n";
            result = result + "last_building_or_vehicle_upgrade_or_construction_date" + ":";
            result = result + " " + last_building_or_vehicle_upgrade_or_construction_date;
            result = result + "\n";
            result = result + "last_rv_upgrade_date" + ":";
            result = result + " " + last_rv_upgrade_date;
            result = result + "\n";
            result = result + "vehicles_upgrades_count" + ":";
            result = result + " " + vehicles_upgrades_count;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
