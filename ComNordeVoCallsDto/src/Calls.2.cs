/*
 * Defines protobuf-net message contracts as plain classes of public fields, each bound to a
 * numeric wire tag by a ProtoMember attribute, plus a ToString override per class that renders
 * every field as a brace-wrapped, newline-separated dump. Callers fill and read the fields
 * directly; the serializer matches fields by tag number, not by declaration order or C# name.
 * Several types nest others: FactionChat holds ChatMessage items, ConversionDb holds
 * ConversionSubDb lists, Currency holds a Description and FactionFightFull holds a
 * FactionFightLight. Each outer dump embeds the inner dumps. No method here changes any field.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace Com.NordeVo.Calls.Dto {
	/// <summary>
	/// Message contract whose binary encoding is keyed only by the ProtoMember numbers; the Name
	/// values label the fields in a generated schema and do not change the bytes written. Tags 7
	/// and 8 are not bound here, so wire data with those numbers has no field to land in.
	/// </summary>
	[ProtoContract()]
	public class ChatMessage {
		/// <summary>
		/// Required members are written even when they hold their default value, so a zero
		/// timestamp still appears on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"timestamp")]
		public long timestamp;
		/// <summary>
		/// Enum member: protobuf-net encodes it by its underlying integer, so the numeric values of
		/// MessageType members are what travel, and renaming a member does not change the encoding.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"message_type")]
		public MessageType message_type;
		/// <summary>
		/// Optional members left off the wire keep their C# default after reading, so null here
		/// means either never sent or sent as absent; the two cases can't be told apart.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = @"author_name")]
		public string author_name;
		[ProtoMember(4, IsRequired = false, Name = @"author_id")]
		public string author_id;
		[ProtoMember(5, IsRequired = false, Name = @"message")]
		public string message;
		/// <summary>
		/// Optional long: an absent tag reads back as 0, so a real sector id of 0 and a missing one
		/// look the same to callers.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = @"sector_id")]
		public long sector_id;
		/// <summary>
		/// Tag numbering jumps from 6 to 9 here, which is why tag and declaration position must not
		/// be assumed to match when adding members.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name = @"faction_tag")]
		public string faction_tag;
		[ProtoMember(10, IsRequired = false, Name = @"grade_index")]
		public int grade_index;
		[ProtoMember(11, IsRequired = false, Name = @"invited_user_id")]
		public string invited_user_id;
		[ProtoMember(12, IsRequired = false, Name = @"uuid")]
		public long uuid;
		/// <summary>
		/// Nested message: stays null when tag 13 is absent, and the dump below then prints nothing
		/// after the label.
		/// </summary>
		[ProtoMember(13, IsRequired = false, Name = @"reward")]
		public Wallet reward;
		[ProtoMember(14, IsRequired = false, Name = @"fight_uuid")]
		public long fight_uuid;
		/// <summary>
		/// Optional bool: false and absent are indistinguishable after reading.
		/// </summary>
		[ProtoMember(15, IsRequired = false, Name = @"is_not_reportable")]
		public bool is_not_reportable;
		[ProtoMember(16, IsRequired = false, Name = @"faction_blazon_id")]
		public int faction_blazon_id;
		[ProtoMember(17, IsRequired = false, Name = @"geo_coord")]
		public GeoCoord geo_coord;
		[ProtoMember(18, IsRequired = false, Name = @"has_faction_vehicle")]
		public bool has_faction_vehicle;

		/// <summary>
		/// Builds the dump by repeated concatenation in declaration order. Value types print
		/// through their own ToString, enums print their member name, and null strings or null
		/// nested objects concatenate as empty text. For example, timestamp 5 produces the line
		/// "timestamp: 5" with one space after the colon.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "timestamp:";
			tempString = tempString + " " + this.timestamp;
			tempString += "\n";
			tempString += "message_type:";
			tempString = tempString + " " + this.message_type;
			tempString += "\n";
			tempString += "author_name:";
			// When author_name is null, this line becomes "author_name: " with a trailing space
			// and nothing after it, the same output as an empty string.
			tempString = tempString + " " + this.author_name;
			tempString += "\n";
			tempString += "author_id:";
			tempString = tempString + " " + this.author_id;
			tempString += "\n";
			tempString += "message:";
			tempString = tempString + " " + this.message;
			tempString += "\n";
			tempString += "sector_id:";
			tempString = tempString + " " + this.sector_id;
			tempString += "\n";
			tempString += "faction_tag:";
			tempString = tempString + " " + this.faction_tag;
			tempString += "\n";
			tempString += "grade_index:";
			tempString = tempString + " " + this.grade_index;
			tempString += "\n";
			tempString += "invited_user_id:";
			tempString = tempString + " " + this.invited_user_id;
			tempString += "\n";
			tempString += "uuid:";
			tempString = tempString + " " + this.uuid;
			tempString += "\n";
			tempString += "reward:";
			// The nested Wallet is rendered by its own ToString override, so its multi-line block
			// starts on the same line as the label.
			tempString = tempString + " " + this.reward;
			tempString += "\n";
			tempString += "fight_uuid:";
			tempString = tempString + " " + this.fight_uuid;
			tempString += "\n";
			tempString += "is_not_reportable:";
			// bool concatenation prints "True" or "False", capitalised as .NET formats them.
			tempString = tempString + " " + this.is_not_reportable;
			tempString += "\n";
			tempString += "faction_blazon_id:";
			tempString = tempString + " " + this.faction_blazon_id;
			tempString += "\n";
			tempString += "geo_coord:";
			tempString = tempString + " " + this.geo_coord;
			tempString += "\n";
			tempString += "has_faction_vehicle:";
			tempString = tempString + " " + this.has_faction_vehicle;
			tempString += "\n";
			// Closing brace is followed by a newline, so a dump embedded in an outer dump ends its
			// own line before the outer label that follows.
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Two optional members only; both keep defaults (null and 0) when absent from the wire.
	/// </summary>
	[ProtoContract()]
	public class CheatData {
		[ProtoMember(1, IsRequired = false, Name = @"cheat_type")]
		public string cheat_type;
		[ProtoMember(2, IsRequired = false, Name = @"timestamp_last_cheat")]
		public long timestamp_last_cheat;

		/// <summary>
		/// With cheat_type null and timestamp_last_cheat 42 this returns "{\ncheat_type:
		/// \ntimestamp_last_cheat: 42\n}\n".
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "cheat_type:";
			tempString = tempString + " " + this.cheat_type;
			tempString += "\n";
			tempString += "timestamp_last_cheat:";
			tempString = tempString + " " + this.timestamp_last_cheat;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Container of integer lists keyed by tags 2 to 18 plus one list of nested lists at tag 19.
	/// Nothing in this class relates one list to another or checks that any two have equal lengths;
	/// callers that index several lists together must check that themselves.
	/// </summary>
	[ProtoContract()]
	public class ConversionDb {
		/// <summary>
		/// The only required member; every list beside it is optional.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"version")]
		public int version;
		/// <summary>
		/// Repeated int field: protobuf-net appends each element read from the wire to this list,
		/// in wire order, and element positions are kept.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"scout_distance")]
		public List<int> scout_distance;
		[ProtoMember(3, IsRequired = false, Name = @"scout_duration_seconds")]
		public List<int> scout_duration_seconds;
		[ProtoMember(4, IsRequired = false, Name = @"scout_sc")]
		public List<int> scout_sc;
		[ProtoMember(5, IsRequired = false, Name = @"scout_tc")]
		public List<int> scout_tc;
		[ProtoMember(6, IsRequired = false, Name = @"send_troops_distance")]
		public List<int> send_troops_distance;
		[ProtoMember(7, IsRequired = false, Name = @"send_troops_duration_seconds")]
		public List<int> send_troops_duration_seconds;
		[ProtoMember(8, IsRequired = false, Name = @"send_troops_sc")]
		public List<int> send_troops_sc;
		[ProtoMember(9, IsRequired = false, Name = @"tasks_list_duration_seconds")]
		public List<int> tasks_list_duration_seconds;
		[ProtoMember(10, IsRequired = false, Name = @"tasks_list_sc")]
		public List<int> tasks_list_sc;
		[ProtoMember(11, IsRequired = false, Name = @"timed_task_duration_seconds")]
		public List<int> timed_task_duration_seconds;
		[ProtoMember(12, IsRequired = false, Name = @"timed_task_sc")]
		public List<int> timed_task_sc;
		[ProtoMember(13, IsRequired = false, Name = @"building_upgrade_duration_seconds")]
		public List<int> building_upgrade_duration_seconds;
		[ProtoMember(14, IsRequired = false, Name = @"building_upgrade_sc")]
		public List<int> building_upgrade_sc;
		[ProtoMember(15, IsRequired = false, Name = @"vehicle_upgrade_duration_seconds")]
		public List<int> vehicle_upgrade_duration_seconds;
		[ProtoMember(16, IsRequired = false, Name = @"vehicle_upgrade_sc")]
		public List<int> vehicle_upgrade_sc;
		[ProtoMember(17, IsRequired = false, Name = @"troop_upgrade_duration_seconds")]
		public List<int> troop_upgrade_duration_seconds;
		[ProtoMember(18, IsRequired = false, Name = @"troop_upgrade_sc")]
		public List<int> troop_upgrade_sc;
		/// <summary>
		/// List of nested messages, each of which carries its own list of ints, giving a
		/// list-of-lists shape on the wire.
		/// </summary>
		[ProtoMember(19, IsRequired = false, Name = @"scout_tc_by_rv_level")]
		public List<ConversionSubDb> scout_tc_by_rv_level;

		/// <summary>
		/// Scalar version prints first, then each list block only when its list is non-null. A null
		/// list leaves no trace in the output, while an empty list prints its label and brackets
		/// with nothing between, so the two cases remain distinguishable in the dump.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "version:";
			tempString = tempString + " " + this.version;
			tempString += "\n";
			// For scout_distance holding 3 and 7, this block adds "scout_distance:[\n 3\n 7\n]\n".
			if (this.scout_distance != null) {
				tempString += "scout_distance:[\n";
				foreach(int item in this.scout_distance) {
					// Each element gets a leading space and its own line, matching the layout of
					// the scalar fields.
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.scout_duration_seconds != null) {
				tempString += "scout_duration_seconds:[\n";
				foreach(int item in this.scout_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.scout_sc != null) {
				tempString += "scout_sc:[\n";
				foreach(int item in this.scout_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.scout_tc != null) {
				tempString += "scout_tc:[\n";
				foreach(int item in this.scout_tc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.send_troops_distance != null) {
				tempString += "send_troops_distance:[\n";
				foreach(int item in this.send_troops_distance) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.send_troops_duration_seconds != null) {
				tempString += "send_troops_duration_seconds:[\n";
				foreach(int item in this.send_troops_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.send_troops_sc != null) {
				tempString += "send_troops_sc:[\n";
				foreach(int item in this.send_troops_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.tasks_list_duration_seconds != null) {
				tempString += "tasks_list_duration_seconds:[\n";
				foreach(int item in this.tasks_list_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.tasks_list_sc != null) {
				tempString += "tasks_list_sc:[\n";
				foreach(int item in this.tasks_list_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.timed_task_duration_seconds != null) {
				tempString += "timed_task_duration_seconds:[\n";
				foreach(int item in this.timed_task_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.timed_task_sc != null) {
				tempString += "timed_task_sc:[\n";
				foreach(int item in this.timed_task_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.building_upgrade_duration_seconds != null) {
				tempString += "building_upgrade_duration_seconds:[\n";
				foreach(int item in this.building_upgrade_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.building_upgrade_sc != null) {
				tempString += "building_upgrade_sc:[\n";
				foreach(int item in this.building_upgrade_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.vehicle_upgrade_duration_seconds != null) {
				tempString += "vehicle_upgrade_duration_seconds:[\n";
				foreach(int item in this.vehicle_upgrade_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.vehicle_upgrade_sc != null) {
				tempString += "vehicle_upgrade_sc:[\n";
				foreach(int item in this.vehicle_upgrade_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.troop_upgrade_duration_seconds != null) {
				tempString += "troop_upgrade_duration_seconds:[\n";
				foreach(int item in this.troop_upgrade_duration_seconds) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			if (this.troop_upgrade_sc != null) {
				tempString += "troop_upgrade_sc:[\n";
				foreach(int item in this.troop_upgrade_sc) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			// Same null check as the integer lists; each element's dump nests a full
			// ConversionSubDb block inside these brackets.
			if (this.scout_tc_by_rv_level != null) {
				tempString += "scout_tc_by_rv_level:[\n";
				foreach(ConversionSubDb item in this.scout_tc_by_rv_level) {
					// item.ToString() is called on the element itself, so every element of this
					// list must be non-null when the dump runs; the scalar concatenations
					// elsewhere tolerate null, this call does not.
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			// Closing brace comes after all list blocks, so the dump stays balanced whichever
			// lists are null.
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Wraps a single repeated int field so that a list of lists can be expressed, since a repeated
	/// field cannot directly hold repeated values.
	/// </summary>
	[ProtoContract()]
	public class ConversionSubDb {
		[ProtoMember(1, IsRequired = false, Name = @"values")]
		public List<int> values;

		/// <summary>
		/// With values null the result is just "{\n}\n"; with values holding 1 it is "{\nvalues:[\n
		/// 1\n]\n}\n".
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			if (this.values != null) {
				tempString += "values:[\n";
				foreach(int item in this.values) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Two required members (type, desc) and two optional ones; desc is a nested Description, so a
	/// Currency dump contains a full Description block.
	/// </summary>
	[ProtoContract()]
	public class Currency {
		[ProtoMember(1, IsRequired = true, Name = @"type")]
		public CurrencyType type;
		/// <summary>
		/// Required nested message: protobuf-net writes it whenever it is non-null.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"desc")]
		public Description desc;
		[ProtoMember(3, IsRequired = false, Name = @"lvl_constraint")]
		public LevelConstraint lvl_constraint;
		/// <summary>
		/// Repeated int field, printed below only when non-null.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"conversion")]
		public List<int> conversion;

		/// <summary>
		/// Fixed members print unconditionally, with null nested objects printing as empty; the
		/// conversion list is the only section that can disappear from the output.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "type:";
			tempString = tempString + " " + this.type;
			tempString += "\n";
			tempString += "desc:";
			tempString = tempString + " " + this.desc;
			tempString += "\n";
			tempString += "lvl_constraint:";
			// lvl_constraint is optional; when null this prints the label with a trailing space
			// only.
			tempString = tempString + " " + this.lvl_constraint;
			tempString += "\n";
			if (this.conversion != null) {
				tempString += "conversion:[\n";
				foreach(int item in this.conversion) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Pairs a DbType with an integer version; both are required, so both are written even when
	/// zero.
	/// </summary>
	[ProtoContract()]
	public class DbVersion {
		[ProtoMember(1, IsRequired = true, Name = @"type")]
		public DbType type;
		[ProtoMember(2, IsRequired = true, Name = @"version")]
		public int version;

		/// <summary>
		/// Prints the enum member name for type and the integer version, two lines inside braces.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "type:";
			tempString = tempString + " " + this.type;
			tempString += "\n";
			tempString += "version:";
			tempString = tempString + " " + this.version;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Every member has the same Asset type and is optional, so any subset may be null after
	/// reading.
	/// </summary>
	[ProtoContract()]
	public class Description {
		[ProtoMember(1, IsRequired = false, Name = @"asset")]
		public Asset asset;
		[ProtoMember(2, IsRequired = false, Name = @"title")]
		public Asset title;
		[ProtoMember(3, IsRequired = false, Name = @"subtitle")]
		public Asset subtitle;
		[ProtoMember(4, IsRequired = false, Name = @"desc")]
		public Asset desc;
		[ProtoMember(5, IsRequired = false, Name = @"secondary_asset")]
		public Asset secondary_asset;
		[ProtoMember(6, IsRequired = false, Name = @"third_asset")]
		public Asset third_asset;

		/// <summary>
		/// Each Asset prints through its own ToString; null ones leave their label line with only a
		/// trailing space.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "asset:";
			tempString = tempString + " " + this.asset;
			tempString += "\n";
			tempString += "title:";
			tempString = tempString + " " + this.title;
			tempString += "\n";
			tempString += "subtitle:";
			tempString = tempString + " " + this.subtitle;
			tempString += "\n";
			tempString += "desc:";
			tempString = tempString + " " + this.desc;
			tempString += "\n";
			tempString += "secondary_asset:";
			tempString = tempString + " " + this.secondary_asset;
			tempString += "\n";
			tempString += "third_asset:";
			tempString = tempString + " " + this.third_asset;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Only type is required. Tags 2 and 3 are not bound, so numbering starts again at 4 after the
	/// first member.
	/// </summary>
	[ProtoContract()]
	public class Enemy {
		[ProtoMember(1, IsRequired = true, Name = @"type")]
		public EnemyType type;
		/// <summary>
		/// Nested army message, null when tag 4 is absent; the dump then shows an empty army line.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"army")]
		public TroopArmy army;
		[ProtoMember(5, IsRequired = false, Name = @"life_time_sec")]
		public int life_time_sec;
		[ProtoMember(6, IsRequired = false, Name = @"attack_range")]
		public int attack_range;
		[ProtoMember(7, IsRequired = false, Name = @"boss_index")]
		public int boss_index;
		/// <summary>
		/// long member; the other numeric members here are int, so this one alone holds values
		/// beyond the int range.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = @"enemy_life_end_timestamp")]
		public long enemy_life_end_timestamp;
		[ProtoMember(9, IsRequired = false, Name = @"enemy_initial_attack_range")]
		public int enemy_initial_attack_range;
		[ProtoMember(10, IsRequired = false, Name = @"enemy_initial_life_points")]
		public int enemy_initial_life_points;

		/// <summary>
		/// Prints all eight members in declaration order, which here also matches ascending tag
		/// order.
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "type:";
			tempString = tempString + " " + this.type;
			tempString += "\n";
			tempString += "army:";
			tempString = tempString + " " + this.army;
			tempString += "\n";
			tempString += "life_time_sec:";
			tempString = tempString + " " + this.life_time_sec;
			tempString += "\n";
			tempString += "attack_range:";
			tempString = tempString + " " + this.attack_range;
			tempString += "\n";
			tempString += "boss_index:";
			tempString = tempString + " " + this.boss_index;
			tempString += "\n";
			tempString += "enemy_life_end_timestamp:";
			tempString = tempString + " " + this.enemy_life_end_timestamp;
			tempString += "\n";
			tempString += "enemy_initial_attack_range:";
			tempString = tempString + " " + this.enemy_initial_attack_range;
			tempString += "\n";
			tempString += "enemy_initial_life_points:";
			tempString = tempString + " " + this.enemy_initial_life_points;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Every member except members is required, so protobuf-net writes those nine fields on every
	/// serialization even when they hold defaults.
	/// </summary>
	[ProtoContract()]
	public class Faction {
		[ProtoMember(1, IsRequired = true, Name = @"light_data")]
		public FactionLightData light_data;
		[ProtoMember(2, IsRequired = true, Name = @"name")]
		public string name;
		[ProtoMember(3, IsRequired = true, Name = @"description")]
		public string description;
		[ProtoMember(4, IsRequired = true, Name = @"rank_index")]
		public int rank_index;
		[ProtoMember(5, IsRequired = true, Name = @"rank_progression")]
		public int rank_progression;
		[ProtoMember(6, IsRequired = true, Name = @"max_members_count")]
		public int max_members_count;
		[ProtoMember(7, IsRequired = true, Name = @"recruitment_type")]
		public RecruitmentType recruitment_type;
		[ProtoMember(8, IsRequired = true, Name = @"origin_code")]
		public string origin_code;
		/// <summary>
		/// The only optional member; when no members are on the wire the field can be null, and the
		/// dump omits its block.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name = @"members")]
		public List<UserInfo> members;
		/// <summary>
		/// Tag 10 is declared after the list at tag 9, and the dump follows declaration order, so
		/// prestige_points prints after the members block.
		/// </summary>
		[ProtoMember(10, IsRequired = true, Name = @"prestige_points")]
		public int prestige_points;

		public override string ToString() {
			string tempString = "{\n";
			tempString += "light_data:";
			tempString = tempString + " " + this.light_data;
			tempString += "\n";
			tempString += "name:";
			tempString = tempString + " " + this.name;
			tempString += "\n";
			tempString += "description:";
			tempString = tempString + " " + this.description;
			tempString += "\n";
			tempString += "rank_index:";
			tempString = tempString + " " + this.rank_index;
			tempString += "\n";
			tempString += "rank_progression:";
			tempString = tempString + " " + this.rank_progression;
			tempString += "\n";
			tempString += "max_members_count:";
			tempString = tempString + " " + this.max_members_count;
			tempString += "\n";
			tempString += "recruitment_type:";
			tempString = tempString + " " + this.recruitment_type;
			tempString += "\n";
			tempString += "origin_code:";
			tempString = tempString + " " + this.origin_code;
			tempString += "\n";
			// Each UserInfo element is printed via an explicit ToString call, so the list must
			// hold no null elements when the dump runs.
			if (this.members != null) {
				tempString += "members:[\n";
				foreach(UserInfo item in this.members) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			// Printed unconditionally after the optional block, so the closing fields stay in
			// place whether or not members is null.
			tempString += "prestige_points:";
			tempString = tempString + " " + this.prestige_points;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Holds only a list of ChatMessage items; a dump of it nests one full ChatMessage block per
	/// element.
	/// </summary>
	[ProtoContract()]
	public class FactionChat {
		[ProtoMember(1, IsRequired = false, Name = @"messages")]
		public List<ChatMessage> messages;

		public override string ToString() {
			string tempString = "{\n";
			if (this.messages != null) {
				tempString += "messages:[\n";
				// Elements print in list order, each preceded by one space; inner newlines from
				// ChatMessage.ToString are kept as they are.
				foreach(ChatMessage item in this.messages) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Tags 1 to 8 are required and 9 to 20 optional. Optional int members default to 0 when
	/// absent, so callers cannot tell an unset limit from an explicit 0 by value alone.
	/// </summary>
	[ProtoContract()]
	public class FactionDb {
		/// <summary>
		/// Required version, written even when 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"version")]
		public int version;
		/// <summary>
		/// Four separate nested rights messages, one per role member, each required and each
		/// rendered by its own ToString.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"leader_role_rights")]
		public FactionUserRights leader_role_rights;
		[ProtoMember(3, IsRequired = true, Name = @"lieutenant_role_rights")]
		public FactionUserRights lieutenant_role_rights;
		[ProtoMember(4, IsRequired = true, Name = @"member_role_rights")]
		public FactionUserRights member_role_rights;
		[ProtoMember(5, IsRequired = true, Name = @"recruit_role_rights")]
		public FactionUserRights recruit_role_rights;
		/// <summary>
		/// Required integer limits and rates from here to tag 8; nothing in this class relates the
		/// min and max character members below or checks their order.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = @"chat_max_normal_messages_count")]
		public int chat_max_normal_messages_count;
		[ProtoMember(7, IsRequired = true, Name = @"chat_normal_refresh_rate")]
		public int chat_normal_refresh_rate;
		[ProtoMember(8, IsRequired = true, Name = @"chat_fast_refresh_rate")]
		public int chat_fast_refresh_rate;
		[ProtoMember(9, IsRequired = false, Name = @"blazon_edition_price_sc")]
		public int blazon_edition_price_sc;
		[ProtoMember(10, IsRequired = false, Name = @"faction_title_min_chars")]
		public int faction_title_min_chars;
		[ProtoMember(11, IsRequired = false, Name = @"faction_title_max_chars")]
		public int faction_title_max_chars;
		[ProtoMember(12, IsRequired = false, Name = @"faction_desc_min_chars")]
		public int faction_desc_min_chars;
		[ProtoMember(13, IsRequired = false, Name = @"faction_desc_max_chars")]
		public int faction_desc_max_chars;
		[ProtoMember(14, IsRequired = false, Name = @"min_territories_to_access_leaderboard")]
		public int min_territories_to_access_leaderboard;
		/// <summary>
		/// Repeated nested messages: the list grows by one element per occurrence of tag 15 on the
		/// wire.
		/// </summary>
		[ProtoMember(15, IsRequired = false, Name = @"world_leaderboard_rewards")]
		public List<FactionWorldLeaderboardReward> world_leaderboard_rewards;
		[ProtoMember(16, IsRequired = false, Name = @"sector_leader_rewards")]
		public FactionSectorLeaderReward sector_leader_rewards;
		[ProtoMember(17, IsRequired = false, Name = @"get_my_sectors_refresh_freq_secs")]
		public int get_my_sectors_refresh_freq_secs;
		[ProtoMember(18, IsRequired = false, Name = @"get_sectors_error_recall_freq_secs")]
		public int get_sectors_error_recall_freq_secs;
		[ProtoMember(19, IsRequired = false, Name = @"get_my_sectors_error_recall_freq_secs")]
		public int get_my_sectors_error_recall_freq_secs;
		[ProtoMember(20, IsRequired = false, Name = @"get_my_faction_members_recall_freq_secs")]
		public int get_my_faction_members_recall_freq_secs;

		public override string ToString() {
			string tempString = "{\n";
			tempString += "version:";
			tempString = tempString + " " + this.version;
			tempString += "\n";
			tempString += "leader_role_rights:";
			tempString = tempString + " " + this.leader_role_rights;
			tempString += "\n";
			tempString += "lieutenant_role_rights:";
			tempString = tempString + " " + this.lieutenant_role_rights;
			tempString += "\n";
			tempString += "member_role_rights:";
			tempString = tempString + " " + this.member_role_rights;
			tempString += "\n";
			tempString += "recruit_role_rights:";
			tempString = tempString + " " + this.recruit_role_rights;
			tempString += "\n";
			tempString += "chat_max_normal_messages_count:";
			tempString = tempString + " " + this.chat_max_normal_messages_count;
			tempString += "\n";
			tempString += "chat_normal_refresh_rate:";
			tempString = tempString + " " + this.chat_normal_refresh_rate;
			tempString += "\n";
			tempString += "chat_fast_refresh_rate:";
			tempString = tempString + " " + this.chat_fast_refresh_rate;
			tempString += "\n";
			tempString += "blazon_edition_price_sc:";
			tempString = tempString + " " + this.blazon_edition_price_sc;
			tempString += "\n";
			tempString += "faction_title_min_chars:";
			tempString = tempString + " " + this.faction_title_min_chars;
			tempString += "\n";
			tempString += "faction_title_max_chars:";
			tempString = tempString + " " + this.faction_title_max_chars;
			tempString += "\n";
			tempString += "faction_desc_min_chars:";
			tempString = tempString + " " + this.faction_desc_min_chars;
			tempString += "\n";
			tempString += "faction_desc_max_chars:";
			tempString = tempString + " " + this.faction_desc_max_chars;
			tempString += "\n";
			tempString += "min_territories_to_access_leaderboard:";
			tempString = tempString + " " + this.min_territories_to_access_leaderboard;
			tempString += "\n";
			// The only conditional section in this dump; every other member prints a label line
			// even when null or 0.
			if (this.world_leaderboard_rewards != null) {
				tempString += "world_leaderboard_rewards:[\n";
				foreach(FactionWorldLeaderboardReward item in this.world_leaderboard_rewards) {
					tempString = tempString + " " + item.ToString();
					tempString += "\n";
				}
				tempString += "]\n";
			}
			// Single nested message, printed unconditionally; null gives a label followed by a
			// lone space.
			tempString += "sector_leader_rewards:";
			tempString = tempString + " " + this.sector_leader_rewards;
			tempString += "\n";
			tempString += "get_my_sectors_refresh_freq_secs:";
			tempString = tempString + " " + this.get_my_sectors_refresh_freq_secs;
			tempString += "\n";
			tempString += "get_sectors_error_recall_freq_secs:";
			tempString = tempString + " " + this.get_sectors_error_recall_freq_secs;
			tempString += "\n";
			tempString += "get_my_sectors_error_recall_freq_secs:";
			tempString = tempString + " " + this.get_my_sectors_error_recall_freq_secs;
			tempString += "\n";
			tempString += "get_my_faction_members_recall_freq_secs:";
			tempString = tempString + " " + this.get_my_faction_members_recall_freq_secs;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Four required members and two optional troop snapshots. light_data nests the
	/// FactionFightLight contract, so a full fight dump embeds the light dump.
	/// </summary>
	[ProtoContract()]
	public class FactionFightFull {
		[ProtoMember(1, IsRequired = true, Name = @"light_data")]
		public FactionFightLight light_data;
		[ProtoMember(2, IsRequired = true, Name = @"fight_result_type")]
		public FactionFightResultType fight_result_type;
		[ProtoMember(3, IsRequired = true, Name = @"attacking_faction")]
		public FactionInFight attacking_faction;
		[ProtoMember(4, IsRequired = true, Name = @"defending_faction")]
		public FactionInFight defending_faction;
		/// <summary>
		/// Optional snapshots; either may be null independently of the other after reading.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name = @"my_troops_before")]
		public TroopUnit my_troops_before;
		[ProtoMember(6, IsRequired = false, Name = @"my_troops_after")]
		public TroopUnit my_troops_after;

		public override string ToString() {
			string tempString = "{\n";
			tempString += "light_data:";
			tempString = tempString + " " + this.light_data;
			tempString += "\n";
			tempString += "fight_result_type:";
			tempString = tempString + " " + this.fight_result_type;
			tempString += "\n";
			tempString += "attacking_faction:";
			tempString = tempString + " " + this.attacking_faction;
			tempString += "\n";
			tempString += "defending_faction:";
			tempString = tempString + " " + this.defending_faction;
			tempString += "\n";
			// Prints before and after snapshots in that order, each through the nested type's
			// ToString or as empty text when null.
			tempString += "my_troops_before:";
			tempString = tempString + " " + this.my_troops_before;
			tempString += "\n";
			tempString += "my_troops_after:";
			tempString = tempString + " " + this.my_troops_after;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

	/// <summary>
	/// Two required longs and two optional members. The optional members read back as 0 when
	/// absent.
	/// </summary>
	[ProtoContract()]
	public class FactionFightLight {
		/// <summary>
		/// Required long: written on every serialization, so a value of 0 still appears on the
		/// wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"fight_timestamp_ms")]
		public long fight_timestamp_ms;
		[ProtoMember(2, IsRequired = true, Name = @"fight_uuid")]
		public long fight_uuid;
		[ProtoMember(3, IsRequired = false, Name = @"my_tc_reward")]
		public int my_tc_reward;
		[ProtoMember(4, IsRequired = false, Name = @"sector_id")]
		public long sector_id;

		/// <summary>
		/// Four label lines in declaration order; for fight_uuid 9 and the rest 0 the second line
		/// reads "fight_uuid: 9".
		/// </summary>
		public override string ToString() {
			string tempString = "{\n";
			tempString += "fight_timestamp_ms:";
			tempString = tempString + " " + this.fight_timestamp_ms;
			tempString += "\n";
			tempString += "fight_uuid:";
			tempString = tempString + " " + this.fight_uuid;
			tempString += "\n";
			tempString += "my_tc_reward:";
			tempString = tempString + " " + this.my_tc_reward;
			tempString += "\n";
			tempString += "sector_id:";
			tempString = tempString + " " + this.sector_id;
			tempString += "\n";
			tempString += "}\n";
			return tempString;
		}
		
	}

}
