/*
 * Describes one building level as a protobuf-net message with nine required members. Four are
 * nested messages (LevelPrice, Description, Wallet, FighterDef) and five are integers. ToString
 * prints them in tag order and embeds each nested object's own text after its label.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class BuildingLevel
	{
			
		/// <summary>
		/// Tags 1 to 9 are the wire keys for these members, so renumbering them changes how
		/// existing messages decode.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "level_price")]
		public LevelPrice level_price;
			
		[ProtoMember(2, IsRequired = true, Name = "desc")]
		public Description desc;
			
		[ProtoMember(3, IsRequired = true, Name = "troop_slots_count")]
		public int troop_slots_count;
			
		[ProtoMember(4, IsRequired = true, Name = "troop_count_max")]
		public int troop_count_max;
			
		[ProtoMember(5, IsRequired = true, Name = "prod_hour")]
		public Wallet prod_hour;
			
		[ProtoMember(6, IsRequired = true, Name = "fighter")]
		public FighterDef fighter;
			
		[ProtoMember(7, IsRequired = true, Name = "xp_gains")]
		public int xp_gains;
			
		[ProtoMember(8, IsRequired = true, Name = "protection_radius")]
		public int protection_radius;
			
		[ProtoMember(9, IsRequired = true, Name = "move_price_sc")]
		public int move_price_sc;
					
		public BuildingLevel(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "level_price:";
			// Concatenation calls the nested object's ToString. A null member prints "level_price:
			// " without throwing, and a set one puts its multi-line text after the space.
			str += " " + level_price;
			str += "\n";

			str += "desc:";
			str += " " + desc;
			str += "\n";

			str += "troop_slots_count:";
			str += " " + troop_slots_count;
			str += "\n";

			str += "troop_count_max:";
			str += " " + troop_count_max;
			str += "\n";

			str += "prod_hour:";
			str += " " + prod_hour;
			str += "\n";

			str += "fighter:";
			str += " " + fighter;
			str += "\n";

			str += "xp_gains:";
			str += " " + xp_gains;
			str += "\n";

			str += "protection_radius:";
			str += " " + protection_radius;
			str += "\n";

			str += "move_price_sc:";
			str += " " + move_price_sc;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
