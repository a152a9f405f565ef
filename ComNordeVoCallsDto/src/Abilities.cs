/*
 * Carries three required integers as a protobuf-net message, with tags 1 to 3 as their wire keys.
 * ToString puts one "name: value" line per stat, so attack 5, defense 3, speed 7 gives "{\nattack:
 * 5\ndefense: 3\nspeed: 7\n}\n".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class Abilities
	{
			
		[ProtoMember(1, IsRequired = true, Name = "attack")]
		public int attack;
			
		[ProtoMember(2, IsRequired = true, Name = "defense")]
		public int defense;
			
		[ProtoMember(3, IsRequired = true, Name = "speed")]
		public int speed;
					
		public Abilities(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "attack:";
			str += " " + attack;
			str += "\n";

			str += "defense:";
			str += " " + defense;
			str += "\n";

			str += "speed:";
			str += " " + speed;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
