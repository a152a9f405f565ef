// NOTE: A reference to protobuf-net must be included in your project.

using ProtoBuf;
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Converts three message types between object form and the protobuf wire format through
    /// protobuf-net's ProtoReader and ProtoWriter: Read overloads for VehicleCateg, VehicleMaxCount
    /// and VehicleLevel, and Write overloads for VehicleMaxCount and VehicleLevel. Each Read loops
    /// over field headers, creates its target object on the first field or at the end, merges
    /// nested messages into objects it already holds, and skips field numbers it does not know.
    /// Nested messages are bracketed by StartSubItem and EndSubItem, and the overloads for other
    /// message types are picked by overload resolution, so VehicleLevel's Write calls
    /// VehicleMaxCount's Write for each list entry and its Read calls VehicleMaxCount's Read. Enum
    /// values are checked against a closed set of numbers on both read and write, and any other
    /// value raises an enum exception.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.VehicleCateg Read(Com.NordeVo.Calls.Dto.VehicleCateg instance, ProtoBuf.ProtoReader reader)
    {
        // Declared outside the loop, so it holds the last category decoded; it only reaches the
        // instance when field 1 is actually present.
        Com.NordeVo.Calls.Dto.VehicleCategType value_categ_type = default(Com.NordeVo.Calls.Dto.VehicleCategType);
        int num2;
        // ReadFieldHeader returns the next key's field number, or zero once the message or the
        // enclosing sub-item is used up, which ends the loop.
        while ((num2 = reader.ReadFieldHeader()) > 0)
            switch (num2)
            {
                case 1:
                    // The object is created only when a field arrives, so a caller passing an
                    // existing instance gets fields merged into it; NoteObject registers the new
                    // object with the reader before any field is filled.
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleCateg(), reader);
                    // ReadInt32 decodes the varint as a signed 32-bit value, so a negative
                    // category arrives as a negative number and falls to the default branch.
                    int categ_type_raw = reader.ReadInt32();
                    // Only raw values 1, 2 and 3 are accepted; zero, negatives and anything above
                    // 3 go to ThrowEnumException, so one bad category fails the whole read.
                    switch (categ_type_raw)
                    {
                        case 1:
                            value_categ_type = (Com.NordeVo.Calls.Dto.VehicleCategType) 1;
                            break;
                        case 2:
                            value_categ_type = (Com.NordeVo.Calls.Dto.VehicleCategType) 2;
                            break;
                        case 3:
                            value_categ_type = (Com.NordeVo.Calls.Dto.VehicleCategType) 3;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.VehicleCategType), categ_type_raw);
                            break;
                    }
                    // If field 1 occurs more than once, the last occurrence overwrites the earlier
                    // ones.
                    instance.categ_type = value_categ_type; // enum-like
                    continue;
                case 2:
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleCateg(), reader);
                    // The current desc, possibly null, is handed to the Description overload of
                    // Read, so a repeated field 2 merges into the object built by the first
                    // occurrence instead of replacing it.
                    Com.NordeVo.Calls.Dto.Description field_6_current = instance.desc; // typed mode
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes; EndSubItem restores the outer message's limit, so the pair must
                    // enclose exactly the nested Read.
                    SubItemToken token_6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.Description field_6_replacement = Read(field_6_current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token_6, reader);

                    Com.NordeVo.Calls.Dto.Description value_desc = field_6_replacement;
                    // A null result leaves the existing desc untouched.
                    if (field_6_replacement != null) instance.desc = value_desc; 
                    continue;
                case 3:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleCateg(), reader);
                    // field_7_replacement keeps the list reference as it was on entry; it is
                    // compared again at the end of the case to decide whether the instance needs a
                    // list assigned.
                    List<Com.NordeVo.Calls.Dto.VehicleType> field_7_current = instance.vehicles; // typed mode
                    List<Com.NordeVo.Calls.Dto.VehicleType> field_7_replacement = field_7_current;
                    // When the instance has no list yet, values go into a new one that reaches the
                    // instance only at the end of this case.
                    if (field_7_current == null) field_7_current = new List<Com.NordeVo.Calls.Dto.VehicleType>();
                    Com.NordeVo.Calls.Dto.VehicleType list_value_comp_7 = default(Com.NordeVo.Calls.Dto.VehicleType);
                    // Repeated enums may arrive unpacked, one varint key per value, or packed, one
                    // length-delimited key holding all values; for field 3 these keys are 24 ((3
                    // << 3) | 0) and 26 ((3 << 3) | 2).
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        int field_num = reader.FieldNumber;
                        // TryReadFieldHeader consumes the next key only when it has the same field
                        // number, so a run of adjacent field-3 entries is read in this one pass; a
                        // later non-adjacent field-3 entry comes back through the outer switch and
                        // appends to the list now on the instance.
                        do
                        {
                            List<Com.NordeVo.Calls.Dto.VehicleType> list = field_7_current;
                            int vehicle_type_raw = reader.ReadInt32();
                            // Raw values 1 to 17 map to VehicleType; any other value, zero
                            // included, raises an enum exception in the middle of the list.
                            switch (vehicle_type_raw)
                            {
                                case 1:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 1;
                                    break;
                                case 2:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 2;
                                    break;
                                case 3:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 3;
                                    break;
                                case 4:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 4;
                                    break;
                                case 5:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 5;
                                    break;
                                case 6:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 6;
                                    break;
                                case 7:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 7;
                                    break;
                                case 8:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 8;
                                    break;
                                case 9:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 9;
                                    break;
                                case 10:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 10;
                                    break;
                                case 11:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 11;
                                    break;
                                case 12:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 12;
                                    break;
                                case 13:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 13;
                                    break;
                                case 14:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 14;
                                    break;
                                case 15:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 15;
                                    break;
                                case 16:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 16;
                                    break;
                                case 17:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 17;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.VehicleType), vehicle_type_raw);
                                    break;
                            }
                            // Every decoded value is appended and duplicates are kept, so two
                            // entries of 2 give a two-element list.
                            list.Add(list_value_comp_7);
                        } while (reader.TryReadFieldHeader(field_num));
                    }
                    else
                    {
                        // The packed block's length prefix bounds the sub-item; for example key
                        // 26, length 2, then bytes 1 and 5 yields the two values 1 and 5.
                        SubItemToken token_7 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // HasSubValue turns false once the block's length is used up, so a
                        // zero-length block appends nothing.
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            List<Com.NordeVo.Calls.Dto.VehicleType> list1 = field_7_current;
                            int vehicle_type_raw = reader.ReadInt32();
                            switch (vehicle_type_raw)
                            {
                                case 1:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 1;
                                    break;
                                case 2:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 2;
                                    break;
                                case 3:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 3;
                                    break;
                                case 4:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 4;
                                    break;
                                case 5:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 5;
                                    break;
                                case 6:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 6;
                                    break;
                                case 7:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 7;
                                    break;
                                case 8:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 8;
                                    break;
                                case 9:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 9;
                                    break;
                                case 10:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 10;
                                    break;
                                case 11:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 11;
                                    break;
                                case 12:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 12;
                                    break;
                                case 13:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 13;
                                    break;
                                case 14:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 14;
                                    break;
                                case 15:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 15;
                                    break;
                                case 16:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 16;
                                    break;
                                case 17:
                                    list_value_comp_7 = (Com.NordeVo.Calls.Dto.VehicleType) 17;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.VehicleType), vehicle_type_raw);
                                    break;
                            }
                            list1.Add(list_value_comp_7);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token_7, reader);
                    }
                    // If the instance already had a list, values were appended to it in place and
                    // the references match, so nothing is reassigned; if it had none, the new list
                    // differs from the saved null and is stored, which means even an empty packed
                    // block turns a null vehicles into an empty list.
                    List<Com.NordeVo.Calls.Dto.VehicleType> value_vehicles = (object.ReferenceEquals(field_7_replacement, field_7_current)) ? null : field_7_current;
                    if (value_vehicles != null) instance.vehicles = value_vehicles;
                }
                    continue;
                default:
                    // Unknown field numbers are skipped according to their wire type, so extra
                    // fields in the input are ignored rather than rejected.
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleCateg(), reader);
                    reader.SkipField();
                    continue;
            }
        // Input with no fields at all, such as a zero-length sub-item, still yields a new object,
        // so these Read overloads never return null.
        if (instance == null)
            ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleCateg(), reader);
        return instance;
    }
    /// <summary>
    /// Writes VehicleMaxCount as two varint fields, type as field 1 and max_count as field 2, both
    /// unconditionally, so a zero max_count still costs two bytes (key 16 and value 0).
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.VehicleMaxCount value_comp_12, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact VehicleMaxCount type passes; an instance of a derived class raises an
        // unexpected-subtype exception before anything is written.
        if (value_comp_12.GetType() != typeof(Com.NordeVo.Calls.Dto.VehicleMaxCount))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.VehicleMaxCount), value_comp_12.GetType());
        Com.NordeVo.Calls.Dto.VehicleType field_1_current = value_comp_12.type; // enum (32bit)
        // The key is written before the value is checked, so an out-of-range type raises its
        // exception after key 8 ((1 << 3) | 0) is already in the writer.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // Each accepted member is written as its own number; values outside 1 to 17 are rejected,
        // so a type left at default(VehicleType), which is 0, cannot be written.
        switch (field_1_current)
        {
            case (Com.NordeVo.Calls.Dto.VehicleType) 1:
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 2:
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 3:
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 4:
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 5:
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 6:
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 7:
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 8:
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 9:
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 10:
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 11:
                ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 12:
                ProtoBuf.ProtoWriter.WriteInt32(12, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 13:
                ProtoBuf.ProtoWriter.WriteInt32(13, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 14:
                ProtoBuf.ProtoWriter.WriteInt32(14, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 15:
                ProtoBuf.ProtoWriter.WriteInt32(15, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 16:
                ProtoBuf.ProtoWriter.WriteInt32(16, writer);
                break;
            case (Com.NordeVo.Calls.Dto.VehicleType) 17:
                ProtoBuf.ProtoWriter.WriteInt32(17, writer);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, field_1_current);
                break;
        }
        // Written even when zero; a negative count is encoded as a ten-byte varint because int32
        // varints are sign-extended to 64 bits.
        int field_2_current = value_comp_12.max_count; // primitive
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field_2_current, writer);
    }
    /// <summary>
    /// Reads VehicleMaxCount fields in any order; if field 1 is absent, type keeps whatever the new
    /// or passed-in object already holds, since value_type is stored only when the field arrives.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.VehicleMaxCount Read(Com.NordeVo.Calls.Dto.VehicleMaxCount instance, ProtoBuf.ProtoReader reader)
    {
        Com.NordeVo.Calls.Dto.VehicleType value_type = default(Com.NordeVo.Calls.Dto.VehicleType);
        int num2;
        while ((num2 = reader.ReadFieldHeader()) > 0)
            switch (num2)
            {
                case 1:
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleMaxCount(), reader);
                    int type_raw = reader.ReadInt32();
                    // Same 1 to 17 check as the writer, so every type value Write can emit is
                    // accepted here.
                    switch (type_raw)
                    {
                        case 1:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 1;
                            break;
                        case 2:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 2;
                            break;
                        case 3:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 3;
                            break;
                        case 4:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 4;
                            break;
                        case 5:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 5;
                            break;
                        case 6:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 6;
                            break;
                        case 7:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 7;
                            break;
                        case 8:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 8;
                            break;
                        case 9:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 9;
                            break;
                        case 10:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 10;
                            break;
                        case 11:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 11;
                            break;
                        case 12:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 12;
                            break;
                        case 13:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 13;
                            break;
                        case 14:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 14;
                            break;
                        case 15:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 15;
                            break;
                        case 16:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 16;
                            break;
                        case 17:
                            value_type = (Com.NordeVo.Calls.Dto.VehicleType) 17;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.VehicleType), type_raw);
                            break;
                    }
                    instance.type = value_type; // enum-like
                    continue;
                case 2:
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleMaxCount(), reader);
                    // Any int32 is stored without range checks; a repeated field 2 keeps the last
                    // value.
                    int value_max_count = reader.ReadInt32();
                    instance.max_count = value_max_count; // primitive value, fixed or varint
                    continue;
                default:
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleMaxCount(), reader);
                    reader.SkipField();
                    continue;
            }
        if (instance == null)
            ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleMaxCount(), reader);
        return instance;
    }
    /// <summary>
    /// Writes VehicleLevel fields 1 to 11 in ascending order; null nested objects and lists are
    /// left out, and fields 5, 7, 10 and 11 are left out when zero, so because Read leaves absent
    /// fields as the target has them, a zero written here reads back as the target object's own
    /// value.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.VehicleLevel value_comp_14, ProtoBuf.ProtoWriter writer)
    {
        // Rejects derived types in the same way as the VehicleMaxCount writer.
        if (value_comp_14.GetType() != typeof(Com.NordeVo.Calls.Dto.VehicleLevel))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.VehicleLevel), value_comp_14.GetType());
        Com.NordeVo.Calls.Dto.LevelPrice field_1_current = value_comp_14.level_price; // typed mode
        // A null level_price writes nothing for field 1; the same rule holds for fields 2, 3 and
        // 4.
        if (field_1_current != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            // StartSubItem marks where the nested message begins and EndSubItem writes its length
            // prefix once the nested Write has finished, so the three calls must stay paired in
            // this order.
            SubItemToken token_1 = ProtoBuf.ProtoWriter.StartSubItem(field_1_current, writer);
            Write(field_1_current, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token_1, writer);
        }
        Com.NordeVo.Calls.Dto.Description field_2_current = value_comp_14.desc; // typed mode
        if (field_2_current != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            SubItemToken token_2 = ProtoBuf.ProtoWriter.StartSubItem(field_2_current, writer);
            Write(field_2_current, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token_2, writer);
        }
        Com.NordeVo.Calls.Dto.Wallet field_3_current = value_comp_14.prod_hour; // typed mode
        if (field_3_current != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            SubItemToken token_3 = ProtoBuf.ProtoWriter.StartSubItem(field_3_current, writer);
            Write(field_3_current, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token_3, writer);
        }
        Com.NordeVo.Calls.Dto.Wallet field_4_current = value_comp_14.max_stock; // typed mode
        if (field_4_current != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            SubItemToken token_4 = ProtoBuf.ProtoWriter.StartSubItem(field_4_current, writer);
            Write(field_4_current, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token_4, writer);
        }
        int field_5_current = value_comp_14.prompt_collect_threshold; // primitive
        // Zero is treated as absent and not written, saving the two bytes that key 40 ((5 << 3) |
        // 0) and a zero value would take.
        if (field_5_current != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(field_5_current, writer);
        }
        // Each entry is written under its own field-6 key as a length-delimited nested message;
        // messages have no packed form, which is why the field-6 Read case has no packed branch,
        // and an empty list writes nothing at all.
        List<Com.NordeVo.Calls.Dto.VehicleMaxCount> field_6_current = value_comp_14.vehicles_max_counts; // typed mode
        if (field_6_current != null)
        {
            List<Com.NordeVo.Calls.Dto.VehicleMaxCount> list = field_6_current;
            using (List<Com.NordeVo.Calls.Dto.VehicleMaxCount>.Enumerator enumerator_instance = list.GetEnumerator()) // foreach, typed, items
            {
                Com.NordeVo.Calls.Dto.VehicleMaxCount item_instance;
                while (enumerator_instance.MoveNext())
                {
                    item_instance = enumerator_instance.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    SubItemToken token_6 = ProtoBuf.ProtoWriter.StartSubItem(item_instance, writer);
                    Write(item_instance, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token_6, writer);
                }
            }
        }
        int field_7_current = value_comp_14.buildings_max_count; // primitive
        if (field_7_current != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(field_7_current, writer);
        }
        int field_8_current = value_comp_14.xp_gains; // primitive
        // Unlike fields 5, 7, 10 and 11, xp_gains has no zero check and always produces key 64
        // followed by its value, so this writer never emits an empty VehicleLevel.
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field_8_current, writer);
        // prices_sc is written unpacked, one key 72 ((9 << 3) | 0) per value, so a list of 10 and
        // 20 becomes 72, 10, 72, 20.
        List<int> field_9_current = value_comp_14.prices_sc; // primitive, list
        if (field_9_current != null)
        {
            List<int> list1 = field_9_current;
            using (List<int>.Enumerator enumerator1 = list1.GetEnumerator()) // foreach, implements
            {
                while (enumerator1.MoveNext())
                {
                    int item2 = enumerator1.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(item2, writer);
                }
            }
        }
        // Fields 10 and 11 follow the zero-skip rule of field 5, with keys 80 and 88.
        int field_10_current = value_comp_14.troop_slots_count; // primitive
        if (field_10_current != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(field_10_current, writer);
        }
        int field_11_current = value_comp_14.troop_count_max; // primitive
        if (field_11_current != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(field_11_current, writer);
        }
    }
    /// <summary>
    /// Reads VehicleLevel by field number in any order and merges into a passed-in instance: nested
    /// messages in fields 1 to 4 are read into the objects already held, scalar fields overwrite,
    /// and list fields 6 and 9 append.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.VehicleLevel Read(Com.NordeVo.Calls.Dto.VehicleLevel instance, ProtoBuf.ProtoReader reader)
    {
        int num2;
        while ((num2 = reader.ReadFieldHeader()) > 0)
            switch (num2)
            {
                case 1:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // Passing the current level_price lets a repeated field 1 merge into the
                    // earlier object; the result is stored only when non-null.
                    Com.NordeVo.Calls.Dto.LevelPrice field_1_current = instance.level_price; // typed mode
                    SubItemToken token_1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.LevelPrice field_1_replacement = Read(field_1_current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token_1, reader);

                    Com.NordeVo.Calls.Dto.LevelPrice value_level_price = field_1_replacement;
                    if (field_1_replacement != null) instance.level_price = value_level_price; 
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    Com.NordeVo.Calls.Dto.Description field_2_current = instance.desc; // typed mode
                    SubItemToken token_2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.Description field_2_replacement = Read(field_2_current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token_2, reader);

                    Com.NordeVo.Calls.Dto.Description value_desc = field_2_replacement;
                    if (field_2_replacement != null) instance.desc = value_desc; 
                    continue;
                }
                case 3:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    Com.NordeVo.Calls.Dto.Wallet field_3_current = instance.prod_hour; // typed mode
                    SubItemToken token_3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.Wallet field_3_replacement = Read(field_3_current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token_3, reader);

                    Com.NordeVo.Calls.Dto.Wallet value_prod_hour = field_3_replacement;
                    if (field_3_replacement != null) instance.prod_hour = value_prod_hour; 
                    continue;
                }
                case 4:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // Fields 3 and 4 both go through the Wallet overload of Read but land on
                    // different members, so the field number alone decides whether prod_hour or
                    // max_stock is filled.
                    Com.NordeVo.Calls.Dto.Wallet field_4_current = instance.max_stock; // typed mode
                    SubItemToken token_4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.Wallet field_4_replacement = Read(field_4_current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token_4, reader);

                    Com.NordeVo.Calls.Dto.Wallet value_max_stock = field_4_replacement;
                    if (field_4_replacement != null) instance.max_stock = value_max_stock; 
                    continue;
                }
                case 5:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // Fields 5, 7, 8, 10 and 11 store the raw int32 without range checks; when one
                    // repeats, the last value wins.
                    int value_prompt_collect_threshold = reader.ReadInt32();
                    instance.prompt_collect_threshold = value_prompt_collect_threshold; // primitive value, fixed or varint
                    continue;
                }
                case 6:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // Same append-or-assign pattern as the vehicles list in the VehicleCateg
                    // reader: an existing list is extended in place, a missing one is replaced by
                    // a new list at the end.
                    List<Com.NordeVo.Calls.Dto.VehicleMaxCount> field_6_current = instance.vehicles_max_counts; // typed mode
                    List<Com.NordeVo.Calls.Dto.VehicleMaxCount> field_6_replacement = field_6_current;
                    if (field_6_current == null) field_6_current = new List<Com.NordeVo.Calls.Dto.VehicleMaxCount>();
                    // Only the unpacked form is handled, since each entry is a length-delimited
                    // message; adjacent field-6 keys are consumed by TryReadFieldHeader within
                    // this loop.
                    int field_num = reader.FieldNumber;
                    do
                    {
                        List<Com.NordeVo.Calls.Dto.VehicleMaxCount> list = field_6_current;
                        SubItemToken token_6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each entry is read with a null target, so the VehicleMaxCount reader
                        // creates a fresh object per entry and never returns null; three adjacent
                        // field-6 entries add three separate objects.
                        Com.NordeVo.Calls.Dto.VehicleMaxCount list_value_comp_15 = Read((Com.NordeVo.Calls.Dto.VehicleMaxCount) null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token_6, reader);

                        list.Add(list_value_comp_15);
                    } while (reader.TryReadFieldHeader(field_num));
                    List<Com.NordeVo.Calls.Dto.VehicleMaxCount> value_vehicles_max_counts = (object.ReferenceEquals(field_6_replacement, field_6_current)) ? null : field_6_current;
                    if (value_vehicles_max_counts != null) instance.vehicles_max_counts = value_vehicles_max_counts;
                    continue;
                }
                case 7:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    int value_buildings_max_count = reader.ReadInt32();
                    instance.buildings_max_count = value_buildings_max_count; // primitive value, fixed or varint
                    continue;
                }
                case 8:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    int value_xp_gains = reader.ReadInt32();
                    instance.xp_gains = value_xp_gains; // primitive value, fixed or varint
                    continue;
                }
                case 9:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // prices_sc follows the same list pattern, with plain int32 values and no enum
                    // check.
                    List<int> field_9_current = instance.prices_sc; // primitive, list
                    List<int> field_9_replacement = field_9_current;
                    if (field_9_current == null) field_9_current = new List<int>();
                    // Wire type String selects the packed branch: key 74, length 2, then 10 and 20
                    // appends both values here, while the unpacked 72, 10, 72, 20 appends them
                    // through the do/while loop.
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        int field_num = reader.FieldNumber;
                        do
                        {
                            List<int> list = field_9_current;
                            int list_value = reader.ReadInt32();
                            list.Add(list_value);
                        } while (reader.TryReadFieldHeader(field_num));
                    }
                    else
                    {
                        SubItemToken token_9 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The block ends when its length is used up; a zero-length block appends
                        // nothing but still leaves an empty list on the instance when prices_sc
                        // was null.
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            List<int> list2 = field_9_current;
                            int list_value2 = reader.ReadInt32();
                            list2.Add(list_value2);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token_9, reader);
                    }
                    List<int> value_prices_sc = (object.ReferenceEquals(field_9_replacement, field_9_current)) ? null : field_9_current;
                    if (value_prices_sc != null) instance.prices_sc = value_prices_sc;
                    continue;
                }
                case 10:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    int value_troop_slots_count = reader.ReadInt32();
                    instance.troop_slots_count = value_troop_slots_count; // primitive value, fixed or varint
                    continue;
                }
                case 11:
                {
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    int value_troop_count_max = reader.ReadInt32();
                    instance.troop_count_max = value_troop_count_max; // primitive value, fixed or varint
                    continue;
                }
                default:
                    if (instance == null)
                        ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
                    // Field numbers outside 1 to 11 are skipped without error.
                    reader.SkipField();
                    continue;
            }
        // Output from the writer above always carries field 8, so it never ends here with instance
        // still null; an empty sub-item read with a null target does, and gets a new object.
        if (instance == null)
            ProtoBuf.ProtoReader.NoteObject(instance=new Com.NordeVo.Calls.Dto.VehicleLevel(), reader);
        return instance;
    }
}
