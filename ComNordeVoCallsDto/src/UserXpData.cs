/*
 * Carries an index, an XP count and an XP total as three required protobuf-net integers. ToString
 * prints them as labeled lines in braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserXpData
    {

        [ProtoMember(1, IsRequired = true, Name = @"index")]
        public int index;

        [ProtoMember(2, IsRequired = true, Name = @"xp_count")]
        public int xp_count;

        [ProtoMember(3, IsRequired = true, Name = @"xp_total")]
        public int xp_total;

        public override string ToString()
        {
            string o =  "{\n";
            o += "index:" + " " + this.index;
            o += "\n";
            o += "xp_count:" + " " + this.xp_count;
            o += "\n";
            o += "xp_total:" + " " + this.xp_total;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
