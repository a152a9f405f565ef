/*
 * Converts notification, currency and shop catalogue objects, plus three enums, to and from the
 * protobuf wire format through protobuf-net's ProtoReader and ProtoWriter. Each Read loops over
 * field headers and dispatches on field number. It creates the target object on first need and
 * skips any field it does not know. Each Write emits fields in ascending number order, so ShopDb's
 * writer calls the Currency writer for every element, and each nested message is wrapped in a
 * StartSubItem/EndSubItem pair. Enum values are checked against a fixed list in both directions,
 * and any other value throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Serializers;
namespace Com.NordeVo.Calls.Dto;

sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
#pragma warning disable CS0169
#pragma warning disable CS1591

    /// <summary>
    /// Fills obj from the reader's current message, or builds a new NotificationData if obj is
    /// null, and returns it. Fields 2 to 6 are plain ints, field 7 is a string, and field 1 is an
    /// enum validated against 19 through 36.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.NotificationData Read(global::Com.NordeVo.Calls.Dto.NotificationData obj, ProtoReader source)
    {
        // Holds the last valid enum read. It only reaches obj.id inside case 1, so a message
        // without field 1 leaves obj.id untouched.
        global::Com.NordeVo.Calls.Dto.NotificationId id = default;
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop; field numbers are always positive.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            int num;
            switch (field)
            {
                case 1:
                    // Every case creates the instance lazily and registers it with the reader
                    // through NoteObject before the first assignment, so a caller that passes an
                    // existing object gets that same object back with the read fields overwritten.
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    // Only wire values 19 to 36 are accepted; for example 19 becomes
                    // NotificationId 19, while 18 or 37 makes ThrowEnumException throw, so obj.id
                    // is never set from an unlisted number.
                    switch (num)
                    {
                        case 19: id = (global::Com.NordeVo.Calls.Dto.NotificationId)19; break;
                        case 20: id = (global::Com.NordeVo.Calls.Dto.NotificationId)20; break;
                        case 21: id = (global::Com.NordeVo.Calls.Dto.NotificationId)21; break;
                        case 22: id = (global::Com.NordeVo.Calls.Dto.NotificationId)22; break;
                        case 23: id = (global::Com.NordeVo.Calls.Dto.NotificationId)23; break;
                        case 24: id = (global::Com.NordeVo.Calls.Dto.NotificationId)24; break;
                        case 25: id = (global::Com.NordeVo.Calls.Dto.NotificationId)25; break;
                        case 26: id = (global::Com.NordeVo.Calls.Dto.NotificationId)26; break;
                        case 27: id = (global::Com.NordeVo.Calls.Dto.NotificationId)27; break;
                        case 28: id = (global::Com.NordeVo.Calls.Dto.NotificationId)28; break;
                        case 29: id = (global::Com.NordeVo.Calls.Dto.NotificationId)29; break;
                        case 30: id = (global::Com.NordeVo.Calls.Dto.NotificationId)30; break;
                        case 31: id = (global::Com.NordeVo.Calls.Dto.NotificationId)31; break;
                        case 32: id = (global::Com.NordeVo.Calls.Dto.NotificationId)32; break;
                        case 33: id = (global::Com.NordeVo.Calls.Dto.NotificationId)33; break;
                        case 34: id = (global::Com.NordeVo.Calls.Dto.NotificationId)34; break;
                        case 35: id = (global::Com.NordeVo.Calls.Dto.NotificationId)35; break;
                        case 36: id = (global::Com.NordeVo.Calls.Dto.NotificationId)36; break;
                        default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.NotificationId), num); break;
                    }
                    // If field 1 appears more than once, each occurrence overwrites the previous
                    // one, so the last value wins.
                    obj.id = id;
                    break;
                case 2:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    // No range check is applied to the hour fields here; any int, including
                    // negatives or values above 23, is stored as read.
                    obj.postpone_start_hour = num;
                    break;
                case 3:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    obj.postpone_end_hour = num;
                    break;
                case 4:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    obj.priority = num;
                    break;
                case 5:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    obj.postpone_hour = num;
                    break;
                case 6:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    num = source.ReadInt32();
                    obj.repeat_count = num;
                    break;
                case 7:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    // Some inputs leave audio_asset unchanged.
                    var tmp0 = source.ReadString();
                    // A null string result leaves any existing audio_asset in place instead of
                    // clearing it.
                    if (tmp0 is not null) obj.audio_asset = tmp0;
                    break;
                default:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
                    // Unknown field numbers are consumed and discarded, so payloads carrying extra
                    // fields still parse, and the object is still created.
                    source.SkipField();
                    break;
            }
        }
        // An empty message never enters the loop, so this line makes sure a default
        // NotificationData is returned instead of null.
        if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.NotificationData(), source);
        return obj;
    }
    /// <summary>
    /// Writes an enum value as field 1 varint. Only 19 to 36 are written; any other value,
    /// including the default 0, throws.
    /// </summary>
    static void Write(global::Com.NordeVo.Calls.Dto.NotificationId obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (obj)
        {
            case (global::Com.NordeVo.Calls.Dto.NotificationId)19: ProtoWriter.WriteInt32(19, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)20: ProtoWriter.WriteInt32(20, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)21: ProtoWriter.WriteInt32(21, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)22: ProtoWriter.WriteInt32(22, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)23: ProtoWriter.WriteInt32(23, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)24: ProtoWriter.WriteInt32(24, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)25: ProtoWriter.WriteInt32(25, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)26: ProtoWriter.WriteInt32(26, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)27: ProtoWriter.WriteInt32(27, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)28: ProtoWriter.WriteInt32(28, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)29: ProtoWriter.WriteInt32(29, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)30: ProtoWriter.WriteInt32(30, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)31: ProtoWriter.WriteInt32(31, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)32: ProtoWriter.WriteInt32(32, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)33: ProtoWriter.WriteInt32(33, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)34: ProtoWriter.WriteInt32(34, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)35: ProtoWriter.WriteInt32(35, dest); break;
            case (global::Com.NordeVo.Calls.Dto.NotificationId)36: ProtoWriter.WriteInt32(36, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, obj); break;
        }
    }
    /// <summary>
    /// Reads just the varint value of a NotificationId; the field header has already been consumed
    /// by the caller, and the obj parameter only selects this overload and is not read.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.NotificationId Read(global::Com.NordeVo.Calls.Dto.NotificationId obj, ProtoReader source)
    {
        // Starts at default only so the variable is assigned on the throwing path; every accepted
        // case overwrites it.
        global::Com.NordeVo.Calls.Dto.NotificationId result = default;
        int num = source.ReadInt32();
        switch (num)
        {
            case 19: result = (global::Com.NordeVo.Calls.Dto.NotificationId)19; break;
            case 20: result = (global::Com.NordeVo.Calls.Dto.NotificationId)20; break;
            case 21: result = (global::Com.NordeVo.Calls.Dto.NotificationId)21; break;
            case 22: result = (global::Com.NordeVo.Calls.Dto.NotificationId)22; break;
            case 23: result = (global::Com.NordeVo.Calls.Dto.NotificationId)23; break;
            case 24: result = (global::Com.NordeVo.Calls.Dto.NotificationId)24; break;
            case 25: result = (global::Com.NordeVo.Calls.Dto.NotificationId)25; break;
            case 26: result = (global::Com.NordeVo.Calls.Dto.NotificationId)26; break;
            case 27: result = (global::Com.NordeVo.Calls.Dto.NotificationId)27; break;
            case 28: result = (global::Com.NordeVo.Calls.Dto.NotificationId)28; break;
            case 29: result = (global::Com.NordeVo.Calls.Dto.NotificationId)29; break;
            case 30: result = (global::Com.NordeVo.Calls.Dto.NotificationId)30; break;
            case 31: result = (global::Com.NordeVo.Calls.Dto.NotificationId)31; break;
            case 32: result = (global::Com.NordeVo.Calls.Dto.NotificationId)32; break;
            case 33: result = (global::Com.NordeVo.Calls.Dto.NotificationId)33; break;
            case 34: result = (global::Com.NordeVo.Calls.Dto.NotificationId)34; break;
            case 35: result = (global::Com.NordeVo.Calls.Dto.NotificationId)35; break;
            case 36: result = (global::Com.NordeVo.Calls.Dto.NotificationId)36; break;
            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.NotificationId), num); break;
        }
        return result;
    }

    /// <summary>
    /// Serialises a Currency. obj must be non-null, because GetType is called on it before anything
    /// else.
    /// </summary>
    static void Write(global::Com.NordeVo.Calls.Dto.Currency obj, ProtoWriter dest)
    {
        // Only an exact Currency is accepted; a derived type throws here, before any bytes are
        // written for it.
        if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.Currency)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Currency), obj.GetType());

        var tmp0 = obj.type;
        // Field 1 is always written, even for the default value, but only 1 to 5 pass the switch,
        // so a Currency whose type is still 0 cannot be serialised.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (tmp0)
        {
            case (global::Com.NordeVo.Calls.Dto.CurrencyType)1: ProtoWriter.WriteInt32(1, dest); break;
            case (global::Com.NordeVo.Calls.Dto.CurrencyType)2: ProtoWriter.WriteInt32(2, dest); break;
            case (global::Com.NordeVo.Calls.Dto.CurrencyType)3: ProtoWriter.WriteInt32(3, dest); break;
            case (global::Com.NordeVo.Calls.Dto.CurrencyType)4: ProtoWriter.WriteInt32(4, dest); break;
            case (global::Com.NordeVo.Calls.Dto.CurrencyType)5: ProtoWriter.WriteInt32(5, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, tmp0); break;
        }

        // desc is written as a length-delimited sub-message only when non-null; a null desc
        // produces no field 2 at all.
        if (obj.desc is global::Com.NordeVo.Calls.Dto.Description tmp1)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            var tok = ProtoWriter.StartSubItem(tmp1, dest);
            Write(tmp1, dest);
            ProtoWriter.EndSubItem(tok, dest);
        }

        // lvl_constraint follows the same rule as desc, as field 3.
        if (obj.lvl_constraint is global::Com.NordeVo.Calls.Dto.LevelConstraint tmp2)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            var tok = ProtoWriter.StartSubItem(tmp2, dest);
            Write(tmp2, dest);
            ProtoWriter.EndSubItem(tok, dest);
        }

        // conversion is written unpacked: every element gets its own field 4 header. For example,
        // [5, 7] becomes two separate field-4 varints. A null or empty list writes nothing, so the
        // two cannot be told apart on read.
        if (obj.conversion is global::System.Collections.Generic.List<int> tmp3)
        {
            foreach(var item in (List<int>)tmp3)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item, dest);
            }
        }
    }
    /// <summary>
    /// Reads a Currency into obj or a new instance. The reader merges into existing nested objects
    /// and lists instead of replacing them.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.Currency Read(global::Com.NordeVo.Calls.Dto.Currency obj, ProtoReader source)
    {
        // Holds the last validated CurrencyType; unlisted numbers throw before reaching obj.type.
        global::Com.NordeVo.Calls.Dto.CurrencyType type = default;
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            int num;
            switch (field)
            {
                case 1:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
                    num = source.ReadInt32();
                    switch (num)
                    {
                        case 1: type = (global::Com.NordeVo.Calls.Dto.CurrencyType)1; break;
                        case 2: type = (global::Com.NordeVo.Calls.Dto.CurrencyType)2; break;
                        case 3: type = (global::Com.NordeVo.Calls.Dto.CurrencyType)3; break;
                        case 4: type = (global::Com.NordeVo.Calls.Dto.CurrencyType)4; break;
                        case 5: type = (global::Com.NordeVo.Calls.Dto.CurrencyType)5; break;
                        default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.CurrencyType), num); break;
                    }
                    obj.type = type;
                    break;
                case 2:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
                    // Passes the current desc, which may be null, to the nested reader between
                    // StartSubItem and EndSubItem, so the reader is limited to the sub-message's
                    // bytes.
                    var tmp0 = obj.desc;
                    var tok = ProtoReader.StartSubItem(source);
                    var tmp1 = Read(tmp0, source);
                    ProtoReader.EndSubItem(tok, source);
                    // A non-null result is stored, so a null from the nested read leaves the
                    // existing desc alone.
                    if (tmp1 is not null) obj.desc = tmp1;
                    break;
                case 3:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
                    // lvl_constraint is merged the same way as desc, bounded by its own sub-item
                    // token.
                    var tmp2 = obj.lvl_constraint;
                    var tok2 = ProtoReader.StartSubItem(source);
                    var tmp3 = Read(tmp2, source);
                    ProtoReader.EndSubItem(tok2, source);
                    if (tmp3 is not null) obj.lvl_constraint = tmp3;
                    break;
                case 4:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
                    // tmp5 remembers the list obj already had, and tmp4 is the list that receives
                    // values, which is a new one only when obj had none. Values are appended,
                    // never cleared.
                    var tmp4 = obj.conversion;
                    var tmp5 = tmp4;
                    if (tmp4 is null) tmp4 = new global::System.Collections.Generic.List<int>();
                    // Both encodings are accepted: a length-delimited field holds a packed run of
                    // varints, while a varint field is a single unpacked value.
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        var tok3 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            tmp4.Add(source.ReadInt32());
                        }
                        ProtoReader.EndSubItem(tok3, source);
                    }
                    else
                    {
                        // In the unpacked case TryReadFieldHeader consumes directly following
                        // headers with the same field number. For example, three consecutive
                        // field-4 entries are read in one pass. A later, non-adjacent field 4
                        // re-enters this case and appends to the same list.
                        num = source.FieldNumber;
                        do
                        {
                            tmp4.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(num));
                    }
                    // Assigns only when a new list was created. If obj.conversion already existed,
                    // tmp5 and tmp4 are the same reference, tmp5 becomes null, and the existing
                    // list, already filled in place, is kept.
                    tmp5 = (object)tmp5 == (object)tmp4 ? null : tmp4;
                    if (tmp5 is not null) obj.conversion = tmp5;
                    break;
                default:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
                    source.SkipField();
                    break;
            }
        }
        if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Currency(), source);
        return obj;
    }

    /// <summary>
    /// Serialises a ShopDb: the currencies, version, products and the two starter-pack values, in
    /// field order 1 to 5. obj must be non-null and exactly ShopDb.
    /// </summary>
    static void Write(global::Com.NordeVo.Calls.Dto.ShopDb obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ShopDb)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ShopDb), obj.GetType());

        if (obj.currencies is global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Currency> tmp0)
        {
            // Each Currency becomes its own field-1 sub-message, wrapped so the nested writer's
            // bytes get a length prefix.
            foreach (var item in (List<global::Com.NordeVo.Calls.Dto.Currency>)tmp0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
        }
        // version is written unconditionally, so even a version of 0 appears on the wire as field
        // 2.
        var tmp1 = obj.version;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmp1, dest);
        if (obj.shop_products is global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.ShopProduct> tmp2)
        {
            foreach (var item in (List<global::Com.NordeVo.Calls.Dto.ShopProduct>)tmp2)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
        }
        var tmp3 = obj.starter_pack_pass_length_hours;
        // Zero is omitted, so a reader sees no field 4 and keeps whatever
        // starter_pack_pass_length_hours the target already had.
        if (tmp3 != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp3, dest);
        }
        var tmp4 = obj.starter_pack_pass_ratio;
        // A ratio comparing equal to 0 is skipped; that includes -0.0, while NaN compares unequal
        // and is written as a fixed 64-bit double.
        if (tmp4 != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(tmp4, dest);
        }
    }
    /// <summary>
    /// Reads a ShopDb into obj or a new instance. Currencies and products are appended to any lists
    /// obj already holds, and each element is read into a fresh object.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.ShopDb Read(global::Com.NordeVo.Calls.Dto.ShopDb obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            int num;
            switch (field)
            {
                case 1:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    var tmp0 = obj.currencies;
                    var tmp1 = tmp0;
                    if (tmp0 is null) tmp0 = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Currency>();

                    // Remembers the current field number so the do/while can keep consuming
                    // adjacent repeats of field 1 without going back to the outer switch.
                    num = source.FieldNumber;
                    do
                    {
                        var tok = ProtoReader.StartSubItem(source);
                        // Passing null makes the Currency reader build a new element every time,
                        // so elements are never merged with list items already present.
                        var tmp3 = Read((global::Com.NordeVo.Calls.Dto.Currency)null, source);
                        ProtoReader.EndSubItem(tok, source);
                        // The element is added in wire order, after EndSubItem has moved the
                        // reader past its bytes.
                        tmp0.Add(tmp3);
                    } while (source.TryReadFieldHeader(num));
                    // The same identity check as in the Currency reader: an existing currencies
                    // list was filled in place and is not reassigned; a newly created one is
                    // attached to obj.
                    tmp1 = (object)tmp1 == (object)tmp0 ? null : tmp0;
                    if (tmp1 is not null) obj.currencies = tmp1;
                    break;
                case 2:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    // version is read without any range check; a later field 2 overwrites an
                    // earlier one.
                    num = source.ReadInt32();
                    obj.version = num;
                    break;
                case 3:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    var tmp4 = obj.shop_products;
                    var tmp5 = tmp4;
                    if (tmp4 is null) tmp4 = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.ShopProduct>();

                    num = source.FieldNumber;
                    do
                    {
                        var tok2 = ProtoReader.StartSubItem(source);
                        // Products are read the same way as currencies, each into a new
                        // ShopProduct through its own sub-item.
                        var tmp6 = Read((global::Com.NordeVo.Calls.Dto.ShopProduct)null, source);
                        ProtoReader.EndSubItem(tok2, source);
                        tmp4.Add(tmp6);
                    } while (source.TryReadFieldHeader(num));
                    // Attaches the product list only when it was newly created, for the same
                    // reason as with currencies.
                    tmp5 = (object)tmp5 == (object)tmp4 ? null : tmp4;
                    if (tmp5 is not null) obj.shop_products = tmp5;
                    break;
                case 4:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    num = source.ReadInt32();
                    obj.starter_pack_pass_length_hours = num;
                    break;
                case 5:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    // Field 5 is read as a double and stored directly; a repeated field overwrites
                    // the earlier one.
                    var tmp7 = source.ReadDouble();
                    obj.starter_pack_pass_ratio = tmp7;
                    break;
                default:
                    if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
                    source.SkipField();
                    break;
            }
        }
        if (obj is null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopDb(), source);
        return obj;
    }

    /// <summary>
    /// Writes a ShopCategory as a field-1 varint; only 1, 2 and 3 are valid, and the default 0
    /// throws.
    /// </summary>
    static void Write(global::Com.NordeVo.Calls.Dto.ShopCategory obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (obj)
        {
            case (global::Com.NordeVo.Calls.Dto.ShopCategory)1: ProtoWriter.WriteInt32(1, dest); break;
            case (global::Com.NordeVo.Calls.Dto.ShopCategory)2: ProtoWriter.WriteInt32(2, dest); break;
            case (global::Com.NordeVo.Calls.Dto.ShopCategory)3: ProtoWriter.WriteInt32(3, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, obj); break;
        }
    }
    /// <summary>
    /// Reads only the varint value; obj is ignored, and values other than 1 to 3 throw.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.ShopCategory Read(global::Com.NordeVo.Calls.Dto.ShopCategory obj, ProtoReader source)
    {
        global::Com.NordeVo.Calls.Dto.ShopCategory result = default;
        int num = source.ReadInt32();
        switch (num)
        {
            case 1: result = (global::Com.NordeVo.Calls.Dto.ShopCategory)1; break;
            case 2: result = (global::Com.NordeVo.Calls.Dto.ShopCategory)2; break;
            case 3: result = (global::Com.NordeVo.Calls.Dto.ShopCategory)3; break;
            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ShopCategory), num); break;
        }
        return result;
    }

    /// <summary>
    /// Writes a ShopProductHighlightType as a field-1 varint; 1 is the only value accepted, so even
    /// 0 throws.
    /// </summary>
    static void Write(global::Com.NordeVo.Calls.Dto.ShopProductHighlightType obj, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (obj)
        {
            case (global::Com.NordeVo.Calls.Dto.ShopProductHighlightType)1: ProtoWriter.WriteInt32(1, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, obj); break;
        }
    }
    /// <summary>
    /// Reads a ShopProductHighlightType value; any number other than 1 throws, so a successful
    /// return is always 1.
    /// </summary>
    static global::Com.NordeVo.Calls.Dto.ShopProductHighlightType Read(global::Com.NordeVo.Calls.Dto.ShopProductHighlightType obj, ProtoReader source)
    {
        global::Com.NordeVo.Calls.Dto.ShopProductHighlightType result = default;
        int num = source.ReadInt32();
        switch (num)
        {
            case 1: result = (global::Com.NordeVo.Calls.Dto.ShopProductHighlightType)1; break;
            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ShopProductHighlightType), num); break;
        }
        return result;
    }
}
