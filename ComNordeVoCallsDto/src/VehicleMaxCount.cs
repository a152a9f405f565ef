/*
 * Pairs a vehicle type with a max_count integer, both required by protobuf-net. ToString prints
 * them as two labeled lines in braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class VehicleMaxCount
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public VehicleType type;

        [ProtoMember(2, IsRequired = true, Name = @"max_count")]
        public int max_count;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o += "max_count:" + " " + this.max_count;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
