/*
 * Holds timing and distance settings for showing players on the map as seven optional int tags for
 * protobuf-net. The class only stores these values and prints each one in tag order as the name, a
 * colon, a space and the value.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class PlayersOnMapSettings
	{
		/// <summary>
		/// All seven settings are optional, so a value of 0 is not sent and a missing tag reads as
		/// 0. A receiver therefore cannot tell an explicit 0 from an absent setting.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"players_on_map_refresh_rate_seconds")]
		public int players_on_map_refresh_rate_seconds;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"players_on_map_refresh_minimal_distance")]
		public int players_on_map_refresh_minimal_distance;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"faction_members_seconds_before_inactivity")]
		public int faction_members_seconds_before_inactivity;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"players_on_map_seconds_before_inactivity")]
		public int players_on_map_seconds_before_inactivity;
		/// <summary>
		/// The tag numbers fix the wire format. Renumbering a member would misread data written
		/// with the old numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"faction_players_on_map_refresh_rate_seconds")]
		public int faction_players_on_map_refresh_rate_seconds;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"faction_players_on_map_retry_on_error_secs")]
		public int faction_players_on_map_retry_on_error_secs;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"players_on_map_retry_on_error_secs")]
		public int players_on_map_retry_on_error_secs;

		public override string ToString()
		{
			string serialization = "{\n";

			// Output follows declaration order, so a first field set to 30 prints as
			// players_on_map_refresh_rate_seconds: 30 on its own line.
			serialization += "players_on_map_refresh_rate_seconds:";
			serialization += " " + players_on_map_refresh_rate_seconds;
			serialization += "\n";
			serialization += "players_on_map_refresh_minimal_distance:";
			serialization += " " + players_on_map_refresh_minimal_distance;
			serialization += "\n";
			serialization += "faction_members_seconds_before_inactivity:";
			serialization += " " + faction_members_seconds_before_inactivity;
			serialization += "\n";
			serialization += "players_on_map_seconds_before_inactivity:";
			serialization += " " + players_on_map_seconds_before_inactivity;
			serialization += "\n";
			serialization += "faction_players_on_map_refresh_rate_seconds:";
			serialization += " " + faction_players_on_map_refresh_rate_seconds;
			serialization += "\n";
			serialization += "faction_players_on_map_retry_on_error_secs:";
			serialization += " " + faction_players_on_map_retry_on_error_secs;
			serialization += "\n";
			serialization += "players_on_map_retry_on_error_secs:";
			serialization += " " + players_on_map_retry_on_error_secs;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
