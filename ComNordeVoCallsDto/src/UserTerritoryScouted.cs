/*
 * Reports the result of scouting a territory: the rewards wallet, an optional hostile next state,
 * a difficulty and a reward of influence points. protobuf-net encodes the fields by tag. ToString
 * prints them one per line and nests the text of the wallet and the hostile state.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryScouted
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"rewards")]
        public Wallet rewards;

        /// <summary>
        /// This field is optional and may be null. protobuf-net then writes nothing for it, and
        /// ToString prints the label with an empty value.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"next_state_hostile")]
        public UserTerritoryHostile next_state_hostile;

        [ProtoMember(5, IsRequired = false, Name = @"difficulty")]
        public int difficulty;

        [ProtoMember(6, IsRequired = false, Name = @"reward_influence_points")]
        public int reward_influence_points;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "rewards:" + " " + this.rewards;
            o += "\n";
            o += "next_state_hostile:" + " " + this.next_state_hostile;
            o += "\n";
            o += "difficulty:" + " " + this.difficulty;
            o += "\n";
            o += "reward_influence_points:" + " " + this.reward_influence_points;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
