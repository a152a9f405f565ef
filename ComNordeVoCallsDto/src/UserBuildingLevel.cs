/*
 * Protobuf-net message recording one building's level state for a territory: a current level index
 * and a delayed level index with a time, all four fields required. ToString prints them one per
 * line between braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserBuildingLevel
    {
        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;
        [ProtoMember(2, IsRequired = true, Name = @"current_level_index")]
        public int current_level_index;
        /// <summary>
        /// The delayed index and time are stored next to the current index with no check between
        /// them here; e.g. current 2 and delayed 3 are kept exactly as given.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"delayed_level_index")]
        public int delayed_level_index;
        [ProtoMember(4, IsRequired = true, Name = @"delayed_time")]
        public long delayed_time;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "territory_id" + ":";
            result = result + " " + territory_id;
            result = result + "\n";
            result = result + "current_level_index" + ":";
            result = result + " " + current_level_index;
            result = result + "\n";
            result = result + "delayed_level_index" + ":";
            result = result + " " + delayed_level_index;
            result = result + "\n";
            result = result + "delayed_time" + ":";
            result = result + " " + delayed_time;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
