/*
 * Protobuf-net message for a group of troops of one type, with a level, a count and an optional
 * owner id string, printed one per line by ToString.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TroopUnit
    {
        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public TroopType type;
        /// <summary>
        /// level is optional, so a level of 0 is normally left off the wire and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"level")]
        public int level;
        [ProtoMember(3, IsRequired = true, Name = @"count")]
        public int count;
        [ProtoMember(4, IsRequired = false, Name = @"owner_id")]
        public string owner_id;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "type" + ":";
            result = result + " " + type;
            result = result + "\n";
            result = result + "level" + ":";
            result = result + " " + level;
            result = result + "\n";
            result = result + "count" + ":";
            result = result + " " + count;
            result = result + "\n";
            result = result + "owner_id" + ":";
            // A null owner_id prints as "owner_id: " with nothing after it.
            result = result + " " + owner_id;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
