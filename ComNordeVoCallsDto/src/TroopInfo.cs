/*
 * Protobuf-net message giving a troop type, a count and an arrival time, all three required, with
 * a ToString that prints each on its own line between braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TroopInfo
    {
        [ProtoMember(1, IsRequired = true, Name = @"troop_type")]
        public TroopType troop_type;
        [ProtoMember(2, IsRequired = true, Name = @"troop_count")]
        public int troop_count;
        /// <summary>
        /// The arrival time is a 64-bit value; ToString prints it as the raw number with no date
        /// formatting.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"troop_arrival_time")]
        public long troop_arrival_time;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "troop_type" + ":";
            result = result + " " + troop_type;
            result = result + "\n";
            result = result + "troop_count" + ":";
            result = result + " " + troop_count;
            result = result + "\n";
            result = result + "troop_arrival_time" + ":";
            result = result + " " + troop_arrival_time;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
