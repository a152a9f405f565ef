/*
 * Defines the protobuf-net message contracts for a batched call exchange, where a CallQuery
 * carries an inject value and a list of incoming actions, and a CallResponse returns a list of
 * CallActionOut results together with a server timestamp. Each CallActionOut echoes an action type
 * and id, reports success or a CallError, and carries its result in one of many optional payload
 * fields whose classes are declared further down. Wire compatibility rests on the ProtoMember tag
 * numbers rather than on field names or order, so renaming a field is harmless but renumbering one
 * breaks existing peers. Every class also overrides ToString to build an indented, brace-delimited
 * text dump by plain string concatenation.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    /// <summary>
    /// Result of one action inside a CallResponse, where tags 1 to 4 form a common header and tags
    /// 500 and above each hold a result type specific to one action.
    /// </summary>
    [ProtoContract ]
    public class CallActionOut {
        /// <summary>
        /// Being required, protobuf-net writes this even when it equals the enum's zero value, so
        /// the reader always gets an explicit type.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "action_type")]
        public ActionType action_type ;

        /// <summary>
        /// Required, so a false result is still written to the wire instead of being dropped as a
        /// default value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "success")]
        public bool success ;

        /// <summary>
        /// Optional and left null when absent, so receivers should null-check it rather than assume
        /// that a false success always comes with an error object.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "error")]
        public CallError error ;

        /// <summary>
        /// Required string that pairs this result with the action that produced it.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "action_id")]
        public string action_id ;

        /// <summary>
        /// The payload fields are separate optional members, not a protobuf oneof, so nothing in
        /// this class stops two of them from being set at once; readers find the result by testing
        /// which field is non-null, and null ones are omitted from the wire.
        /// </summary>
        [ProtoMember(500, IsRequired = false, Name = "get_token")]
        public CAOGetToken get_token = null;

        [ProtoMember(502, IsRequired = false, Name = "get_territories")]
        public CAOGetTerritories get_territories = null;

        [ProtoMember(503, IsRequired = false, Name = "get_dbs")]
        public CAOGetDbs get_dbs = null;

        [ProtoMember(504, IsRequired = false, Name = "init_game")]
        public CAOInitGame init_game = null;

        [ProtoMember(505, IsRequired = false, Name = "get_zombie_night_attacks")]
        public CAOGetZombieNightAttacks get_zombie_night_attacks = null;

        [ProtoMember(506, IsRequired = false, Name = "get_scouted_territory_result")]
        public CAOGetScoutedTerritoryResult get_scouted_territory_result = null;

        [ProtoMember(507, IsRequired = false, Name = "attack_hostile_territory")]
        public CAOAttackHostileTerritory attack_hostile_territory = null;

        [ProtoMember(508, IsRequired = false, Name = "set_troop_army")]
        public CAOSetTroopArmy set_troop_army = null;

        [ProtoMember(510, IsRequired = false, Name = "set_troop_level")]
        public CAOSetTroopLevel set_troop_level = null;

        [ProtoMember(511, IsRequired = false, Name = "set_building_level")]
        public CAOSetBuildingLevel set_building_level = null;

        [ProtoMember(514, IsRequired = false, Name = "set_xp_level")]
        public CAOSetXPLevel set_xp_level = null;

        [ProtoMember(515, IsRequired = false, Name = "set_rv_level")]
        public CAOSetRVLevel set_rv_level = null;

        [ProtoMember(516, IsRequired = false, Name = "attack_zombie_task")]
        public CAOAttackZombieTask attack_zombie_task = null;

        [ProtoMember(517, IsRequired = false, Name = "get_daily_rewards")]
        public CAOGetDailyRewards get_daily_rewards = null;

        [ProtoMember(518, IsRequired = false, Name = "link_social_id")]
        public CAOLinkSocialId link_social_id = null;

        [ProtoMember(519, IsRequired = false, Name = "get_backup")]
        public CAOGetBackup get_backup = null;

        [ProtoMember(520, IsRequired = false, Name = "get_new_tasks")]
        public CAOGetNewTasks get_new_tasks = null;

        [ProtoMember(521, IsRequired = false, Name = "verify_iap")]
        public CAOVerifyIap verify_iap = null;

        [ProtoMember(522, IsRequired = false, Name = "get_leaderboard_local")]
        public CAOGetLeaderboardLocal get_leaderboard_local = null;

        [ProtoMember(523, IsRequired = false, Name = "get_leaderboard_grade")]
        public CAOGetLeaderboardGrade get_leaderboard_grade = null;

        [ProtoMember(524, IsRequired = false, Name = "get_leaderboard_world")]
        public CAOGetLeaderboardWorld get_leaderboard_world = null;

        [ProtoMember(525, IsRequired = false, Name = "init_rv_location")]
        public CAOInitRvLocation init_rv_location = null;

        [ProtoMember(526, IsRequired = false, Name = "start_enemy_timer")]
        public CAOStartEnemyTimer start_enemy_timer = null;

        [ProtoMember(527, IsRequired = false, Name = "get_zombie_nests_attacks")]
        public CAOGetZombieNestsAttacks get_zombie_nests_attacks = null;

        [ProtoMember(528, IsRequired = false, Name = "get_scouted_territory_result_tutorial")]
        public CAOGetScoutedTerritoryResultTutorial get_scouted_territory_result_tutorial = null;

        /// <summary>
        /// Shares its shape with attack_hostile_territory but uses its own type and tag, so the two
        /// remain distinct on the wire.
        /// </summary>
        [ProtoMember(529, IsRequired = false, Name = "attack_hostile_territory_tutorial")]
        public CAOAttackHostileTerritoryTutorial attack_hostile_territory_tutorial = null;

        [ProtoMember(530, IsRequired = false, Name = "set_username")]
        public CAOSetUsername set_username = null;

        [ProtoMember(531, IsRequired = false, Name = "set_backup")]
        public CAOSetBackup set_backup = null;

        /// <summary>
        /// Its type has no members, so a non-null value is written as a zero-length submessage
        /// under tag 532, and the mere presence of the field is all it conveys.
        /// </summary>
        [ProtoMember(532, IsRequired = false, Name = "activate_install")]
        public CAOActivateInstall activate_install = null;

        [ProtoMember(533, IsRequired = false, Name = "get_faction_chat")]
        public CAOGetFactionChat get_faction_chat = null;

        [ProtoMember(534, IsRequired = false, Name = "put_faction_message")]
        public CAOPutFactionMessage put_faction_message = null;

        [ProtoMember(535, IsRequired = false, Name = "get_sectors")]
        public CAOGetSectors get_sectors = null;

        [ProtoMember(536, IsRequired = false, Name = "get_factions")]
        public CAOGetFactions get_factions = null;

        [ProtoMember(537, IsRequired = false, Name = "quit_faction")]
        public CAOQuitFaction quit_faction = null;

        [ProtoMember(538, IsRequired = false, Name = "exclude_faction_member")]
        public CAOExcludeFactionMember exclude_faction_member = null;

        [ProtoMember(539, IsRequired = false, Name = "edit_faction")]
        public CAOEditFaction edit_faction = null;

        [ProtoMember(541, IsRequired = false, Name = "player_send_faction_candidature")]
        public CAOPlayerSendFactionCandidature player_send_faction_candidature = null;

        [ProtoMember(542, IsRequired = false, Name = "set_faction_member_role")]
        public CAOSetFactionMemberRole set_faction_member_role = null;

        [ProtoMember(543, IsRequired = false, Name = "answer_to_faction_invitation")]
        public CAOAnswerToFactionInvitation answer_to_faction_invitation = null;

        [ProtoMember(544, IsRequired = false, Name = "answer_to_faction_application")]
        public CAOAnswerToFactionApplication answer_to_faction_application = null;

        [ProtoMember(545, IsRequired = false, Name = "faction_send_player_invitation")]
        public CAOFactionSendPlayerInvitation faction_send_player_invitation = null;

        [ProtoMember(546, IsRequired = false, Name = "set_faction_vehicle")]
        public CAOSetFactionVehicle set_faction_vehicle = null;

        [ProtoMember(547, IsRequired = false, Name = "search_factions")]
        public CAOSearchFactions search_factions = null;

        [ProtoMember(548, IsRequired = false, Name = "get_my_sectors")]
        public CAOGetMySectors get_my_sectors = null;

        [ProtoMember(549, IsRequired = false, Name = "get_sector_details")]
        public CAOGetSectorDetails get_sector_details = null;

        [ProtoMember(550, IsRequired = false, Name = "sync_inventory")]
        public CAOSyncInventory sync_inventory = null;

        [ProtoMember(551, IsRequired = false, Name = "start_faction_sector_war")]
        public CAOStartFactionSectorWar start_faction_sector_war = null;

        [ProtoMember(552, IsRequired = false, Name = "set_troop_army_on_sector")]
        public CAOSetTroopArmyOnSector set_troop_army_on_sector = null;

        [ProtoMember(553, IsRequired = false, Name = "get_faction_fights_history")]
        public CAOGetFactionFightsHistory get_faction_fights_history = null;

        [ProtoMember(554, IsRequired = false, Name = "set_linear_tuto_complete")]
        public CAOSetLinearTutoComplete set_linear_tuto_complete = null;

        [ProtoMember(555, IsRequired = false, Name = "get_factions_world_leaderboard")]
        public CAOGetFactionsWorldLearderboard get_factions_world_leaderboard = null;

        [ProtoMember(556, IsRequired = false, Name = "get_faction_fight_result")]
        public CAOGetFactionFightResult get_faction_fight_result = null;

        [ProtoMember(557, IsRequired = false, Name = "send_analytics")]
        public CAOSendAnalytics send_analytics = null;

        [ProtoMember(558, IsRequired = false, Name = "send_single_reward_message")]
        public CAOSendSingleRewardMessage send_single_reward_message = null;

        [ProtoMember(559, IsRequired = false, Name = "get_my_faction_members")]
        public CAOGetMyFactionMembers get_my_faction_members = null;

        [ProtoMember(560, IsRequired = false, Name = "get_near_by_users")]
        public CAOGetNearByUsers get_near_by_users = null;

        [ProtoMember(561, IsRequired = false, Name = "get_local_chat")]
        public CAOGetLocalChat get_local_chat = null;

        [ProtoMember(562, IsRequired = false, Name = "put_local_chat_message")]
        public CAOPutLocalChatMessage put_local_chat_message = null;

        [ProtoMember(563, IsRequired = false, Name = "report_local_chat_message")]
        public CAOReportLocalChatMessage report_local_chat_message = null;

        [ProtoMember(564, IsRequired = false, Name = "get_events")]
        public CAOGetEvents get_events = null;

        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor while reading, and
        /// then fills each field by its tag.
        /// </summary>
        public CallActionOut() {}

        /// <summary>
        /// Produces one "name: value" line per field in declaration order, wrapped in "{" and "}"
        /// lines, with nested objects printed through their own ToString.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            // An enum concatenates as its member name, or as its number when the value is not a
            // defined member.
            s += "action_type:" + " " + action_type ;
              s +="\n";
            // A bool prints as "True" or "False".
            s += "success:" + " " + success ;
              s +="\n";
            // String concatenation turns a null reference into empty text, so a missing error
            // prints as "error: " with nothing after it rather than throwing.
            s += "error:" + " " + error ;
              s +="\n";
            s += "action_id:" + " " + action_id ;
              s +="\n";
            // A non-null payload adds its own "{...}\n" block, and the extra newline below then
            // leaves a blank line before the next field.
            s += "get_token:" + " " + get_token ;
              s +="\n";
            s += "get_territories:" + " " + get_territories ;
              s +="\n";
            s += "get_dbs:" + " " + get_dbs ;
              s +="\n";
            s += "init_game:" + " " + init_game ;
              s +="\n";
            s += "get_zombie_night_attacks:" + " " + get_zombie_night_attacks ;
              s +="\n";
            s += "get_scouted_territory_result:" + " " + get_scouted_territory_result ;
              s +="\n";
            s += "attack_hostile_territory:" + " " + attack_hostile_territory ;
              s +="\n";
            s += "set_troop_army:" + " " + set_troop_army ;
              s +="\n";
            s += "set_troop_level:" + " " + set_troop_level ;
              s +="\n";
            s += "set_building_level:" + " " + set_building_level ;
              s +="\n";
            s += "set_xp_level:" + " " + set_xp_level ;
              s +="\n";
            s += "set_rv_level:" + " " + set_rv_level ;
              s +="\n";
            s += "attack_zombie_task:" + " " + attack_zombie_task ;
              s +="\n";
            s += "get_daily_rewards:" + " " + get_daily_rewards ;
              s +="\n";
            s += "link_social_id:" + " " + link_social_id ;
              s +="\n";
            s += "get_backup:" + " " + get_backup ;
              s +="\n";
            s += "get_new_tasks:" + " " + get_new_tasks ;
              s +="\n";
            s += "verify_iap:" + " " + verify_iap ;
              s +="\n";
            s += "get_leaderboard_local:" + " " + get_leaderboard_local ;
              s +="\n";
            s += "get_leaderboard_grade:" + " " + get_leaderboard_grade ;
              s +="\n";
            s += "get_leaderboard_world:" + " " + get_leaderboard_world ;
              s +="\n";
            s += "init_rv_location:" + " " + init_rv_location ;
              s +="\n";
            s += "start_enemy_timer:" + " " + start_enemy_timer ;
              s +="\n";
            s += "get_zombie_nests_attacks:" + " " + get_zombie_nests_attacks ;
              s +="\n";
            s += "get_scouted_territory_result_tutorial:" + " " + get_scouted_territory_result_tutorial ;
              s +="\n";
            s += "attack_hostile_territory_tutorial:" + " " + attack_hostile_territory_tutorial ;
              s +="\n";
            s += "set_username:" + " " + set_username ;
              s +="\n";
            s += "set_backup:" + " " + set_backup ;
              s +="\n";
            s += "activate_install:" + " " + activate_install ;
              s +="\n";
            s += "get_faction_chat:" + " " + get_faction_chat ;
              s +="\n";
            s += "put_faction_message:" + " " + put_faction_message ;
              s +="\n";
            s += "get_sectors:" + " " + get_sectors ;
              s +="\n";
            s += "get_factions:" + " " + get_factions ;
              s +="\n";
            s += "quit_faction:" + " " + quit_faction ;
              s +="\n";
            s += "exclude_faction_member:" + " " + exclude_faction_member ;
              s +="\n";
            s += "edit_faction:" + " " + edit_faction ;
              s +="\n";
            s += "player_send_faction_candidature:" + " " + player_send_faction_candidature ;
              s +="\n";
            s += "set_faction_member_role:" + " " + set_faction_member_role ;
              s +="\n";
            s += "answer_to_faction_invitation:" + " " + answer_to_faction_invitation ;
              s +="\n";
            s += "answer_to_faction_application:" + " " + answer_to_faction_application ;
              s +="\n";
            s += "faction_send_player_invitation:" + " " + faction_send_player_invitation ;
              s +="\n";
            s += "set_faction_vehicle:" + " " + set_faction_vehicle ;
              s +="\n";
            s += "search_factions:" + " " + search_factions ;
              s +="\n";
            s += "get_my_sectors:" + " " + get_my_sectors ;
              s +="\n";
            s += "get_sector_details:" + " " + get_sector_details ;
              s +="\n";
            s += "sync_inventory:" + " " + sync_inventory ;
              s +="\n";
            s += "start_faction_sector_war:" + " " + start_faction_sector_war ;
              s +="\n";
            s += "set_troop_army_on_sector:" + " " + set_troop_army_on_sector ;
              s +="\n";
            s += "get_faction_fights_history:" + " " + get_faction_fights_history ;
              s +="\n";
            s += "set_linear_tuto_complete:" + " " + set_linear_tuto_complete ;
              s +="\n";
            s += "get_factions_world_leaderboard:" + " " + get_factions_world_leaderboard ;
              s +="\n";
            s += "get_faction_fight_result:" + " " + get_faction_fight_result ;
              s +="\n";
            s += "send_analytics:" + " " + send_analytics ;
              s +="\n";
            s += "send_single_reward_message:" + " " + send_single_reward_message ;
              s +="\n";
            s += "get_my_faction_members:" + " " + get_my_faction_members ;
              s +="\n";
            s += "get_near_by_users:" + " " + get_near_by_users ;
              s +="\n";
            s += "get_local_chat:" + " " + get_local_chat ;
              s +="\n";
            s += "put_local_chat_message:" + " " + put_local_chat_message ;
              s +="\n";
            s += "report_local_chat_message:" + " " + report_local_chat_message ;
              s +="\n";
            s += "get_events:" + " " + get_events ;
              s +="\n";
            // The closing brace ends with a newline, so a parent that embeds this text through its
            // own concatenation gets the block on separate lines.
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Error details attached to a failed CallActionOut.
    /// </summary>
    [ProtoContract]
    public class CallError {
        /// <summary>
        /// Required, so a code of 0 is still sent explicitly and is not skipped as a default.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "code")]
        public int code ;

        [ProtoMember(2, IsRequired = false, Name = "message")]
        public string message ;

        /// <summary>
        /// Optional and null when absent, so it prints as an empty value in ToString.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "forbidden_word")]
        public string forbidden_word ;

        public CallError() {}

        /// <summary>
        /// Same layout as the other dumps, with three fixed lines between the braces.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s += "code:" + " " + code ;
              s +="\n";
            s += "message:" + " " + message ;
              s +="\n";
            s += "forbidden_word:" + " " + forbidden_word ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Outgoing request that batches several actions behind a single inject value.
    /// </summary>
    [ProtoContract]
    public class CallQuery {
        /// <summary>
        /// Required, so it is written even when it holds a default value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "inject")]
        public Inject inject ;

        /// <summary>
        /// A repeated field with no elements puts nothing on the wire, so an empty list on the
        /// sending side can arrive here as null, and that is why ToString guards it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "actions")]
        public List<CallActionIn> actions ;

        public CallQuery() {}

        override public string ToString() {
            String s =  "{\n";
            s += "inject:" + " " + inject ;
              s +="\n";
            // A null list is left out of the dump entirely, while an empty list prints as
            // "actions:[" followed directly by "]".
            if(actions != null)
            {
                s += "actions:[\n";
                // Each item is prefixed with one space, but because items print multi-line blocks,
                // only their first line ends up indented.
                foreach(var actions_item in actions)
                {
                    s += " " + actions_item;
                    s +="\n";
                }
                s +="]\n";
            }
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Response envelope holding the per-action results and the server's timestamp.
    /// </summary>
    [ProtoContract]
    public class CallResponse {
        /// <summary>
        /// Like actions in CallQuery, a response with no results can arrive with this list null,
        /// and ToString skips it in that case.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "responses")]
        public List<CallActionOut> responses ;

        /// <summary>
        /// Non-required numeric fields equal to their zero default are not written by protobuf-net,
        /// so a timestamp of 0 is never sent and the reader falls back to 0 again.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "server_timestamp")]
        public long server_timestamp = 0;

        public CallResponse() {}

        /// <summary>
        /// Prints the responses block first when present, then always prints server_timestamp, so a
        /// null list still yields a timestamp line.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            if(responses != null)
            {
                s += "responses:[\n";
                foreach(var responses_item in responses)
                {
                    s += " " + responses_item;
                    s +="\n";
                }
                s +="]\n";
            }
            // A long prints in full decimal form, e.g. 1234 prints as "server_timestamp: 1234".
            s += "server_timestamp:" + " " + server_timestamp ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Payload with no fields, so its only role is to mark through presence that activate_install
    /// produced a result.
    /// </summary>
    [ProtoContract]
    public class CAOActivateInstall {
        public CAOActivateInstall() {}

        /// <summary>
        /// With no fields, the dump is just an opening and closing brace on two lines.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Holds only the optional faction, which is null and left off the wire when unset.
    /// </summary>
    [ProtoContract]
    public class CAOAnswerToFactionApplication {
        [ProtoMember(1, IsRequired = false, Name = "my_faction")]
        public Faction my_faction = null;

        public CAOAnswerToFactionApplication() {}

        override public string ToString() {
            String s =  "{\n";
            s += "my_faction:" + " " + my_faction ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Same single-field shape as CAOAnswerToFactionApplication, kept as a separate type for its
    /// own payload tag.
    /// </summary>
    [ProtoContract]
    public class CAOAnswerToFactionInvitation {
        [ProtoMember(1, IsRequired = false, Name = "my_faction")]
        public Faction my_faction = null;

        public CAOAnswerToFactionInvitation() {}

        override public string ToString() {
            String s =  "{\n";
            s += "my_faction:" + " " + my_faction ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Outcome of attacking a territory, where the territory id and fight are required and the
    /// rewards and enemy are optional.
    /// </summary>
    [ProtoContract]
    public class CAOAttackHostileTerritory {
        /// <summary>
        /// Required, so an id of 0 is still written explicitly.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "territory_id")]
        public long territory_id ;

        /// <summary>
        /// Required nested fight record, printed through its own ToString in the dump.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "fight_result")]
        public Fight fight_result ;

        /// <summary>
        /// Null when the attack carried no earnings, and left off the wire in that case.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "earnings")]
        public Wallet earnings = null;

        /// <summary>
        /// Having a zero default, a value of 0 is not written and reads back as 0, so a receiver
        /// cannot tell zero points from an absent field.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "influence_points")]
        public int influence_points = 0;

        /// <summary>
        /// Optional and null when not provided, so it prints as an empty value.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "enemy")]
        public Enemy enemy = null;

        public CAOAttackHostileTerritory() {}

        /// <summary>
        /// Prints the five fields in the same order as their tags.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s += "territory_id:" + " " + territory_id ;
              s +="\n";
            s += "fight_result:" + " " + fight_result ;
              s +="\n";
            s += "earnings:" + " " + earnings ;
              s +="\n";
            s += "influence_points:" + " " + influence_points ;
              s +="\n";
            s += "enemy:" + " " + enemy ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Identical field layout to CAOAttackHostileTerritory, so any field change there needs
    /// matching here to keep both results consistent.
    /// </summary>
    [ProtoContract]
    public class CAOAttackHostileTerritoryTutorial {
        [ProtoMember(1, IsRequired = true, Name = "territory_id")]
        public long territory_id ;

        [ProtoMember(2, IsRequired = true, Name = "fight_result")]
        public Fight fight_result ;

        [ProtoMember(3, IsRequired = false, Name = "earnings")]
        public Wallet earnings = null;

        /// <summary>
        /// Same zero default behaviour as in CAOAttackHostileTerritory, where 0 is omitted on the
        /// wire.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "influence_points")]
        public int influence_points = 0;

        [ProtoMember(5, IsRequired = false, Name = "enemy")]
        public Enemy enemy = null;

        public CAOAttackHostileTerritoryTutorial() {}

        override public string ToString() {
            String s =  "{\n";
            s += "territory_id:" + " " + territory_id ;
              s +="\n";
            s += "fight_result:" + " " + fight_result ;
              s +="\n";
            s += "earnings:" + " " + earnings ;
              s +="\n";
            s += "influence_points:" + " " + influence_points ;
              s +="\n";
            s += "enemy:" + " " + enemy ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Result of attacking a zombie task on a territory, where the territory, fight and task id are
    /// required and earnings are optional.
    /// </summary>
    [ProtoContract]
    public class CAOAttackZombieTask {
        [ProtoMember(1, IsRequired = true, Name = "territory_id")]
        public long territory_id ;

        [ProtoMember(2, IsRequired = true, Name = "fight_result")]
        public Fight fight_result ;

        /// <summary>
        /// Required string that ties the fight result back to the task it was fought for.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "task_id")]
        public string task_id ;

        /// <summary>
        /// Optional here, unlike in CAOGetDailyRewards where earnings are required.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "earnings")]
        public Wallet earnings = null;

        public CAOAttackZombieTask() {}

        /// <summary>
        /// Prints the fields in tag order, with a null earnings value shown as empty.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s += "territory_id:" + " " + territory_id ;
              s +="\n";
            s += "fight_result:" + " " + fight_result ;
              s +="\n";
            s += "task_id:" + " " + task_id ;
              s +="\n";
            s += "earnings:" + " " + earnings ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Carries the faction state after editing, which is null and omitted when absent.
    /// </summary>
    [ProtoContract]
    public class CAOEditFaction {
        [ProtoMember(1, IsRequired = false, Name = "my_faction")]
        public Faction my_faction = null;

        public CAOEditFaction() {}

        override public string ToString() {
            String s =  "{\n";
            s += "my_faction:" + " " + my_faction ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Payload with no fields, so only the non-null presence of exclude_faction_member in
    /// CallActionOut signals a result.
    /// </summary>
    [ProtoContract]
    public class CAOExcludeFactionMember {
        public CAOExcludeFactionMember() {}

        override public string ToString() {
            String s =  "{\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Payload with no fields, like CAOExcludeFactionMember, so it signals its result by presence
    /// alone.
    /// </summary>
    [ProtoContract]
    public class CAOFactionSendPlayerInvitation {
        public CAOFactionSendPlayerInvitation() {}

        override public string ToString() {
            String s =  "{\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Optional backup payload that is left null when nothing is returned.
    /// </summary>
    [ProtoContract]
    public class CAOGetBackup {
        /// <summary>
        /// With no initializer, this stays null unless tag 1 is present on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "backup")]
        public UserBackup backup ;

        public CAOGetBackup() {}

        /// <summary>
        /// A null backup prints as "backup: " followed by nothing.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s += "backup:" + " " + backup ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }

    /// <summary>
    /// Daily reward result whose earnings field is the only member and is required.
    /// </summary>
    [ProtoContract]
    public class CAOGetDailyRewards {
        /// <summary>
        /// Required, so it is always written by protobuf-net when serialized.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "earnings")]
        public Wallet earnings ;

        public CAOGetDailyRewards() {}

        /// <summary>
        /// Prints the single earnings field between the braces, using Wallet's own ToString.
        /// </summary>
        override public string ToString() {
            String s =  "{\n";
            s += "earnings:" + " " + earnings ;
              s +="\n";
            s +="}\n";
            return s;
        }
    }
}
