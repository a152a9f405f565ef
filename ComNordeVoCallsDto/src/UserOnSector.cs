/*
 * Describes a user with a subset of the members in UserInfo, using the same names and tag numbers
 * 1, 2 and 4 to 9. It adds a troops object under tag 12. ToString prints the nine members in
 * declaration order inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserOnSector 
	{
		/// <summary>
		/// No member uses tags 3, 10 or 11. Tag numbers already in use must stay fixed for earlier
		/// data to deserialize into the same members.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="user_id")]
		public string user_id;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="territories_count")]
		public int territories_count;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="user_name")]
		public string user_name;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="user_xp_level")]
		public int user_xp_level;

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="geo_coord")]
		public GeoCoord geo_coord;

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="last_connexion")]
		public long last_connexion;

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="role")]
		public Role role;

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="grade_index")]
		public int grade_index;

		/// <summary>
		/// The troops content appears in the printout through its own ToString. A null value prints
		/// nothing after "troops: ".
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="troops")]
		public TroopUnit troops;


		public UserOnSector()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "user_id:" + " " + user_id;
			res += '\n';
			res += "territories_count:" + " " + territories_count;
			res += '\n';
			res += "user_name:" + " " + user_name;
			res += '\n';
			res += "user_xp_level:" + " " + user_xp_level;
			res += '\n';
			res += "geo_coord:" + " " + geo_coord;
			res += '\n';
			res += "last_connexion:" + " " + last_connexion;
			res += '\n';
			res += "role:" + " " + role;
			res += '\n';
			res += "grade_index:" + " " + grade_index;
			res += '\n';
			res += "troops:" + " " + troops;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
