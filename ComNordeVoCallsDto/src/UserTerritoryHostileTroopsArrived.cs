/*
 * Carries the message that hostile troops have reached a territory, as a protobuf-net contract of
 * four required fields. ToString writes one "name: value" line per field between braces, and the
 * enemy and troops objects add their own text there.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryHostileTroopsArrived
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"enemy")]
        public Enemy enemy;

        [ProtoMember(3, IsRequired = true, Name = @"troops")]
        public TroopArmy troops;

        [ProtoMember(4, IsRequired = true, Name = @"difficulty")]
        public int difficulty;

        /// <summary>
        /// A null enemy or troops prints as a label with nothing after it, because string
        /// concatenation turns null into an empty string.
        /// </summary>
        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "enemy:" + " " + this.enemy;
            o += "\n";
            o += "troops:" + " " + this.troops;
            o += "\n";
            o += "difficulty:" + " " + this.difficulty;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
