/*
 * Holds an optional list of ScoutedTerritory and a required bool zombie_boss_on_map. ToString
 * prints the list block only when it is non-null, then the flag as "True" or "False".
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetScoutedTerritoryResult
	{
			
		[ProtoMember(1, IsRequired = false, Name = "scouted_territories")]
		public List<ScoutedTerritory> scouted_territories;
			
		[ProtoMember(2, IsRequired = true, Name = "zombie_boss_on_map")]
		public bool zombie_boss_on_map;
					
		public CAIGetScoutedTerritoryResult(){}
	
		public override string ToString()
		{
			string str = "{\n";

			if(scouted_territories != null)
			{
				str += "scouted_territories:[\n";
				// ToString is called on each entry directly, so entries must be non-null. An empty
				// list prints "scouted_territories:[\n]\n".
				foreach(ScoutedTerritory val in scouted_territories)
				{
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			str += "zombie_boss_on_map:";
			str += " " + zombie_boss_on_map;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
