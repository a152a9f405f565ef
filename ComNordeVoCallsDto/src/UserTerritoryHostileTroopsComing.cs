/*
 * Describes hostile troops on their way to a territory: who sends them, the vehicle carrying them,
 * when travel began and how long it lasts. protobuf-net reads and writes the fields by tag number.
 * ToString lays them out one per line inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryHostileTroopsComing
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"enemy")]
        public Enemy enemy;

        /// <summary>
        /// The tags run 1, 2, then 4 through 7. The wire format matches fields by these numbers,
        /// not by name or order, so senders and readers only agree while the numbers stay
        /// unchanged.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"vehicle")]
        public UserVehicleComing vehicle;

        [ProtoMember(5, IsRequired = true, Name = @"travel_start_timestamp")]
        public long travel_start_timestamp;

        [ProtoMember(6, IsRequired = true, Name = @"travel_duration_sec")]
        public int travel_duration_sec;

        [ProtoMember(7, IsRequired = true, Name = @"difficulty")]
        public int difficulty;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "enemy:" + " " + this.enemy;
            o += "\n";
            o += "vehicle:" + " " + this.vehicle;
            o += "\n";
            o += "travel_start_timestamp:" + " " + this.travel_start_timestamp;
            o += "\n";
            o += "travel_duration_sec:" + " " + this.travel_duration_sec;
            o += "\n";
            o += "difficulty:" + " " + this.difficulty;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
