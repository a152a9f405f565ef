/*
 * Declares protobuf-net data contracts for faction fights, per-player fight contributions,
 * turn-by-turn fight replays, faction listings, member rights, reward coefficients and client
 * tuning settings. Each class is a bag of public fields whose ProtoMember tag numbers fix its wire
 * layout, so the serializer fills them and nothing else in these types holds state or enforces
 * rules. Each ToString walks the fields in declaration order and builds a brace-delimited,
 * newline-separated dump, calling nested objects' ToString through concatenation. Warning 1591
 * (missing XML documentation on public members) is suppressed from here to the matching restore at
 * the end.
 */
#pragma warning disable 1591

namespace Com.NordeVo.Calls.Dto {

	/// <summary>
	/// One player's part in a faction fight: an army before and after, plus a reward value. Tags
	/// jump from 1 to 4; protobuf-net matches wire values by tag number, not by field order or
	/// name, so a field can be renamed freely but its tag must stay the same for peers to keep
	/// reading it.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionFightPlayersDetails
	{
		/// <summary>
		/// IsRequired = true makes protobuf-net write the field even when it holds the default, so
		/// a null string here is a problem at serialization time rather than simply being left out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"backupId")]
		public string backupId;
		/// <summary>
		/// An int with the default varint encoding: small positive values take one or two bytes,
		/// while any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"tc_reward")]
		public int tc_reward;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"starting_army")]
		public TroopArmy starting_army;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ending_army")]
		public TroopArmy ending_army;
		/// <summary>
		/// Builds the text by appending a label, then a space and the value, then a newline for
		/// each field, all inside "{\n" and "}\n". For backupId "a1", tc_reward 5 and both armies
		/// null, it returns "{\nbackupId: a1\ntc_reward: 5\nstarting_army: \nending_army: \n}\n".
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "backupId:";
			
			// Concatenating a null string adds nothing, so a missing id prints as a label followed
			// by one trailing space and never throws.
			res += " " + backupId;
			
			res += "\n";
			res += "tc_reward:";
			
			res += " " + tc_reward;
			
			res += "\n";
			res += "starting_army:";
			
			// A non-null army is inserted through its own ToString, so its braces and lines nest
			// directly after this label with no extra indentation.
			res += " " + starting_army;
			
			res += "\n";
			res += "ending_army:";
			
			res += " " + ending_army;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// The record of one finished faction fight: when and where it happened, its outcome, one data
	/// block and one stats block for each side, and optional lists of player contributions for each
	/// side. The attacking and defending members come in matching pairs, so any change to one
	/// side's field should be made to the other side as well.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionFightSnapshot
	{
		/// <summary>
		/// A millisecond count held in a long; the type does no conversion or range check of its
		/// own.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fight_timestamp_ms")]
		public long fight_timestamp_ms;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fight_uuid")]
		public long fight_uuid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sector_id")]
		public long sector_id;
		/// <summary>
		/// A required enum field; in the dump it is printed by name, or as its number when the
		/// value matches no declared member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fight_result_type")]
		public FactionFightResultType fight_result_type;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attacking_faction_data")]
		public FactionFightSnapshotFactionData attacking_faction_data;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"defending_faction_data")]
		public FactionFightSnapshotFactionData defending_faction_data;
		/// <summary>
		/// A repeated field: each element goes on the wire as a separate tag 7 entry, and a null or
		/// empty list writes nothing at all. After deserialization the list can therefore be null
		/// when the sender had no entries.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"attacking_faction_army", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FactionFightPlayersDetails> attacking_faction_army;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"defending_faction_army", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FactionFightPlayersDetails> defending_faction_army;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"attacking_faction_stats")]
		public FactionFightSnapshotFightStats attacking_faction_stats;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"defending_faction_stats")]
		public FactionFightSnapshotFightStats defending_faction_stats;
		public override string ToString(){
			string res = "{\n";
			res += "fight_timestamp_ms:";
			
			res += " " + fight_timestamp_ms;
			
			res += "\n";
			res += "fight_uuid:";
			
			res += " " + fight_uuid;
			
			res += "\n";
			res += "sector_id:";
			
			res += " " + sector_id;
			
			res += "\n";
			res += "fight_result_type:";
			
			res += " " + fight_result_type;
			
			res += "\n";
			res += "attacking_faction_data:";
			
			res += " " + attacking_faction_data;
			
			res += "\n";
			res += "defending_faction_data:";
			
			res += " " + defending_faction_data;
			
			res += "\n";
			// Lists are the only members guarded against null; when a list is null its label is
			// left out of the dump entirely. An empty list still prints
			// "attacking_faction_army:[\n]\n", and each element's own dump appears after one space
			// on its own line.
			if (attacking_faction_army != null) {
			res += "attacking_faction_army:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails i in attacking_faction_army)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (defending_faction_army != null) {
			res += "defending_faction_army:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails i in defending_faction_army)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			// The stats blocks are dumped after both lists, so the text follows declaration order
			// rather than tag order; here the two happen to agree.
			res += "attacking_faction_stats:";
			
			res += " " + attacking_faction_stats;
			
			res += "\n";
			res += "defending_faction_stats:";
			
			res += " " + defending_faction_stats;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// One side's faction identity together with its rank and pp values before and after a fight.
	/// Every field is required, so protobuf-net writes each one, zeros included.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionFightSnapshotFactionData
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faction_tag")]
		public string faction_tag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faction_blazon_id")]
		public int faction_blazon_id;
		/// <summary>
		/// Previous and new values come in pairs; the type stores both and does not compute or
		/// check the change between them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"faction_previous_rank")]
		public int faction_previous_rank;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"faction_new_rank")]
		public int faction_new_rank;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"faction_previous_pp")]
		public int faction_previous_pp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"faction_new_pp")]
		public int faction_new_pp;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"faction_name")]
		public string faction_name;
		/// <summary>
		/// Prints the seven fields one per line; null strings print as empty, and ints use their
		/// plain decimal form.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "faction_tag:";
			
			res += " " + faction_tag;
			
			res += "\n";
			res += "faction_blazon_id:";
			
			res += " " + faction_blazon_id;
			
			res += "\n";
			res += "faction_previous_rank:";
			
			res += " " + faction_previous_rank;
			
			res += "\n";
			res += "faction_new_rank:";
			
			res += " " + faction_new_rank;
			
			res += "\n";
			res += "faction_previous_pp:";
			
			res += " " + faction_previous_pp;
			
			res += "\n";
			res += "faction_new_pp:";
			
			res += " " + faction_new_pp;
			
			res += "\n";
			res += "faction_name:";
			
			res += " " + faction_name;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Per-side totals for a fight: unit counts at the start and at the end, plus summed attack,
	/// defense and speed. All are required ints and nothing here checks that the ending count stays
	/// at or below the starting count.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionFightSnapshotFightStats
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"starting_total_units")]
		public int starting_total_units;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ending_total_units")]
		public int ending_total_units;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"total_attack")]
		public int total_attack;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"total_defense")]
		public int total_defense;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"total_speed")]
		public int total_speed;
		/// <summary>
		/// Same label, space and value layout as every other dump in this namespace; for 10 units
		/// dropping to 4 the first two lines read "starting_total_units: 10" and
		/// "ending_total_units: 4".
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "starting_total_units:";
			
			res += " " + starting_total_units;
			
			res += "\n";
			res += "ending_total_units:";
			
			res += " " + ending_total_units;
			
			res += "\n";
			res += "total_attack:";
			
			res += " " + total_attack;
			
			res += "\n";
			res += "total_defense:";
			
			res += " " + total_defense;
			
			res += "\n";
			res += "total_speed:";
			
			res += " " + total_speed;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A faction seen as a fight participant, with before and after troop counts, rank indexes and
	/// prestige points. Only the light data and the name are required.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionInFight
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faction_light_data")]
		public FactionLightData faction_light_data;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faction_name")]
		public string faction_name;
		/// <summary>
		/// Optional value-type field: protobuf-net leaves out a zero here, so after a round trip
		/// "not sent" and "sent as 0" look the same, and both read as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_troops_count_before", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int total_troops_count_before;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"total_troops_count_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int total_troops_count_after;
		/// <summary>
		/// An optional nested message; when the sender leaves it out it stays null and the dump
		/// prints an empty value after the label.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_average_abilities", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Abilities total_average_abilities;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rank_index_before", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int rank_index_before;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rank_index_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int rank_index_after;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"prestige_points_before", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int prestige_points_before;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"prestige_points_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int prestige_points_after;
		/// <summary>
		/// Prints all nine fields unconditionally, since none of them is a list; null references
		/// print as empty text.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "faction_light_data:";
			
			res += " " + faction_light_data;
			
			res += "\n";
			res += "faction_name:";
			
			res += " " + faction_name;
			
			res += "\n";
			res += "total_troops_count_before:";
			
			res += " " + total_troops_count_before;
			
			res += "\n";
			res += "total_troops_count_after:";
			
			res += " " + total_troops_count_after;
			
			res += "\n";
			res += "total_average_abilities:";
			
			res += " " + total_average_abilities;
			
			res += "\n";
			res += "rank_index_before:";
			
			res += " " + rank_index_before;
			
			res += "\n";
			res += "rank_index_after:";
			
			res += " " + rank_index_after;
			
			res += "\n";
			res += "prestige_points_before:";
			
			res += " " + prestige_points_before;
			
			res += "\n";
			res += "prestige_points_after:";
			
			res += " " + prestige_points_after;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// The smallest faction identity, a tag and a blazon number; FactionInFight and FactionOnSector
	/// embed it rather than repeating these two fields.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionLightData
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faction_tag")]
		public string faction_tag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"blazon_id")]
		public int blazon_id;
		/// <summary>
		/// A FactionLightData with tag "ABC" and blazon 3 dumps as "{\nfaction_tag: ABC\nblazon_id:
		/// 3\n}\n".
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "faction_tag:";
			
			res += " " + faction_tag;
			
			res += "\n";
			res += "blazon_id:";
			
			res += " " + blazon_id;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A country code and display name pair; both are required strings and neither value is checked
	/// against any format.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionLocation
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"country_code")]
		public string country_code;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"country_name")]
		public string country_name;
		public override string ToString(){
			string res = "{\n";
			res += "country_code:";
			
			res += " " + country_code;
			
			res += "\n";
			res += "country_name:";
			
			res += " " + country_name;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A faction as listed on a sector, where every field is optional. Each zero number, false flag
	/// or null reference is simply not written, so readers have to accept defaults for every
	/// member.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionOnSector
	{
		/// <summary>
		/// Even this nested identity is optional here, unlike in FactionInFight, so code reading it
		/// must allow for null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"faction_light_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FactionLightData faction_light_data;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"faction_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string faction_name;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank_index", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int rank_index;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rank_progression", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int rank_progression;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_troops_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int total_troops_count;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"total_territories_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int total_territories_count;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"prestige_points", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int prestige_points;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"total_average_abilities", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Abilities total_average_abilities;
		/// <summary>
		/// An optional bool: false is the default and is never written, so a receiver can only tell
		/// that the flag is true when it is present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"has_shield", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool has_shield;
		/// <summary>
		/// Prints the bool as "True" or "False", which is the .NET text for a bool and not
		/// protobuf's lowercase form.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "faction_light_data:";
			
			res += " " + faction_light_data;
			
			res += "\n";
			res += "faction_name:";
			
			res += " " + faction_name;
			
			res += "\n";
			res += "rank_index:";
			
			res += " " + rank_index;
			
			res += "\n";
			res += "rank_progression:";
			
			res += " " + rank_progression;
			
			res += "\n";
			res += "total_troops_count:";
			
			res += " " + total_troops_count;
			
			res += "\n";
			res += "total_territories_count:";
			
			res += " " + total_territories_count;
			
			res += "\n";
			res += "prestige_points:";
			
			res += " " + prestige_points;
			
			res += "\n";
			res += "total_average_abilities:";
			
			res += " " + total_average_abilities;
			
			res += "\n";
			res += "has_shield:";
			
			res += " " + has_shield;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Four required double coefficients; the type only carries them, and nothing here scales any
	/// value or bounds the coefficients.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionSectorLeaderReward
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"scout_duration_coeff")]
		public double scout_duration_coeff;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"send_troops_duration_coeff")]
		public double send_troops_duration_coeff;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"scout_reward_coeff")]
		public double scout_reward_coeff;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fight_reward_coeff")]
		public double fight_reward_coeff;
		/// <summary>
		/// Double-to-string conversion uses the current culture, so 1.5 prints as "1,5" under a
		/// culture that uses a decimal comma; the dump is meant for reading, not for parsing back.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "scout_duration_coeff:";
			
			res += " " + scout_duration_coeff;
			
			res += "\n";
			res += "send_troops_duration_coeff:";
			
			res += " " + send_troops_duration_coeff;
			
			res += "\n";
			res += "scout_reward_coeff:";
			
			res += " " + scout_reward_coeff;
			
			res += "\n";
			res += "fight_reward_coeff:";
			
			res += " " + fight_reward_coeff;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A member's permission set: required yes/no flags for single actions, plus three optional
	/// lists of Role values for the role-based actions.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionUserRights
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"edit_faction")]
		public bool edit_faction;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"answer_application")]
		public bool answer_application;
		/// <summary>
		/// Repeated without a DataFormat: each Role is written as its own tag 3 entry, and a
		/// missing or empty list leaves the field null after deserialization.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"upgrade")]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role> upgrade;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"downgrade")]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role> downgrade;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exclude")]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role> exclude;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"launch_fight")]
		public bool launch_fight;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"invite")]
		public bool invite;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"contribute_fight")]
		public bool contribute_fight;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"chat")]
		public bool chat;
		/// <summary>
		/// The bool flags are printed around the three lists, so the dump order matches the
		/// declaration order even though it mixes scalars and lists; null lists are skipped.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "edit_faction:";
			
			res += " " + edit_faction;
			
			res += "\n";
			res += "answer_application:";
			
			res += " " + answer_application;
			
			res += "\n";
			if (upgrade != null) {
			res += "upgrade:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.Role i in upgrade)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (downgrade != null) {
			res += "downgrade:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.Role i in downgrade)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (exclude != null) {
			res += "exclude:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.Role i in exclude)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			res += "launch_fight:";
			
			res += " " + launch_fight;
			
			res += "\n";
			res += "invite:";
			
			res += " " + invite;
			
			res += "\n";
			res += "contribute_fight:";
			
			res += " " + contribute_fight;
			
			res += "\n";
			res += "chat:";
			
			res += " " + chat;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Two required ints, one for the top ten and one for the rest, read separately with no rule
	/// linking the two values.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FactionWorldLeaderboardReward
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"top_ten")]
		public int top_ten;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"others")]
		public int others;
		public override string ToString(){
			string res = "{\n";
			res += "top_ten:";
			
			res += " " + top_ten;
			
			res += "\n";
			res += "others:";
			
			res += " " + others;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A full fight replay: who won, the fighter lineups of both sides at the start and at the end,
	/// time and territory, and two lists of turns. Only the winner flag, time and territory are
	/// required; all six lists are optional and may come back null.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class Fight
	{
		/// <summary>
		/// The winner is encoded from the opponent's side: true means the opponent won.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_wins")]
		public bool opponent_wins;
		/// <summary>
		/// The "me" and "opp" lists come in matching start and end pairs; their lengths are not
		/// tied to each other, and nothing here checks that the end lists describe the same
		/// fighters as the start lists.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"me_start", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> me_start;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opp_start", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> opp_start;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"me_end", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> me_end;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"opp_end", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> opp_end;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"time")]
		public long time;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"territory_id")]
		public long territory_id;
		/// <summary>
		/// Both turns and attack_order hold FightTurn entries under different tags (8 and 9), so
		/// they are separate lists on the wire and in memory.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"turns", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> turns;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"attack_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> attack_order;

		/// <summary>
		/// Dumps the winner flag, then the four lineup lists, then time and territory, then the two
		/// turn lists; each null list is omitted and each element prints on its own line after one
		/// space.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "opponent_wins:";
			
			res += " " + opponent_wins;
			
			res += "\n";
			if (me_start != null) {
			res += "me_start:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FighterState i in me_start)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (opp_start != null) {
			res += "opp_start:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FighterState i in opp_start)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (me_end != null) {
			res += "me_end:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FighterState i in me_end)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (opp_end != null) {
			res += "opp_end:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FighterState i in opp_end)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			res += "time:";
			
			res += " " + time;
			
			res += "\n";
			res += "territory_id:";
			
			res += " " + territory_id;
			
			res += "\n";
			if (turns != null) {
			res += "turns:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FightTurn i in turns)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			if (attack_order != null) {
			res += "attack_order:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FightTurn i in attack_order)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A fighter definition: required abilities plus an optional list of specialties, which stays
	/// null when the sender provides none.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FighterDef
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"abilities")]
		public Abilities abilities;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"specialties")]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Specialty> specialties;

		/// <summary>
		/// Prints abilities through its own ToString, then the specialties block only when that
		/// list is non-null.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "abilities:";
			
			res += " " + abilities;
			
			res += "\n";
			if (specialties != null) {
			res += "specialties:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.Specialty i in specialties)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Identifies a fighter by type, with an optional troop type and level index. Both optional
	/// members are omitted when zero, so a level index of 0 and an absent level index read the
	/// same.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FighterId
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fighter_type")]
		public FighterType fighter_type;
		/// <summary>
		/// An optional enum with no DataFormat; its zero value is not written, so receivers get
		/// that member by default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"troop_type")]
		public TroopType troop_type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level_index", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int level_index;
		/// <summary>
		/// Enum fields print by member name, and the level index prints as a plain number.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "fighter_type:";
			
			res += " " + fighter_type;
			
			res += "\n";
			res += "troop_type:";
			
			res += " " + troop_type;
			
			res += "\n";
			res += "level_index:";
			
			res += " " + level_index;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// A fighter entry in a lineup: which fighter, its abilities, how many there are, and an
	/// optional owner id string.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FighterState
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id")]
		public FighterId id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"abilities")]
		public Abilities abilities;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"count")]
		public int count;
		/// <summary>
		/// Optional string: left null when not sent, and then printed as an empty value after the
		/// label.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ownerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ownerId;
		public override string ToString(){
			string res = "{\n";
			res += "id:";
			
			res += " " + id;
			
			res += "\n";
			res += "abilities:";
			
			res += " " + abilities;
			
			res += "\n";
			res += "count:";
			
			res += " " + count;
			
			res += "\n";
			res += "ownerId:";
			
			res += " " + ownerId;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// One turn of a fight: a flag for which side attacks, the attacking fighter, and the results
	/// for each fighter that was hit. The flag uses the same opponent-side convention as
	/// opponent_wins.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FightTurn
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opponent_attacks")]
		public bool opponent_attacks;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attacker")]
		public FighterId attacker;
		/// <summary>
		/// One result entry per attacked fighter; when nothing was hit the list is not sent and
		/// stays null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attacked_results", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurnResults> attacked_results;

		/// <summary>
		/// Prints the attacker flag and id, then the results block only when the list is non-null.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "opponent_attacks:";
			
			res += " " + opponent_attacks;
			
			res += "\n";
			res += "attacker:";
			
			res += " " + attacker;
			
			res += "\n";
			if (attacked_results != null) {
			res += "attacked_results:[\n";
			foreach (global::Com.NordeVo.Calls.Dto.FightTurnResults i in attacked_results)
			{
			res += " " + i.ToString();
			res += "\n";
			}
			res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// The state of one attacked fighter after a turn: remaining count and defense are required,
	/// while sustained damage is optional.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FightTurnResults
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fighter")]
		public FighterId fighter;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remaining_count")]
		public int remaining_count;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remaining_defense")]
		public int remaining_defense;
		/// <summary>
		/// Optional and omitted when zero, so "no damage" and "not reported" cannot be told apart
		/// after deserialization.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sustained_damages", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int sustained_damages;
		public override string ToString(){
			string res = "{\n";
			res += "fighter:";
			
			res += " " + fighter;
			
			res += "\n";
			res += "remaining_count:";
			
			res += " " + remaining_count;
			
			res += "\n";
			res += "remaining_defense:";
			
			res += " " + remaining_defense;
			
			res += "\n";
			res += "sustained_damages:";
			
			res += " " + sustained_damages;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Client frame-rate check settings; all five are optional, so each one omitted by the sender
	/// reads as 0, and the consumer must decide how to treat a zero time, limit or count.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FpsSettings
	{
		/// <summary>
		/// Time values are doubles and counts or limits are ints; the type attaches no unit and
		/// does no range check.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fps_check_session_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public double fps_check_session_time;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fps_check_start_stop_min_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public double fps_check_start_stop_min_time;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fps_check_median_check_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public double fps_check_median_check_time;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fps_check_median_check_fps_limit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int fps_check_median_check_fps_limit;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fps_check_median_check_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int fps_check_median_check_count;
		/// <summary>
		/// The double fields print with culture-dependent decimal separators, the same as in
		/// FactionSectorLeaderReward.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "fps_check_session_time:";
			
			res += " " + fps_check_session_time;
			
			res += "\n";
			res += "fps_check_start_stop_min_time:";
			
			res += " " + fps_check_start_stop_min_time;
			
			res += "\n";
			res += "fps_check_median_check_time:";
			
			res += " " + fps_check_median_check_time;
			
			res += "\n";
			res += "fps_check_median_check_fps_limit:";
			
			res += " " + fps_check_median_check_fps_limit;
			
			res += "\n";
			res += "fps_check_median_check_count:";
			
			res += " " + fps_check_median_check_count;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

	/// <summary>
	/// Three required ints, one of them a version number; the type only carries the number and
	/// makes no comparison or upgrade decision of its own.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class GameplaySettingsDb
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version")]
		public int version;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"secured_zone_visibility_range")]
		public int secured_zone_visibility_range;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"scout_invisible_zone_duration_multiplier")]
		public int scout_invisible_zone_duration_multiplier;
		/// <summary>
		/// Dumps the three ints one per line inside braces.
		/// </summary>
		public override string ToString(){
			string res = "{\n";
			res += "version:";
			
			res += " " + version;
			
			res += "\n";
			res += "secured_zone_visibility_range:";
			
			res += " " + secured_zone_visibility_range;
			
			res += "\n";
			res += "scout_invisible_zone_duration_multiplier:";
			
			res += " " + scout_invisible_zone_duration_multiplier;
			
			res += "\n";
			res += "}\n";
			return res;
		}
	}

}

#pragma warning restore 1591 
