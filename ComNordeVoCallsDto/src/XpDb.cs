/*
 * Holds a version number and a list of XP levels for protobuf-net. ToString prints the version
 * line and then the levels as a bracketed block with one entry per line. The block is left out
 * when the list is null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class XpDb
    {

        [ProtoMember(1, IsRequired = true, Name = @"version")]
        public int version;

        [ProtoMember(2, IsRequired = false, Name = @"levels")]
        public List<XpLevel> levels;

        public override string ToString()
        {
            string o =  "{\n";
            o += "version:" + " " + this.version;
            o += "\n";
            if(levels != null)
            {
                o +=  "levels:[\n";
                foreach(XpLevel o1 in levels)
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
