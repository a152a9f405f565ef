/*
 * Defines a vehicle type with its list of levels and a max_count_rv_depend flag for protobuf-net.
 * ToString prints the type, then the levels as a bracketed block with one entry per line, then the
 * flag. A null levels list drops that block but keeps the lines around it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class Vehicle
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public VehicleType type;

        [ProtoMember(2, IsRequired = false, Name = @"levels")]
        public List<VehicleLevel> levels;

        [ProtoMember(3, IsRequired = true, Name = @"max_count_rv_depend")]
        public bool max_count_rv_depend;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            if(levels != null)
            {
                o +=  "levels:[\n";
                foreach(VehicleLevel o1 in levels)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o += "max_count_rv_depend:" + " " + this.max_count_rv_depend;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
