/*
 * Carries three required members in a protobuf-net message: a bool accept, a user_id string and a
 * long uuid, all written even at default values. ToString prints them in tag order, for example
 * "accept: True".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIAnswerToFactionApplication
	{
			
		[ProtoMember(1, IsRequired = true, Name = "accept")]
		public bool accept;
			
		[ProtoMember(2, IsRequired = true, Name = "user_id")]
		public string user_id;
			
		[ProtoMember(3, IsRequired = true, Name = "uuid")]
		public long uuid;
					
		public CAIAnswerToFactionApplication(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "accept:";
			str += " " + accept;
			str += "\n";

			str += "user_id:";
			str += " " + user_id;
			str += "\n";

			str += "uuid:";
			str += " " + uuid;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
