/*
 * Protobuf-net contract with no members, so its message body is empty and ToString returns
 * "{\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIActivateInstall
	{
					
		public CAIActivateInstall(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "}\n";

			return str;			
		}	
    }
}
