/*
 * A protobuf-net message for one incoming call action: two required header fields, action_type and
 * action_id, followed by optional payload fields with tags from 500 to 564, each holding a request
 * object of its own type. Every payload starts as null, and protobuf-net writes no bytes for a
 * null optional member, so a serialized message carries only the payloads a caller has set.
 * Nothing in the class links action_type to a particular payload or stops several payloads from
 * being set together; that pairing is left to the code that fills and reads the message. ToString
 * renders every field as text, in declaration order.
 */
using System;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	/// <summary>
	/// ProtoContract lets protobuf-net serialize the class; each member is matched on the wire by
	/// its ProtoMember number, not by field name or order, and the Name values only label the
	/// fields in a generated schema.
	/// </summary>
	[ProtoContract]
	public class CallActionIn
	{

		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it holds the enum's default
		/// value, so a reader always receives an explicit action type rather than inferring the
		/// default from its absence.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="action_type")]
		public ActionType action_type;

		/// <summary>
		/// Required like action_type, but it has no initializer, so it stays null until a caller
		/// assigns it.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="action_id")]
		public string action_id;

		/// <summary>
		/// Payload tags begin at 500, which keeps them apart from the header tags 1 and 2. The
		/// numbers 501, 509, 512, 513 and 541 are not used in this class, so the sequence has gaps,
		/// and giving any tag a different type would make peers built from this contract misread
		/// the field.
		/// </summary>
		[ProtoMember(500, IsRequired = false, Name="get_token")]
		public CAIGetToken get_token = null;

		/// <summary>
		/// Each optional payload follows the same pattern: a distinct tag, IsRequired false and an
		/// explicit null, so an unset payload costs nothing on the wire and reads back as null.
		/// </summary>
		[ProtoMember(502, IsRequired = false, Name="get_territories")]
		public CAIGetTerritories get_territories = null;

		[ProtoMember(503, IsRequired = false, Name="get_dbs")]
		public CAIGetDbs get_dbs = null;

		/// <summary>
		/// After deserialization, a payload that was not present in the stream stays null, so code
		/// reading a received message must check the field for null before use.
		/// </summary>
		[ProtoMember(504, IsRequired = false, Name="init_game")]
		public CAIInitGame init_game = null;

		[ProtoMember(505, IsRequired = false, Name="get_zombie_night_attacks")]
		public CAIGetZombieNightAttacks get_zombie_night_attacks = null;

		[ProtoMember(506, IsRequired = false, Name="get_scouted_territory_result")]
		public CAIGetScoutedTerritoryResult get_scouted_territory_result = null;

		[ProtoMember(507, IsRequired = false, Name="attack_hostile_territory")]
		public CAIAttackHostileTerritory attack_hostile_territory = null;

		[ProtoMember(508, IsRequired = false, Name="set_troop_army")]
		public CAISetTroopArmy set_troop_army = null;

		[ProtoMember(510, IsRequired = false, Name="set_troop_level")]
		public CAISetTroopLevel set_troop_level = null;

		[ProtoMember(511, IsRequired = false, Name="set_building_level")]
		public CAISetBuildingLevel set_building_level = null;

		[ProtoMember(514, IsRequired = false, Name="set_xp_level")]
		public CAISetXPLevel set_xp_level = null;

		[ProtoMember(515, IsRequired = false, Name="set_rv_level")]
		public CAISetRVLevel set_rv_level = null;

		[ProtoMember(516, IsRequired = false, Name="attack_zombie_task")]
		public CAIAttackZombieTask attack_zombie_task = null;

		[ProtoMember(517, IsRequired = false, Name="get_daily_rewards")]
		public CAIGetDailyRewards get_daily_rewards = null;

		[ProtoMember(518, IsRequired = false, Name="link_social_id")]
		public CAILinkSocialId link_social_id = null;

		[ProtoMember(519, IsRequired = false, Name="get_backup")]
		public CAIGetBackup get_backup = null;

		[ProtoMember(520, IsRequired = false, Name="get_new_tasks")]
		public CAIGetNewTasks get_new_tasks = null;

		[ProtoMember(521, IsRequired = false, Name="verify_iap")]
		public CAIVerifyIap verify_iap = null;

		[ProtoMember(522, IsRequired = false, Name="get_leaderboard_local")]
		public CAIGetLeaderboardLocal get_leaderboard_local = null;

		[ProtoMember(523, IsRequired = false, Name="get_leaderboard_grade")]
		public CAIGetLeaderboardGrade get_leaderboard_grade = null;

		[ProtoMember(524, IsRequired = false, Name="get_leaderboard_world")]
		public CAIGetLeaderboardWorld get_leaderboard_world = null;

		[ProtoMember(525, IsRequired = false, Name="init_rv_location")]
		public CAIInitRvLocation init_rv_location = null;

		[ProtoMember(526, IsRequired = false, Name="start_enemy_timer")]
		public CAIStartEnemyTimer start_enemy_timer = null;

		[ProtoMember(527, IsRequired = false, Name="get_zombie_nests_attacks")]
		public CAIGetZombieNestsAttacks get_zombie_nests_attacks = null;

		/// <summary>
		/// The tutorial variants below use their own tags (528 and 529) and types, separate from
		/// get_scouted_territory_result (506) and attack_hostile_territory (507), so a reader sees
		/// which variant was sent by which field is non-null.
		/// </summary>
		[ProtoMember(528, IsRequired = false, Name="get_scouted_territory_result_tutorial")]
		public CAIGetScoutedTerritoryResultTutorial get_scouted_territory_result_tutorial = null;

		[ProtoMember(529, IsRequired = false, Name="attack_hostile_territory_tutorial")]
		public CAIAttackHostileTerritoryTutorial attack_hostile_territory_tutorial = null;

		[ProtoMember(530, IsRequired = false, Name="set_username")]
		public CAISetUsername set_username = null;

		[ProtoMember(531, IsRequired = false, Name="set_backup")]
		public CAISetBackup set_backup = null;

		[ProtoMember(532, IsRequired = false, Name="activate_install")]
		public CAIActivateInstall activate_install = null;

		[ProtoMember(533, IsRequired = false, Name="get_faction_chat")]
		public CAIGetFactionChat get_faction_chat = null;

		[ProtoMember(534, IsRequired = false, Name="put_faction_message")]
		public CAIPutFactionMessage put_faction_message = null;

		[ProtoMember(535, IsRequired = false, Name="get_sectors")]
		public CAIGetSectors get_sectors = null;

		[ProtoMember(536, IsRequired = false, Name="get_factions")]
		public CAIGetFactions get_factions = null;

		[ProtoMember(537, IsRequired = false, Name="quit_faction")]
		public CAIQuitFaction quit_faction = null;

		[ProtoMember(538, IsRequired = false, Name="exclude_faction_member")]
		public CAIExcludeFactionMember exclude_faction_member = null;

		[ProtoMember(539, IsRequired = false, Name="edit_faction")]
		public CAIEditFaction edit_faction = null;

		[ProtoMember(540, IsRequired = false, Name="player_send_faction_candidature")]
		public CAIPlayerSendFactionCandidature player_send_faction_candidature = null;

		[ProtoMember(542, IsRequired = false, Name="set_faction_member_role")]
		public CAISetFactionMemberRole set_faction_member_role = null;

		[ProtoMember(543, IsRequired = false, Name="answer_to_faction_invitation")]
		public CAIAnswerToFactionInvitation answer_to_faction_invitation = null;

		[ProtoMember(544, IsRequired = false, Name="answer_to_faction_application")]
		public CAIAnswerToFactionApplication answer_to_faction_application = null;

		[ProtoMember(545, IsRequired = false, Name="faction_send_player_invitation")]
		public CAIFactionSendPlayerInvitation faction_send_player_invitation = null;

		[ProtoMember(546, IsRequired = false, Name="set_faction_vehicle")]
		public CAISetFactionVehicle set_faction_vehicle = null;

		[ProtoMember(547, IsRequired = false, Name="search_factions")]
		public CAISearchFactions search_factions = null;

		[ProtoMember(548, IsRequired = false, Name="get_my_sectors")]
		public CAIGetMySectors get_my_sectors = null;

		[ProtoMember(549, IsRequired = false, Name="get_sector_details")]
		public CAIGetSectorDetails get_sector_details = null;

		/// <summary>
		/// Like the other payloads, this one is sent only when it is non-null; its contents are
		/// defined by its own contract type.
		/// </summary>
		[ProtoMember(550, IsRequired = false, Name="sync_inventory")]
		public CAISyncInventory sync_inventory = null;

		[ProtoMember(551, IsRequired = false, Name="start_faction_sector_war")]
		public CAIStartFactionSectorWar start_faction_sector_war = null;

		[ProtoMember(552, IsRequired = false, Name="set_troop_army_on_sector")]
		public CAISetTroopArmyOnSector set_troop_army_on_sector = null;

		[ProtoMember(553, IsRequired = false, Name="get_faction_fights_history")]
		public CAIGetFactionFightsHistory get_faction_fights_history = null;

		[ProtoMember(554, IsRequired = false, Name="set_linear_tuto_complete")]
		public CAISetLinearTutoComplete set_linear_tuto_complete = null;

		/// <summary>
		/// The field name and its type name differ in spelling; the wire uses only tag 555, so
		/// either name can be read as it stands without affecting the format.
		/// </summary>
		[ProtoMember(555, IsRequired = false, Name="get_factions_world_leaderboard")]
		public CAIGetFactionsWorldLearderboard get_factions_world_leaderboard = null;

		[ProtoMember(556, IsRequired = false, Name="get_faction_fight_result")]
		public CAIGetFactionFightResult get_faction_fight_result = null;

		[ProtoMember(557, IsRequired = false, Name="send_analytics")]
		public CAISendAnalytics send_analytics = null;

		[ProtoMember(558, IsRequired = false, Name="send_single_reward_message")]
		public CAISendSingleRewardMessage send_single_reward_message = null;

		[ProtoMember(559, IsRequired = false, Name="get_my_faction_members")]
		public CAIGetMyFactionMembers get_my_faction_members = null;

		[ProtoMember(560, IsRequired = false, Name="get_near_by_users")]
		public CAIGetNearByUsers get_near_by_users = null;

		[ProtoMember(561, IsRequired = false, Name="get_local_chat")]
		public CAIGetLocalChat get_local_chat = null;

		[ProtoMember(562, IsRequired = false, Name="put_local_chat_message")]
		public CAIPutLocalChatMessage put_local_chat_message = null;

		[ProtoMember(563, IsRequired = false, Name="report_local_chat_message")]
		public CAIReportLocalChatMessage report_local_chat_message = null;

		/// <summary>
		/// Tag 564 is the highest tag in the class; any new payload needs a tag number that appears
		/// nowhere else in this contract.
		/// </summary>
		[ProtoMember(564, IsRequired = false, Name="get_events")]
		public CAIGetEvents get_events = null;


		/// <summary>
		/// protobuf-net can build the object through this constructor during deserialization and
		/// then assign each field it finds in the stream; fields it does not find keep their
		/// initializers, which means null for every payload.
		/// </summary>
		public CallActionIn()
		{
		}

		/// <summary>
		/// The dump is built by appending, for each field in declaration order, the field name, a
		/// colon, a space, the value and a newline, all wrapped in braces. For example, with
		/// action_type set, action_id "a1" and only get_token filled, the output begins "{", then
		/// "action_type: " plus the enum's name, then "action_id: a1", then "get_token: " plus
		/// whatever get_token's own ToString returns. After that comes one line for every remaining
		/// payload.
		/// </summary>
		override public System.String ToString()
		{
			// The opening brace gets its own line, so the first field line starts at the beginning
			// of the second line.
			System.String output = "{\n";
				// Concatenating the enum calls its ToString, which gives the member name, or the
				// bare number when the value matches no declared member.
				output += "action_type:" + " " + this.action_type;
				output += "\n";
				// A null action_id concatenates as an empty string, so the line reads "action_id:
				// " with nothing after the space.
				output += "action_id:" + " " + this.action_id;
				output += "\n";
				// Each payload object is printed through its own ToString; a null payload adds
				// nothing, so unset payloads appear as a name with an empty value rather than
				// being left out. A new payload field needs its own pair of lines here, or it will
				// be missing from the dump.
				output += "get_token:" + " " + this.get_token;
				output += "\n";
				output += "get_territories:" + " " + this.get_territories;
				output += "\n";
				output += "get_dbs:" + " " + this.get_dbs;
				output += "\n";
				output += "init_game:" + " " + this.init_game;
				output += "\n";
				output += "get_zombie_night_attacks:" + " " + this.get_zombie_night_attacks;
				output += "\n";
				output += "get_scouted_territory_result:" + " " + this.get_scouted_territory_result;
				output += "\n";
				output += "attack_hostile_territory:" + " " + this.attack_hostile_territory;
				output += "\n";
				output += "set_troop_army:" + " " + this.set_troop_army;
				output += "\n";
				output += "set_troop_level:" + " " + this.set_troop_level;
				output += "\n";
				output += "set_building_level:" + " " + this.set_building_level;
				output += "\n";
				output += "set_xp_level:" + " " + this.set_xp_level;
				output += "\n";
				output += "set_rv_level:" + " " + this.set_rv_level;
				output += "\n";
				output += "attack_zombie_task:" + " " + this.attack_zombie_task;
				output += "\n";
				output += "get_daily_rewards:" + " " + this.get_daily_rewards;
				output += "\n";
				output += "link_social_id:" + " " + this.link_social_id;
				output += "\n";
				output += "get_backup:" + " " + this.get_backup;
				output += "\n";
				output += "get_new_tasks:" + " " + this.get_new_tasks;
				output += "\n";
				output += "verify_iap:" + " " + this.verify_iap;
				output += "\n";
				output += "get_leaderboard_local:" + " " + this.get_leaderboard_local;
				output += "\n";
				output += "get_leaderboard_grade:" + " " + this.get_leaderboard_grade;
				output += "\n";
				output += "get_leaderboard_world:" + " " + this.get_leaderboard_world;
				output += "\n";
				output += "init_rv_location:" + " " + this.init_rv_location;
				output += "\n";
				output += "start_enemy_timer:" + " " + this.start_enemy_timer;
				output += "\n";
				output += "get_zombie_nests_attacks:" + " " + this.get_zombie_nests_attacks;
				output += "\n";
				output += "get_scouted_territory_result_tutorial:" + " " + this.get_scouted_territory_result_tutorial;
				output += "\n";
				output += "attack_hostile_territory_tutorial:" + " " + this.attack_hostile_territory_tutorial;
				output += "\n";
				output += "set_username:" + " " + this.set_username;
				output += "\n";
				output += "set_backup:" + " " + this.set_backup;
				output += "\n";
				output += "activate_install:" + " " + this.activate_install;
				output += "\n";
				output += "get_faction_chat:" + " " + this.get_faction_chat;
				output += "\n";
				output += "put_faction_message:" + " " + this.put_faction_message;
				output += "\n";
				output += "get_sectors:" + " " + this.get_sectors;
				output += "\n";
				output += "get_factions:" + " " + this.get_factions;
				output += "\n";
				output += "quit_faction:" + " " + this.quit_faction;
				output += "\n";
				output += "exclude_faction_member:" + " " + this.exclude_faction_member;
				output += "\n";
				output += "edit_faction:" + " " + this.edit_faction;
				output += "\n";
				output += "player_send_faction_candidature:" + " " + this.player_send_faction_candidature;
				output += "\n";
				output += "set_faction_member_role:" + " " + this.set_faction_member_role;
				output += "\n";
				output += "answer_to_faction_invitation:" + " " + this.answer_to_faction_invitation;
				output += "\n";
				output += "answer_to_faction_application:" + " " + this.answer_to_faction_application;
				output += "\n";
				output += "faction_send_player_invitation:" + " " + this.faction_send_player_invitation;
				output += "\n";
				output += "set_faction_vehicle:" + " " + this.set_faction_vehicle;
				output += "\n";
				output += "search_factions:" + " " + this.search_factions;
				output += "\n";
				output += "get_my_sectors:" + " " + this.get_my_sectors;
				output += "\n";
				output += "get_sector_details:" + " " + this.get_sector_details;
				output += "\n";
				output += "sync_inventory:" + " " + this.sync_inventory;
				output += "\n";
				output += "start_faction_sector_war:" + " " + this.start_faction_sector_war;
				output += "\n";
				output += "set_troop_army_on_sector:" + " " + this.set_troop_army_on_sector;
				output += "\n";
				output += "get_faction_fights_history:" + " " + this.get_faction_fights_history;
				output += "\n";
				output += "set_linear_tuto_complete:" + " " + this.set_linear_tuto_complete;
				output += "\n";
				output += "get_factions_world_leaderboard:" + " " + this.get_factions_world_leaderboard;
				output += "\n";
				output += "get_faction_fight_result:" + " " + this.get_faction_fight_result;
				output += "\n";
				output += "send_analytics:" + " " + this.send_analytics;
				output += "\n";
				output += "send_single_reward_message:" + " " + this.send_single_reward_message;
				output += "\n";
				output += "get_my_faction_members:" + " " + this.get_my_faction_members;
				output += "\n";
				output += "get_near_by_users:" + " " + this.get_near_by_users;
				output += "\n";
				output += "get_local_chat:" + " " + this.get_local_chat;
				output += "\n";
				output += "put_local_chat_message:" + " " + this.put_local_chat_message;
				output += "\n";
				output += "report_local_chat_message:" + " " + this.report_local_chat_message;
				output += "\n";
				// get_events is the last field, and a newline follows it like every other field,
				// so the closing brace lands on its own line.
				output += "get_events:" + " " + this.get_events;
				output += "\n";
			// The closing brace is followed by a newline too, so the text ends with a line break
			// and dumps joined back to back stay on separate lines.
			output += "}\n";
		
			// The result is only a text rendering and is not the protobuf form, so code should not
			// parse it back into a message.
			return output;
		}
	}
}
