/*
 * Gives the travel price wallet and the origin territory id for a vehicle in transit. protobuf-net
 * encodes both, and ToString prints them as labeled lines, with the wallet adding its own nested
 * text.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserVehicleComing
    {

        [ProtoMember(1, IsRequired = true, Name = @"travel_price")]
        public Wallet travel_price;

        [ProtoMember(2, IsRequired = true, Name = @"territory_id_from")]
        public long territory_id_from;

        public override string ToString()
        {
            string o =  "{\n";
            o += "travel_price:" + " " + this.travel_price;
            o += "\n";
            o += "territory_id_from:" + " " + this.territory_id_from;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
