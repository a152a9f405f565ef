/*
 * Converts shop, purchase-receipt, experience, influence and level records to and from the
 * protocol buffer wire format, through static Write and Read overloads picked by parameter type.
 * Each Write overload emits field headers and values in ascending field order to the shared
 * ProtoWriter. Nested messages go between StartSubItem and EndSubItem, and the overload for the
 * nested type is called in between. Each Read overload loops over field headers on the shared
 * ProtoReader, creates its object on the first field unless one was passed in, merges into
 * existing nested objects and lists, and skips unknown fields. UserShopData calls into the Wallet,
 * IapReceipt and IapShopReceipt overloads, and IapShopReceipt calls into the IapReceipt and
 * ShopProduct overloads, so one top-level call walks the whole tree.
 */
using System;
namespace Com.NordeVo.Calls.Dto;
/// <summary>
/// A ProtoBuf Serializer capable of efficiently serializing protocol buffer data to and from objects.
/// </summary>
public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads a UserInfluenceData message. Field 1 fills daily_ip_count, and fields 3 and 4 fill the
    /// end and start dates as 64-bit values. Any other number, including 2, falls to the default
    /// branch and is skipped. When obj is non-null its fields are overwritten in place and that
    /// same instance is returned.
    /// </summary>
    static Com.NordeVo.Calls.Dto.UserInfluenceData Read(Com.NordeVo.Calls.Dto.UserInfluenceData obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, so the loop
        // stops at this message's boundary instead of reading on into the parent's fields.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num) {
                case 1:
                {
                    if (obj == null)
                    {
                        // The object is created only when a field arrives and none was passed in,
                        // so a caller-supplied instance is reused. NoteObject registers the new
                        // instance with the reader before its fields are filled.
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserInfluenceData(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.daily_ip_count = val;
                    }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserInfluenceData(), reader);
                    }
                    {
                        long val = reader.ReadInt64();
                        obj.daily_ip_end_date = val;
                    }
                    continue;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserInfluenceData(), reader);
                    }
                    {
                        long val = reader.ReadInt64();
                        obj.daily_ip_start_date = val;
                    }
                    continue;
                }
                default:
                {
                    // An unknown field still forces the object to exist. SkipField then discards
                    // the value according to its wire type, so data carrying extra field numbers
                    // still reads.
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserInfluenceData(), reader);
                    reader.SkipField();
                    continue;
                }
            }
        }
        // A message with no fields reaches this point with obj still null, so the method never
        // returns null; it returns a fresh instance holding default values.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserInfluenceData(), reader);
        return obj;
    }
    /// <summary>
    /// Writes fields 1 to 3 in order. No field is skipped when zero: an entry with index 0,
    /// xp_count 0 and xp_total 0 still produces three headers, each followed by a one-byte varint
    /// 0, six bytes in total.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.UserXpData obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. An instance of a class derived from UserXpData goes to
        // ThrowUnexpectedSubtype rather than being written with just the base fields.
        if ((object)obj.GetType() != typeof(Com.NordeVo.Calls.Dto.UserXpData))
        ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserXpData), obj.GetType());
        {
            int @__key = obj.index;
            // The header for field 1 with wire type Variant is the byte (1 << 3) | 0 = 0x08. The
            // int32 value follows as a varint, so a negative value takes ten bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(@__key, writer);
            int @__val = obj.xp_count;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(@__val, writer);
            int @__val1 = obj.xp_total;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(@__val1, writer);
        }
    }
    /// <summary>
    /// Reverses the writer above: fields 1, 2 and 3 map to index, xp_count and xp_total. If a field
    /// appears twice, the last value read wins, because each case simply assigns.
    /// </summary>
    static Com.NordeVo.Calls.Dto.UserXpData Read(Com.NordeVo.Calls.Dto.UserXpData obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num) {
                case 1:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserXpData(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.index = val;
                    }
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserXpData(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.xp_count = val;
                    }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserXpData(), reader);
                    }
                    {
                        int val = reader.ReadInt32();
                        obj.xp_total = val;
                    }
                    continue;
                }
                default:
                {
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserXpData(), reader);
                    reader.SkipField();
                    continue;
                }
            }
        }
        // Same empty-message rule as the influence reader: the result is never null.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserXpData(), reader);
        return obj;
    }
    /// <summary>
    /// Writes shop state in field order 1 to 7. The wallet is a nested message, both receipt lists
    /// are repeated nested messages, and the three timestamps and the flag are written only when
    /// they differ from zero or false. So output for a starter_pack_pass_end_timestamp_utc of 0 has
    /// no field 3, and a reader leaves that member at whatever it already held.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.UserShopData obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(Com.NordeVo.Calls.Dto.UserShopData))
        ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserShopData), obj.GetType());
        {
            Com.NordeVo.Calls.Dto.Wallet _fld = obj.wallet;
            if (_fld != null)
            {
                // Wire type String marks a length-delimited field. StartSubItem and EndSubItem
                // bracket the nested Write so the writer can record the sub-message length, and
                // the token from StartSubItem must be the one passed to EndSubItem.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(_fld, writer);
                // Resolves to the Write overload for Wallet. The nested message's own fields are
                // emitted between the two sub-item calls.
                Write(_fld, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapReceipt> _fld1 = obj.receipts_to_verify;
            // A null list writes nothing, and so does an empty one, so a reader of this output
            // cannot tell the two apart.
            if (_fld1 != null)
            {
                System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapReceipt> _fld1s = _fld1;
                {
                    foreach (Com.NordeVo.Calls.Dto.IapReceipt _item in _fld1s)
                    {
                        // Each element gets its own field-2 header (the byte (2 << 3) | 2 = 0x12)
                        // and length prefix rather than a packed block. Two receipts therefore
                        // become two separate field-2 records, in list order.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                        var token = ProtoBuf.ProtoWriter.StartSubItem(_item, writer);
                        Write(_item, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            long val1 = obj.starter_pack_pass_end_timestamp_utc;
            // Zero counts as unset and is omitted. Any nonzero value, negative ones included, is
            // written as a varint, and a negative long takes ten bytes.
            if (val1 != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(val1, writer);
            }
            long val2 = obj.starter_pack_end_timestamp_utc;
            if (val2 != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(val2, writer);
            }
            bool val3 = obj.did_buy_starter_pack;
            // Only true is written, so field 5 is present only when did_buy_starter_pack is set.
            if (val3 != false)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(val3, writer);
            }
            long val4 = obj.last_starterpack_view_apparition;
            if (val4 != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(val4, writer);
            }
            System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapShopReceipt> _fld3 = obj.shop_receipts_to_verify;
            if (_fld3 != null)
            {
                System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapShopReceipt> _fld2s = _fld3;
                {
                    foreach (Com.NordeVo.Calls.Dto.IapShopReceipt _item in _fld2s)
                    {
                        // Field 7 uses the same per-element layout as field 2 but calls the
                        // IapShopReceipt writer, which in turn nests a receipt and a product.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                        var token = ProtoBuf.ProtoWriter.StartSubItem(_item, writer);
                        Write(_item, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads a UserShopData. When obj is passed in, it merges: wallet fields are read into the
    /// existing wallet, list entries are appended to existing lists, and scalar fields are
    /// overwritten.
    /// </summary>
    static Com.NordeVo.Calls.Dto.UserShopData Read(Com.NordeVo.Calls.Dto.UserShopData obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num) {
                case 1:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    // The current wallet, possibly null, is handed to the Wallet reader so that
                    // incoming fields can merge into it.
                    var value = obj.wallet;
                    var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var newVal = Read(value, reader);
                    ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                    // Only a non-null result replaces the wallet field; otherwise the current
                    // value stays.
                    if (newVal != null)
                    {
                        obj.wallet = newVal;
                    }
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    // Items are appended to the existing list if there is one, so reading into an
                    // object that already holds receipts keeps them and adds the new ones after
                    // them.
                    var value = obj.receipts_to_verify;
                    var origValue = value;
                    if (value == null)
                    {
                        value = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapReceipt>();
                    }
                    // FieldNumber is the number of the header just read, 2 here. The loop below
                    // keeps reading records while the next header carries that same number.
                    int fieldNumber = reader.FieldNumber;
                    // Each pass reads one length-delimited IapReceipt into a fresh object, since
                    // null is passed. With three consecutive field-2 records, TryReadFieldHeader
                    // succeeds twice and one visit to this case adds three items. A field-2 record
                    // that comes later, after some other field, enters this case again and appends
                    // to the same list.
                    do
                    {
                        var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        var item = Read((Com.NordeVo.Calls.Dto.IapReceipt)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                        value.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    // A list that already existed was filled in place and needs no assignment.
                    // Only the list created above, when origValue was null, is stored back into
                    // the object.
                    var newVal = (object.ReferenceEquals(value, origValue) ? null : value);
                    if (newVal != null)
                    {
                        obj.receipts_to_verify = newVal;
                    }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    // Scalars overwrite. A timestamp absent from the input keeps the value already
                    // in obj, or zero for a newly created instance.
                    long val = reader.ReadInt64();
                    obj.starter_pack_pass_end_timestamp_utc = val;
                    continue;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    long val = reader.ReadInt64();
                    obj.starter_pack_end_timestamp_utc = val;
                    continue;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    bool val = reader.ReadBoolean();
                    obj.did_buy_starter_pack = val;
                    continue;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    long val = reader.ReadInt64();
                    obj.last_starterpack_view_apparition = val;
                    continue;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    }
                    // Same append-in-place scheme as field 2, with IapShopReceipt items, each read
                    // into a new object.
                    var value = obj.shop_receipts_to_verify;
                    var origValue = value;
                    if (value == null)
                    {
                        value = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.IapShopReceipt>();
                    }
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        var item = Read((Com.NordeVo.Calls.Dto.IapShopReceipt)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                        value.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    var newVal = (object.ReferenceEquals(value, origValue) ? null : value);
                    if (newVal != null)
                    {
                        obj.shop_receipts_to_verify = newVal;
                    }
                    continue;
                }
                default:
                {
                    // Unknown fields are skipped, as in the other readers, after the object has
                    // been created.
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
                    reader.SkipField();
                    continue;
                }
            }
        }
        // Guarantees a non-null result even for an empty message.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.UserShopData(), reader);
        return obj;
    }
    /// <summary>
    /// Writes a purchase receipt: eleven optional string or nested fields, plus field 9, the
    /// status, which is always written. Strings are skipped only when null, so an empty string is
    /// still sent as a zero-length field.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.IapReceipt obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(Com.NordeVo.Calls.Dto.IapReceipt))
        ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.IapReceipt), obj.GetType());
        {
            string _fld = obj.sku;
            if (_fld != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld, writer);
            }
            string _fld1 = obj.price;
            if (_fld1 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld1, writer);
            }
            string _fld2 = obj.title;
            if (_fld2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld2, writer);
            }
            string _fld3 = obj.description;
            if (_fld3 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld3, writer);
            }
            string _fld4 = obj.order_id;
            if (_fld4 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld4, writer);
            }
            string _fld5 = obj.signature;
            if (_fld5 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld5, writer);
            }
            string _fld6 = obj.token;
            if (_fld6 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld6, writer);
            }
            // earnings is a Wallet nested as field 8, with the same sub-item bracketing as the
            // wallet in UserShopData.
            Com.NordeVo.Calls.Dto.Wallet _fld7 = obj.earnings;
            if (_fld7 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(_fld7, writer);
                Write(_fld7, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // The field 9 header is emitted before the status is checked. An unsupported status
            // therefore throws after that header is already in the output.
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            // Only statuses 1 to 4 are accepted, and each is written as its own number. Any other
            // value, including 0, the default of an enum member never assigned, goes to
            // ThrowEnumException, so a receipt needs one of these statuses before it can be
            // written.
            switch (obj.status) {
                case (Com.NordeVo.Calls.Dto.IapStatus)1:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case (Com.NordeVo.Calls.Dto.IapStatus)2:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case (Com.NordeVo.Calls.Dto.IapStatus)3:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case (Com.NordeVo.Calls.Dto.IapStatus)4:
                {
                    ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                default:
                {
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.status);
                    break;
                }
            }
            string _fld8 = obj.currency_code;
            if (_fld8 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld8, writer);
            }
            string _fld9 = obj.payload;
            if (_fld9 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld9, writer);
            }
            string _fld10 = obj.data;
            if (_fld10 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(_fld10, writer);
            }
        }
    }
    /// <summary>
    /// Reads a receipt field by field. Strings replace current values only when ReadString returns
    /// non-null, field 8 merges into the existing earnings wallet, and field 9 is checked against
    /// the accepted status values.
    /// </summary>
    static Com.NordeVo.Calls.Dto.IapReceipt Read(Com.NordeVo.Calls.Dto.IapReceipt obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num) {
                case 1:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.sku = val;
                    }
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.price = val;
                    }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.title = val;
                    }
                    continue;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.description = val;
                    }
                    continue;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.order_id = val;
                    }
                    continue;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.signature = val;
                    }
                    continue;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.token = val;
                    }
                    continue;
                }
                case 8:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    // The existing earnings wallet, if any, receives the incoming fields, and a
                    // non-null result is stored back.
                    var value = obj.earnings;
                    var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var newVal = Read(value, reader);
                    ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                    if (newVal != null)
                    {
                        obj.earnings = newVal;
                    }
                    continue;
                }
                case 9:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    // The switch maps each accepted wire value to the same number, so all it does
                    // is reject other values. For example, 3 passes through and becomes
                    // (IapStatus)3, while 0 or 5 goes to ThrowEnumException.
                    int val = reader.ReadInt32();
                    switch (val) {
                        case 1:
                        val = (1);
                        break;
                        case 2:
                        val = (2);
                        break;
                        case 3:
                        val = (3);
                        break;
                        case 4:
                        val = (4);
                        break;
                        default:
                        reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.IapStatus), val);
                        break;
                    }
                    Com.NordeVo.Calls.Dto.IapStatus actVal = (Com.NordeVo.Calls.Dto.IapStatus)val;
                    obj.status = actVal;
                    continue;
                }
                case 10:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.currency_code = val;
                    }
                    continue;
                }
                case 11:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.payload = val;
                    }
                    continue;
                }
                case 12:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    }
                    {
                        string val = reader.ReadString();
                        if (val != null) obj.data = val;
                    }
                    continue;
                }
                default:
                {
                    // Unknown field numbers are skipped after the receipt object has been created.
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
                    reader.SkipField();
                    continue;
                }
            }
        }
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapReceipt(), reader);
        return obj;
    }
    /// <summary>
    /// Pairs a receipt with a product. Field 1 nests the IapReceipt through the writer above, field
    /// 2 nests a ShopProduct through its own Write overload, and each is omitted when null.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.IapShopReceipt obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(Com.NordeVo.Calls.Dto.IapShopReceipt))
        ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.IapShopReceipt), obj.GetType());
        {
            Com.NordeVo.Calls.Dto.IapReceipt _fld = obj.receipt;
            if (_fld != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(_fld, writer);
                Write(_fld, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            Com.NordeVo.Calls.Dto.ShopProduct _fld1 = obj.product;
            if (_fld1 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(_fld1, writer);
                Write(_fld1, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
    /// <summary>
    /// Each nested field merges into the instance already held, if any. Because Read for IapReceipt
    /// returns the instance passed to it, an existing receipt has the incoming fields written into
    /// that same object.
    /// </summary>
    static Com.NordeVo.Calls.Dto.IapShopReceipt Read(Com.NordeVo.Calls.Dto.IapShopReceipt obj, ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num) {
                case 1:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapShopReceipt(), reader);
                    }
                    var value = obj.receipt;
                    var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var newVal = Read(value, reader);
                    ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                    if (newVal != null)
                    {
                        obj.receipt = newVal;
                    }
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapShopReceipt(), reader);
                    }
                    // product goes through the ShopProduct reader overload, and its result
                    // replaces the field only when non-null.
                    var value = obj.product;
                    var oldToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var newVal = Read(value, reader);
                    ProtoBuf.ProtoReader.EndSubItem(oldToken, reader);
                    if (newVal != null)
                    {
                        obj.product = newVal;
                    }
                    continue;
                }
                default:
                {
                    if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapShopReceipt(), reader);
                    reader.SkipField();
                    continue;
                }
            }
        }
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.IapShopReceipt(), reader);
        return obj;
    }
    /// <summary>
    /// Writes a level entry: start_time only when nonzero, then index, viewed and time_sec
    /// unconditionally, so false and 0 still appear on the wire for those three.
    /// </summary>
    static void Write(Com.NordeVo.Calls.Dto.UserDataLevel obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(Com.NordeVo.Calls.Dto.UserDataLevel))
        ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserDataLevel), obj.GetType());
        {
            long val = obj.start_time;
            if (val != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
            // These three fields have no default check. An entry whose start_time is 0 therefore
            // begins at field 2, with header byte (2 << 3) | 0 = 0x10, and viewed = false is
            // written as a single 0 byte after header 0x18.
            int @__key = obj.index;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(@__key, writer);
            bool @__val = obj.viewed;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(@__val, writer);
            int @__val1 = obj.time_sec;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(@__val1, writer);
        }
    }
}
