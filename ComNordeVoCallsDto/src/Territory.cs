/*
 * Protobuf-net message holding a territory's group id, index and optional list of per-player info,
 * with a ToString that renders the fields as a brace-wrapped text dump, one field per line.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class Territory
    {
        /// <summary>
        /// Tags 1 and 2 are the wire identifiers, and changing a tag breaks reading previously
        /// written data; IsRequired makes protobuf-net write the value even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"group_id")]
        public int group_id;
        [ProtoMember(2, IsRequired = true, Name = @"index")]
        public int index;
        [ProtoMember(3, IsRequired = false, Name = @"players_on_territory")]
        public List<PlayerGlobalTerritoryInfo> players_on_territory;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "group_id" + ":";
            result = result + " " + group_id;
            result = result + "\n";
            result = result + "index" + ":";
            result = result + " " + index;
            result = result + "\n";
            // A null list is skipped entirely, while an empty list still prints its header and "]"
            // line; e.g. group_id 3, index 1 and a null list give "{\ngroup_id: 3\nindex: 1\n}\n".
            if (null != players_on_territory) {
                result = result + "players_on_territory" + ":[\n";
                foreach (var val in players_on_territory) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "}\n";
            return result;
        }
    }
}
