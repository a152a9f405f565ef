/*
 * Describes a troop army on a sector as a new army and an old army, together with optional tags
 * and soldier counts for an above faction and an under faction. protobuf-net carries the seven
 * fields by tag number. ToString prints every field as a labeled line, even when a tag string is
 * null.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTroopArmyOnSector
    {

        [ProtoMember(1, IsRequired = true, Name = @"sector_id")]
        public long sector_id;

        [ProtoMember(2, IsRequired = true, Name = @"troop_army_new")]
        public TroopArmy troop_army_new;

        [ProtoMember(3, IsRequired = true, Name = @"troop_army_old")]
        public TroopArmy troop_army_old;

        /// <summary>
        /// The faction tags and counts are optional. protobuf-net writes nothing for a null tag,
        /// and ToString prints it as an empty value. A count that was never sent reads back as 0.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"above_faction_tag")]
        public string above_faction_tag;

        [ProtoMember(5, IsRequired = false, Name = @"above_faction_soldiers_count")]
        public int above_faction_soldiers_count;

        [ProtoMember(6, IsRequired = false, Name = @"under_faction_tag")]
        public string under_faction_tag;

        [ProtoMember(7, IsRequired = false, Name = @"under_faction_soldiers_count")]
        public int under_faction_soldiers_count;

        public override string ToString()
        {
            string o =  "{\n";
            o += "sector_id:" + " " + this.sector_id;
            o += "\n";
            o += "troop_army_new:" + " " + this.troop_army_new;
            o += "\n";
            o += "troop_army_old:" + " " + this.troop_army_old;
            o += "\n";
            o += "above_faction_tag:" + " " + this.above_faction_tag;
            o += "\n";
            o += "above_faction_soldiers_count:" + " " + this.above_faction_soldiers_count;
            o += "\n";
            o += "under_faction_tag:" + " " + this.under_faction_tag;
            o += "\n";
            o += "under_faction_soldiers_count:" + " " + this.under_faction_soldiers_count;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
