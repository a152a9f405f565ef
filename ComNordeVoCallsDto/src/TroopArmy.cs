/*
 * Protobuf-net message wrapping an optional list of troop units, with a ToString that prints the
 * list only when it is not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TroopArmy
    {
        [ProtoMember(1, IsRequired = false, Name = @"units")]
        public List<TroopUnit> units;
        public override string ToString()
        {
            var result = "{\n";
            // With units null the result is just "{\n}\n".
            if (null != units) {
                result = result + "units" + ":[\n";
                foreach (var val in units) {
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
