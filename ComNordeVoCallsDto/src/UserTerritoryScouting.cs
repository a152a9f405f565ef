/*
 * Records a scouting trip toward a territory: the vehicle sent, the start timestamp and the travel
 * length in seconds. These are four required protobuf-net fields, and ToString prints them one per
 * line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryScouting
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"vehicle")]
        public UserVehicleComing vehicle;

        /// <summary>
        /// protobuf-net writes required fields even when they are zero, so a zero start timestamp
        /// still appears on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"travel_start_timestamp")]
        public long travel_start_timestamp;

        [ProtoMember(4, IsRequired = true, Name = @"travel_duration_sec")]
        public int travel_duration_sec;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "vehicle:" + " " + this.vehicle;
            o += "\n";
            o += "travel_start_timestamp:" + " " + this.travel_start_timestamp;
            o += "\n";
            o += "travel_duration_sec:" + " " + this.travel_duration_sec;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
