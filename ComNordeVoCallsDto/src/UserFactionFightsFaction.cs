/*
 * Protobuf-net message for one faction's fight state: a required faction tag, a list of collected
 * fight values, a last-seen date and a list of per-sector records. ToString prints the tag, fights
 * list, date and sectors list in tag order, skipping null lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserFactionFightsFaction
    {
        [ProtoMember(1, IsRequired = true, Name = @"faction_tag")]
        public string faction_tag;
        /// <summary>
        /// collected_fights is a plain long list with no uniqueness rule here.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"collected_fights")]
        public List<long> collected_fights;
        /// <summary>
        /// The date is optional, so 0 usually stays off the wire and reads back as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"last_seen_date_in_global_history")]
        public long last_seen_date_in_global_history;
        /// <summary>
        /// Each sector entry holds its own id and last-seen date, separate from the faction-wide
        /// date above.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"sectors")]
        public List<UserFactionFightsSector> sectors;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "faction_tag" + ":";
            result = result + " " + faction_tag;
            result = result + "\n";
            if (null != collected_fights) {
                result = result + "collected_fights" + ":[\n";
                foreach (var val in collected_fights) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "last_seen_date_in_global_history" + ":";
            result = result + " " + last_seen_date_in_global_history;
            result = result + "\n";
            if (null != sectors) {
                result = result + "sectors" + ":[\n";
                foreach (var val in sectors) {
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
