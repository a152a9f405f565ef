/*
 * Encodes a Quest object into protobuf wire format through a ProtoWriter, as one part of the
 * partial ProtoSerializer type model. Fields go out in ascending field-number order. The id, the
 * quest type and the rank are always written. Nested objects, strings and the prerequisite list
 * are written only when they are non-null. Each nested object is wrapped in a
 * StartSubItem/EndSubItem pair around the Write overload for its own type. The writer is the only
 * state passed along, so every call appends to the same output stream in the order the calls are
 * made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection.Emit;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Requires a non-null quest, because the first statement calls quest.GetType() and would throw
    /// NullReferenceException on null. The method writes straight into the writer and returns
    /// nothing, so a throw partway through leaves whatever was already emitted in the stream.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.Quest quest, ProtoBuf.ProtoWriter writer)
    {
        // The type check is exact, so an instance of a class derived from Quest is rejected here
        // rather than being written as a plain Quest.
        if (quest.GetType() != typeof(global::Com.NordeVo.Calls.Dto.Quest))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Quest), quest.GetType());
        int questId = quest.quest_id;
        // Field 1 is written even when questId is 0. A negative id is still encoded as a varint,
        // which takes ten bytes under protobuf's int32 rules.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(questId, writer);
        Com.NordeVo.Calls.Dto.QuestType questType = quest.quest_type;
        // The header for field 2 is emitted before the switch checks the value. An unrecognised
        // value therefore throws only after the header is already in the stream.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        // Each accepted enum value is written as the same integer; for example, QuestType 7
        // becomes varint 7. Only the values 1 through 23 are accepted, so 0, 24 or any other cast
        // value falls through to the default branch.
        switch (questType)
        {
            case (Com.NordeVo.Calls.Dto.QuestType)1: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)2: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)3: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)4: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)5: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)6: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)7: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)8: ProtoBuf.ProtoWriter.WriteInt32(8, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)9: ProtoBuf.ProtoWriter.WriteInt32(9, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)10: ProtoBuf.ProtoWriter.WriteInt32(10, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)11: ProtoBuf.ProtoWriter.WriteInt32(11, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)12: ProtoBuf.ProtoWriter.WriteInt32(12, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)13: ProtoBuf.ProtoWriter.WriteInt32(13, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)14: ProtoBuf.ProtoWriter.WriteInt32(14, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)15: ProtoBuf.ProtoWriter.WriteInt32(15, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)16: ProtoBuf.ProtoWriter.WriteInt32(16, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)17: ProtoBuf.ProtoWriter.WriteInt32(17, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)18: ProtoBuf.ProtoWriter.WriteInt32(18, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)19: ProtoBuf.ProtoWriter.WriteInt32(19, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)20: ProtoBuf.ProtoWriter.WriteInt32(20, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)21: ProtoBuf.ProtoWriter.WriteInt32(21, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)22: ProtoBuf.ProtoWriter.WriteInt32(22, writer); break;
            case (Com.NordeVo.Calls.Dto.QuestType)23: ProtoBuf.ProtoWriter.WriteInt32(23, writer); break;
            // This is reached for any value outside 1..23 and throws instead of writing a number.
            // The quest is never serialized with an out-of-range type.
            default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, questType); break;
        }
        // Nested messages use the length-delimited wire type. StartSubItem opens a frame whose
        // length is settled by EndSubItem, and the token returned by StartSubItem must be the one
        // passed back to EndSubItem. When the reference is null, the field is left out of the
        // output entirely.
        if (quest.quest_desc != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_desc, writer);
            // The cast makes overload resolution pick the Write method for Description, so the
            // nested object's fields are written inside the open frame.
            Write(((Com.NordeVo.Calls.Dto.Description)quest.quest_desc), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 4 follows the same null-skip and sub-item framing as field 3, using the Wallet
        // overload for its contents.
        if (quest.earnings != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.earnings, writer);
            Write(((Com.NordeVo.Calls.Dto.Wallet)quest.earnings), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 5 is written unconditionally, like field 1, so a rank of 0 still produces a header
        // and a one-byte value.
        int rank = quest.rank;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(rank, writer);
        // A null list and an empty list give the same result: nothing is written for field 100.
        if (quest.prerequisite_quest_ids != null)
        {
            List<int> prerequisiteIds = quest.prerequisite_quest_ids;
            // The list is written unpacked, with a separate header for every element, and
            // duplicates are written as they occur. For example, [3, 8] becomes header(100), 3,
            // header(100), 8. The tag (100 << 3) | 0 = 800 takes two varint bytes, 0xA0 0x06, so
            // each element costs at least three bytes.
            foreach (int prerequisiteId in prerequisiteIds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(prerequisiteId, writer);
            }
        }
        // Only null is skipped. An empty string is non-null, so it is still written as field 201
        // with a zero length.
        if (quest.achievement_id_gc != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(201, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(quest.achievement_id_gc, writer);
        }
        // Field 202 follows the same rule as 201, and both strings are written independently when
        // both are set.
        if (quest.achievement_id_gpgs != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(202, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(quest.achievement_id_gpgs, writer);
        }
        // Fields 500 to 521 each hold a different parameter object, and each block checks only its
        // own field. If several are non-null, all of them are written in ascending field order;
        // nothing here limits a quest to one parameter object.
        if (quest.quest_param_count_scout != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(500, ProtoBuf.WireType.String, writer);
            // The tag for field 500 is (500 << 3) | 2 = 4002, which needs two varint bytes before
            // the length prefix. The same holds for every field up to 521.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_scout, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountScout)quest.quest_param_count_scout), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_scout_nest != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(501, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_scout_nest, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountScoutNest)quest.quest_param_count_scout_nest), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_scout_boss != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(502, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_scout_boss, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss)quest.quest_param_count_scout_boss), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 503 uses the same framing as the blocks before it. Each block declares its own
        // token inside its if-scope, so no frame can be closed with another block's token.
        if (quest.quest_param_count_recruit != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(503, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_recruit, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountRecruit)quest.quest_param_count_recruit), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_secured_zone != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(504, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_secured_zone, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountSecuredZone)quest.quest_param_count_secured_zone), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 505 is written only when its object is set. Its contents come from the
        // QuestParamTerritorySize overload.
        if (quest.quest_param_territory_size != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(505, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_territory_size, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamTerritorySize)quest.quest_param_territory_size), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_zombie_type_kill != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(506, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_zombie_type_kill, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountZombieTypeKill)quest.quest_param_count_zombie_type_kill), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_zombie_kill != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(507, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_zombie_kill, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountZombieKill)quest.quest_param_count_zombie_kill), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_nest_kill != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(508, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_nest_kill, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountNestKill)quest.quest_param_count_nest_kill), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 509 follows the same pattern. The cast chooses the QuestParamKillBoss overload, so
        // the nested fields come from that method and not from this one.
        if (quest.quest_param_kill_boss != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(509, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_kill_boss, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamKillBoss)quest.quest_param_kill_boss), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_vehicle_type_build != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(510, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_vehicle_type_build, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild)quest.quest_param_count_vehicle_type_build), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_building_build != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(511, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_building_build, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild)quest.quest_param_count_building_build), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Fields 512 to 516 are consecutive upgrade-parameter blocks. Each is framed and
        // null-checked on its own, so any subset of them may appear in the output.
        if (quest.quest_param_upgrade_vehicle_type != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(512, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_upgrade_vehicle_type, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType)quest.quest_param_upgrade_vehicle_type), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_upgrade_building != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(513, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_upgrade_building, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding)quest.quest_param_upgrade_building), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_upgrade_player != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(514, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_upgrade_player, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer)quest.quest_param_upgrade_player), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_upgrade_rank != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(515, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_upgrade_rank, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamUpgradeRank)quest.quest_param_upgrade_rank), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_upgrade_grade != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(516, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_upgrade_grade, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade)quest.quest_param_upgrade_grade), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Fields 517 and 518 are separate entries, each backed by its own type and Write overload.
        // Setting one has no effect on whether the other is written.
        if (quest.quest_param_count_ip != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(517, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_ip, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountIP)quest.quest_param_count_ip), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (quest.quest_param_count_ip_daily != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(518, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_ip_daily, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountIPDaily)quest.quest_param_count_ip_daily), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 519 is written whenever its object is non-null, even if that object has no set
        // fields inside. In that case only the header and a zero length reach the stream.
        if (quest.quest_param_complete_all_daily_quests != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(519, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_complete_all_daily_quests, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests)quest.quest_param_complete_all_daily_quests), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 520 is the second-to-last block. Like the others, it depends only on its own
        // reference being non-null.
        if (quest.quest_param_count_instant_task != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(520, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_instant_task, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountInstantTask)quest.quest_param_count_instant_task), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 521 is the highest number written, so it closes the message. A new field placed
        // after this block keeps the output in ascending order.
        if (quest.quest_param_count_scout_acceleration != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(521, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(quest.quest_param_count_scout_acceleration, writer);
            Write(((Com.NordeVo.Calls.Dto.QuestParamCountScoutAcceleration)quest.quest_param_count_scout_acceleration), writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
}
