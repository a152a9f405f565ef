/*
 * Protobuf-net contract without members, so its message carries no fields. ToString yields
 * "{\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetFactionFightsHistory
	{
					
		public CAIGetFactionFightsHistory(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "}\n";

			return str;			
		}	
    }
}
