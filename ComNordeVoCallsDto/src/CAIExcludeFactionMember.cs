/*
 * Carries a single required user_id string. ToString prints "{\nuser_id: <value>\n}\n", and a null
 * id leaves the value empty.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIExcludeFactionMember
	{
			
		[ProtoMember(1, IsRequired = true, Name = "user_id")]
		public string user_id;
					
		public CAIExcludeFactionMember(){}
	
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
