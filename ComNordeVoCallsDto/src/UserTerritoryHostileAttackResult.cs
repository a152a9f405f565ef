/*
 * Protobuf-net message whose six members are all required: the territory id, enemy, fight, rewards
 * wallet, influence points and difficulty. ToString prints them in tag order inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserTerritoryHostileAttackResult 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="territory_id")]
		public long territory_id;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="enemy")]
		public Enemy enemy;

		/// <summary>
		/// No member uses tag 3, and fight sits at 4. Tag numbers here therefore do not match
		/// UserTerritoryHostile, where difficulty is 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="fight")]
		public Fight fight;

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="rewards")]
		public Wallet rewards;

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="influence_points")]
		public int influence_points;

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="difficulty")]
		public int difficulty;


		public UserTerritoryHostileAttackResult()
		{
		}

		public override string ToString()
		{
			// Enemy, fight and rewards print through their own ToString, so their braced blocks
			// nest inside this one.
			string res = "{\n";
			res += "territory_id:" + " " + territory_id;
			res += '\n';
			res += "enemy:" + " " + enemy;
			res += '\n';
			res += "fight:" + " " + fight;
			res += '\n';
			res += "rewards:" + " " + rewards;
			res += '\n';
			res += "influence_points:" + " " + influence_points;
			res += '\n';
			res += "difficulty:" + " " + difficulty;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
