/*
 * Wraps a list of per-troop data for protobuf-net. ToString prints the list as a bracketed block
 * with one entry per line. When the list is null it prints only empty braces.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTroopsData
    {

        [ProtoMember(1, IsRequired = false, Name = @"troops")]
        public List<UserTroopData> troops;

        public override string ToString()
        {
            string o =  "{\n";
            if(troops != null)
            {
                o +=  "troops:[\n";
                foreach(UserTroopData o1 in troops)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o +=  "}\n";
            return o;
        }
    }
}
