/*
 * Marks a territory as loading toward a next state and lets protobuf-net carry it. ToString prints
 * each field on its own line between braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryLoading
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"next_state_type")]
        public TerritoryNextState next_state_type;

        /// <summary>
        /// This field is optional, so protobuf-net may leave out a false value. A reader that finds
        /// no field keeps the default of false, so absent and false read the same.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"should_check_territory_state")]
        public bool should_check_territory_state;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "next_state_type:" + " " + this.next_state_type;
            o += "\n";
            o += "should_check_territory_state:" + " " + this.should_check_territory_state;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
