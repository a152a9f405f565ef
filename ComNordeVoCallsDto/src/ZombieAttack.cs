/*
 * Reports an attack at a date, with its list of fights, the territories lost and the resources
 * lost. protobuf-net encodes the four fields by tag. ToString prints the date, then each list as a
 * bracketed block with one entry per line, then the lost-resources wallet.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class ZombieAttack
    {

        [ProtoMember(1, IsRequired = true, Name = @"attack_date")]
        public long attack_date;

        [ProtoMember(2, IsRequired = false, Name = @"zombie_attacks")]
        public List<Fight> zombie_attacks;

        [ProtoMember(3, IsRequired = false, Name = @"lost_territories")]
        public List<LostTerritory> lost_territories;

        [ProtoMember(4, IsRequired = false, Name = @"lost_resources")]
        public Wallet lost_resources;

        public override string ToString()
        {
            string o =  "{\n";
            o += "attack_date:" + " " + this.attack_date;
            o += "\n";
            if(zombie_attacks != null)
            {
                o +=  "zombie_attacks:[\n";
                foreach(Fight o1 in zombie_attacks)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            // Each list is checked for null on its own, so a missing fights list does not hide the
            // lost territories. An empty list still prints its brackets.
            if(lost_territories != null)
            {
                o +=  "lost_territories:[\n";
                foreach(LostTerritory o1 in lost_territories)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o += "lost_resources:" + " " + this.lost_resources;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
