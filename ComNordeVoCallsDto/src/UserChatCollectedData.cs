/*
 * Protobuf-net message holding collected chat data: a flat list of long values for out-of-faction
 * messages and a list of per-faction entries. ToString prints each non-null list as a bracketed
 * block, with the long values printed raw.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserChatCollectedData
    {
        [ProtoMember(1, IsRequired = false, Name = @"out_of_faction_messages")]
        public List<long> out_of_faction_messages;
        /// <summary>
        /// Each faction entry carries its own tag and list, so two entries with the same tag are
        /// not merged here.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"faction_messages")]
        public List<UserFactionChatCollectedMessages> faction_messages;
        public override string ToString()
        {
            var result = "{\n";
            if (null != out_of_faction_messages) {
                result = result + "out_of_faction_messages" + ":[\n";
                foreach (var val in out_of_faction_messages) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != faction_messages) {
                result = result + "faction_messages" + ":[\n";
                foreach (var val in faction_messages) {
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
