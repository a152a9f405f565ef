/*
 * Carries two required longs, sector_id and fight_uuid, both written even when 0. ToString prints
 * them one per line in tag order.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetFactionFightResult
	{
			
		[ProtoMember(1, IsRequired = true, Name = "sector_id")]
		public long sector_id;
			
		[ProtoMember(2, IsRequired = true, Name = "fight_uuid")]
		public long fight_uuid;
					
		public CAIGetFactionFightResult(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "sector_id:";
			str += " " + sector_id;
			str += "\n";

			str += "fight_uuid:";
			str += " " + fight_uuid;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
