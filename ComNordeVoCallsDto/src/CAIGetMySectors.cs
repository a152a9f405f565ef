/*
 * Memberless protobuf-net contract: empty message, and ToString returns "{\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetMySectors
	{
					
		public CAIGetMySectors(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "}\n";

			return str;			
		}	
    }
}
