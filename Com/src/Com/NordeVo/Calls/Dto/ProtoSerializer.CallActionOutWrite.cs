/*
 * Serializes one CallActionOut object into the protobuf wire format through a protobuf-net
 * ProtoWriter, writing fields in ascending field-number order. The action type goes first as field
 * 1 and only accepts a fixed set of enum values. The success flag follows as field 2, then an
 * optional error sub-message (field 3) and an optional action id string (field 4). After those
 * come up to sixty optional payload sub-messages numbered from 500 to 564. Each payload is written
 * only when it is non-null, and each nested object is handed to another Write overload of this
 * class, chosen by the field's compile-time type, between a StartSubItem/EndSubItem pair on the
 * same writer.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Com.NordeVo.Calls.Dto
{
    public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes the members of a onto b as protobuf fields; b must be positioned where this
        /// message's body belongs, because the method writes no length or end marker of its own. A
        /// caller that nests this message opens and closes the surrounding sub-item itself, the
        /// same way this method does for its own payload fields. Passing a null a fails on the
        /// GetType call below with a NullReferenceException before anything reaches b.
        /// </summary>
        private static void Write(CallActionOut a, ProtoWriter b)
        {
            // The check compares against the exact runtime type, so a subclass instance is
            // rejected even though it is assignable to CallActionOut; only the members of
            // CallActionOut itself are known to this writer.
            if (((object)a).GetType() != (typeof(CallActionOut)))
            {
                // This throws, so nothing is written for a subtype instance and b is left
                // untouched.
                TypeModel.ThrowUnexpectedSubtype(typeof(CallActionOut), ((object)a).GetType());
            }
            // Field 1 is written unconditionally: every serialized CallActionOut carries an action
            // type, even when every payload field below is null.
            var action_type = a.action_type;
            // The header is emitted before the switch validates the value, so an unrecognized
            // value still leaves the field-1 tag byte 0x08 in the writer when the default branch
            // throws; output produced up to that point cannot be used. The tag byte is (1 << 3) |
            // 0 for a varint field.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            // The switch accepts only the listed enum values and writes each one as its own
            // integer, so the wire value always equals the enum's numeric value. The accepted
            // values run from 1 to 9, then 11, 12, and 15 through 65; 0, 10, 13, 14, any negative
            // number and anything above 65 fall to the default branch.
            switch (action_type)
            {
                // Worked example: an action_type of 23 reaches its case and produces the bytes
                // 0x08 0x17, the field-1 tag followed by a one-byte varint. All accepted values
                // are below 128, so field 1 always takes exactly two bytes.
                case (ActionType)1:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case (ActionType)2:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case (ActionType)3:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case (ActionType)4:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case (ActionType)5:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case (ActionType)6:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case (ActionType)7:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                case (ActionType)8:
                    ProtoWriter.WriteInt32(8, b);
                    break;
                case (ActionType)9:
                    ProtoWriter.WriteInt32(9, b);
                    break;
                // Value 10 has no case, so an ActionType holding 10 is rejected by the default
                // branch rather than written.
                case (ActionType)11:
                    ProtoWriter.WriteInt32(11, b);
                    break;
                case (ActionType)12:
                    ProtoWriter.WriteInt32(12, b);
                    break;
                // Values 13 and 14 are skipped as well; the sequence resumes at 15 and then
                // continues without gaps up to 65.
                case (ActionType)15:
                    ProtoWriter.WriteInt32(15, b);
                    break;
                case (ActionType)16:
                    ProtoWriter.WriteInt32(16, b);
                    break;
                case (ActionType)17:
                    ProtoWriter.WriteInt32(17, b);
                    break;
                case (ActionType)18:
                    ProtoWriter.WriteInt32(18, b);
                    break;
                case (ActionType)19:
                    ProtoWriter.WriteInt32(19, b);
                    break;
                case (ActionType)20:
                    ProtoWriter.WriteInt32(20, b);
                    break;
                case (ActionType)21:
                    ProtoWriter.WriteInt32(21, b);
                    break;
                case (ActionType)22:
                    ProtoWriter.WriteInt32(22, b);
                    break;
                case (ActionType)23:
                    ProtoWriter.WriteInt32(23, b);
                    break;
                case (ActionType)24:
                    ProtoWriter.WriteInt32(24, b);
                    break;
                case (ActionType)25:
                    ProtoWriter.WriteInt32(25, b);
                    break;
                case (ActionType)26:
                    ProtoWriter.WriteInt32(26, b);
                    break;
                case (ActionType)27:
                    ProtoWriter.WriteInt32(27, b);
                    break;
                case (ActionType)28:
                    ProtoWriter.WriteInt32(28, b);
                    break;
                case (ActionType)29:
                    ProtoWriter.WriteInt32(29, b);
                    break;
                case (ActionType)30:
                    ProtoWriter.WriteInt32(30, b);
                    break;
                case (ActionType)31:
                    ProtoWriter.WriteInt32(31, b);
                    break;
                case (ActionType)32:
                    ProtoWriter.WriteInt32(32, b);
                    break;
                case (ActionType)33:
                    ProtoWriter.WriteInt32(33, b);
                    break;
                case (ActionType)34:
                    ProtoWriter.WriteInt32(34, b);
                    break;
                case (ActionType)35:
                    ProtoWriter.WriteInt32(35, b);
                    break;
                case (ActionType)36:
                    ProtoWriter.WriteInt32(36, b);
                    break;
                case (ActionType)37:
                    ProtoWriter.WriteInt32(37, b);
                    break;
                case (ActionType)38:
                    ProtoWriter.WriteInt32(38, b);
                    break;
                case (ActionType)39:
                    ProtoWriter.WriteInt32(39, b);
                    break;
                case (ActionType)40:
                    ProtoWriter.WriteInt32(40, b);
                    break;
                case (ActionType)41:
                    ProtoWriter.WriteInt32(41, b);
                    break;
                case (ActionType)42:
                    ProtoWriter.WriteInt32(42, b);
                    break;
                case (ActionType)43:
                    ProtoWriter.WriteInt32(43, b);
                    break;
                case (ActionType)44:
                    ProtoWriter.WriteInt32(44, b);
                    break;
                case (ActionType)45:
                    ProtoWriter.WriteInt32(45, b);
                    break;
                case (ActionType)46:
                    ProtoWriter.WriteInt32(46, b);
                    break;
                case (ActionType)47:
                    ProtoWriter.WriteInt32(47, b);
                    break;
                case (ActionType)48:
                    ProtoWriter.WriteInt32(48, b);
                    break;
                case (ActionType)49:
                    ProtoWriter.WriteInt32(49, b);
                    break;
                case (ActionType)50:
                    ProtoWriter.WriteInt32(50, b);
                    break;
                case (ActionType)51:
                    ProtoWriter.WriteInt32(51, b);
                    break;
                case (ActionType)52:
                    ProtoWriter.WriteInt32(52, b);
                    break;
                case (ActionType)53:
                    ProtoWriter.WriteInt32(53, b);
                    break;
                case (ActionType)54:
                    ProtoWriter.WriteInt32(54, b);
                    break;
                case (ActionType)55:
                    ProtoWriter.WriteInt32(55, b);
                    break;
                case (ActionType)56:
                    ProtoWriter.WriteInt32(56, b);
                    break;
                case (ActionType)57:
                    ProtoWriter.WriteInt32(57, b);
                    break;
                case (ActionType)58:
                    ProtoWriter.WriteInt32(58, b);
                    break;
                case (ActionType)59:
                    ProtoWriter.WriteInt32(59, b);
                    break;
                case (ActionType)60:
                    ProtoWriter.WriteInt32(60, b);
                    break;
                case (ActionType)61:
                    ProtoWriter.WriteInt32(61, b);
                    break;
                case (ActionType)62:
                    ProtoWriter.WriteInt32(62, b);
                    break;
                case (ActionType)63:
                    ProtoWriter.WriteInt32(63, b);
                    break;
                case (ActionType)64:
                    ProtoWriter.WriteInt32(64, b);
                    break;
                // 65 is the highest accepted value; adding a new enum member above it needs a
                // matching case here, or serializing it throws.
                case (ActionType)65:
                    ProtoWriter.WriteInt32(65, b);
                    break;
                default:
                    // ThrowEnumException reports the unexpected enum value and throws, so the
                    // break after it is not reached and none of the later fields are written.
                    ProtoWriter.ThrowEnumException(b, (object)action_type);
                    break;
            }
            // Field 2 is written even when success is false. For example, false produces 0x10 0x00
            // and true produces 0x10 0x01, where 0x10 is (2 << 3) | 0.
            var success = a.success;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteBoolean(success, b);
            // error is optional: a null value omits field 3 entirely, so a reader sees no field
            // rather than an empty error.
            var error = a.error;
            if (error != null)
            {
                // Field 3 uses the length-delimited wire type, giving the tag byte (3 << 3) | 2 =
                // 0x1A, followed by the nested message's length and bytes.
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                // StartSubItem opens a length-prefixed block for the nested object and returns a
                // token that identifies it. The token must be handed back to EndSubItem on the
                // same writer after the nested fields are written.
                var token_3 = ProtoWriter.StartSubItem((object)error, b);
                // Overload resolution picks the Write method for error's compile-time type, which
                // writes only the nested message's fields into the open block.
                Write(error, b);
                // Closing with the matching token finishes the nested block's length; skipping
                // this call or closing blocks out of order leaves the nested bytes without a
                // correct length.
                ProtoWriter.EndSubItem(token_3, b);
            }
            // action_id is a plain string field and is omitted when null. An empty string is still
            // written, as the tag 0x22 followed by a zero length.
            var action_id = a.action_id;
            if (action_id != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                // The string is written UTF-8 encoded behind a varint length. For example, "ab"
                // becomes 0x22 0x02 0x61 0x62, where 0x22 is (4 << 3) | 2.
                ProtoWriter.WriteString(action_id, b);
            }
            // Payload fields begin at number 500, leaving 5 through 499 unused by this writer.
            // Every payload below follows the same pattern: read once into a local, skip on null,
            // otherwise write a length-delimited sub-message.
            var get_token = a.get_token;
            if (get_token != null)
            {
                // Field numbers from 16 upward need a two-byte tag. Here (500 << 3) | 2 = 4002,
                // which encodes as the varint bytes 0xA2 0x1F. A non-null payload whose own Write
                // emits nothing still costs three bytes: those two plus a zero length.
                ProtoWriter.WriteFieldHeader(500, WireType.String, b);
                // This block uses the name token_1 and later blocks reuse token_2. Each local is
                // scoped to its own if block, so the repeated names do not collide and each token
                // is closed before the next block opens.
                var token_1 = ProtoWriter.StartSubItem((object)get_token, b);
                Write(get_token, b);
                ProtoWriter.EndSubItem(token_1, b);
            }
            // Field 501 is not written by this method, so the numbering jumps from 500 to 502. The
            // tag for 502 is (502 << 3) | 2 = 4018, encoded as 0xB2 0x1F.
            var get_territories = a.get_territories;
            if (get_territories != null)
            {
                ProtoWriter.WriteFieldHeader(502, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_territories, b);
                Write(get_territories, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // No check ties a payload to action_type or limits how many payloads are set. Every
            // non-null payload is written, in this fixed order, whatever the action type says.
            var get_dbs = a.get_dbs;
            if (get_dbs != null)
            {
                ProtoWriter.WriteFieldHeader(503, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_dbs, b);
                Write(get_dbs, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var init_game = a.init_game;
            if (init_game != null)
            {
                ProtoWriter.WriteFieldHeader(504, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)init_game, b);
                Write(init_game, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_zombie_night_attacks = a.get_zombie_night_attacks;
            if (get_zombie_night_attacks != null)
            {
                ProtoWriter.WriteFieldHeader(505, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_zombie_night_attacks, b);
                Write(get_zombie_night_attacks, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_scouted_territory_result = a.get_scouted_territory_result;
            if (get_scouted_territory_result != null)
            {
                ProtoWriter.WriteFieldHeader(506, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_scouted_territory_result, b);
                Write(get_scouted_territory_result, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var attack_hostile_territory = a.attack_hostile_territory;
            if (attack_hostile_territory != null)
            {
                ProtoWriter.WriteFieldHeader(507, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)attack_hostile_territory, b);
                Write(attack_hostile_territory, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Field 508 is followed by 510, so 509 is another number this writer never emits.
            var set_troop_army = a.set_troop_army;
            if (set_troop_army != null)
            {
                ProtoWriter.WriteFieldHeader(508, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_troop_army, b);
                Write(set_troop_army, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_troop_level = a.set_troop_level;
            if (set_troop_level != null)
            {
                ProtoWriter.WriteFieldHeader(510, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_troop_level, b);
                Write(set_troop_level, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // After field 511 the next payload is 514, so 512 and 513 are not written here.
            var set_building_level = a.set_building_level;
            if (set_building_level != null)
            {
                ProtoWriter.WriteFieldHeader(511, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_building_level, b);
                Write(set_building_level, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_xp_level = a.set_xp_level;
            if (set_xp_level != null)
            {
                ProtoWriter.WriteFieldHeader(514, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_xp_level, b);
                Write(set_xp_level, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_rv_level = a.set_rv_level;
            if (set_rv_level != null)
            {
                ProtoWriter.WriteFieldHeader(515, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_rv_level, b);
                Write(set_rv_level, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var attack_zombie_task = a.attack_zombie_task;
            if (attack_zombie_task != null)
            {
                ProtoWriter.WriteFieldHeader(516, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)attack_zombie_task, b);
                Write(attack_zombie_task, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_daily_rewards = a.get_daily_rewards;
            if (get_daily_rewards != null)
            {
                ProtoWriter.WriteFieldHeader(517, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_daily_rewards, b);
                Write(get_daily_rewards, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var link_social_id = a.link_social_id;
            if (link_social_id != null)
            {
                ProtoWriter.WriteFieldHeader(518, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)link_social_id, b);
                Write(link_social_id, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_backup = a.get_backup;
            if (get_backup != null)
            {
                ProtoWriter.WriteFieldHeader(519, WireType.String, b);
                // As with every other payload, the token returned here belongs to this block alone
                // and is passed straight to EndSubItem after the nested Write returns.
                var token_2 = ProtoWriter.StartSubItem((object)get_backup, b);
                Write(get_backup, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_new_tasks = a.get_new_tasks;
            if (get_new_tasks != null)
            {
                ProtoWriter.WriteFieldHeader(520, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_new_tasks, b);
                Write(get_new_tasks, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var verify_iap = a.verify_iap;
            if (verify_iap != null)
            {
                ProtoWriter.WriteFieldHeader(521, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)verify_iap, b);
                Write(verify_iap, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_leaderboard_local = a.get_leaderboard_local;
            if (get_leaderboard_local != null)
            {
                ProtoWriter.WriteFieldHeader(522, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_leaderboard_local, b);
                Write(get_leaderboard_local, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_leaderboard_grade = a.get_leaderboard_grade;
            if (get_leaderboard_grade != null)
            {
                ProtoWriter.WriteFieldHeader(523, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_leaderboard_grade, b);
                Write(get_leaderboard_grade, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_leaderboard_world = a.get_leaderboard_world;
            if (get_leaderboard_world != null)
            {
                ProtoWriter.WriteFieldHeader(524, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_leaderboard_world, b);
                Write(get_leaderboard_world, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Fields 525 through 539 follow one another without gaps, each using the same null
            // check and sub-item pattern.
            var init_rv_location = a.init_rv_location;
            if (init_rv_location != null)
            {
                ProtoWriter.WriteFieldHeader(525, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)init_rv_location, b);
                Write(init_rv_location, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var start_enemy_timer = a.start_enemy_timer;
            if (start_enemy_timer != null)
            {
                ProtoWriter.WriteFieldHeader(526, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)start_enemy_timer, b);
                Write(start_enemy_timer, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Field numbers here are not in the same order as the enum cases above: a payload's
            // field number and any action type value are independent numbers in this writer.
            var get_zombie_nests_attacks = a.get_zombie_nests_attacks;
            if (get_zombie_nests_attacks != null)
            {
                ProtoWriter.WriteFieldHeader(527, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_zombie_nests_attacks, b);
                Write(get_zombie_nests_attacks, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_scouted_territory_result_tutorial = a.get_scouted_territory_result_tutorial;
            if (get_scouted_territory_result_tutorial != null)
            {
                ProtoWriter.WriteFieldHeader(528, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_scouted_territory_result_tutorial, b);
                Write(get_scouted_territory_result_tutorial, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var attack_hostile_territory_tutorial = a.attack_hostile_territory_tutorial;
            if (attack_hostile_territory_tutorial != null)
            {
                ProtoWriter.WriteFieldHeader(529, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)attack_hostile_territory_tutorial, b);
                Write(attack_hostile_territory_tutorial, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_username = a.set_username;
            if (set_username != null)
            {
                ProtoWriter.WriteFieldHeader(530, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_username, b);
                Write(set_username, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_backup = a.set_backup;
            if (set_backup != null)
            {
                ProtoWriter.WriteFieldHeader(531, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_backup, b);
                Write(set_backup, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var activate_install = a.activate_install;
            if (activate_install != null)
            {
                ProtoWriter.WriteFieldHeader(532, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)activate_install, b);
                Write(activate_install, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_faction_chat = a.get_faction_chat;
            if (get_faction_chat != null)
            {
                ProtoWriter.WriteFieldHeader(533, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_faction_chat, b);
                Write(get_faction_chat, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var put_faction_message = a.put_faction_message;
            if (put_faction_message != null)
            {
                ProtoWriter.WriteFieldHeader(534, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)put_faction_message, b);
                Write(put_faction_message, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_sectors = a.get_sectors;
            if (get_sectors != null)
            {
                ProtoWriter.WriteFieldHeader(535, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_sectors, b);
                Write(get_sectors, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_factions = a.get_factions;
            if (get_factions != null)
            {
                ProtoWriter.WriteFieldHeader(536, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_factions, b);
                Write(get_factions, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var quit_faction = a.quit_faction;
            if (quit_faction != null)
            {
                ProtoWriter.WriteFieldHeader(537, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)quit_faction, b);
                Write(quit_faction, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var exclude_faction_member = a.exclude_faction_member;
            if (exclude_faction_member != null)
            {
                ProtoWriter.WriteFieldHeader(538, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)exclude_faction_member, b);
                Write(exclude_faction_member, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var edit_faction = a.edit_faction;
            if (edit_faction != null)
            {
                ProtoWriter.WriteFieldHeader(539, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)edit_faction, b);
                Write(edit_faction, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Field 540 is skipped; the numbering goes from 539 directly to 541.
            var player_send_faction_candidature = a.player_send_faction_candidature;
            if (player_send_faction_candidature != null)
            {
                ProtoWriter.WriteFieldHeader(541, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)player_send_faction_candidature, b);
                Write(player_send_faction_candidature, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_faction_member_role = a.set_faction_member_role;
            if (set_faction_member_role != null)
            {
                ProtoWriter.WriteFieldHeader(542, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_faction_member_role, b);
                Write(set_faction_member_role, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var answer_to_faction_invitation = a.answer_to_faction_invitation;
            if (answer_to_faction_invitation != null)
            {
                ProtoWriter.WriteFieldHeader(543, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)answer_to_faction_invitation, b);
                Write(answer_to_faction_invitation, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var answer_to_faction_application = a.answer_to_faction_application;
            if (answer_to_faction_application != null)
            {
                ProtoWriter.WriteFieldHeader(544, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)answer_to_faction_application, b);
                Write(answer_to_faction_application, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var faction_send_player_invitation = a.faction_send_player_invitation;
            if (faction_send_player_invitation != null)
            {
                ProtoWriter.WriteFieldHeader(545, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)faction_send_player_invitation, b);
                Write(faction_send_player_invitation, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_faction_vehicle = a.set_faction_vehicle;
            if (set_faction_vehicle != null)
            {
                ProtoWriter.WriteFieldHeader(546, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_faction_vehicle, b);
                Write(set_faction_vehicle, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var search_factions = a.search_factions;
            if (search_factions != null)
            {
                ProtoWriter.WriteFieldHeader(547, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)search_factions, b);
                Write(search_factions, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_my_sectors = a.get_my_sectors;
            if (get_my_sectors != null)
            {
                ProtoWriter.WriteFieldHeader(548, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_my_sectors, b);
                Write(get_my_sectors, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_sector_details = a.get_sector_details;
            if (get_sector_details != null)
            {
                ProtoWriter.WriteFieldHeader(549, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_sector_details, b);
                Write(get_sector_details, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Fields 541 through 564 are contiguous, so the only gaps in the payload range are
            // 501, 509, 512, 513 and 540.
            var sync_inventory = a.sync_inventory;
            if (sync_inventory != null)
            {
                ProtoWriter.WriteFieldHeader(550, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)sync_inventory, b);
                Write(sync_inventory, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var start_faction_sector_war = a.start_faction_sector_war;
            if (start_faction_sector_war != null)
            {
                ProtoWriter.WriteFieldHeader(551, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)start_faction_sector_war, b);
                Write(start_faction_sector_war, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_troop_army_on_sector = a.set_troop_army_on_sector;
            if (set_troop_army_on_sector != null)
            {
                ProtoWriter.WriteFieldHeader(552, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_troop_army_on_sector, b);
                Write(set_troop_army_on_sector, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_faction_fights_history = a.get_faction_fights_history;
            if (get_faction_fights_history != null)
            {
                ProtoWriter.WriteFieldHeader(553, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_faction_fights_history, b);
                Write(get_faction_fights_history, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var set_linear_tuto_complete = a.set_linear_tuto_complete;
            if (set_linear_tuto_complete != null)
            {
                ProtoWriter.WriteFieldHeader(554, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)set_linear_tuto_complete, b);
                Write(set_linear_tuto_complete, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_factions_world_leaderboard = a.get_factions_world_leaderboard;
            if (get_factions_world_leaderboard != null)
            {
                ProtoWriter.WriteFieldHeader(555, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_factions_world_leaderboard, b);
                Write(get_factions_world_leaderboard, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_faction_fight_result = a.get_faction_fight_result;
            if (get_faction_fight_result != null)
            {
                ProtoWriter.WriteFieldHeader(556, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_faction_fight_result, b);
                Write(get_faction_fight_result, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // A null payload costs nothing on the wire, so a message that sets only one payload
            // carries just fields 1, 2, any error or action id, and that one length-delimited
            // block.
            var send_analytics = a.send_analytics;
            if (send_analytics != null)
            {
                ProtoWriter.WriteFieldHeader(557, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)send_analytics, b);
                Write(send_analytics, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var send_single_reward_message = a.send_single_reward_message;
            if (send_single_reward_message != null)
            {
                ProtoWriter.WriteFieldHeader(558, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)send_single_reward_message, b);
                Write(send_single_reward_message, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_my_faction_members = a.get_my_faction_members;
            if (get_my_faction_members != null)
            {
                ProtoWriter.WriteFieldHeader(559, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_my_faction_members, b);
                Write(get_my_faction_members, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Each nested Write call returns before EndSubItem runs. If it throws, the block stays
            // open and b holds partial output from this point on.
            var get_near_by_users = a.get_near_by_users;
            if (get_near_by_users != null)
            {
                ProtoWriter.WriteFieldHeader(560, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_near_by_users, b);
                Write(get_near_by_users, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var get_local_chat = a.get_local_chat;
            if (get_local_chat != null)
            {
                ProtoWriter.WriteFieldHeader(561, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_local_chat, b);
                Write(get_local_chat, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var put_local_chat_message = a.put_local_chat_message;
            if (put_local_chat_message != null)
            {
                ProtoWriter.WriteFieldHeader(562, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)put_local_chat_message, b);
                Write(put_local_chat_message, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            var report_local_chat_message = a.report_local_chat_message;
            if (report_local_chat_message != null)
            {
                ProtoWriter.WriteFieldHeader(563, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)report_local_chat_message, b);
                Write(report_local_chat_message, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
            // Field 564 is the last one written; its tag (564 << 3) | 2 = 4514 encodes as 0xA2
            // 0x23. The method then returns without any terminator, leaving the message's end to
            // the caller's framing.
            var get_events = a.get_events;
            if (get_events != null)
            {
                ProtoWriter.WriteFieldHeader(564, WireType.String, b);
                var token_2 = ProtoWriter.StartSubItem((object)get_events, b);
                Write(get_events, b);
                ProtoWriter.EndSubItem(token_2, b);
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
