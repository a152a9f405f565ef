/*
 * Wraps one required integer points value for protobuf-net and prints it as a single labeled line
 * in braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class XpLevel
    {

        [ProtoMember(1, IsRequired = true, Name = @"points")]
        public int points;

        public override string ToString()
        {
            string o =  "{\n";
            o += "points:" + " " + this.points;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
