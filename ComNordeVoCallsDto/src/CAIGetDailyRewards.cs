/*
 * Carries one required int points, serialized even when 0 and printed as "points: <value>".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetDailyRewards
	{
			
		[ProtoMember(1, IsRequired = true, Name = "points")]
		public int points;
					
		public CAIGetDailyRewards(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "points:";
			str += " " + points;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
