/*
 * Protobuf-net message pairing a required sector id with an optional last-seen date, printed as
 * two lines between braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserFactionFightsSector
    {
        [ProtoMember(1, IsRequired = true, Name = @"sector_id")]
        public long sector_id;
        /// <summary>
        /// Because last_seen_date is optional, a 0 value is usually omitted on the wire and reads
        /// back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"last_seen_date")]
        public long last_seen_date;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "sector_id" + ":";
            result = result + " " + sector_id;
            result = result + "\n";
            result = result + "last_seen_date" + ":";
            result = result + " " + last_seen_date;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
