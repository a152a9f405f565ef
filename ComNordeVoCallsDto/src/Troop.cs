/*
 * Protobuf-net message describing one troop: its type plus optional lists of levels, favorite
 * fighters and worst fighters. ToString writes the type first, then each non-null list as a
 * bracketed block whose items are the elements' own ToString output, one per line.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class Troop
    {
        /// <summary>
        /// Only type is required; the three lists can be absent on the wire and may then stay null,
        /// which is why ToString checks each one.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public TroopType type;
        [ProtoMember(2, IsRequired = false, Name = @"levels")]
        public List<TroopLevel> levels;
        [ProtoMember(3, IsRequired = false, Name = @"favorites")]
        public List<FighterId> favorites;
        [ProtoMember(4, IsRequired = false, Name = @"worst")]
        public List<FighterId> worst;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "type" + ":";
            result = result + " " + type;
            result = result + "\n";
            // Each list item is prefixed by one space; a nested item's own braces and newlines
            // appear inline, so the output is not indented by depth.
            if (null != levels) {
                result = result + "levels" + ":[\n";
                foreach (var val in levels) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != favorites) {
                result = result + "favorites" + ":[\n";
                foreach (var val in favorites) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != worst) {
                result = result + "worst" + ":[\n";
                foreach (var val in worst) {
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
