/*
 * Holds building configuration as a protobuf-net message: a list of BuildingLevel, a required
 * version, two FighterId lists, two required double coefficients and three optional integers.
 * ToString prints each list only when it is non-null and prints every scalar always. List elements
 * are printed through their own ToString.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class BuildingDb
	{
			
		[ProtoMember(1, IsRequired = false, Name = "levels")]
		public List<BuildingLevel> levels;
			
		/// <summary>
		/// Required, so protobuf-net writes version 0 as an explicit value instead of omitting it.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "version")]
		public int version;
			
		[ProtoMember(3, IsRequired = false, Name = "favorites")]
		public List<FighterId> favorites;
			
		[ProtoMember(4, IsRequired = false, Name = "worst")]
		public List<FighterId> worst;
			
		/// <summary>
		/// Both doubles are required and are written even at 0.0. When printed they format with the
		/// current culture, so 0.5 can appear as "0,5".
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = "upgrade_refund_coeff")]
		public double upgrade_refund_coeff;
			
		[ProtoMember(6, IsRequired = true, Name = "scout_refund_coeff")]
		public double scout_refund_coeff;
			
		/// <summary>
		/// This and the next two integers are optional: a 0 is not serialized, and a receiver
		/// deserializing into this class also gets 0.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name = "secured_zone_visibility_range")]
		public int secured_zone_visibility_range;
			
		[ProtoMember(8, IsRequired = false, Name = "scout_invisible_zone_duration_multiplier")]
		public int scout_invisible_zone_duration_multiplier;
			
		[ProtoMember(9, IsRequired = false, Name = "max_attack_range")]
		public int max_attack_range;
					
		public BuildingDb(){}
	
		public override string ToString()
		{
			string str = "{\n";

			if(levels != null)
			{
				str += "levels:[\n";
				// ToString is called directly on each element, so elements must be non-null. The
				// single leading space indents only the first line of each nested block.
				foreach(BuildingLevel val in levels)
				{
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			str += "version:";
			str += " " + version;
			str += "\n";

			if(favorites != null)
			{
				str += "favorites:[\n";
				foreach(FighterId val in favorites)
				{
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			if(worst != null)
			{
				str += "worst:[\n";
				foreach(FighterId val in worst)
				{
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			str += "upgrade_refund_coeff:";
			str += " " + upgrade_refund_coeff;
			str += "\n";

			str += "scout_refund_coeff:";
			str += " " + scout_refund_coeff;
			str += "\n";

			str += "secured_zone_visibility_range:";
			str += " " + secured_zone_visibility_range;
			str += "\n";

			str += "scout_invisible_zone_duration_multiplier:";
			str += " " + scout_invisible_zone_duration_multiplier;
			str += "\n";

			str += "max_attack_range:";
			str += " " + max_attack_range;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
