/*
 * Holds two optional strings, atlas and id, as a protobuf-net message. A null value is left off
 * the wire and prints as "atlas: " or "id: ".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class Asset
	{
			
		[ProtoMember(1, IsRequired = false, Name = "atlas")]
		public string atlas;
			
		[ProtoMember(2, IsRequired = false, Name = "id")]
		public string id;
					
		public Asset(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "atlas:";
			str += " " + atlas;
			str += "\n";

			str += "id:";
			str += " " + id;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
