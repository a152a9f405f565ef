/*
 * Carries a required long central_sector_id and a required int radius, both written even when 0.
 * ToString prints them in tag order, for example "central_sector_id: 12\nradius: 3\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetSectors
	{
			
		[ProtoMember(1, IsRequired = true, Name = "central_sector_id")]
		public long central_sector_id;
			
		[ProtoMember(2, IsRequired = true, Name = "radius")]
		public int radius;
					
		public CAIGetSectors(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "central_sector_id:";
			str += " " + central_sector_id;
			str += "\n";

			str += "radius:";
			str += " " + radius;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
