/*
 * Converts UserLevel, BuildingLevel, FighterDef, SpecialtyDef, Specialty and TroopLevel objects,
 * and the SpecialtyType enum, to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter. Each Write emits fields in ascending field-number order. Integers
 * are always written, while nested messages are written only when non-null, each wrapped in a
 * length-prefixed sub-item and passed to the overload for its type. Each Read loops over field
 * headers until the current message or sub-item ends and dispatches on the field number. It merges
 * into the object passed in, or creates one on the first field, and skips field numbers it does
 * not know. Nested types recurse through the same overload set, so reading a BuildingLevel pulls
 * in FighterDef, which in turn pulls in a list of Specialty items.
 */
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges a UserLevel message from the reader into obj, or into a new instance when obj is
    /// null, and returns it. Fields 1 and 3 are varint integers that overwrite the current values.
    /// Fields 2 and 4 are nested messages read starting from the existing end_gains and desc.
    /// Fields may arrive in any order, and a repeated integer field keeps its last value.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserLevel Read(global::Com.NordeVo.Calls.Dto.UserLevel obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item, which
        // ends the loop; any positive value is the field number of the next field.
        while ((field = reader.ReadFieldHeader()) > 0)
            switch (field)
            {
                case 1:
                    {
                        // The object is created lazily inside each case and registered with the
                        // reader through NoteObject, so a caller-supplied obj is kept and only a
                        // null one is replaced. The creation is repeated in every branch because
                        // any field may be the first one seen.
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int index = default(int);
                        // ReadInt32 decodes the varint as a signed 32-bit value, and any earlier
                        // index is discarded.
                        index = reader.ReadInt32();
                        obj.index = index;
                    }
                    break;
                case 2:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // The current end_gains, which may be null, is handed to the Wallet
                        // overload as its starting point.
                        global::Com.NordeVo.Calls.Dto.Wallet endGains = obj.end_gains;
                        // StartSubItem limits the reader to the length prefix of this field, so
                        // the nested Read stops at the end of the Wallet and does not consume the
                        // parent's later fields. EndSubItem with the same token restores the
                        // parent's limit, so the two calls must always be paired.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(endGains, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Wallet result = read;
                        // The property is replaced only by a non-null result, so this step never
                        // clears an existing end_gains.
                        if (result != null) obj.end_gains = result;
                    }
                    break;
                case 3:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int xpToUpgrade = default(int);
                        xpToUpgrade = reader.ReadInt32();
                        obj.xp_to_upgrade = xpToUpgrade;
                    }
                    break;
                case 4:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // Same merge pattern as field 2: the existing desc is the starting point
                        // for the Description overload.
                        global::Com.NordeVo.Calls.Dto.Description desc = obj.desc;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(desc, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Description result = read;
                        if (result != null) obj.desc = result;
                    }
                    break;
                default:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // Unknown field numbers are skipped according to their wire type, so
                        // messages carrying extra fields still load. The object is created first,
                        // so a message holding only unknown fields still returns a UserLevel.
                        reader.SkipField();
                    }
                    break;
            }
        // Reached when the message had no fields at all, for example an empty sub-item of length
        // 0. This guarantees the method never returns null to its caller.
        if (obj == null) { global::Com.NordeVo.Calls.Dto.UserLevel created = new global::Com.NordeVo.Calls.Dto.UserLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
        return obj;
    }

    /// <summary>
    /// Writes a BuildingLevel's fields 1 to 9 in ascending order. obj must not be null because
    /// GetType is called on it first; the nested writes in this class test for null before calling.
    /// level_price, desc, prod_hour and fighter are written with wire type String only when
    /// non-null. The five integers are always written, even when zero.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.BuildingLevel obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact BuildingLevel type is accepted. An instance of a derived class makes
        // ThrowUnexpectedSubtype throw rather than writing just the base fields.
        if (((object)obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.BuildingLevel)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.BuildingLevel), obj.GetType());
        { global::Com.NordeVo.Calls.Dto.LevelPrice levelPrice = obj.level_price; if (levelPrice != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(levelPrice, writer); Write(levelPrice, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { global::Com.NordeVo.Calls.Dto.Description desc = obj.desc; if (desc != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(desc, writer); Write(desc, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        {
            // Field 3 is a varint with header byte (3 << 3) | 0 = 0x18. A troop_slots_count of 5
            // is encoded as the two bytes 0x18 0x05, and a value of 0 still emits 0x18 0x00.
            int troopSlotsCount = obj.troop_slots_count;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(troopSlotsCount, writer);
            // Field 4 uses header byte 0x20. WriteInt32 writes a negative int as a sign-extended
            // ten-byte varint, so negative values take far more space than small positive ones.
            int troopCountMax = obj.troop_count_max;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(troopCountMax, writer);
        }
        { global::Com.NordeVo.Calls.Dto.Wallet prodHour = obj.prod_hour; if (prodHour != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(prodHour, writer); Write(prodHour, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { global::Com.NordeVo.Calls.Dto.FighterDef fighter = obj.fighter; if (fighter != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fighter, writer); Write(fighter, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        {
            // Fields 7, 8 and 9 come after the nested fields 5 and 6, so the output stays in
            // field-number order; their header bytes are 0x38, 0x40 and 0x48.
            int xpGains = obj.xp_gains;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(xpGains, writer);
            int protectionRadius = obj.protection_radius;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(protectionRadius, writer);
            int movePriceSc = obj.move_price_sc;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(movePriceSc, writer);
        }
    }

    /// <summary>
    /// Merges a BuildingLevel from the reader into obj, creating it on the first field if obj is
    /// null, and always returns a non-null object. Integer fields 3, 4, 7, 8 and 9 overwrite the
    /// current values. Nested fields 1, 2, 5 and 6 start from the current property value and are
    /// replaced only by a non-null result. Because the switch accepts fields in any order,
    /// reordered or repeated fields still decode, and the last integer value wins.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.BuildingLevel Read(global::Com.NordeVo.Calls.Dto.BuildingLevel obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // Each header read here belongs to BuildingLevel itself. Headers inside nested fields are
        // consumed by the nested Read while the sub-item limit is active.
        while ((field = reader.ReadFieldHeader()) > 0)
            switch (field)
            {
                case 1:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // The existing level_price is handed to the LevelPrice overload, so that
                        // overload receives the current value rather than null when one is already
                        // set.
                        global::Com.NordeVo.Calls.Dto.LevelPrice levelPrice = obj.level_price;
                        // The token bounds the nested read to this field's length prefix. Without
                        // the matching EndSubItem the reader would stay limited to the nested
                        // message, and fields 2 to 9 could not be read.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(levelPrice, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.LevelPrice result = read;
                        if (result != null) obj.level_price = result;
                    }
                    break;
                case 2:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        global::Com.NordeVo.Calls.Dto.Description desc = obj.desc;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(desc, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Description result = read;
                        if (result != null) obj.desc = result;
                    }
                    break;
                case 3:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int troopSlotsCount = default(int);
                        // Overwrites any earlier troop_slots_count. If field 3 is absent from the
                        // stream, the object keeps its existing or default value.
                        troopSlotsCount = reader.ReadInt32();
                        obj.troop_slots_count = troopSlotsCount;
                    }
                    break;
                case 4:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int troopCountMax = default(int);
                        troopCountMax = reader.ReadInt32();
                        obj.troop_count_max = troopCountMax;
                    }
                    break;
                case 5:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        global::Com.NordeVo.Calls.Dto.Wallet prodHour = obj.prod_hour;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // prod_hour goes through the same Wallet overload that UserLevel field 2
                        // uses.
                        var read = Read(prodHour, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Wallet result = read;
                        if (result != null) obj.prod_hour = result;
                    }
                    break;
                case 6:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        global::Com.NordeVo.Calls.Dto.FighterDef fighter = obj.fighter;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Recurses into the FighterDef overload below, which in turn reads
                        // Abilities and a list of Specialty items.
                        var read = Read(fighter, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.FighterDef result = read;
                        if (result != null) obj.fighter = result;
                    }
                    break;
                case 7:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int xpGains = default(int);
                        xpGains = reader.ReadInt32();
                        obj.xp_gains = xpGains;
                    }
                    break;
                case 8:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int protectionRadius = default(int);
                        protectionRadius = reader.ReadInt32();
                        obj.protection_radius = protectionRadius;
                    }
                    break;
                case 9:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int movePriceSc = default(int);
                        movePriceSc = reader.ReadInt32();
                        obj.move_price_sc = movePriceSc;
                    }
                    break;
                default:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // Unknown fields are skipped by wire type; the BuildingLevel is still
                        // created, so the result is never null.
                        reader.SkipField();
                    }
                    break;
            }
        // Covers an empty message with no fields, which yields a new BuildingLevel rather than
        // null.
        if (obj == null) { global::Com.NordeVo.Calls.Dto.BuildingLevel created = new global::Com.NordeVo.Calls.Dto.BuildingLevel(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
        return obj;
    }

    /// <summary>
    /// Writes a FighterDef. Field 1 holds abilities as a nested message when non-null. Field 2
    /// repeats once for each Specialty in specialties, each with its own header and length-prefixed
    /// sub-item, in list order. A null list and an empty list both write nothing for field 2, so a
    /// reader cannot tell them apart and leaves specialties as it was, which is null for a newly
    /// created FighterDef.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FighterDef obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only FighterDef itself passes; a derived type throws before anything is written.
        if (((object)obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.FighterDef)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FighterDef), obj.GetType());
        { global::Com.NordeVo.Calls.Dto.Abilities abilities = obj.abilities; if (abilities != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(abilities, writer); Write(abilities, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { var specialties = obj.specialties; if (specialties != null) { foreach (var specialty in specialties) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(specialty, writer); Write(specialty, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } } }
    }

    /// <summary>
    /// Merges a FighterDef from the reader, creating it when obj is null. Field 1 merges into the
    /// current abilities. Field 2 entries are appended to specialties, so reading into an object
    /// that already holds specialties keeps the old items and adds the new ones after them.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FighterDef Read(global::Com.NordeVo.Calls.Dto.FighterDef obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch (field)
            {
                case 1:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.FighterDef created = new global::Com.NordeVo.Calls.Dto.FighterDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        global::Com.NordeVo.Calls.Dto.Abilities abilities = obj.abilities;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(abilities, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Abilities result = read;
                        if (result != null) obj.abilities = result;
                    }
                    break;
                case 2:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.FighterDef created = new global::Com.NordeVo.Calls.Dto.FighterDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // list starts as the object's current specialties. original records it so
                        // the code can tell afterwards whether a new list had to be made.
                        var list = obj.specialties;
                        var original = list;
                        // A null property gets a new List<Specialty>; an existing list is appended
                        // to in place.
                        if (list == null) list = new System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Specialty>();
                        // The field number, always 2 in this case, is captured so that
                        // TryReadFieldHeader below continues only while the next header has the
                        // same number.
                        int fieldNumber = reader.FieldNumber;
                        // Reads a run of consecutive field-2 entries in one pass. For three
                        // Specialty entries back to back, the body runs three times. The third
                        // TryReadFieldHeader then sees a different field or the end and returns
                        // false, and the outer loop handles what comes next.
                        do
                        {
                            var target = list;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing null makes each element a new Specialty instead of a merge
                            // into an earlier one. The Specialty Read below never returns null, so
                            // no null element is added.
                            var item = Read((global::Com.NordeVo.Calls.Dto.Specialty)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // If the list was reused in place, original becomes null and the property
                        // is left alone; only a newly made list is assigned. Example: with
                        // specialties null, two entries create a list of two and assign it. A
                        // later field-2 run that is not adjacent then finds that list, appends to
                        // it and skips the assignment.
                        original = (((object)original) == ((object)list)) ? null : list;
                        if (original != null) obj.specialties = original;
                    }
                    break;
                default:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.FighterDef created = new global::Com.NordeVo.Calls.Dto.FighterDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // Unknown fields are skipped, and the FighterDef is created first so the
                        // result is never null.
                        reader.SkipField();
                    }
                    break;
            }
        // An empty FighterDef message still produces an object, with abilities and specialties
        // left at their defaults.
        if (obj == null) { global::Com.NordeVo.Calls.Dto.FighterDef created = new global::Com.NordeVo.Calls.Dto.FighterDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
        return obj;
    }

    /// <summary>
    /// Writes a SpecialtyType as field 1, a varint, and accepts only the values 1 and 2. Any other
    /// value, including a numeric 0 such as an unset enum, reaches the default branch, where
    /// ThrowEnumException throws after the field header has already been written.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.SpecialtyType value, global::ProtoBuf.ProtoWriter writer)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (value)
        {
            case (global::Com.NordeVo.Calls.Dto.SpecialtyType)1:
                // The number is written unchanged, so the wire value equals the enum's numeric
                // value.
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.SpecialtyType)2:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)value);
                break;
        }
    }

    /// <summary>
    /// Decodes a varint into SpecialtyType, mapping 1 and 2 to themselves. Any other number, such
    /// as 0 or 3, makes ThrowEnumException throw, so the default value assigned to result is never
    /// returned.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.SpecialtyType Read(global::Com.NordeVo.Calls.Dto.SpecialtyType value, global::ProtoBuf.ProtoReader reader)
    {
        global::Com.NordeVo.Calls.Dto.SpecialtyType result = default(global::Com.NordeVo.Calls.Dto.SpecialtyType);
        int raw = reader.ReadInt32();
        switch (raw)
        {
            case 1:
                result = (global::Com.NordeVo.Calls.Dto.SpecialtyType)1;
                break;
            case 2:
                result = (global::Com.NordeVo.Calls.Dto.SpecialtyType)2;
                break;
            default:
                reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.SpecialtyType), raw);
                break;
        }
        return result;
    }

    /// <summary>
    /// Writes a SpecialtyDef. Field 1 is the type as a varint, restricted to 1 or 2 by the same
    /// switch the SpecialtyType overload uses, so an unset or out-of-range type throws. Field 2 is
    /// desc, written as a nested Description only when non-null.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.SpecialtyDef obj, global::ProtoBuf.ProtoWriter writer)
    {
        // A derived type throws here, before any field is written.
        if (((object)obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SpecialtyDef)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SpecialtyDef), obj.GetType());
        { global::Com.NordeVo.Calls.Dto.SpecialtyType type = obj.type; global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); switch (type) { case (global::Com.NordeVo.Calls.Dto.SpecialtyType)1: global::ProtoBuf.ProtoWriter.WriteInt32(1, writer); break; case (global::Com.NordeVo.Calls.Dto.SpecialtyType)2: global::ProtoBuf.ProtoWriter.WriteInt32(2, writer); break; default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)type); break; } }
        { global::Com.NordeVo.Calls.Dto.Description desc = obj.desc; if (desc != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(desc, writer); Write(desc, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
    }

    /// <summary>
    /// Merges a SpecialtyDef. Field 1 is decoded, checked as a SpecialtyType and stored in type;
    /// field 2 merges into the current desc. The type local is declared before the loop and holds a
    /// decoded value only after field 1 is seen. If the stream has no field 1, obj.type keeps
    /// whatever value it had.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.SpecialtyDef Read(global::Com.NordeVo.Calls.Dto.SpecialtyDef obj, global::ProtoBuf.ProtoReader reader)
    {
        global::Com.NordeVo.Calls.Dto.SpecialtyType type = default(global::Com.NordeVo.Calls.Dto.SpecialtyType);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch (field)
            {
                case 1:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.SpecialtyDef created = new global::Com.NordeVo.Calls.Dto.SpecialtyDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // The varint is decoded inline rather than through the SpecialtyType
                        // overload. Only 1 and 2 pass, and anything else throws before obj.type is
                        // changed.
                        int raw = reader.ReadInt32();
                        switch (raw)
                        {
                            case 1:
                                type = (global::Com.NordeVo.Calls.Dto.SpecialtyType)1;
                                break;
                            case 2:
                                type = (global::Com.NordeVo.Calls.Dto.SpecialtyType)2;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.SpecialtyType), raw);
                                break;
                        }
                        // Reached only with a checked type, so obj.type never receives an
                        // unchecked number. If field 1 appears twice, the later value wins.
                        global::Com.NordeVo.Calls.Dto.SpecialtyType assigned = type;
                        obj.type = assigned;
                    }
                    break;
                case 2:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.SpecialtyDef created = new global::Com.NordeVo.Calls.Dto.SpecialtyDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // The existing desc is the starting point for the Description overload and
                        // is replaced only by a non-null result.
                        global::Com.NordeVo.Calls.Dto.Description desc = obj.desc;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        var read = Read(desc, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::Com.NordeVo.Calls.Dto.Description result = read;
                        if (result != null) obj.desc = result;
                    }
                    break;
                default:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.SpecialtyDef created = new global::Com.NordeVo.Calls.Dto.SpecialtyDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        reader.SkipField();
                    }
                    break;
            }
        // An empty SpecialtyDef message still yields an object, with type and desc left at their
        // defaults.
        if (obj == null) { global::Com.NordeVo.Calls.Dto.SpecialtyDef created = new global::Com.NordeVo.Calls.Dto.SpecialtyDef(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
        return obj;
    }

    /// <summary>
    /// Writes a Specialty as two varint fields. Field 1 is type, checked to be 1 or 2, and field 2
    /// is value, which is always written. For type 2 and value 10 the bytes are 0x08 0x02 0x10
    /// 0x0A.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.Specialty obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (((object)obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.Specialty)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Specialty), obj.GetType());
        { global::Com.NordeVo.Calls.Dto.SpecialtyType type = obj.type; global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); switch (type) { case (global::Com.NordeVo.Calls.Dto.SpecialtyType)1: global::ProtoBuf.ProtoWriter.WriteInt32(1, writer); break; case (global::Com.NordeVo.Calls.Dto.SpecialtyType)2: global::ProtoBuf.ProtoWriter.WriteInt32(2, writer); break; default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)type); break; } }

        {
            // value is written even when zero, so every encoded Specialty is at least four bytes,
            // for example 0x08 0x01 0x10 0x00.
            int specialtyValue = obj.value;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(specialtyValue, writer);
        }
    }

    /// <summary>
    /// Reads a Specialty; the FighterDef list loop calls it with obj null, so each list element is
    /// new. Field 1 sets type after checking that it is 1 or 2, field 2 overwrites value, and
    /// unknown fields are skipped. An empty sub-item still yields a new Specialty whose fields keep
    /// their default values.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.Specialty Read(global::Com.NordeVo.Calls.Dto.Specialty obj, global::ProtoBuf.ProtoReader reader)
    {
        global::Com.NordeVo.Calls.Dto.SpecialtyType type = default(global::Com.NordeVo.Calls.Dto.SpecialtyType);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            switch (field)
            {
                case 1:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.Specialty created = new global::Com.NordeVo.Calls.Dto.Specialty(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        // Inline decode with the same rule as the SpecialtyType overload: numbers
                        // other than 1 and 2 throw.
                        int raw = reader.ReadInt32();
                        switch (raw)
                        {
                            case 1:
                                type = (global::Com.NordeVo.Calls.Dto.SpecialtyType)1;
                                break;
                            case 2:
                                type = (global::Com.NordeVo.Calls.Dto.SpecialtyType)2;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.SpecialtyType), raw);
                                break;
                        }
                        global::Com.NordeVo.Calls.Dto.SpecialtyType assigned = type;
                        obj.type = assigned;
                    }
                    break;
                case 2:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.Specialty created = new global::Com.NordeVo.Calls.Dto.Specialty(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        int specialtyValue = default(int);
                        specialtyValue = reader.ReadInt32();
                        // Overwrites any earlier value. If field 2 is absent, value stays at its
                        // existing or default value.
                        obj.value = specialtyValue;
                    }
                    break;
                default:
                    {
                        if (obj == null) { global::Com.NordeVo.Calls.Dto.Specialty created = new global::Com.NordeVo.Calls.Dto.Specialty(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                        reader.SkipField();
                    }
                    break;
            }
        // This guarantees a non-null return, which keeps the FighterDef list free of null elements
        // when a Specialty sub-item is empty.
        if (obj == null) { global::Com.NordeVo.Calls.Dto.Specialty created = new global::Com.NordeVo.Calls.Dto.Specialty(); global::ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
        return obj;
    }

    /// <summary>
    /// Writes a TroopLevel in field order 1 to 7. level_price, desc, recruit_price and prod are
    /// nested messages written only when non-null. xp_gains is always written as field 5, fighter
    /// is written as field 6 when non-null, and influence_points is always written as field 7.
    /// recruit_price and prod both go through the Wallet overload, under field numbers 3 and 4.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.TroopLevel obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact TroopLevel type is accepted; a derived instance throws before any field
        // is written.
        if (((object)obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.TroopLevel)))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.TroopLevel), obj.GetType());
        { global::Com.NordeVo.Calls.Dto.LevelPrice levelPrice = obj.level_price; if (levelPrice != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(levelPrice, writer); Write(levelPrice, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { global::Com.NordeVo.Calls.Dto.Description desc = obj.desc; if (desc != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(desc, writer); Write(desc, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { global::Com.NordeVo.Calls.Dto.Wallet recruitPrice = obj.recruit_price; if (recruitPrice != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(recruitPrice, writer); Write(recruitPrice, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        { global::Com.NordeVo.Calls.Dto.Wallet prod = obj.prod; if (prod != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(prod, writer); Write(prod, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }
        {
            // Field 5's header byte is 0x28, so a zero xp_gains still emits 0x28 0x00.
            int xpGains = obj.xp_gains;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(xpGains, writer);
        }
        { global::Com.NordeVo.Calls.Dto.FighterDef fighter = obj.fighter; if (fighter != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fighter, writer); Write(fighter, writer); global::ProtoBuf.ProtoWriter.EndSubItem(token, writer); } }

        {
            // influence_points is written last, after the optional fighter, which keeps field
            // numbers ascending; its header byte is 0x38.
            int influencePoints = obj.influence_points;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(influencePoints, writer);
        }
    }
}
