/*
 * Defines a vehicle category: its type, its description and the list of vehicle types it holds,
 * encoded by protobuf-net. ToString prints the type and description lines, then the vehicle types
 * as a bracketed block of enum names. The block is skipped when the list is null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class VehicleCateg
    {

        [ProtoMember(1, IsRequired = true, Name = @"categ_type")]
        public VehicleCategType categ_type;

        [ProtoMember(2, IsRequired = true, Name = @"desc")]
        public Description desc;

        [ProtoMember(3, IsRequired = false, Name = @"vehicles")]
        public List<VehicleType> vehicles;

        public override string ToString()
        {
            string o =  "{\n";
            o += "categ_type:" + " " + this.categ_type;
            o += "\n";
            o += "desc:" + " " + this.desc;
            o += "\n";
            if(vehicles != null)
            {
                o +=  "vehicles:[\n";
                foreach(VehicleType o1 in vehicles)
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
