/*
 * Protobuf-net message wrapping an optional list of per-faction fight records, each printed
 * through its own ToString inside a bracketed block.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserFactionFightsData
    {
        [ProtoMember(1, IsRequired = false, Name = @"factions")]
        public List<UserFactionFightsFaction> factions;
        public override string ToString()
        {
            var result = "{\n";
            // If factions is null the output is only "{\n}\n".
            if (null != factions) {
                result = result + "factions" + ":[\n";
                foreach (var val in factions) {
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
