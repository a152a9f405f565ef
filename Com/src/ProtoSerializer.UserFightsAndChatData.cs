/*
 * Serializes and deserializes user tutorial steps, faction fight data, chat collected data and
 * user settings in the protobuf wire format, inside a partial TypeModel. Each Write overload first
 * rejects any runtime type other than the exact declared type, then emits fields in tag order,
 * framing nested messages with StartSubItem/EndSubItem and handing them to the matching overload.
 * Each Read overload loops over field headers, creates and registers the instance on the first
 * field it meets, dispatches by tag, and skips unknown tags. Repeated fields are appended to any
 * list already on the instance, and ReadInt64List accepts 64-bit integer lists in both packed and
 * unpacked form.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Inclusive upper bound for step type values that Read accepts; together with the lower bound
    /// of 1 it means values 1 through 33 pass and anything else raises an enum exception.
    /// </summary>
    private const int LastTutorialsLinearStepType = 33;

    /// <summary>
    /// When a non-null instance is passed in, fields from the stream are merged into it; when null
    /// is passed, a new object is created, even for an empty message.
    /// </summary>
    private static UserTutorialDataLinearStep Read(UserTutorialDataLinearStep instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // The instance is created only once a field actually arrives, and NoteObject registers
            // it with the reader before any field is assigned to it.
            if (instance == null)
            {
                instance = new UserTutorialDataLinearStep();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    instance.is_complete = reader.ReadBoolean();
                    break;
                case 2:
                    int stepType = reader.ReadInt32();
                    // For example, 0 or 34 reaches ThrowEnumException, while 5 falls through and
                    // is cast to the enum.
                    if (stepType < 1 || stepType > LastTutorialsLinearStepType)
                    {
                        reader.ThrowEnumException(typeof(TutorialsLinearStepType), stepType);
                    }
                    instance.type = (TutorialsLinearStepType)stepType;
                    break;
                // Skipping unrecognised tags lets data that carries extra fields still parse;
                // those values are dropped rather than kept.
                default:
                    reader.SkipField();
                    break;
            }
        }
        // No field headers were read, so the message was empty or the caller passed null; a fresh
        // object is still returned so callers never receive null.
        if (instance == null)
        {
            instance = new UserTutorialDataLinearStep();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserFactionFightsData value, ProtoWriter writer)
    {
        // Only the exact type is accepted, so a subclass instance throws here instead of being
        // written with its extra data lost.
        if (value.GetType() != typeof(UserFactionFightsData))
        {
            ThrowUnexpectedSubtype(typeof(UserFactionFightsData), value.GetType());
        }
        List<UserFactionFightsFaction> factions = value.factions;
        if (factions != null)
        {
            // Each faction becomes its own length-delimited entry under tag 1; an empty list
            // writes nothing, the same as a null list.
            foreach (UserFactionFightsFaction faction in factions)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem opens the length-prefixed frame that EndSubItem closes with this
                // token; the two calls must stay paired around the nested Write.
                SubItemToken token = ProtoWriter.StartSubItem(faction, writer);
                Write(faction, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    private static UserFactionFightsData Read(UserFactionFightsData instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new UserFactionFightsData();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    // Entries are appended to an existing list rather than replacing it, so tag 1
                    // appearing in two separate runs of the stream adds up to one combined list.
                    List<UserFactionFightsFaction> existingFactions = instance.factions;
                    List<UserFactionFightsFaction> factions = existingFactions ?? new List<UserFactionFightsFaction>();
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        UserFactionFightsFaction faction = Read((UserFactionFightsFaction)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        factions.Add(faction);
                    } while (reader.TryReadFieldHeader(field));
                    // The list is assigned back only when a new one was made here; an existing
                    // list was already filled in place.
                    if (factions != existingFactions)
                    {
                        instance.factions = factions;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new UserFactionFightsData();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserFactionFightsFaction value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(UserFactionFightsFaction))
        {
            ThrowUnexpectedSubtype(typeof(UserFactionFightsFaction), value.GetType());
        }
        string factionTag = value.faction_tag;
        if (factionTag != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(factionTag, writer);
        }
        List<long> collectedFights = value.collected_fights;
        if (collectedFights != null)
        {
            // Fights are written unpacked, with a tag 2 header before every value; ReadInt64List
            // on the reading side also accepts the packed form.
            foreach (long fight in collectedFights)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt64(fight, writer);
            }
        }
        long lastSeenDate = value.last_seen_date_in_global_history;
        // A zero date writes nothing for tag 3, so on reading the field keeps whatever value the
        // instance already holds.
        if (lastSeenDate != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt64(lastSeenDate, writer);
        }
        List<UserFactionFightsSector> sectors = value.sectors;
        if (sectors != null)
        {
            foreach (UserFactionFightsSector sector in sectors)
            {
                // Sectors are nested messages under tag 4, each framed and written by the sector
                // overload.
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(sector, writer);
                Write(sector, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    private static UserFactionFightsFaction Read(UserFactionFightsFaction instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new UserFactionFightsFaction();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    string factionTag = reader.ReadString();
                    // A null string leaves any existing tag is unchanged instead of overwriting it
                    // with null.
                    if (factionTag != null)
                    {
                        instance.faction_tag = factionTag;
                    }
                    break;
                case 2:
                    List<long> existingFights = instance.collected_fights;
                    List<long> fights = existingFights ?? new List<long>();
                    // Values are appended to the same list object, which is assigned back below
                    // only if it was newly created.
                    ReadInt64List(fights, reader);
                    if (fights != existingFights)
                    {
                        instance.collected_fights = fights;
                    }
                    break;
                case 3:
                    instance.last_seen_date_in_global_history = reader.ReadInt64();
                    break;
                case 4:
                    List<UserFactionFightsSector> existingSectors = instance.sectors;
                    List<UserFactionFightsSector> sectors = existingSectors ?? new List<UserFactionFightsSector>();
                    // Same run-reading pattern as the factions list: one sector per iteration,
                    // continuing while the next header is still tag 4.
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        UserFactionFightsSector sector = Read((UserFactionFightsSector)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        sectors.Add(sector);
                    } while (reader.TryReadFieldHeader(field));
                    if (sectors != existingSectors)
                    {
                        instance.sectors = sectors;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new UserFactionFightsFaction();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserFactionFightsSector value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(UserFactionFightsSector))
        {
            ThrowUnexpectedSubtype(typeof(UserFactionFightsSector), value.GetType());
        }
        // The sector id is written even when it is 0, unlike last_seen_date, which is left out
        // when zero.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.sector_id, writer);
        long lastSeenDate = value.last_seen_date;
        if (lastSeenDate != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(lastSeenDate, writer);
        }
    }

    private static UserFactionFightsSector Read(UserFactionFightsSector instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new UserFactionFightsSector();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    // Reading a tag again overwrites the earlier value, so when a field repeats
                    // the last occurrence wins.
                    instance.sector_id = reader.ReadInt64();
                    break;
                case 2:
                    instance.last_seen_date = reader.ReadInt64();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new UserFactionFightsSector();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserChatCollectedData value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(UserChatCollectedData))
        {
            ThrowUnexpectedSubtype(typeof(UserChatCollectedData), value.GetType());
        }
        // Out-of-faction message ids go under tag 1 with one header per value; faction-grouped
        // messages follow as nested entries under tag 2.
        List<long> outOfFactionMessages = value.out_of_faction_messages;
        if (outOfFactionMessages != null)
        {
            foreach (long message in outOfFactionMessages)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(message, writer);
            }
        }
        List<UserFactionChatCollectedMessages> factionMessages = value.faction_messages;
        if (factionMessages != null)
        {
            foreach (UserFactionChatCollectedMessages messages in factionMessages)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(messages, writer);
                Write(messages, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    private static UserChatCollectedData Read(UserChatCollectedData instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new UserChatCollectedData();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    List<long> existingMessages = instance.out_of_faction_messages;
                    List<long> messages = existingMessages ?? new List<long>();
                    // ReadInt64List decides from the current wire type whether tag 1 arrived
                    // packed or as repeated single values.
                    ReadInt64List(messages, reader);
                    if (messages != existingMessages)
                    {
                        instance.out_of_faction_messages = messages;
                    }
                    break;
                case 2:
                    List<UserFactionChatCollectedMessages> existingFactionMessages = instance.faction_messages;
                    List<UserFactionChatCollectedMessages> factionMessages = existingFactionMessages ?? new List<UserFactionChatCollectedMessages>();
                    // Each grouped entry is read through its own sub-item frame and appended in
                    // stream order.
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        UserFactionChatCollectedMessages item = Read((UserFactionChatCollectedMessages)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        factionMessages.Add(item);
                    } while (reader.TryReadFieldHeader(field));
                    if (factionMessages != existingFactionMessages)
                    {
                        instance.faction_messages = factionMessages;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new UserChatCollectedData();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserFactionChatCollectedMessages value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(UserFactionChatCollectedMessages))
        {
            ThrowUnexpectedSubtype(typeof(UserFactionChatCollectedMessages), value.GetType());
        }
        string factionTag = value.faction_tag;
        if (factionTag != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(factionTag, writer);
        }
        // Message ids are written unpacked; a null or empty list emits nothing for tag 2.
        List<long> messages = value.messages;
        if (messages != null)
        {
            foreach (long message in messages)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt64(message, writer);
            }
        }
    }

    private static UserFactionChatCollectedMessages Read(UserFactionChatCollectedMessages instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new UserFactionChatCollectedMessages();
                ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 1:
                    // A null read result keeps the previous tag rather than clearing it.
                    string factionTag = reader.ReadString();
                    if (factionTag != null)
                    {
                        instance.faction_tag = factionTag;
                    }
                    break;
                case 2:
                    List<long> existingMessages = instance.messages;
                    List<long> messages = existingMessages ?? new List<long>();
                    // Packed and unpacked encodings of tag 2 both end up appended to the same
                    // list.
                    ReadInt64List(messages, reader);
                    if (messages != existingMessages)
                    {
                        instance.messages = messages;
                    }
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new UserFactionChatCollectedMessages();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    private static void Write(UserSettingData value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(UserSettingData))
        {
            ThrowUnexpectedSubtype(typeof(UserSettingData), value.GetType());
        }
        // The three flags are written on every call, false included, so they always appear on the
        // wire.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value.music_on, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value.sound_fx_on, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value.notifs_on, writer);
        List<UserNotificationSetting> notificationSettings = value.notification_settings;
        if (notificationSettings != null)
        {
            // Each notification setting is framed as a nested message under tag 4 and written by
            // its own overload.
            foreach (UserNotificationSetting setting in notificationSettings)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(setting, writer);
                Write(setting, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Appends every value of the current 64-bit integer field to list, whichever form it was sent
    /// in. Packed form (wire type String) holds all the values inside one length-delimited block;
    /// unpacked form repeats the tag once per value. For example, packed [3, 7] and two consecutive
    /// unpacked tag entries 3 then 7 both append 3 and 7 in that order.
    /// </summary>
    private static void ReadInt64List(List<long> list, ProtoReader reader)
    {
        if (reader.WireType == WireType.String)
        {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // HasSubValue stays true while bytes remain inside the packed block and reads each
            // value as a varint; when it returns false, EndSubItem closes the block.
            while (ProtoReader.HasSubValue(WireType.Variant, reader))
            {
                list.Add(reader.ReadInt64());
            }
            ProtoReader.EndSubItem(token, reader);
        }
        else
        {
            // The field number is captured before reading because TryReadFieldHeader compares the
            // next header against it to decide whether the run continues.
            int field = reader.FieldNumber;
            do
            {
                // The header for the first value has already been consumed by the caller, so the
                // loop reads a value first and only then looks for another header with the same
                // tag.
                list.Add(reader.ReadInt64());
            } while (reader.TryReadFieldHeader(field));
        }
    }
}
