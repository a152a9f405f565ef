/*
 * Encodes and decodes five message classes with protobuf-net's low-level ProtoWriter and
 * ProtoReader API, with one static Write and one static Read overload per class, all members of
 * the ProtoSerializer type model. Writers check for the exact runtime type, then emit each
 * non-null reference member as a length-delimited sub-message bracketed by StartSubItem and
 * EndSubItem, handing nested objects to other Write overloads of this class. Readers loop over
 * field headers, create the target object on the first header seen and register it with
 * NoteObject, merge nested messages into any object already present, and skip field numbers they
 * do not handle. Two of the classes carry no fields, so their pair only type-checks on write and
 * drains the input on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Emits versions as repeated field 1, then fifteen optional sub-messages under field numbers
    /// 500 through 514 in ascending order. A member is written only when it is non-null, so a
    /// reader leaves any absent member at whatever the target object already held. value must be
    /// non-null: GetType on a null reference throws before anything is written.
    /// </summary>
    private static void Write(CAOGetDbs value, ProtoWriter writer)
    {
        // The check compares exact types, so an instance of a class derived from CAOGetDbs is
        // rejected through ThrowUnexpectedSubtype instead of being encoded with this layout.
        if (object.ReferenceEquals(((object)value).GetType(), typeof(CAOGetDbs)) == false)
        {
            ThrowUnexpectedSubtype(typeof(CAOGetDbs), ((object)value).GetType());
        }
        List<DbVersion> versions = value.versions;
        // A null list and an empty list both produce no bytes for field 1, so after a round trip
        // an empty list comes back as null unless the target already held a list.
        if (versions != null)
        {
            using (List<DbVersion>.Enumerator e = versions.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    DbVersion version = e.Current;
                    // Repeated elements are not packed: each one gets its own field-1 header with
                    // the length-delimited wire type, so three versions produce three
                    // header-and-length blocks back to back.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // StartSubItem and EndSubItem must stay paired and properly nested in call
                    // order, because EndSubItem uses this token to close the element's block and
                    // set its length prefix.
                    SubItemToken versionToken = ProtoBuf.ProtoWriter.StartSubItem(version, writer);
                    ProtoSerializer.Write(version, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(versionToken, writer);
                }
            }
        }
        LocalizationSet textDefault = value.db_text_default;
        if (textDefault != null)
        {
            // Field numbers in this range need a two-byte tag: 500 shifted left three bits with
            // wire type 2 gives 4002, which takes two varint bytes, while the field-1 tag above
            // fits in one.
            ProtoBuf.ProtoWriter.WriteFieldHeader(500, WireType.String, writer);
            SubItemToken textDefaultToken = ProtoBuf.ProtoWriter.StartSubItem(textDefault, writer);
            ProtoSerializer.Write(textDefault, writer);
            ProtoBuf.ProtoWriter.EndSubItem(textDefaultToken, writer);
        }
        HqDb hq = value.db_hq;
        if (hq != null)
        {
            // Each block from here to the end follows the same read-member, null-check,
            // bracketed-write pattern; only the member, its nested type and the field number
            // change, and the numbers must stay in step with the matching branches in Read.
            ProtoBuf.ProtoWriter.WriteFieldHeader(501, WireType.String, writer);
            SubItemToken hqToken = ProtoBuf.ProtoWriter.StartSubItem(hq, writer);
            ProtoSerializer.Write(hq, writer);
            ProtoBuf.ProtoWriter.EndSubItem(hqToken, writer);
        }
        ShopDb shop = value.db_shop;
        if (shop != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(502, WireType.String, writer);
            SubItemToken shopToken = ProtoBuf.ProtoWriter.StartSubItem(shop, writer);
            ProtoSerializer.Write(shop, writer);
            ProtoBuf.ProtoWriter.EndSubItem(shopToken, writer);
        }
        UserBackup user = value.db_user;
        if (user != null)
        {
            // db_user goes through the UserBackup writer, the same nested writer that CAOInitGame
            // uses for its backup field 3.
            ProtoBuf.ProtoWriter.WriteFieldHeader(503, WireType.String, writer);
            SubItemToken userToken = ProtoBuf.ProtoWriter.StartSubItem(user, writer);
            ProtoSerializer.Write(user, writer);
            ProtoBuf.ProtoWriter.EndSubItem(userToken, writer);
        }
        TroopDb troop = value.db_troop;
        if (troop != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(504, WireType.String, writer);
            SubItemToken troopToken = ProtoBuf.ProtoWriter.StartSubItem(troop, writer);
            ProtoSerializer.Write(troop, writer);
            ProtoBuf.ProtoWriter.EndSubItem(troopToken, writer);
        }
        BuildingDb building = value.db_building;
        if (building != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(505, WireType.String, writer);
            SubItemToken buildingToken = ProtoBuf.ProtoWriter.StartSubItem(building, writer);
            ProtoSerializer.Write(building, writer);
            ProtoBuf.ProtoWriter.EndSubItem(buildingToken, writer);
        }
        ConversionDb conversion = value.db_conversion;
        if (conversion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(506, WireType.String, writer);
            SubItemToken conversionToken = ProtoBuf.ProtoWriter.StartSubItem(conversion, writer);
            ProtoSerializer.Write(conversion, writer);
            ProtoBuf.ProtoWriter.EndSubItem(conversionToken, writer);
        }
        GameSettingsDb gameSettings = value.db_game_settings;
        if (gameSettings != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(507, WireType.String, writer);
            SubItemToken gameSettingsToken = ProtoBuf.ProtoWriter.StartSubItem(gameSettings, writer);
            ProtoSerializer.Write(gameSettings, writer);
            ProtoBuf.ProtoWriter.EndSubItem(gameSettingsToken, writer);
        }
        XpDb xpLevels = value.db_xp_levels;
        if (xpLevels != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(508, WireType.String, writer);
            SubItemToken xpLevelsToken = ProtoBuf.ProtoWriter.StartSubItem(xpLevels, writer);
            ProtoSerializer.Write(xpLevels, writer);
            ProtoBuf.ProtoWriter.EndSubItem(xpLevelsToken, writer);
        }
        LeaderboardDb leaderboard = value.db_leaderboard;
        if (leaderboard != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(509, WireType.String, writer);
            SubItemToken leaderboardToken = ProtoBuf.ProtoWriter.StartSubItem(leaderboard, writer);
            ProtoSerializer.Write(leaderboard, writer);
            ProtoBuf.ProtoWriter.EndSubItem(leaderboardToken, writer);
        }
        QuestsDb quests = value.db_quests;
        if (quests != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(510, WireType.String, writer);
            SubItemToken questsToken = ProtoBuf.ProtoWriter.StartSubItem(quests, writer);
            ProtoSerializer.Write(quests, writer);
            ProtoBuf.ProtoWriter.EndSubItem(questsToken, writer);
        }
        GameplaySettingsDb gameplaySettings = value.db_gameplay_settings;
        if (gameplaySettings != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(511, WireType.String, writer);
            SubItemToken gameplaySettingsToken = ProtoBuf.ProtoWriter.StartSubItem(gameplaySettings, writer);
            ProtoSerializer.Write(gameplaySettings, writer);
            ProtoBuf.ProtoWriter.EndSubItem(gameplaySettingsToken, writer);
        }
        FactionDb faction = value.db_faction;
        if (faction != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(512, WireType.String, writer);
            SubItemToken factionToken = ProtoBuf.ProtoWriter.StartSubItem(faction, writer);
            ProtoSerializer.Write(faction, writer);
            ProtoBuf.ProtoWriter.EndSubItem(factionToken, writer);
        }
        TutorialsDb tutorials = value.db_tutorials;
        if (tutorials != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(513, WireType.String, writer);
            SubItemToken tutorialsToken = ProtoBuf.ProtoWriter.StartSubItem(tutorials, writer);
            ProtoSerializer.Write(tutorials, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tutorialsToken, writer);
        }
        NotificationsDb notifications = value.db_notifications;
        if (notifications != null)
        {
            // Field 514 is the last one written; Read has a branch for every number from 500 to
            // 514, so a member added here needs a matching branch there or the reader will skip
            // it.
            ProtoBuf.ProtoWriter.WriteFieldHeader(514, WireType.String, writer);
            SubItemToken notificationsToken = ProtoBuf.ProtoWriter.StartSubItem(notifications, writer);
            ProtoSerializer.Write(notifications, writer);
            ProtoBuf.ProtoWriter.EndSubItem(notificationsToken, writer);
        }
        return;
    }
    /// <summary>
    /// Merges a CAOGetDbs message into value, or into a new instance when value is null, and
    /// returns the instance that was filled. The loop ends when ReadFieldHeader returns zero at the
    /// end of the current sub-item or stream. Fields may arrive in any order and may repeat; each
    /// branch handles its own field and continues to the next header.
    /// </summary>
    private static CAOGetDbs Read(CAOGetDbs value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                // Creation happens lazily in every branch because any field number can be the
                // first one on the wire; NoteObject registers the new instance with the reader as
                // soon as it exists, before any nested reads run.
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Versions merge rather than replace: if value.versions already holds two entries
                // and the stream carries three field-1 elements, the list ends with five.
                List<DbVersion> list = value.versions;
                List<DbVersion> original = list;
                if (list == null)
                {
                    list = new List<DbVersion>();
                }
                // The first header has already been consumed by ReadFieldHeader, hence the
                // do-while. TryReadFieldHeader consumes the next header only when it carries this
                // same field number, so a run of adjacent elements is read in one pass; elements
                // separated by other fields re-enter this branch and append to the same list.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Every element is read with a null seed, so each entry is a fresh DbVersion
                    // rather than a merge into an existing one.
                    DbVersion item = ProtoSerializer.Read((DbVersion)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // The list is stored back only when a new one was created here; when
                // value.versions already existed, the items were added to it in place and no
                // assignment is needed.
                original = ((object)original != (object)list) ? list : null;
                if (original != null)
                {
                    value.versions = original;
                }
                continue;
            }
            if (field == 500)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The current db_text_default is passed as the seed for the nested Read, following
                // the same merge pattern the Read overloads here use for their own value
                // parameter.
                LocalizationSet existing = value.db_text_default;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                LocalizationSet result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // Only a non-null result replaces the property, so a null from the nested Read
                // leaves the previous reference intact.
                if (result != null)
                {
                    value.db_text_default = result;
                }
                continue;
            }
            if (field == 501)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Branches 501 through 514 repeat the field-500 pattern with their own member and
                // type; each must match the field number its Write block emits.
                HqDb existing = value.db_hq;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                HqDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_hq = result;
                }
                continue;
            }
            if (field == 502)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                ShopDb existing = value.db_shop;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                ShopDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_shop = result;
                }
                continue;
            }
            if (field == 503)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Field 503 feeds db_user through the same UserBackup reader that CAOInitGame uses
                // for its field 3.
                UserBackup existing = value.db_user;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                UserBackup result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_user = result;
                }
                continue;
            }
            if (field == 504)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                TroopDb existing = value.db_troop;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                TroopDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_troop = result;
                }
                continue;
            }
            if (field == 505)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                BuildingDb existing = value.db_building;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                BuildingDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_building = result;
                }
                continue;
            }
            if (field == 506)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                ConversionDb existing = value.db_conversion;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                ConversionDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_conversion = result;
                }
                continue;
            }
            if (field == 507)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                GameSettingsDb existing = value.db_game_settings;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                GameSettingsDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_game_settings = result;
                }
                continue;
            }
            if (field == 508)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                XpDb existing = value.db_xp_levels;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                XpDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_xp_levels = result;
                }
                continue;
            }
            if (field == 509)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                LeaderboardDb existing = value.db_leaderboard;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                LeaderboardDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_leaderboard = result;
                }
                continue;
            }
            if (field == 510)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                QuestsDb existing = value.db_quests;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                QuestsDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_quests = result;
                }
                continue;
            }
            if (field == 511)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                GameplaySettingsDb existing = value.db_gameplay_settings;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                GameplaySettingsDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_gameplay_settings = result;
                }
                continue;
            }
            if (field == 512)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                FactionDb existing = value.db_faction;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                FactionDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_faction = result;
                }
                continue;
            }
            if (field == 513)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                TutorialsDb existing = value.db_tutorials;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                TutorialsDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_tutorials = result;
                }
                continue;
            }
            // Field 514 is the last handled number; anything past it, or in the gap between 2 and
            // 499, falls through to the skip below.
            if (field == 514)
            {
                if (value == null)
                {
                    CAOGetDbs created = new CAOGetDbs();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                NotificationsDb existing = value.db_notifications;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                NotificationsDb result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.db_notifications = result;
                }
                continue;
            }
            // An unrecognised field still forces the object into existence, so a message made only
            // of unknown fields yields a non-null instance with defaults, and SkipField discards
            // the payload according to the wire type in its header.
            if (value == null)
            {
                CAOGetDbs created = new CAOGetDbs();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        // A message with no fields at all, such as a zero-length sub-item, also produces a fresh
        // instance, so this method never returns null.
        if (value == null)
        {
            CAOGetDbs empty = new CAOGetDbs();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            value = empty;
        }
        return value;
    }
    /// <summary>
    /// CAIInitGame has no serialized members: after the exact-type check nothing is written, so it
    /// contributes no field bytes.
    /// </summary>
    private static void Write(CAIInitGame value, ProtoWriter writer)
    {
        if (object.ReferenceEquals(((object)value).GetType(), typeof(CAIInitGame)) == false)
        {
            ThrowUnexpectedSubtype(typeof(CAIInitGame), ((object)value).GetType());
        }
        return;
    }
    /// <summary>
    /// Any incoming field is consumed by SkipField and discarded; the method advances the reader
    /// past the message and hands back an instance.
    /// </summary>
    private static CAIInitGame Read(CAIInitGame value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // The instance is created on the first field, as in the readers with members, keeping
            // the same object-registration order.
            if (value == null)
            {
                CAIInitGame created = new CAIInitGame();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            CAIInitGame empty = new CAIInitGame();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            value = empty;
        }
        return value;
    }
    /// <summary>
    /// Writes utc_server_time unconditionally, even when it is zero, followed by the repeated
    /// socialIds as field 2 and the optional backup as field 3.
    /// </summary>
    private static void Write(CAOInitGame value, ProtoWriter writer)
    {
        if (object.ReferenceEquals(((object)value).GetType(), typeof(CAOInitGame)) == false)
        {
            ThrowUnexpectedSubtype(typeof(CAOInitGame), ((object)value).GetType());
        }
        long serverTime = value.utc_server_time;
        // Field 1 with the varint wire type gives a one-byte tag of 8; a time of 0 becomes the two
        // bytes 8 and 0, while a negative value takes the full ten-byte varint because int64 is
        // encoded in two's complement rather than zigzag.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(serverTime, writer);
        List<SocialId> socialIds = value.socialIds;
        if (socialIds != null)
        {
            using (List<SocialId>.Enumerator e = socialIds.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    SocialId socialId = e.Current;
                    // As with versions in CAOGetDbs, each SocialId is its own unpacked field-2
                    // block, and a null or empty list writes nothing.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken socialIdToken = ProtoBuf.ProtoWriter.StartSubItem(socialId, writer);
                    ProtoSerializer.Write(socialId, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(socialIdToken, writer);
                }
            }
        }
        UserBackup backup = value.backup;
        if (backup != null)
        {
            // backup is omitted when null, so the reader keeps whatever backup the target already
            // had.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            SubItemToken backupToken = ProtoBuf.ProtoWriter.StartSubItem(backup, writer);
            ProtoSerializer.Write(backup, writer);
            ProtoBuf.ProtoWriter.EndSubItem(backupToken, writer);
        }
        return;
    }
    /// <summary>
    /// Uses the same loop and lazy-creation scheme as the CAOGetDbs reader, with three handled
    /// fields.
    /// </summary>
    private static CAOInitGame Read(CAOInitGame value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    CAOInitGame created = new CAOInitGame();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Field 1 is a plain assignment, so if it appears more than once the last value
                // wins; when it is absent the property keeps its prior value.
                long serverTime = reader.ReadInt64();
                value.utc_server_time = serverTime;
                continue;
            }
            if (field == 2)
            {
                if (value == null)
                {
                    CAOInitGame created = new CAOInitGame();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                List<SocialId> list = value.socialIds;
                List<SocialId> original = list;
                if (list == null)
                {
                    list = new List<SocialId>();
                }
                // The do-while reads adjacent field-2 elements in one pass, as in the versions
                // branch above, and appends each fresh SocialId to an existing list when there is
                // one.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    SocialId item = ProtoSerializer.Read((SocialId)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // Only a list created in this branch is assigned back; an existing list was
                // already extended in place.
                original = ((object)original != (object)list) ? list : null;
                if (original != null)
                {
                    value.socialIds = original;
                }
                continue;
            }
            if (field == 3)
            {
                if (value == null)
                {
                    CAOInitGame created = new CAOInitGame();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                UserBackup existing = value.backup;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                // The existing backup seeds the nested read, and a null result leaves the old
                // reference in place.
                UserBackup result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.backup = result;
                }
                continue;
            }
            if (value == null)
            {
                CAOInitGame created = new CAOInitGame();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            // Field numbers other than 1 to 3 are discarded after the instance is created.
            reader.SkipField();
        }
        if (value == null)
        {
            CAOInitGame empty = new CAOInitGame();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            value = empty;
        }
        return value;
    }
    /// <summary>
    /// Writes the single optional socialId as field 1; with a null socialId the message carries no
    /// bytes at all.
    /// </summary>
    private static void Write(CAILinkSocialId value, ProtoWriter writer)
    {
        if (object.ReferenceEquals(((object)value).GetType(), typeof(CAILinkSocialId)) == false)
        {
            ThrowUnexpectedSubtype(typeof(CAILinkSocialId), ((object)value).GetType());
        }
        SocialId socialId = value.socialId;
        if (socialId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken socialIdToken = ProtoBuf.ProtoWriter.StartSubItem(socialId, writer);
            ProtoSerializer.Write(socialId, writer);
            ProtoBuf.ProtoWriter.EndSubItem(socialIdToken, writer);
        }
        return;
    }
    /// <summary>
    /// Reads field 1 into socialId, seeding the nested SocialId read with the current value, and
    /// skips every other field; like the other readers here it never returns null.
    /// </summary>
    private static CAILinkSocialId Read(CAILinkSocialId value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field == 1)
            {
                if (value == null)
                {
                    CAILinkSocialId created = new CAILinkSocialId();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                SocialId existing = value.socialId;
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                SocialId result = ProtoSerializer.Read(existing, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (result != null)
                {
                    value.socialId = result;
                }
                continue;
            }
            if (value == null)
            {
                CAILinkSocialId created = new CAILinkSocialId();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            CAILinkSocialId empty = new CAILinkSocialId();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            value = empty;
        }
        return value;
    }
    /// <summary>
    /// CAOLinkSocialId is another memberless message: after the exact-type check nothing is
    /// written.
    /// </summary>
    private static void Write(CAOLinkSocialId value, ProtoWriter writer)
    {
        if (object.ReferenceEquals(((object)value).GetType(), typeof(CAOLinkSocialId)) == false)
        {
            ThrowUnexpectedSubtype(typeof(CAOLinkSocialId), ((object)value).GetType());
        }
        return;
    }
    /// <summary>
    /// Drains and discards all fields, creating the instance on the first one, or at the end if
    /// there were none.
    /// </summary>
    private static CAOLinkSocialId Read(CAOLinkSocialId value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                CAOLinkSocialId created = new CAOLinkSocialId();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            CAOLinkSocialId empty = new CAOLinkSocialId();
            ProtoBuf.ProtoReader.NoteObject(empty, reader);
            value = empty;
        }
        return value;
    }
}
