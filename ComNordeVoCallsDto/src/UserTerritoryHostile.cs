/*
 * Describes a hostile territory as a protobuf-net message with a required id, enemy and difficulty
 * plus an optional attacks_count, printed one field per line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserTerritoryHostile 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="territory_id")]
		public long territory_id;

		/// <summary>
		/// Required reference. The enemy's own ToString supplies its part of the printout, or
		/// nothing when it is null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="enemy")]
		public Enemy enemy;

		/// <summary>
		/// Optional, so a count of 0 is not written and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="attacks_count")]
		public int attacks_count;

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="difficulty")]
		public int difficulty;


		public UserTerritoryHostile()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "territory_id:" + " " + territory_id;
			res += '\n';
			res += "enemy:" + " " + enemy;
			res += '\n';
			res += "attacks_count:" + " " + attacks_count;
			res += '\n';
			res += "difficulty:" + " " + difficulty;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
