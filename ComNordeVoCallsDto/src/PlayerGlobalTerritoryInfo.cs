/*
 * Carries a player's territory-wide state under protobuf-net tags 1 to 8: a mid string, level,
 * influence points, a troop list, an inactivity flag, two timestamps and a list of zombie attack
 * results. The six scalar tags are required, so they are written even at default values, while
 * both lists are optional. ToString prints the fields in tag order and leaves out either list when
 * it is null.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class PlayerGlobalTerritoryInfo
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mid")]
		public string mid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level")]
		public int level;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"influence_points")]
		public int influence_points;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"troops")]
		public System.Collections.Generic.List<TroopInfo> troops;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"inactive")]
		public bool inactive;
		/// <summary>
		/// Both timestamps are plain longs that the class neither converts nor compares, so their
		/// unit is whatever the writer and the reader use.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"last_action_timestamp")]
		public long last_action_timestamp;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"next_zombie_attack_timestamp")]
		public long next_zombie_attack_timestamp;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"zombie_attacks")]
		public System.Collections.Generic.List<ZombieAttackResult> zombie_attacks;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "mid:";
			serialization += " " + mid;
			serialization += "\n";
			serialization += "level:";
			serialization += " " + level;
			serialization += "\n";
			serialization += "influence_points:";
			serialization += " " + influence_points;
			serialization += "\n";
			if (troops != null){
				serialization += "troops:[\n";
				// Troop entries print through their own ToString, so each element must be non-null
				// for this loop to finish.
				foreach (var item in troops){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "inactive:";
			serialization += " " + inactive;
			serialization += "\n";
			serialization += "last_action_timestamp:";
			serialization += " " + last_action_timestamp;
			serialization += "\n";
			serialization += "next_zombie_attack_timestamp:";
			serialization += " " + next_zombie_attack_timestamp;
			serialization += "\n";
			if (zombie_attacks != null){
				serialization += "zombie_attacks:[\n";
				foreach (var item in zombie_attacks){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "}\n";

			return serialization;
		}
	}
}
