/*
 * Combines a long territory_id, a nested TroopArmy, a nested Enemy and an int difficulty in a
 * protobuf-net message, all required. ToString puts each nested object's own text after its label.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIAttackHostileTerritory
	{
			
		[ProtoMember(1, IsRequired = true, Name = "territory_id")]
		public long territory_id;
			
		/// <summary>
		/// If a nested member is null, concatenation prints an empty value instead of throwing.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "troop_army")]
		public TroopArmy troop_army;
			
		[ProtoMember(3, IsRequired = true, Name = "enemy")]
		public Enemy enemy;
			
		[ProtoMember(4, IsRequired = true, Name = "difficulty")]
		public int difficulty;
					
		public CAIAttackHostileTerritory(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "territory_id:";
			str += " " + territory_id;
			str += "\n";

			str += "troop_army:";
			str += " " + troop_army;
			str += "\n";

			str += "enemy:";
			str += " " + enemy;
			str += "\n";

			str += "difficulty:";
			str += " " + difficulty;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
