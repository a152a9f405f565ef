/*
 * Turns four data objects into protobuf wire format and back: a faction-fight record, a faction on
 * a sector, a faction in a fight, and a user on a sector. Each Write checks that the value's
 * runtime type is exactly the expected class. It then emits one tagged field per member and leaves
 * out most members that are null, zero or false. Nested objects are written through the overloaded
 * Write for their type, inside a length-delimited sub-item. Each Read walks the field headers
 * until the message ends, creates its target object the first time it needs it, and merges nested
 * messages into any object already there. Unknown field numbers are skipped.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Writes the six fields of a fight record. Fields 1, 3, 4, 5 and 6 are nested messages and are
    /// emitted only when not null. Field 2, the result type, is always emitted, so a value must be
    /// one of the values 1 to 5 even when nothing else is set.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FactionFightFull value, ProtoWriter writer)
    {
        // Compares the exact runtime type. A derived instance is passed to ThrowUnexpectedSubtype
        // rather than written as if it were the base class, because the reader on the other side
        // would only ever build the base class.
        Type type = value.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.FactionFightFull))
        {
            ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionFightFull), type);

        }
        // The null check here decides whether field 1 appears at all. The reader then leaves
        // light_data at whatever the new object's constructor gave it.
        global::Com.NordeVo.Calls.Dto.FactionFightLight lightData = value.light_data;
        if (lightData != null)
        {
            // WireType.String marks a length-delimited payload, which protobuf uses for nested
            // messages as well as text. The header for field 1 with that wire type encodes as (1
            // << 3) | 2 = 10.
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // StartSubItem and EndSubItem bracket the nested Write so the writer can put the
            // payload's byte length in front of it. The token must be passed back to the matching
            // EndSubItem, and the nested Write must run between the two calls, or the length
            // prefix will not match the bytes that follow it.
            var token = ProtoWriter.StartSubItem(lightData, writer);
            Write(lightData, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The result type is written with no zero check, unlike the optional numbers in the other
        // Write methods. This makes field 2 present in every fight record, even a freshly built
        // one.
        global::Com.NordeVo.Calls.Dto.FactionFightResultType resultType = value.fight_result_type;
        // The header is written before the switch. If the value is rejected, the exception comes
        // after a header with no value behind it, so the output from that writer cannot be used.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        switch (resultType)
        {
            // Each accepted enum member is written as its plain integer. For example, a result
            // type of 3 produces header byte 0x10, which is (2 << 3) | 0, followed by the varint
            // 3.
            case (global::Com.NordeVo.Calls.Dto.FactionFightResultType)1:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.FactionFightResultType)2:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.FactionFightResultType)3:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.FactionFightResultType)4:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.FactionFightResultType)5:
                ProtoWriter.WriteInt32(5, writer);
                break;
            // Any value outside 1 to 5 lands here, including the default 0 of an unset enum. This
            // means a FactionFightFull whose fight_result_type was never assigned cannot be
            // written.
            default:
                ProtoWriter.ThrowEnumException(writer, resultType);
                break;
        }
        // The attacking and defending factions use the same FactionInFight layout and are told
        // apart only by field number, 3 or 4. Swapping these numbers would swap the sides when the
        // data is read back.
        global::Com.NordeVo.Calls.Dto.FactionInFight attacking = value.attacking_faction;
        if (attacking != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(attacking, writer);
            Write(attacking, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::Com.NordeVo.Calls.Dto.FactionInFight defending = value.defending_faction;
        if (defending != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(defending, writer);
            Write(defending, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The troop snapshots before and after the fight go to fields 5 and 6. Each is serialized
        // by the TroopUnit overload of Write inside its own sub-item.
        global::Com.NordeVo.Calls.Dto.TroopUnit troopsBefore = value.my_troops_before;
        if (troopsBefore != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(troopsBefore, writer);
            Write(troopsBefore, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::Com.NordeVo.Calls.Dto.TroopUnit troopsAfter = value.my_troops_after;
        if (troopsAfter != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(troopsAfter, writer);
            Write(troopsAfter, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads a fight record from the reader's current message. The instance argument may be null,
    /// in which case a new object is made. It may also be an existing object, in which case fields
    /// found in the stream overwrite or merge into it and fields not in the stream keep their
    /// values. The object that was filled in is returned.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionFightFull Read(global::Com.NordeVo.Calls.Dto.FactionFightFull instance, ProtoReader reader)
    {
        // This local holds the decoded enum for field 2. It stays in scope across loop passes and
        // is assigned to the object only after the switch below.
        global::Com.NordeVo.Calls.Dto.FactionFightResultType resultType = default(global::Com.NordeVo.Calls.Dto.FactionFightResultType);
        int field;
        // ReadFieldHeader returns the next field number, or zero or less when the current message
        // or sub-item has no more bytes. That ends the loop. Fields may arrive in any order and
        // may repeat; a repeat is handled again by the same branch.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            SubItemToken token;
            if (field == 1)
            {
                // The object is created lazily on the first field that is read, so a caller's
                // existing instance is reused. Every branch repeats this check because any field
                // number can be the first one in the stream.
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    // NoteObject registers the newly created object with the reader straight after
                    // it is built and before any of its fields are filled in.
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.FactionFightLight light_data = instance.light_data;
                // The existing light_data, possibly null, is handed to the nested Read. If field 1
                // occurs twice, the second occurrence merges into the object built from the first
                // instead of replacing it, which follows protobuf's merge rule for embedded
                // messages.
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.FactionFightLight readLightData = Read(light_data, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.FactionFightLight newLightData = readLightData;
                // The nested Read returns a non-null object in the code shown. This check keeps
                // the current member value if a null ever came back.
                if (newLightData != null)
                {
                    instance.light_data = newLightData;
                }
                continue;
            }
            if (field == 2)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                // The raw varint is mapped to the enum only through the listed cases. For example,
                // a raw 4 becomes member 4, while a raw 0 or 6 goes to ThrowEnumException.
                int rawValue = reader.ReadInt32();
                switch (rawValue)
                {
                    case 1:
                        resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)1;
                        break;
                    case 2:
                        resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)2;
                        break;
                    case 3:
                        resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)3;
                        break;
                    case 4:
                        resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)4;
                        break;
                    case 5:
                        resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)5;
                        break;
                    // A number outside 1 to 5 is reported with both the enum type and the raw
                    // value passed to ThrowEnumException.
                    default:
                        reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.FactionFightResultType), rawValue);
                        break;
                }
                // Assigned after the switch, so each occurrence of field 2 overwrites the previous
                // one. If field 2 never appears, the object keeps its constructor default.
                instance.fight_result_type = resultType;
                continue;
            }
            if (field == 3)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                // Same merge pattern as field 1. The attacking faction already on the object is
                // decoded into by the FactionInFight overload of Read and then stored back.
                global::Com.NordeVo.Calls.Dto.FactionInFight attacking_faction = instance.attacking_faction;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.FactionInFight readAttacking = Read(attacking_faction, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.FactionInFight newAttacking = readAttacking;
                if (newAttacking != null)
                {
                    instance.attacking_faction = newAttacking;
                }
                continue;
            }
            if (field == 4)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.FactionInFight defending_faction = instance.defending_faction;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.FactionInFight readDefending = Read(defending_faction, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.FactionInFight newDefending = readDefending;
                if (newDefending != null)
                {
                    instance.defending_faction = newDefending;
                }
                continue;
            }
            // Fields 5 and 6 are TroopUnit sub-messages and reuse the existing snapshot when one
            // is already set, so a split or repeated field 5 accumulates into one TroopUnit.
            if (field == 5)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.TroopUnit my_troops_before = instance.my_troops_before;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.TroopUnit readTroopsBefore = Read(my_troops_before, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.TroopUnit newTroopsBefore = readTroopsBefore;
                if (newTroopsBefore != null)
                {
                    instance.my_troops_before = newTroopsBefore;
                }
            }
            else if (field == 6)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.TroopUnit my_troops_after = instance.my_troops_after;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.TroopUnit readTroopsAfter = Read(my_troops_after, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.TroopUnit newTroopsAfter = readTroopsAfter;
                if (newTroopsAfter != null)
                {
                    instance.my_troops_after = newTroopsAfter;
                }
            }
            else
            {
                // Field numbers other than 1 to 6 still cause the object to be created, so a
                // message made up only of unknown fields returns a new empty record rather than
                // null.
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
                    ProtoReader.NoteObject(instance, reader);
                }
                // SkipField uses the wire type from the header that was just read to step over the
                // value. This lets data carrying extra field numbers still be read, with those
                // fields dropped.
                reader.SkipField();
            }
        }
        // An empty message, one where the loop ran zero times, reaches here with a null instance
        // when none was passed in. The method still returns a new object, so its result is
        // non-null in the paths shown.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.FactionFightFull();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a faction's standing on a sector across fields 1 to 9. Every number is left out when
    /// it is 0 and the shield flag is left out when it is false, so a reader sees those members at
    /// their defaults unless they were set.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FactionOnSector value, ProtoWriter writer)
    {
        Type type = value.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.FactionOnSector))
        {
            ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionOnSector), type);
        }
        global::Com.NordeVo.Calls.Dto.FactionLightData lightData = value.faction_light_data;
        if (lightData != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(lightData, writer);
            Write(lightData, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // A null name writes nothing. An empty string is not null and is written as field 2 with
        // length 0, so the reader sets it to the empty string.
        string faction_name = value.faction_name;
        if (faction_name != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(faction_name, writer);
        }
        // Zero is skipped because protobuf treats an absent field as its default. For example,
        // rank_index 0 writes no bytes, while rank_index 5 writes header 0x18, which is (3 << 3) |
        // 0, followed by 5. Negative numbers are written as ten-byte varints by WriteInt32.
        int rank_index = value.rank_index;
        if (rank_index != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rank_index, writer);
        }
        int rank_progression = value.rank_progression;
        if (rank_progression != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rank_progression, writer);
        }
        int total_troops_count = value.total_troops_count;
        if (total_troops_count != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(total_troops_count, writer);
        }
        int total_territories_count = value.total_territories_count;
        if (total_territories_count != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(total_territories_count, writer);
        }
        int prestige_points = value.prestige_points;
        if (prestige_points != 0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(prestige_points, writer);
        }
        global::Com.NordeVo.Calls.Dto.Abilities abilities = value.total_average_abilities;
        if (abilities != null)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(abilities, writer);
            Write(abilities, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Only true is written, as field 9 with varint 1. False produces no bytes.
        bool has_shield = value.has_shield;
        if (has_shield)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(has_shield, writer);
        }
    }

    /// <summary>
    /// Reads a FactionOnSector using the same lazy-create, merge and skip pattern as the
    /// fight-record reader. Field numbers 1 to 9 match the ones FactionOnSector's Write emits.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionOnSector Read(global::Com.NordeVo.Calls.Dto.FactionOnSector instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            SubItemToken token;
            if (field == 1)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.FactionLightData faction_light_data = instance.faction_light_data;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.FactionLightData readLightData = Read(faction_light_data, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.FactionLightData newLightData = readLightData;
                if (newLightData != null)
                {
                    instance.faction_light_data = newLightData;
                }
                continue;
            }
            if (field == 2)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                // A present field 2 always carries a string, which may be empty. The null check
                // only guards the assignment.
                string text = reader.ReadString();
                if (text != null)
                {
                    instance.faction_name = text;
                }
                continue;
            }
            int value;
            if (field == 3)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                // Plain numeric fields overwrite the current member, so when a field repeats, the
                // last value in the stream wins.
                value = reader.ReadInt32();
                instance.rank_index = value;
                continue;
            }
            if (field == 4)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.rank_progression = value;
                continue;
            }
            if (field == 5)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.total_troops_count = value;
                continue;
            }
            if (field == 6)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.total_territories_count = value;
                continue;
            }
            if (field == 7)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.prestige_points = value;
                continue;
            }
            if (field == 8)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                // Field 8 reuses the current ability block, if any, so the Abilities reader merges
                // into it.
                global::Com.NordeVo.Calls.Dto.Abilities total_average_abilities = instance.total_average_abilities;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.Abilities readAbilities = Read(total_average_abilities, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.Abilities newAbilities = readAbilities;
                if (newAbilities != null)
                {
                    instance.total_average_abilities = newAbilities;
                }
            }
            else if (field == 9)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                // ReadBoolean treats any non-zero varint as true, so a stream written by Write
                // here yields true or leaves the default.
                bool shield = reader.ReadBoolean();
                instance.has_shield = shield;
            }
            else
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
                    ProtoReader.NoteObject(instance, reader);
                }
                // Unknown fields are stepped over after the object is ensured, the same as in the
                // other readers.
                reader.SkipField();
            }
        }
        // Guarantees a non-null return when the message had no fields and no instance was passed
        // in.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.FactionOnSector();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a faction's before-and-after state in a fight. Fields 3/4, 6/7 and 8/9 pair the
    /// before and after values of troop count, rank index and prestige points. Each is omitted when
    /// 0, so a reader cannot tell an explicit 0 from a value that was never sent.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FactionInFight value, ProtoWriter writer)
    {
        Type type = value.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.FactionInFight))
        {
            ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionInFight), type);
        }
        global::Com.NordeVo.Calls.Dto.FactionLightData lightData = value.faction_light_data;
        if (lightData != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(lightData, writer);
            Write(lightData, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        string faction_name = value.faction_name;
        if (faction_name != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(faction_name, writer);
        }
        // Troop counts use fields 3 and 4, while the ability block comes between them and the rank
        // pair at field 5. The numbers, not the order of these statements, decide how the reader
        // assigns them.
        int total_troops_count_before = value.total_troops_count_before;
        if (total_troops_count_before != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(total_troops_count_before, writer);
        }
        int total_troops_count_after = value.total_troops_count_after;
        if (total_troops_count_after != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(total_troops_count_after, writer);
        }
        // Field 5 is a sub-message written by the Abilities overload of Write inside its own
        // length-prefixed sub-item.
        global::Com.NordeVo.Calls.Dto.Abilities abilities = value.total_average_abilities;
        if (abilities != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(abilities, writer);
            Write(abilities, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The rank and prestige pairs use fields 6 to 9 with varint encoding. For example,
        // rank_index_before 2 writes header 0x30, which is (6 << 3) | 0, followed by 2.
        int rank_index_before = value.rank_index_before;
        if (rank_index_before != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rank_index_before, writer);
        }
        int rank_index_after = value.rank_index_after;
        if (rank_index_after != 0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rank_index_after, writer);
        }
        int prestige_points_before = value.prestige_points_before;
        if (prestige_points_before != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(prestige_points_before, writer);
        }
        int prestige_points_after = value.prestige_points_after;
        if (prestige_points_after != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(prestige_points_after, writer);
        }
    }

    /// <summary>
    /// Reads a FactionInFight by mapping each of the field numbers 1 to 9 back to the member that
    /// FactionInFight's Write took it from. Other numbers are skipped, and an empty message still
    /// yields a new object.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionInFight Read(global::Com.NordeVo.Calls.Dto.FactionInFight instance, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            SubItemToken token;
            if (field == 1)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                // The light data already present is passed down so repeated field 1 payloads merge
                // into one FactionLightData.
                global::Com.NordeVo.Calls.Dto.FactionLightData faction_light_data = instance.faction_light_data;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.FactionLightData readLightData = Read(faction_light_data, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.FactionLightData newLightData = readLightData;
                if (newLightData != null)
                {
                    instance.faction_light_data = newLightData;
                }
                continue;
            }
            if (field == 2)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                string text = reader.ReadString();
                if (text != null)
                {
                    instance.faction_name = text;
                }
                continue;
            }
            // This shared local receives every varint-encoded int field read below, 3, 4 and 6 to
            // 9. It is written to the object right after each read.
            int value;
            if (field == 3)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.total_troops_count_before = value;
                continue;
            }
            if (field == 4)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.total_troops_count_after = value;
                continue;
            }
            if (field == 5)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                global::Com.NordeVo.Calls.Dto.Abilities total_average_abilities = instance.total_average_abilities;
                token = ProtoReader.StartSubItem(reader);
                global::Com.NordeVo.Calls.Dto.Abilities readAbilities = Read(total_average_abilities, reader);
                ProtoReader.EndSubItem(token, reader);
                global::Com.NordeVo.Calls.Dto.Abilities newAbilities = readAbilities;
                if (newAbilities != null)
                {
                    instance.total_average_abilities = newAbilities;
                }
            }
            else if (field == 6)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                // Each pair of before and after values goes straight to its member with no range
                // check, so any Int32 that was sent is accepted, including negative numbers.
                value = reader.ReadInt32();
                instance.rank_index_before = value;
            }
            else if (field == 7)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.rank_index_after = value;
            }
            else if (field == 8)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.prestige_points_before = value;
            }
            else if (field == 9)
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                value = reader.ReadInt32();
                instance.prestige_points_after = value;
            }
            else
            {
                if (instance == null)
                {
                    instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
                    ProtoReader.NoteObject(instance, reader);
                }
                // The object is created before the skip, so a message holding only unknown fields
                // still produces an instance.
                reader.SkipField();
            }
        }
        // Same final guarantee as the other readers: a null input and an empty message still give
        // a new object.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.FactionInFight();
            ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a user's presence on a sector. The field numbers it uses are 1, 2, 4 to 9 and 12.
    /// Strings and nested messages are omitted when null, and numbers when 0, except the territory
    /// count. A reader must use these same numbers, since the members are not numbered in sequence.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserOnSector value, ProtoWriter writer)
    {
        Type type = value.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.UserOnSector))
        {
            ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserOnSector), type);
        }
        string user_id = value.user_id;
        if (user_id != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(user_id, writer);
        }
        // The territory count is always written, even when it is 0. Field 2 is therefore present
        // in every UserOnSector that comes out of this method.
        int territories_count = value.territories_count;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(territories_count, writer);
        string user_name = value.user_name;
        if (user_name != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(user_name, writer);
        }
        int user_xp_level = value.user_xp_level;
        if (user_xp_level != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(user_xp_level, writer);
        }
        // The coordinate goes to field 6 as a sub-message written by the GeoCoord overload of
        // Write.
        global::Com.NordeVo.Calls.Dto.GeoCoord geoCoord = value.geo_coord;
        if (geoCoord != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(geoCoord, writer);
            Write(geoCoord, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The last-connection value is a 64-bit varint. It is skipped when 0L and otherwise
        // written with WriteInt64, whose encoding can take up to ten bytes.
        long last_connexion = value.last_connexion;
        if (last_connexion != 0L)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt64(last_connexion, writer);
        }
        // A role of 0 is treated as unset and writes nothing, which is unlike the fight result
        // type that is always written. Only non-zero roles go through the switch.
        global::Com.NordeVo.Calls.Dto.Role role = value.role;
        if (role != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            // The roles 1 to 4 are written as their integer values after the field 8 header.
            switch (role)
            {
                case (global::Com.NordeVo.Calls.Dto.Role)1:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case (global::Com.NordeVo.Calls.Dto.Role)2:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case (global::Com.NordeVo.Calls.Dto.Role)3:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case (global::Com.NordeVo.Calls.Dto.Role)4:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                // A non-zero role outside 1 to 4 is rejected here after the field 8 header has
                // already been written, so the writer's output is left incomplete when this
                // throws.
                default:
                    ProtoWriter.ThrowEnumException(writer, role);
                    break;
            }
        }
        // Field 9 for the grade index follows the same rule: it is omitted at 0 and otherwise
        // written as a varint.
        int grade_index = value.grade_index;
        if (grade_index != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(grade_index, writer);
        }
        // Troops use field 12, a sub-message written by the TroopUnit overload of Write.
        global::Com.NordeVo.Calls.Dto.TroopUnit troops = value.troops;
        if (troops != null)
        {
            // The header for field 12 with WireType.String encodes as (12 << 3) | 2 = 98. This
            // still fits in one varint byte because it is below 128.
            ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(troops, writer);
            Write(troops, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
}
