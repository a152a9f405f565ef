/*
 * Describes a building's current state as a protobuf-net message: required troop capacity, slot
 * count, level and three flags, plus an optional list of BuildingResourceInfo. ToString emits
 * members in tag order and includes the list only when it is non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class BuildingInfo
	{
			
		[ProtoMember(1, IsRequired = true, Name = "troop_capacity")]
		public int troop_capacity;
			
		[ProtoMember(2, IsRequired = true, Name = "troop_slots_count")]
		public int troop_slots_count;
			
		[ProtoMember(3, IsRequired = true, Name = "level")]
		public int level;
			
		[ProtoMember(4, IsRequired = false, Name = "resources")]
		public List<BuildingResourceInfo> resources;
			
		/// <summary>
		/// All three flags are required, so false is still written and the receiver sees an
		/// explicit value.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = "is_upgrading")]
		public bool is_upgrading;
			
		[ProtoMember(6, IsRequired = true, Name = "is_searching")]
		public bool is_searching;
			
		[ProtoMember(7, IsRequired = true, Name = "is_deactivated")]
		public bool is_deactivated;
					
		public BuildingInfo(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "troop_capacity:";
			str += " " + troop_capacity;
			str += "\n";

			str += "troop_slots_count:";
			str += " " + troop_slots_count;
			str += "\n";

			str += "level:";
			str += " " + level;
			str += "\n";

			// A null list skips the "resources" block entirely, while an empty list prints
			// "resources:[\n]\n".
			if(resources != null)
			{
				str += "resources:[\n";
				foreach(BuildingResourceInfo val in resources)
				{
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			str += "is_upgrading:";
			// Concatenating a bool yields "True" or "False", giving lines such as "is_upgrading:
			// False".
			str += " " + is_upgrading;
			str += "\n";

			str += "is_searching:";
			str += " " + is_searching;
			str += "\n";

			str += "is_deactivated:";
			str += " " + is_deactivated;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
