/*
 * Describes one user as a protobuf-net message of nineteen fields, tagged 1 through 19 in
 * declaration order. Only user_id, territories_count and influence_points are marked required; the
 * rest are optional. ToString lists every field as one "name: value" line wrapped in braces, and
 * calls ToString on nested values such as geo_coord and role to fill their lines.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserInfo 
	{
		/// <summary>
		/// IsRequired makes protobuf-net write the value even when it equals the type default. The
		/// optional members below can have their zero, false or null values left out of the output
		/// instead.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="user_id")]
		public string user_id;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="territories_count")]
		public int territories_count;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="influence_points")]
		public int influence_points;

		/// <summary>
		/// From here on every member is optional. A value missing from the input deserializes as
		/// the field default, such as null, 0 or false.
		/// </summary>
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

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="has_faction_vehicle")]
		public bool has_faction_vehicle;

		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="faction_tag")]
		public string faction_tag;

		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="rv_level")]
		public int rv_level;

		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="next_rv_level_timestamp")]
		public long next_rv_level_timestamp;

		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="next_rv_level")]
		public int next_rv_level;

		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="blason_id")]
		public int blason_id;

		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="lang")]
		public string lang;

		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="arn")]
		public string arn;

		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="faction_name")]
		public string faction_name;

		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="has_enabled_notif")]
		public bool has_enabled_notif;


		public UserInfo()
		{
		}

		/// <summary>
		/// Builds the text by repeated concatenation in field order. Each field adds its name, a
		/// colon, a space, the value and a newline.
		/// </summary>
		public override string ToString()
		{
			string res = "{\n";
			// A null string concatenates as empty, so a missing user_id prints as "user_id: " with
			// nothing after the space.
			res += "user_id:" + " " + user_id;
			res += '\n';
			res += "territories_count:" + " " + territories_count;
			res += '\n';
			res += "influence_points:" + " " + influence_points;
			res += '\n';
			res += "user_name:" + " " + user_name;
			res += '\n';
			res += "user_xp_level:" + " " + user_xp_level;
			res += '\n';
			// A non-null geo_coord contributes its own ToString text, which puts nested braces
			// here; a null one prints as empty.
			res += "geo_coord:" + " " + geo_coord;
			res += '\n';
			res += "last_connexion:" + " " + last_connexion;
			res += '\n';
			res += "role:" + " " + role;
			res += '\n';
			res += "grade_index:" + " " + grade_index;
			res += '\n';
			// Booleans print as True or False through bool.ToString.
			res += "has_faction_vehicle:" + " " + has_faction_vehicle;
			res += '\n';
			res += "faction_tag:" + " " + faction_tag;
			res += '\n';
			res += "rv_level:" + " " + rv_level;
			res += '\n';
			res += "next_rv_level_timestamp:" + " " + next_rv_level_timestamp;
			res += '\n';
			res += "next_rv_level:" + " " + next_rv_level;
			res += '\n';
			res += "blason_id:" + " " + blason_id;
			res += '\n';
			res += "lang:" + " " + lang;
			res += '\n';
			res += "arn:" + " " + arn;
			res += '\n';
			res += "faction_name:" + " " + faction_name;
			res += '\n';
			res += "has_enabled_notif:" + " " + has_enabled_notif;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
