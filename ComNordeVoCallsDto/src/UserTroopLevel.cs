/*
 * Stores a troop type's current level index next to a delayed level index and a delayed time. All
 * are required protobuf-net fields, and ToString prints them one per line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTroopLevel
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public TroopType type;

        [ProtoMember(2, IsRequired = true, Name = @"current_level_index")]
        public int current_level_index;

        /// <summary>
        /// Because all four fields are required, protobuf-net writes them even at 0. A zero delayed
        /// index is therefore sent like any other value, not dropped.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"delayed_level_index")]
        public int delayed_level_index;

        [ProtoMember(4, IsRequired = true, Name = @"delayed_time")]
        public long delayed_time;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o += "current_level_index:" + " " + this.current_level_index;
            o += "\n";
            o += "delayed_level_index:" + " " + this.delayed_level_index;
            o += "\n";
            o += "delayed_time:" + " " + this.delayed_time;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
