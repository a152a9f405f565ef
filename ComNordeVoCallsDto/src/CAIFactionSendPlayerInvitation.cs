/*
 * Carries one required user_id string. ToString renders it on a single line between braces, and a
 * null id prints as "user_id: ".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIFactionSendPlayerInvitation
	{
			
		[ProtoMember(1, IsRequired = true, Name = "user_id")]
		public string user_id;
					
		public CAIFactionSendPlayerInvitation(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "user_id:";
			str += " " + user_id;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
