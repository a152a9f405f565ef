/*
 * Carries a required long territory_id and a required bool is_accelerated. Both are written even
 * at 0 or false, and ToString prints the flag as "is_accelerated: False" or "True".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetNewTasks
	{
			
		[ProtoMember(1, IsRequired = true, Name = "territory_id")]
		public long territory_id;
			
		[ProtoMember(2, IsRequired = true, Name = "is_accelerated")]
		public bool is_accelerated;
					
		public CAIGetNewTasks(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "territory_id:";
			str += " " + territory_id;
			str += "\n";

			str += "is_accelerated:";
			str += " " + is_accelerated;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
