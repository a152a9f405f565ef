/*
 * Empty protobuf-net contract with no members. Its message has no fields and ToString returns
 * "{\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetFactionsWorldLearderboard
	{
					
		public CAIGetFactionsWorldLearderboard(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "}\n";

			return str;			
		}	
    }
}
