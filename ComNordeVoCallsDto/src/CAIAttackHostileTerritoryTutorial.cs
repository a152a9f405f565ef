/*
 * Carries only a required long territory_id, written even when 0. ToString gives "{\nterritory_id:
 * <value>\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIAttackHostileTerritoryTutorial
	{
			
		[ProtoMember(1, IsRequired = true, Name = "territory_id")]
		public long territory_id;
					
		public CAIAttackHostileTerritoryTutorial(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "territory_id:";
			str += " " + territory_id;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
