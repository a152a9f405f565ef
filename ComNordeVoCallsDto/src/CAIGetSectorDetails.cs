/*
 * Carries a single required long sector_id, written even at 0. ToString renders "{\nsector_id:
 * <value>\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetSectorDetails
	{
			
		[ProtoMember(1, IsRequired = true, Name = "sector_id")]
		public long sector_id;
					
		public CAIGetSectorDetails(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "sector_id:";
			str += " " + sector_id;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
