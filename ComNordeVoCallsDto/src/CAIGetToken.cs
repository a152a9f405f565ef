/*
 * Carries a required udid string and an optional idfa string. A null idfa is left off the wire but
 * still prints as "idfa: ".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetToken
	{
			
		[ProtoMember(1, IsRequired = true, Name = "udid")]
		public string udid;
			
		[ProtoMember(2, IsRequired = false, Name = "idfa")]
		public string idfa;
					
		public CAIGetToken(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "udid:";
			str += " " + udid;
			str += "\n";

			str += "idfa:";
			str += " " + idfa;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
