/*
 * Carries two required doubles, lat and lon. ToString formats them with the current culture, so
 * 48.5 may print as "48,5".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetTerritories
	{
			
		[ProtoMember(1, IsRequired = true, Name = "lat")]
		public double lat;
			
		[ProtoMember(2, IsRequired = true, Name = "lon")]
		public double lon;
					
		public CAIGetTerritories(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "lat:";
			str += " " + lat;
			str += "\n";

			str += "lon:";
			str += " " + lon;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
