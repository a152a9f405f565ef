/*
 * Pairs a territory id with the troop army on it, encoded by protobuf-net. ToString prints both
 * fields inside braces, and the army prints through its own ToString.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTroopArmy
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"troop_army")]
        public TroopArmy troop_army;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "troop_army:" + " " + this.troop_army;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
