/*
 * Protobuf-net message that gathers a player's state into one object. It holds shop, HQ, troop,
 * territory, XP, influence, quest, hint, location, settings, chat, faction-fight, tutorial and
 * analytics data as nested messages, plus counters, flags, a username and an email. Only version,
 * shop_data, hq_data and last_grade_seen are marked required; every other field can be absent and
 * then keeps its default of 0, false or null. ToString walks all 33 fields in tag order, printing
 * nested messages through their own ToString and the four list fields only when they are not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserBackup
    {
        /// <summary>
        /// version is required and written even when 0; tags 1 to 33 are the wire identifiers and
        /// must not be renumbered or reused, or older data will be read into the wrong fields.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"version")]
        public int version;
        /// <summary>
        /// shop_data and hq_data are the only required nested messages; all other nested data is
        /// optional.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"shop_data")]
        public UserShopData shop_data;
        [ProtoMember(3, IsRequired = true, Name = @"hq_data")]
        public UserHqData hq_data;
        [ProtoMember(4, IsRequired = false, Name = @"troop_data")]
        public UserTroopsData troop_data;
        [ProtoMember(5, IsRequired = false, Name = @"territories_data")]
        public UserTerritoriesData territories_data;
        [ProtoMember(6, IsRequired = false, Name = @"xp_data")]
        public UserXpData xp_data;
        /// <summary>
        /// ip_data and each entry of dr_data share the UserInfluenceData type, one as a single
        /// value and the other as a list.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"ip_data")]
        public UserInfluenceData ip_data;
        [ProtoMember(8, IsRequired = true, Name = @"last_grade_seen")]
        public int last_grade_seen;
        /// <summary>
        /// Timestamp fields here are plain longs, and this type does not fix their unit or epoch.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"last_known_night_attack_timestamp")]
        public long last_known_night_attack_timestamp;
        /// <summary>
        /// defeated_boss_indices is a plain int list with no uniqueness or range rule at this
        /// level, so duplicates pass through.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"defeated_boss_indices")]
        public List<int> defeated_boss_indices;
        [ProtoMember(11, IsRequired = false, Name = @"quests_data")]
        public UserQuestsData quests_data;
        [ProtoMember(12, IsRequired = false, Name = @"contextual_hints_data")]
        public UserContextualHintsData contextual_hints_data;
        [ProtoMember(13, IsRequired = false, Name = @"location_data")]
        public UserLocationData location_data;
        [ProtoMember(14, IsRequired = false, Name = @"username")]
        public string username;
        [ProtoMember(15, IsRequired = false, Name = @"settings_data")]
        public UserSettingData settings_data;
        /// <summary>
        /// Optional bools default to false, so protobuf-net normally leaves false values off the
        /// wire and they read back as false.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"has_init_rv_location")]
        public bool has_init_rv_location;
        /// <summary>
        /// jet_lag is an int with no range limit here.
        /// </summary>
        [ProtoMember(17, IsRequired = false, Name = @"jet_lag")]
        public int jet_lag;
        [ProtoMember(18, IsRequired = false, Name = @"chat_collected_messages")]
        public UserChatCollectedData chat_collected_messages;
        [ProtoMember(19, IsRequired = false, Name = @"should_sync_inventory")]
        public bool should_sync_inventory;
        [ProtoMember(20, IsRequired = false, Name = @"faction_fights")]
        public UserFactionFightsData faction_fights;
        [ProtoMember(21, IsRequired = false, Name = @"tutorial")]
        public UserTutorialData tutorial;
        /// <summary>
        /// victory_count, notifications_register_count and sessions_count are optional ints, so
        /// zero values are usually not written and read back as 0.
        /// </summary>
        [ProtoMember(22, IsRequired = false, Name = @"victory_count")]
        public int victory_count;
        [ProtoMember(23, IsRequired = false, Name = @"notifications_register_count")]
        public int notifications_register_count;
        [ProtoMember(24, IsRequired = false, Name = @"sessions_count")]
        public int sessions_count;
        [ProtoMember(25, IsRequired = false, Name = @"analytics")]
        public UserAnalyticsData analytics;
        /// <summary>
        /// rate_this_app_appear_count and rate_this_app_data are stored independently; nothing here
        /// keeps the count equal to the list length.
        /// </summary>
        [ProtoMember(26, IsRequired = false, Name = @"rate_this_app_appear_count")]
        public int rate_this_app_appear_count;
        [ProtoMember(27, IsRequired = false, Name = @"rate_this_app_data")]
        public List<RateThisAppCycleData> rate_this_app_data;
        /// <summary>
        /// show_me_to_others_players and hide_me_from_other_players are separate fields, and
        /// nothing here stops both from being true at once.
        /// </summary>
        [ProtoMember(28, IsRequired = false, Name = @"show_me_to_others_players")]
        public bool show_me_to_others_players;
        [ProtoMember(29, IsRequired = false, Name = @"hide_me_from_other_players")]
        public bool hide_me_from_other_players;
        [ProtoMember(30, IsRequired = false, Name = @"cheat_data")]
        public List<CheatData> cheat_data;
        [ProtoMember(31, IsRequired = false, Name = @"dr_data")]
        public List<UserInfluenceData> dr_data;
        /// <summary>
        /// user_email is optional and may be null; user_email_sent is a separate flag that this
        /// type does not tie to it.
        /// </summary>
        [ProtoMember(32, IsRequired = false, Name = @"user_email")]
        public string user_email;
        [ProtoMember(33, IsRequired = false, Name = @"user_email_sent")]
        public bool user_email_sent;
        /// <summary>
        /// The output is a flat sequence: nested messages add their own braces and lines inline
        /// with no extra indentation, so a full dump can span many lines.
        /// </summary>
        public override string ToString()
        {
            var result = "{\n";
            result = result + "version" + ":";
            result = result + " " + version;
            result = result + "\n";
            result = result + "shop_data" + ":";
            // Nested messages are not null-checked; a missing one prints as an empty value, e.g.
            // "troop_data: ".
            result = result + " " + shop_data;
            result = result + "\n";
            result = result + "hq_data" + ":";
            result = result + " " + hq_data;
            result = result + "\n";
            result = result + "troop_data" + ":";
            result = result + " " + troop_data;
            result = result + "\n";
            result = result + "territories_data" + ":";
            result = result + " " + territories_data;
            result = result + "\n";
            result = result + "xp_data" + ":";
            result = result + " " + xp_data;
            result = result + "\n";
            result = result + "ip_data" + ":";
            result = result + " " + ip_data;
            result = result + "\n";
            result = result + "last_grade_seen" + ":";
            result = result + " " + last_grade_seen;
            result = result + "\n";
            result = result + "last_known_night_attack_timestamp" + ":";
            result = result + " " + last_known_night_attack_timestamp;
            result = result + "\n";
            // Only the four list fields get a null check; an empty list still prints its name
            // followed by "[" and "]" lines.
            if (null != defeated_boss_indices) {
                result = result + "defeated_boss_indices" + ":[\n";
                foreach (var val in defeated_boss_indices) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "quests_data" + ":";
            result = result + " " + quests_data;
            result = result + "\n";
            result = result + "contextual_hints_data" + ":";
            result = result + " " + contextual_hints_data;
            result = result + "\n";
            result = result + "location_data" + ":";
            result = result + " " + location_data;
            result = result + "\n";
            result = result + "username" + ":";
            // A null username prints as "username: ".
            result = result + " " + username;
            result = result + "\n";
            result = result + "settings_data" + ":";
            result = result + " " + settings_data;
            result = result + "\n";
            result = result + "has_init_rv_location" + ":";
            // Bools concatenate as "True" or "False".
            result = result + " " + has_init_rv_location;
            result = result + "\n";
            result = result + "jet_lag" + ":";
            result = result + " " + jet_lag;
            result = result + "\n";
            result = result + "chat_collected_messages" + ":";
            result = result + " " + chat_collected_messages;
            result = result + "\n";
            result = result + "should_sync_inventory" + ":";
            result = result + " " + should_sync_inventory;
            result = result + "\n";
            result = result + "faction_fights" + ":";
            result = result + " " + faction_fights;
            result = result + "\n";
            result = result + "tutorial" + ":";
            result = result + " " + tutorial;
            result = result + "\n";
            result = result + "victory_count" + ":";
            result = result + " " + victory_count;
            result = result + "\n";
            result = result + "notifications_register_count" + ":";
            result = result + " " + notifications_register_count;
            result = result + "\n";
            result = result + "sessions_count" + ":";
            result = result + " " + sessions_count;
            result = result + "\n";
            result = result + "analytics" + ":";
            result = result + " " + analytics;
            result = result + "\n";
            result = result + "rate_this_app_appear_count" + ":";
            result = result + " " + rate_this_app_appear_count;
            result = result + "\n";
            // rate_this_app_data sits between the appear count and the visibility flags, following
            // tag order rather than grouping by type.
            if (null != rate_this_app_data) {
                result = result + "rate_this_app_data" + ":[\n";
                foreach (var val in rate_this_app_data) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "show_me_to_others_players" + ":";
            result = result + " " + show_me_to_others_players;
            result = result + "\n";
            result = result + "hide_me_from_other_players" + ":";
            result = result + " " + hide_me_from_other_players;
            result = result + "\n";
            if (null != cheat_data) {
                result = result + "cheat_data" + ":[\n";
                foreach (var val in cheat_data) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            // dr_data is printed after cheat_data, matching tags 30 and 31.
            if (null != dr_data) {
                result = result + "dr_data" + ":[\n";
                foreach (var val in dr_data) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "user_email" + ":";
            result = result + " " + user_email;
            result = result + "\n";
            result = result + "user_email_sent" + ":";
            result = result + " " + user_email_sent;
            result = result + "\n";
            // The closing brace is always appended, so even an all-default object yields a
            // complete block.
            result = result + "}\n";
            return result;
        }
    }
}
