/*
 * Protobuf-net message pairing a required faction tag string with an optional list of longs;
 * ToString prints the tag, then the list only if it is non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserFactionChatCollectedMessages
    {
        [ProtoMember(1, IsRequired = true, Name = @"faction_tag")]
        public string faction_tag;
        [ProtoMember(2, IsRequired = false, Name = @"messages")]
        public List<long> messages;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "faction_tag" + ":";
            // A null faction_tag prints as "faction_tag: "; the required flag does not stop it
            // being null in memory.
            result = result + " " + faction_tag;
            result = result + "\n";
            if (null != messages) {
                result = result + "messages" + ":[\n";
                foreach (var val in messages) {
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
