/*
 * Protobuf-net message for one level of a troop: upgrade price, description, recruit price,
 * production wallet, XP gain, fighter definition and influence points. ToString prints all seven
 * fields in tag order, calling each nested message's own ToString.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TroopLevel
    {
        /// <summary>
        /// level_price, recruit_price and prod are optional and may be null, while desc and fighter
        /// are marked required.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"level_price")]
        public LevelPrice level_price;
        [ProtoMember(2, IsRequired = true, Name = @"desc")]
        public Description desc;
        [ProtoMember(3, IsRequired = false, Name = @"recruit_price")]
        public Wallet recruit_price;
        [ProtoMember(4, IsRequired = false, Name = @"prod")]
        public Wallet prod;
        [ProtoMember(5, IsRequired = true, Name = @"xp_gains")]
        public int xp_gains;
        [ProtoMember(6, IsRequired = true, Name = @"fighter")]
        public FighterDef fighter;
        [ProtoMember(7, IsRequired = true, Name = @"influence_points")]
        public int influence_points;
        public override string ToString()
        {
            var result = "{\n";
            // Unlike list fields, nested messages are not null-checked: a null one concatenates as
            // empty text, giving a line such as "level_price: ".
            result = result + "level_price" + ":";
            result = result + " " + level_price;
            result = result + "\n";
            result = result + "desc" + ":";
            result = result + " " + desc;
            result = result + "\n";
            result = result + "recruit_price" + ":";
            result = result + " " + recruit_price;
            result = result + "\n";
            result = result + "prod" + ":";
            result = result + " " + prod;
            result = result + "\n";
            result = result + "xp_gains" + ":";
            result = result + " " + xp_gains;
            result = result + "\n";
            result = result + "fighter" + ":";
            result = result + " " + fighter;
            result = result + "\n";
            result = result + "influence_points" + ":";
            result = result + " " + influence_points;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
