/*
 * Ties a troop type to its level object for protobuf-net transport. ToString prints the enum name
 * and the level's own text, one per line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTroopData
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public TroopType type;

        [ProtoMember(2, IsRequired = true, Name = @"level")]
        public UserDataLevel level;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o += "level:" + " " + this.level;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
