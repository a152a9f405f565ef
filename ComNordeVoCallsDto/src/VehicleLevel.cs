/*
 * Describes one vehicle level. It holds an optional price, a description, wallets for hourly
 * production and a stock cap, limits on vehicles, buildings and troops, the XP gained and a list
 * of integer prices. protobuf-net encodes eleven fields by tag, and only desc and xp_gains are
 * required. ToString prints every field in declaration order, with the two lists as bracketed
 * blocks of one entry per line.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class VehicleLevel
    {

        [ProtoMember(1, IsRequired = false, Name = @"level_price")]
        public LevelPrice level_price;

        [ProtoMember(2, IsRequired = true, Name = @"desc")]
        public Description desc;

        [ProtoMember(3, IsRequired = false, Name = @"prod_hour")]
        public Wallet prod_hour;

        [ProtoMember(4, IsRequired = false, Name = @"max_stock")]
        public Wallet max_stock;

        /// <summary>
        /// Optional integers like this one may be left off the wire when they are 0 and read back
        /// as 0.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"prompt_collect_threshold")]
        public int prompt_collect_threshold;

        [ProtoMember(6, IsRequired = false, Name = @"vehicles_max_counts")]
        public List<VehicleMaxCount> vehicles_max_counts;

        [ProtoMember(7, IsRequired = false, Name = @"buildings_max_count")]
        public int buildings_max_count;

        [ProtoMember(8, IsRequired = true, Name = @"xp_gains")]
        public int xp_gains;

        [ProtoMember(9, IsRequired = false, Name = @"prices_sc")]
        public List<int> prices_sc;

        [ProtoMember(10, IsRequired = false, Name = @"troop_slots_count")]
        public int troop_slots_count;

        [ProtoMember(11, IsRequired = false, Name = @"troop_count_max")]
        public int troop_count_max;

        public override string ToString()
        {
            string o =  "{\n";
            o += "level_price:" + " " + this.level_price;
            o += "\n";
            o += "desc:" + " " + this.desc;
            o += "\n";
            o += "prod_hour:" + " " + this.prod_hour;
            o += "\n";
            o += "max_stock:" + " " + this.max_stock;
            o += "\n";
            o += "prompt_collect_threshold:" + " " + this.prompt_collect_threshold;
            o += "\n";
            // A null list is skipped here and in the prices_sc block below. Other null references
            // still print their label with an empty value.
            if(vehicles_max_counts != null)
            {
                o +=  "vehicles_max_counts:[\n";
                foreach(VehicleMaxCount o1 in vehicles_max_counts)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o += "buildings_max_count:" + " " + this.buildings_max_count;
            o += "\n";
            o += "xp_gains:" + " " + this.xp_gains;
            o += "\n";
            if(prices_sc != null)
            {
                o +=  "prices_sc:[\n";
                // Each price is an int, printed in order with a leading space. For prices_sc of 10
                // and 20 the block reads "prices_sc:[", " 10", " 20", "]".
                foreach(int o1 in prices_sc)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o += "troop_slots_count:" + " " + this.troop_slots_count;
            o += "\n";
            o += "troop_count_max:" + " " + this.troop_count_max;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
