/*
 * Converts several data objects to and from the protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter: troop units and armies, fighter identifiers, wallet entries and
 * wallets, and map coordinates. Each Read loops over field headers, creates its object lazily on
 * the first field, and fills members by field number; unknown fields are skipped. Each Write emits
 * the members in field-number order. Armies and wallets nest their elements as length-delimited
 * sub-messages, so their Write and Read wrap the element overload in a StartSubItem/EndSubItem
 * pair that must stay balanced.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

sealed public partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Builds a TroopUnit from the current message or sub-item. If item is passed in, its fields
    /// are overwritten as they arrive. If item is null, a new one is created. Fields absent from
    /// the stream keep whatever value the object already had.
    /// </summary>
    static Com.NordeVo.Calls.Dto.TroopUnit Read(Com.NordeVo.Calls.Dto.TroopUnit item, ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns zero or less at the end of the message or of the enclosing
        // sub-item, which ends the loop. Fields may arrive in any order, and a repeated field
        // number simply overwrites the earlier value.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    // The object is created on the first field of any kind and registered with the
                    // reader through NoteObject before its members are set. Every branch repeats
                    // this so the order of fields does not matter.
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
                    Com.NordeVo.Calls.Dto.TroopType value = default(Com.NordeVo.Calls.Dto.TroopType);
                    int rawValue = source.ReadInt32();
                    // Only raw values 1 to 14 map to a TroopType. For example, raw 7 becomes
                    // (TroopType)7, while raw 0 or 15 falls to the default branch and throws.
                    switch(rawValue)
                    {
                        case 1: value = (Com.NordeVo.Calls.Dto.TroopType)1; break;
                        case 2: value = (Com.NordeVo.Calls.Dto.TroopType)2; break;
                        case 3: value = (Com.NordeVo.Calls.Dto.TroopType)3; break;
                        case 4: value = (Com.NordeVo.Calls.Dto.TroopType)4; break;
                        case 5: value = (Com.NordeVo.Calls.Dto.TroopType)5; break;
                        case 6: value = (Com.NordeVo.Calls.Dto.TroopType)6; break;
                        case 7: value = (Com.NordeVo.Calls.Dto.TroopType)7; break;
                        case 8: value = (Com.NordeVo.Calls.Dto.TroopType)8; break;
                        case 9: value = (Com.NordeVo.Calls.Dto.TroopType)9; break;
                        case 10: value = (Com.NordeVo.Calls.Dto.TroopType)10; break;
                        case 11: value = (Com.NordeVo.Calls.Dto.TroopType)11; break;
                        case 12: value = (Com.NordeVo.Calls.Dto.TroopType)12; break;
                        case 13: value = (Com.NordeVo.Calls.Dto.TroopType)13; break;
                        case 14: value = (Com.NordeVo.Calls.Dto.TroopType)14; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TroopType), rawValue); break;
                    }
                    item.type = value;
                    break;
                }
                case 2: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    item.level = value;
                    break;
                }
                case 3: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    item.count = value;
                    break;
                }
                case 4: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
                    System.String value;
                    value = source.ReadString();
                    // ReadString may yield null, and in that case owner_id keeps its previous
                    // value instead of being cleared.
                    if (value != null) item.owner_id = value;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
                    // An unrecognised field number is consumed by SkipField according to its wire
                    // type, so newer senders with extra fields can still be read.
                    source.SkipField();
                    break;
                }
            }
        }
        // A message with no fields at all still returns a fresh TroopUnit rather than null.
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopUnit(), source);
        return item;
    }
    /// <summary>
    /// Writes an army as one length-delimited field 1 per unit. The units are not packed, so three
    /// units produce three separate field-1 entries.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.TroopArmy instance, ProtoWriter dest)
    {
        // Only the exact TroopArmy type is accepted; a derived instance throws before anything is
        // written.
        if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.TroopArmy)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.TroopArmy), instance.GetType());
        List<Com.NordeVo.Calls.Dto.TroopUnit> list;
        // A null units list writes nothing, which Read turns back into a TroopArmy whose list was
        // never assigned.
        if ((list = instance.units) != null) {
            foreach (Com.NordeVo.Calls.Dto.TroopUnit item in list) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // StartSubItem opens the length-prefixed body for the element. The matching
                // EndSubItem must follow the element's Write so the writer can close the length
                // prefix.
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Fills a TroopArmy from the stream. Field 1 carries the units as repeated sub-messages, and
    /// any other field is skipped.
    /// </summary>
    static Com.NordeVo.Calls.Dto.TroopArmy Read(Com.NordeVo.Calls.Dto.TroopArmy item, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopArmy(), source);
                    // An existing list on the item is reused and appended to; a new list is made
                    // only when units is null.
                    List<Com.NordeVo.Calls.Dto.TroopUnit> list0 = item.units, list = list0;
                    if (list0 == null) list0 = new List<Com.NordeVo.Calls.Dto.TroopUnit>();
                    // The field number is captured so the loop below can keep consuming
                    // consecutive entries of the same field.
                    int field = source.FieldNumber;
                    do {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Each element is read into a new TroopUnit because null is passed as the
                        // target; the token limits that read to the element's own bytes.
                        Com.NordeVo.Calls.Dto.TroopUnit element = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.TroopUnit)null, source);
                        ProtoReader.EndSubItem(token, source);
                        list0.Add(element);
                    } while (source.TryReadFieldHeader(field));
                    // The list is stored back only when a new one was created, since a reused list
                    // already belongs to the item.
                    if (!object.ReferenceEquals(list, list0)) item.units = list0;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopArmy(), source);
                    source.SkipField();
                    break;
                }
            }
        }
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.TroopArmy(), source);
        return item;
    }
    /// <summary>
    /// Writes a bare FighterType as field 1. Only the values 1 and 2 are accepted.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.FighterType instance, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(instance)
        {
            case (Com.NordeVo.Calls.Dto.FighterType)1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case (Com.NordeVo.Calls.Dto.FighterType)2:
                ProtoWriter.WriteInt32(2, dest);
                break;
            // Any other value, including 0, makes the writer throw after the header has been
            // written.
            default: ProtoWriter.ThrowEnumException(dest, instance); break;
        }
    }
    /// <summary>
    /// Reads a bare FighterType value directly. The instance argument is not used, and nothing but
    /// raw 1 or 2 is accepted.
    /// </summary>
    static Com.NordeVo.Calls.Dto.FighterType Read(Com.NordeVo.Calls.Dto.FighterType instance, ProtoReader source)
    {
        Com.NordeVo.Calls.Dto.FighterType result = default(Com.NordeVo.Calls.Dto.FighterType);
        // There is no field-header loop here, so the reader must already be positioned on the
        // value.
        int rawValue = source.ReadInt32();
        switch(rawValue)
        {
            case 1: result = (Com.NordeVo.Calls.Dto.FighterType)1; break;
            case 2: result = (Com.NordeVo.Calls.Dto.FighterType)2; break;
            default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.FighterType), rawValue); break;
        }
        return result;
    }
    /// <summary>
    /// Writes a FighterId. fighter_type is always written; troop_type and level_index are left out
    /// when they are zero.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.FighterId instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.FighterId)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FighterId), instance.GetType());
        Com.NordeVo.Calls.Dto.FighterType tmpfighter_type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // fighter_type has no default-value skip, so a FighterId whose fighter_type is 0 makes the
        // writer throw.
        switch(tmpfighter_type = instance.fighter_type)
        {
            case (Com.NordeVo.Calls.Dto.FighterType)1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case (Com.NordeVo.Calls.Dto.FighterType)2:
                ProtoWriter.WriteInt32(2, dest);
                break;
            default: ProtoWriter.ThrowEnumException(dest, tmpfighter_type); break;
        }
        Com.NordeVo.Calls.Dto.TroopType tmptroop_type;
        // A troop_type of 0 writes nothing, so Read leaves that member at its constructed value.
        // Non-zero values outside 1 to 14 throw.
        if ((tmptroop_type = instance.troop_type) != default(Com.NordeVo.Calls.Dto.TroopType))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            switch(tmptroop_type)
            {
                case (Com.NordeVo.Calls.Dto.TroopType)1:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)2:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)3:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)4:
                    ProtoWriter.WriteInt32(4, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)5:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)6:
                    ProtoWriter.WriteInt32(6, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)7:
                    ProtoWriter.WriteInt32(7, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)8:
                    ProtoWriter.WriteInt32(8, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)9:
                    ProtoWriter.WriteInt32(9, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)10:
                    ProtoWriter.WriteInt32(10, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)11:
                    ProtoWriter.WriteInt32(11, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)12:
                    ProtoWriter.WriteInt32(12, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)13:
                    ProtoWriter.WriteInt32(13, dest);
                    break;
                case (Com.NordeVo.Calls.Dto.TroopType)14:
                    ProtoWriter.WriteInt32(14, dest);
                    break;
                default: ProtoWriter.ThrowEnumException(dest, tmptroop_type); break;
            }
        }
        System.Int32 tmplevel_index;
        // level_index is omitted when it is 0. A value of 3 becomes a field-3 varint holding 3.
        if ((tmplevel_index = instance.level_index) != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmplevel_index, dest);
        }
    }
    /// <summary>
    /// Fills a FighterId field by field. Each enum member is checked against the same ranges that
    /// Write accepts.
    /// </summary>
    static Com.NordeVo.Calls.Dto.FighterId Read(Com.NordeVo.Calls.Dto.FighterId item, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.FighterId(), source);
                    Com.NordeVo.Calls.Dto.FighterType value = default(Com.NordeVo.Calls.Dto.FighterType);
                    int rawValue = source.ReadInt32();
                    switch(rawValue)
                    {
                        case 1: value = (Com.NordeVo.Calls.Dto.FighterType)1; break;
                        case 2: value = (Com.NordeVo.Calls.Dto.FighterType)2; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.FighterType), rawValue); break;
                    }
                    item.fighter_type = value;
                    break;
                }
                case 2: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.FighterId(), source);
                    Com.NordeVo.Calls.Dto.TroopType value = default(Com.NordeVo.Calls.Dto.TroopType);
                    int rawValue = source.ReadInt32();
                    switch(rawValue)
                    {
                        case 1: value = (Com.NordeVo.Calls.Dto.TroopType)1; break;
                        case 2: value = (Com.NordeVo.Calls.Dto.TroopType)2; break;
                        case 3: value = (Com.NordeVo.Calls.Dto.TroopType)3; break;
                        case 4: value = (Com.NordeVo.Calls.Dto.TroopType)4; break;
                        case 5: value = (Com.NordeVo.Calls.Dto.TroopType)5; break;
                        case 6: value = (Com.NordeVo.Calls.Dto.TroopType)6; break;
                        case 7: value = (Com.NordeVo.Calls.Dto.TroopType)7; break;
                        case 8: value = (Com.NordeVo.Calls.Dto.TroopType)8; break;
                        case 9: value = (Com.NordeVo.Calls.Dto.TroopType)9; break;
                        case 10: value = (Com.NordeVo.Calls.Dto.TroopType)10; break;
                        case 11: value = (Com.NordeVo.Calls.Dto.TroopType)11; break;
                        case 12: value = (Com.NordeVo.Calls.Dto.TroopType)12; break;
                        case 13: value = (Com.NordeVo.Calls.Dto.TroopType)13; break;
                        case 14: value = (Com.NordeVo.Calls.Dto.TroopType)14; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TroopType), rawValue); break;
                    }
                    // troop_type is assigned only after the raw value passes the 1 to 14 range
                    // check, so a rejected value never reaches the item.
                    item.troop_type = value;
                    break;
                }
                case 3: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.FighterId(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    // level_index accepts any Int32, including negatives, without a range check.
                    item.level_index = value;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.FighterId(), source);
                    source.SkipField();
                    break;
                }
            }
        }
        // An empty message still yields a new FighterId.
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.FighterId(), source);
        return item;
    }
    /// <summary>
    /// Writes one wallet entry: the currency type as field 1 and the amount as field 2, both
    /// varints. Neither field is skipped for a zero value.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.WalletItem instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.WalletItem)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.WalletItem), instance.GetType());
        Com.NordeVo.Calls.Dto.CurrencyType tmptype;
        // Only CurrencyType values 1 to 5 can be written; any other value, including 0, throws
        // after the header has been emitted.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(tmptype = instance.type)
        {
            case (Com.NordeVo.Calls.Dto.CurrencyType)1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case (Com.NordeVo.Calls.Dto.CurrencyType)2:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case (Com.NordeVo.Calls.Dto.CurrencyType)3:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case (Com.NordeVo.Calls.Dto.CurrencyType)4:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case (Com.NordeVo.Calls.Dto.CurrencyType)5:
                ProtoWriter.WriteInt32(5, dest);
                break;
            default: ProtoWriter.ThrowEnumException(dest, tmptype); break;
        }
        System.Int32 tmpvalue;
        // value is written even when it is 0. For example, an entry of type 2 with value 0 still
        // emits both fields.
        tmpvalue = instance.value;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpvalue, dest);
    }
    /// <summary>
    /// Fills a WalletItem. A currency outside 1 to 5 throws, and any other field number is skipped.
    /// </summary>
    static Com.NordeVo.Calls.Dto.WalletItem Read(Com.NordeVo.Calls.Dto.WalletItem item, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.WalletItem(), source);
                    Com.NordeVo.Calls.Dto.CurrencyType value = default(Com.NordeVo.Calls.Dto.CurrencyType);
                    int rawValue = source.ReadInt32();
                    switch(rawValue)
                    {
                        case 1: value = (Com.NordeVo.Calls.Dto.CurrencyType)1; break;
                        case 2: value = (Com.NordeVo.Calls.Dto.CurrencyType)2; break;
                        case 3: value = (Com.NordeVo.Calls.Dto.CurrencyType)3; break;
                        case 4: value = (Com.NordeVo.Calls.Dto.CurrencyType)4; break;
                        case 5: value = (Com.NordeVo.Calls.Dto.CurrencyType)5; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.CurrencyType), rawValue); break;
                    }
                    item.type = value;
                    break;
                }
                case 2: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.WalletItem(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    // Any Int32 is accepted for the amount, with no range check.
                    item.value = value;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.WalletItem(), source);
                    source.SkipField();
                    break;
                }
            }
        }
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.WalletItem(), source);
        return item;
    }
    /// <summary>
    /// Writes a wallet as one length-delimited field 1 per WalletItem, in list order. A null items
    /// list writes nothing.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.Wallet instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.Wallet)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.Wallet), instance.GetType());
        List<Com.NordeVo.Calls.Dto.WalletItem> list;
        if ((list = instance.items) != null) {
            foreach (Com.NordeVo.Calls.Dto.WalletItem item in list) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // Every StartSubItem must be matched by EndSubItem after the nested Write, or the
                // length prefix of the entry is never completed.
                SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Fills a Wallet from repeated field-1 sub-messages, following the same list handling as the
    /// army reader.
    /// </summary>
    static Com.NordeVo.Calls.Dto.Wallet Read(Com.NordeVo.Calls.Dto.Wallet item, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.Wallet(), source);
                    // Items already present on a reused Wallet are kept, and the decoded entries
                    // are appended after them.
                    List<Com.NordeVo.Calls.Dto.WalletItem> list0 = item.items, list = list0;
                    if (list0 == null) list0 = new List<Com.NordeVo.Calls.Dto.WalletItem>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Null is passed as the target, so every wallet entry is decoded into a
                        // new WalletItem.
                        Com.NordeVo.Calls.Dto.WalletItem element = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.WalletItem)null, source);
                        ProtoReader.EndSubItem(token, source);
                        list0.Add(element);
                    } while (source.TryReadFieldHeader(field));
                    // The list is assigned only when it was newly created here.
                    if (!object.ReferenceEquals(list, list0)) item.items = list0;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.Wallet(), source);
                    source.SkipField();
                    break;
                }
            }
        }
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.Wallet(), source);
        return item;
    }
    /// <summary>
    /// Writes a coordinate. The four doubles use fixed 64-bit encoding and the two integers use
    /// varints, and each member is emitted only when it is non-zero.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.GeoCoord instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.GeoCoord)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.GeoCoord), instance.GetType());
        System.Double tmplongitude;
        // The zero test compares doubles with !=. A value of -0.0 equals 0 and is left out, while
        // NaN is not equal to 0 and is written.
        if ((tmplongitude = instance.longitude) != 0)
        {
            // Fixed64 always takes eight bytes after the header, whatever the double's value.
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(tmplongitude, dest);
        }
        System.Double tmplatitude;
        if ((tmplatitude = instance.latitude) != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(tmplatitude, dest);
        }
        System.Double tmpq_double;
        if ((tmpq_double = instance.q_double) != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(tmpq_double, dest);
        }
        System.Double tmpr_double;
        if ((tmpr_double = instance.r_double) != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(tmpr_double, dest);
        }
        System.Int32 tmpq;
        // A negative q or r is written as a varint Int32, which protobuf sign-extends to ten
        // bytes; for example, -1 takes ten bytes while 1 takes one.
        if ((tmpq = instance.q) != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmpq, dest);
        }
        System.Int32 tmpr;
        if ((tmpr = instance.r) != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmpr, dest);
        }
    }
    /// <summary>
    /// Fills a GeoCoord. Each field number 1 to 6 maps to one member, and omitted fields keep the
    /// object's existing values.
    /// </summary>
    static Com.NordeVo.Calls.Dto.GeoCoord Read(Com.NordeVo.Calls.Dto.GeoCoord item, ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Double value;
                    // ReadDouble reads the eight-byte fixed value that Write produced for fields 1
                    // to 4.
                    value = source.ReadDouble();
                    item.longitude = value;
                    break;
                }
                case 2: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Double value;
                    value = source.ReadDouble();
                    item.latitude = value;
                    break;
                }
                case 3: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Double value;
                    value = source.ReadDouble();
                    item.q_double = value;
                    break;
                }
                case 4: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Double value;
                    value = source.ReadDouble();
                    item.r_double = value;
                    break;
                }
                case 5: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    item.q = value;
                    break;
                }
                case 6: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    System.Int32 value;
                    value = source.ReadInt32();
                    item.r = value;
                    break;
                }
                default: {
                    if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
                    source.SkipField();
                    break;
                }
            }
        }
        // A coordinate whose members were all zero was written with no fields, so this branch
        // returns a new GeoCoord for it.
        if (item == null) ProtoReader.NoteObject(item = new Com.NordeVo.Calls.Dto.GeoCoord(), source);
        return item;
    }
}
