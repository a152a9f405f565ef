/*
 * Pairs a ResourceType enum with integer production and capacity values in a protobuf-net message.
 * All three members are required and print one per line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class BuildingResourceInfo
	{
			
		[ProtoMember(1, IsRequired = true, Name = "resource_type")]
		public ResourceType resource_type;
			
		[ProtoMember(2, IsRequired = true, Name = "resource_production")]
		public int resource_production;
			
		[ProtoMember(3, IsRequired = true, Name = "resource_capacity")]
		public int resource_capacity;
					
		public BuildingResourceInfo(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "resource_type:";
			// Concatenating an enum gives its member name, or its number when the value has no
			// named member.
			str += " " + resource_type;
			str += "\n";

			str += "resource_production:";
			str += " " + resource_production;
			str += "\n";

			str += "resource_capacity:";
			str += " " + resource_capacity;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
