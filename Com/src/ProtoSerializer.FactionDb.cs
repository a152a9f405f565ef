/*
 * Encodes and decodes a faction settings message and the small messages it carries, as static
 * Write and Read overloads on a partial serializer derived from protobuf-net's TypeModel. Each
 * Write pushes an object's members onto a ProtoWriter as tagged wire values. Nested messages are
 * framed with StartSubItem and EndSubItem around a recursive call to the matching Write overload.
 * The Read overloads mirror this by pulling field headers off a ProtoReader until the current
 * message or sub-item ends, merging into the instance passed in and creating one only when none
 * was given, so they never return null. Field numbers and wire types must stay identical between
 * each Write and its Read, or data decodes into the wrong members.
 */
using System;
using Com.NordeVo.Calls.Dto;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Encodes the single target count as field 1. It is written even when zero, so the output
    /// always holds at least two bytes: the header 0x08 (field 1 shifted left three bits, ORed with
    /// Variant wire type 0) and the varint value.
    /// </summary>
    private static void Write(QuestParamCountScoutAcceleration obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted; an instance of a derived type goes to
        // ThrowUnexpectedSubtype rather than being encoded as if it were the base type.
        if(obj.GetType() != typeof(QuestParamCountScoutAcceleration))
        {
            ThrowUnexpectedSubtype(typeof(QuestParamCountScoutAcceleration), obj.GetType());
        }
        int target = obj.target;
        // This is a standard protobuf int32 varint: values 0 to 127 take one byte, 300 takes two
        // (0xAC 0x02), and a negative value is sign-extended to ten bytes.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(target, writer);
    }
    /// <summary>
    /// Reads until ReadFieldHeader returns 0, which marks the end of the enclosing sub-item or
    /// stream. Field 1 overwrites target and any other field is skipped.
    /// </summary>
    private static QuestParamCountScoutAcceleration Read(QuestParamCountScoutAcceleration obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch(field)
            {
                case 1:
                    // Creation sits inside the case so the instance exists, and is registered with
                    // the reader through NoteObject, before the first value is stored into it.
                    if(obj == null)
                    {
                        QuestParamCountScoutAcceleration created = new QuestParamCountScoutAcceleration();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int target = reader.ReadInt32();
                    obj.target = target;
                    break;
                // Unrecognised field numbers are consumed with SkipField so the reader stays
                // aligned on the next header instead of misreading that payload as a new field.
                default:
                    if(obj == null)
                    {
                        QuestParamCountScoutAcceleration created = new QuestParamCountScoutAcceleration();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        // A zero-length payload yields no headers at all. Creating the instance here still returns
        // an object, with target left at 0.
        if(obj == null)
        {
            QuestParamCountScoutAcceleration created = new QuestParamCountScoutAcceleration();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Faction information
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.FactionDb obj, ProtoBuf.ProtoWriter writer)
    {
        // Writes the faction settings in ascending field order, 1 to 20. Fields 1 and 6 to 8 are
        // written unconditionally, and the four role rights blocks and the sector reward only when
        // non-null. Fields 9 to 14 and 17 to 20 are dropped when zero.
        if(obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FactionDb))
        {
            ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FactionDb), obj.GetType());
        }
        // Field 1 is always emitted, so version 0 still costs two bytes (header 0x08 plus value
        // 0x00), and version 150 costs three (0x08 0x96 0x01).
        int version = obj.version;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(version, writer);
        // Each role rights block is a length-delimited sub-message (wire type String). A null role
        // is omitted entirely rather than written as an empty block, so the reader then leaves its
        // own member untouched.
        FactionUserRights leaderRights = obj.leader_role_rights;
        if(leaderRights != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            // StartSubItem opens the length-prefixed frame and returns a token that must be handed
            // to the matching EndSubItem after the nested Write, which closes the frame with its
            // length. Tokens must be closed in reverse order of opening.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(leaderRights, writer);
            Write(leaderRights, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        FactionUserRights lieutenantRights = obj.lieutenant_role_rights;
        if(lieutenantRights != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(lieutenantRights, writer);
            Write(lieutenantRights, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        FactionUserRights memberRights = obj.member_role_rights;
        if(memberRights != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(memberRights, writer);
            Write(memberRights, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        FactionUserRights recruitRights = obj.recruit_role_rights;
        if(recruitRights != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(recruitRights, writer);
            Write(recruitRights, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // The three chat values are always written, unlike the zero-suppressed integers that
        // follow, so an explicit 0 here does reach the reader and overwrites whatever it held.
        int chatMaxNormalMessagesCount = obj.chat_max_normal_messages_count;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(chatMaxNormalMessagesCount, writer);
        int chatNormalRefreshRate = obj.chat_normal_refresh_rate;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(chatNormalRefreshRate, writer);
        int chatFastRefreshRate = obj.chat_fast_refresh_rate;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(chatFastRefreshRate, writer);
        // Zero suppression: with blazon_edition_price_sc at 0, nothing is written for field 9.
        // When the stream is read into an existing FactionDb whose price is 50, the price stays
        // 50; only reading into a new instance yields 0.
        int blazonEditionPriceSc = obj.blazon_edition_price_sc;
        if(blazonEditionPriceSc != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(blazonEditionPriceSc, writer);
        }
        int factionTitleMinChars = obj.faction_title_min_chars;
        if(factionTitleMinChars != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(factionTitleMinChars, writer);
        }
        int factionTitleMaxChars = obj.faction_title_max_chars;
        if(factionTitleMaxChars != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(factionTitleMaxChars, writer);
        }
        int factionDescMinChars = obj.faction_desc_min_chars;
        if(factionDescMinChars != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(factionDescMinChars, writer);
        }
        int factionDescMaxChars = obj.faction_desc_max_chars;
        if(factionDescMaxChars != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(factionDescMaxChars, writer);
        }
        int minTerritories = obj.min_territories_to_access_leaderboard;
        if(minTerritories != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minTerritories, writer);
        }
        // Each reward becomes its own field-15 entry with header byte 122 ((15 << 3) | 2), so
        // three rewards produce three headers and three frames. A null list and an empty list both
        // write nothing, so the reader cannot tell them apart.
        var leaderboardRewards = obj.world_leaderboard_rewards;
        if(leaderboardRewards != null)
        {
            var rewards = leaderboardRewards;
            foreach(FactionWorldLeaderboardReward reward in rewards)
            {
                // The header is repeated for every element because this repeated field is written
                // unpacked, as separate tagged sub-messages.
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                Write(reward, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // From field 16 on, headers no longer fit in one byte: (16 << 3) | 2 is 130, encoded as
        // the two-byte varint 0x82 0x01.
        FactionSectorLeaderReward sectorLeaderRewards = obj.sector_leader_rewards;
        if(sectorLeaderRewards != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(sectorLeaderRewards, writer);
            Write(sectorLeaderRewards, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // The four interval values in fields 17 to 20 follow the same zero suppression as fields 9
        // to 14. Each header takes two bytes; for example, field 17 with Variant wire type is 136,
        // encoded as 0x88 0x01.
        int mySectorsRefreshFreq = obj.get_my_sectors_refresh_freq_secs;
        if(mySectorsRefreshFreq != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(mySectorsRefreshFreq, writer);
        }
        int sectorsErrorRecallFreq = obj.get_sectors_error_recall_freq_secs;
        if(sectorsErrorRecallFreq != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(sectorsErrorRecallFreq, writer);
        }
        int mySectorsErrorRecallFreq = obj.get_my_sectors_error_recall_freq_secs;
        if(mySectorsErrorRecallFreq != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(mySectorsErrorRecallFreq, writer);
        }
        int myFactionMembersRecallFreq = obj.get_my_faction_members_recall_freq_secs;
        if(myFactionMembersRecallFreq != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(myFactionMembersRecallFreq, writer);
        }
    }
    /// <summary>
    /// Decodes a FactionDb by merging into obj. Fields present in the stream overwrite or extend
    /// obj, and absent fields keep obj's current values. Fields may arrive in any order or more
    /// than once, and for scalars the last occurrence wins.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.FactionDb Read(Com.NordeVo.Calls.Dto.FactionDb obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch(field)
            {
                case 1:
                    // Every case repeats this lazy creation because the first header to arrive may
                    // be any field. Whichever case runs first creates and registers the instance,
                    // and later cases find it non-null.
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // A Variant int32 read. Like the other scalar cases, it overwrites without
                    // comparing to the current value.
                    int version = reader.ReadInt32();
                    obj.version = version;
                    break;
                case 2:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The current rights object is passed to the nested Read so an existing
                    // instance can be filled in. The result is assigned back only when non-null,
                    // which also covers the case where the member was null before.
                    FactionUserRights leaderRights = obj.leader_role_rights;
                    // The reader's StartSubItem consumes the length prefix and bounds the nested
                    // Read to that many bytes, so its ReadFieldHeader returns 0 at the frame end.
                    // EndSubItem then restores the outer bound and must receive this same token.
                    ProtoBuf.SubItemToken leaderToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    FactionUserRights leaderRead = Read(leaderRights, reader);
                    ProtoBuf.ProtoReader.EndSubItem(leaderToken, reader);
                    FactionUserRights leaderResult = leaderRead;
                    if(leaderResult != null)
                    {
                        obj.leader_role_rights = leaderResult;
                    }
                    break;
                case 3:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    FactionUserRights lieutenantRights = obj.lieutenant_role_rights;
                    ProtoBuf.SubItemToken lieutenantToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    FactionUserRights lieutenantRead = Read(lieutenantRights, reader);
                    ProtoBuf.ProtoReader.EndSubItem(lieutenantToken, reader);
                    FactionUserRights lieutenantResult = lieutenantRead;
                    if(lieutenantResult != null)
                    {
                        obj.lieutenant_role_rights = lieutenantResult;
                    }
                    break;
                case 4:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    FactionUserRights memberRights = obj.member_role_rights;
                    ProtoBuf.SubItemToken memberToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    FactionUserRights memberRead = Read(memberRights, reader);
                    ProtoBuf.ProtoReader.EndSubItem(memberToken, reader);
                    FactionUserRights memberResult = memberRead;
                    if(memberResult != null)
                    {
                        obj.member_role_rights = memberResult;
                    }
                    break;
                case 5:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    FactionUserRights recruitRights = obj.recruit_role_rights;
                    ProtoBuf.SubItemToken recruitToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    FactionUserRights recruitRead = Read(recruitRights, reader);
                    ProtoBuf.ProtoReader.EndSubItem(recruitToken, reader);
                    FactionUserRights recruitResult = recruitRead;
                    if(recruitResult != null)
                    {
                        obj.recruit_role_rights = recruitResult;
                    }
                    break;
                case 6:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Repeated occurrences of a scalar field simply overwrite: if field 6 arrives
                    // twice in one stream, first as 20 and then as 30, the result is 30.
                    int chatMaxNormalMessagesCount = reader.ReadInt32();
                    obj.chat_max_normal_messages_count = chatMaxNormalMessagesCount;
                    break;
                case 7:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int chatNormalRefreshRate = reader.ReadInt32();
                    obj.chat_normal_refresh_rate = chatNormalRefreshRate;
                    break;
                case 8:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int chatFastRefreshRate = reader.ReadInt32();
                    obj.chat_fast_refresh_rate = chatFastRefreshRate;
                    break;
                case 9:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int blazonEditionPriceSc = reader.ReadInt32();
                    obj.blazon_edition_price_sc = blazonEditionPriceSc;
                    break;
                case 10:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int factionTitleMinChars = reader.ReadInt32();
                    obj.faction_title_min_chars = factionTitleMinChars;
                    break;
                case 11:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int factionTitleMaxChars = reader.ReadInt32();
                    obj.faction_title_max_chars = factionTitleMaxChars;
                    break;
                case 12:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int factionDescMinChars = reader.ReadInt32();
                    obj.faction_desc_min_chars = factionDescMinChars;
                    break;
                case 13:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int factionDescMaxChars = reader.ReadInt32();
                    obj.faction_desc_max_chars = factionDescMaxChars;
                    break;
                case 14:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int minTerritories = reader.ReadInt32();
                    obj.min_territories_to_access_leaderboard = minTerritories;
                    break;
                case 15:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Rewards are appended to the list already on obj when one exists, so reading
                    // two entries into an object that holds three leaves five. A new list is made
                    // only when the member is null.
                    System.Collections.Generic.List<FactionWorldLeaderboardReward> rewards = obj.world_leaderboard_rewards;
                    System.Collections.Generic.List<FactionWorldLeaderboardReward> originalRewards = rewards;
                    if(rewards == null)
                    {
                        rewards = new System.Collections.Generic.List<FactionWorldLeaderboardReward>();
                    }
                    // The field number is captured so the do-while can keep consuming directly
                    // adjacent field-15 entries through TryReadFieldHeader, which advances only
                    // when the next header carries this number. A later, non-adjacent field-15
                    // entry re-enters this case and appends to the same list.
                    int rewardsField = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<FactionWorldLeaderboardReward> target = rewards;
                        ProtoBuf.SubItemToken rewardToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element is read from a null start, so every entry becomes a fresh
                        // FactionWorldLeaderboardReward. That Read never returns null, so even an
                        // empty frame adds an instance with both counts at 0.
                        FactionWorldLeaderboardReward reward = Read((FactionWorldLeaderboardReward)(null), reader);
                        ProtoBuf.ProtoReader.EndSubItem(rewardToken, reader);
                        target.Add(reward);
                    }
                    while (reader.TryReadFieldHeader(rewardsField));
                    // Comparing against the original reference tells whether the list was created
                    // in this case. The member is assigned only then, because an existing list has
                    // already been extended in place.
                    System.Collections.Generic.List<FactionWorldLeaderboardReward> newRewards = originalRewards == rewards ? null : rewards;
                    if(newRewards != null)
                    {
                        obj.world_leaderboard_rewards = newRewards;
                    }
                    break;
                case 16:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The Read overload for FactionSectorLeaderReward always returns an instance,
                    // so this branch always assigns. It assigns either the existing object again
                    // after an in-place merge, or a new one when the member was null.
                    FactionSectorLeaderReward sectorLeaderRewards = obj.sector_leader_rewards;
                    ProtoBuf.SubItemToken sectorToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    FactionSectorLeaderReward sectorRead = Read(sectorLeaderRewards, reader);
                    ProtoBuf.ProtoReader.EndSubItem(sectorToken, reader);
                    FactionSectorLeaderReward sectorResult = sectorRead;
                    if(sectorResult != null)
                    {
                        obj.sector_leader_rewards = sectorResult;
                    }
                    break;
                case 17:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The interval fields 17 to 20 read like the other scalars. Because the writer
                    // omits zeros, a 0 on the sender's side never overwrites a nonzero value
                    // already held here.
                    int mySectorsRefreshFreq = reader.ReadInt32();
                    obj.get_my_sectors_refresh_freq_secs = mySectorsRefreshFreq;
                    break;
                case 18:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int sectorsErrorRecallFreq = reader.ReadInt32();
                    obj.get_sectors_error_recall_freq_secs = sectorsErrorRecallFreq;
                    break;
                case 19:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int mySectorsErrorRecallFreq = reader.ReadInt32();
                    obj.get_my_sectors_error_recall_freq_secs = mySectorsErrorRecallFreq;
                    break;
                case 20:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int myFactionMembersRecallFreq = reader.ReadInt32();
                    obj.get_my_faction_members_recall_freq_secs = myFactionMembersRecallFreq;
                    break;
                default:
                    if(obj == null)
                    {
                        Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Unknown fields, including any numbered above 20, are skipped but still force
                    // creation of obj, so a message holding only unknown fields decodes to a
                    // FactionDb with default values.
                    reader.SkipField();
                    break;
            }
        // obj is still null here only when no field at all was read into a null argument, for
        // example with a zero-length sub-item. The result is then a default FactionDb rather than
        // null.
        if(obj == null)
        {
            Com.NordeVo.Calls.Dto.FactionDb created = new Com.NordeVo.Calls.Dto.FactionDb();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// top_ten and others are written unconditionally as fields 1 and 2, so an encoded reward is
    /// never empty. With top_ten 100 and others 10, the payload is the four bytes 08 64 10 0A.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward obj, ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward))
        {
            ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward), obj.GetType());
        }
        int topTen = obj.top_ten;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(topTen, writer);
        int others = obj.others;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(others, writer);
    }
    /// <summary>
    /// Uses the same merge loop as the other readers: field 1 sets top_ten, field 2 sets others,
    /// and the rest is skipped. The faction reader calls it with null for every list element, so
    /// there it always creates the instance.
    /// </summary>
    private static FactionWorldLeaderboardReward Read(FactionWorldLeaderboardReward obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch(field)
            {
                case 1:
                    if(obj == null)
                    {
                        FactionWorldLeaderboardReward created = new FactionWorldLeaderboardReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int topTen = reader.ReadInt32();
                    obj.top_ten = topTen;
                    break;
                case 2:
                    if(obj == null)
                    {
                        FactionWorldLeaderboardReward created = new FactionWorldLeaderboardReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int others = reader.ReadInt32();
                    obj.others = others;
                    break;
                default:
                    if(obj == null)
                    {
                        FactionWorldLeaderboardReward created = new FactionWorldLeaderboardReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
            }
        // Guarantees a non-null reward for an empty frame, which keeps null entries out of the
        // rewards list.
        if(obj == null)
        {
            FactionWorldLeaderboardReward created = new FactionWorldLeaderboardReward();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Encodes four coefficients as fixed 64-bit doubles. Each takes a one-byte header plus eight
    /// bytes, so the payload is always 36 bytes whatever the values, including zero.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.FactionSectorLeaderReward obj, ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FactionSectorLeaderReward))
        {
            ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FactionSectorLeaderReward), obj.GetType());
        }
        double scoutDurationCoeff = obj.scout_duration_coeff;
        // The Fixed64 wire type carries the IEEE 754 bit pattern in little-endian order: a
        // coefficient of 1.0 is written as header 0x09 followed by 00 00 00 00 00 00 F0 3F.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed64, writer);
        ProtoBuf.ProtoWriter.WriteDouble(scoutDurationCoeff, writer);
        double sendTroopsDurationCoeff = obj.send_troops_duration_coeff;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed64, writer);
        ProtoBuf.ProtoWriter.WriteDouble(sendTroopsDurationCoeff, writer);
        double scoutRewardCoeff = obj.scout_reward_coeff;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed64, writer);
        ProtoBuf.ProtoWriter.WriteDouble(scoutRewardCoeff, writer);
        double fightRewardCoeff = obj.fight_reward_coeff;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed64, writer);
        ProtoBuf.ProtoWriter.WriteDouble(fightRewardCoeff, writer);
    }
    /// <summary>
    /// Reads the four coefficients by field number into obj. Because the writer always emits all
    /// four, decoding its output overwrites every coefficient; a stream missing one leaves the
    /// existing value in place.
    /// </summary>
    private static FactionSectorLeaderReward Read(FactionSectorLeaderReward obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch(field)
            {
                case 1:
                    // As in the other readers, the instance is created and registered with
                    // NoteObject on the first header, whichever coefficient that is.
                    if(obj == null)
                    {
                        FactionSectorLeaderReward created = new FactionSectorLeaderReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    double scoutDurationCoeff = reader.ReadDouble();
                    obj.scout_duration_coeff = scoutDurationCoeff;
                    break;
                case 2:
                    if(obj == null)
                    {
                        FactionSectorLeaderReward created = new FactionSectorLeaderReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    double sendTroopsDurationCoeff = reader.ReadDouble();
                    obj.send_troops_duration_coeff = sendTroopsDurationCoeff;
                    break;
                case 3:
                    if(obj == null)
                    {
                        FactionSectorLeaderReward created = new FactionSectorLeaderReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    double scoutRewardCoeff = reader.ReadDouble();
                    obj.scout_reward_coeff = scoutRewardCoeff;
                    break;
                case 4:
                    if(obj == null)
                    {
                        FactionSectorLeaderReward created = new FactionSectorLeaderReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    double fightRewardCoeff = reader.ReadDouble();
                    obj.fight_reward_coeff = fightRewardCoeff;
                    break;
                default:
                    if(obj == null)
                    {
                        FactionSectorLeaderReward created = new FactionSectorLeaderReward();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Skipping keeps the reader aligned when the frame holds field numbers other
                    // than 1 to 4; the frame bound set by the caller's StartSubItem stops the loop
                    // at the end.
                    reader.SkipField();
                    break;
            }
        // A zero-length frame leaves obj null until here, and the returned instance then has all
        // four coefficients at their defaults.
        if(obj == null)
        {
            FactionSectorLeaderReward created = new FactionSectorLeaderReward();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
}
