/*
 * Holds a required territory_id, zombie_army and task_id plus an optional troop_army in a
 * protobuf-net message. Both armies use TroopArmy, and ToString embeds their text after the
 * labels.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIAttackZombieTask
	{
			
		[ProtoMember(1, IsRequired = true, Name = "territory_id")]
		public long territory_id;
			
		[ProtoMember(2, IsRequired = true, Name = "zombie_army")]
		public TroopArmy zombie_army;
			
		[ProtoMember(3, IsRequired = true, Name = "task_id")]
		public string task_id;
			
		/// <summary>
		/// Optional, so a null troop_army is left off the wire and ToString prints "troop_army: "
		/// with nothing after it.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "troop_army")]
		public TroopArmy troop_army;
					
		public CAIAttackZombieTask(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "territory_id:";
			str += " " + territory_id;
			str += "\n";

			str += "zombie_army:";
			str += " " + zombie_army;
			str += "\n";

			str += "task_id:";
			str += " " + task_id;
			str += "\n";

			str += "troop_army:";
			str += " " + troop_army;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
