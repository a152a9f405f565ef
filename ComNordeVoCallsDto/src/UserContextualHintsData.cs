/*
 * Protobuf-net message wrapping an optional list of HasSeenData entries; ToString prints them as a
 * bracketed block, or just "{\n}\n" when the list is null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserContextualHintsData
    {
        /// <summary>
        /// When absent on the wire, the list stays null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"has_seen")]
        public List<HasSeenData> has_seen;
        public override string ToString()
        {
            var result = "{\n";
            if (null != has_seen) {
                result = result + "has_seen" + ":[\n";
                foreach (var val in has_seen) {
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
