/*
 * Serializes and deserializes shop-product and level records to and from the protobuf wire format
 * through static Write and Read overloads, one pair per record type, on a TypeModel subclass. Each
 * Write emits field headers and values in ascending field order. It nests child records as
 * length-prefixed sub-items by calling the matching Write overload, and it rejects subclasses and
 * enum values outside the listed set. Each Read loops over field headers until none remain,
 * creates its target lazily, merges into any instance passed in, validates enum values and skips
 * fields it has no case for. The field numbers and wire types in each writer and its reader must
 * stay in step for a record to round-trip.
 */
using System;
using System.Collections.Concurrent;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
        /// <summary>
        /// Writes a ShopProduct's fields 1 to 10 into dest. Nothing here frames the record itself,
        /// so any length prefix around it belongs to the caller, as the nested StartSubItem and
        /// EndSubItem calls below show. obj must be non-null, since GetType is called on it first.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.ShopProduct obj, global::ProtoBuf.ProtoWriter dest)
        {
            // A derived instance is handed to ThrowUnexpectedSubtype, so this overload writes only
            // an exact ShopProduct.
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ShopProduct)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ShopProduct), obj.GetType());
            
            string tmp1 = obj.id;
            // A null id omits field 1 entirely. An empty string is not null, so it is still
            // written as a zero-length field.
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            
            global::Com.NordeVo.Calls.Dto.ShopCategory tmp2 = obj.shop_category;
            
            // This field has no default check, unlike the strings and ints, so every call writes
            // it. The header goes into dest before the value is checked, so an out-of-range
            // category reaches ThrowEnumException with the header already written.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            // Each accepted value is written as the same integer. For example, category 2 goes out
            // as a field-2 varint header followed by varint 2. Any other value, including 0, goes
            // to ThrowEnumException.
            switch(tmp2)
            {
                case (global::Com.NordeVo.Calls.Dto.ShopCategory)1: global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest); break;
                case (global::Com.NordeVo.Calls.Dto.ShopCategory)2: global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest); break;
                case (global::Com.NordeVo.Calls.Dto.ShopCategory)3: global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp2); break;
            }
            
            global::Com.NordeVo.Calls.Dto.ShopProductHighlightType tmp3 = obj.highlight_type;
            
            // Field 3 accepts only highlight value 1, so a product whose highlight_type is
            // anything else, including 0, cannot be written.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            switch(tmp3)
            {
                case (global::Com.NordeVo.Calls.Dto.ShopProductHighlightType)1: global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp3); break;
            }
            
            string tmp4 = obj.regular_sku;
            if(tmp4 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(tmp4, dest);
            }
            
            // The same null rule applies here: discout_sku becomes field 5 only when it is
            // non-null.
            string tmp5 = obj.discout_sku;
            if(tmp5 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(tmp5, dest);
            }
            
            int tmp6 = obj.discount_value;
            
            // Zero is treated as the default and not written. A reader then sees no field 6 and
            // leaves discount_value at whatever its target already holds, which is 0 for a fresh
            // object.
            if ((tmp6 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp6, dest);
            }
            
            global::Com.NordeVo.Calls.Dto.Asset tmp7 = obj.asset;
            if(tmp7 != null)
            {
                // Nested records are length-delimited. StartSubItem opens the sub-item, the Asset
                // overload writes the body, and EndSubItem closes it with the returned token. The
                // token must go back to the matching EndSubItem, in this order.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp8 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp7, dest);
                Write(tmp7, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp8,dest);
            }
            
            global::Com.NordeVo.Calls.Dto.Wallet tmp9 = obj.earnings;
            if(tmp9 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp10 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp9, dest);
                // ProtoSerializer.Write picks the Wallet overload of this same class, just as the
                // unqualified calls pick the Asset and PromoData overloads.
                ProtoSerializer.Write(tmp9, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp10,dest);
            }
            
            global::Com.NordeVo.Calls.Dto.PromoData tmp11 = obj.promo_data;
            if(tmp11 != null)
            {
                // PromoData is nested through the PromoData overload in this file, which drops
                // zero fields. A PromoData whose four fields are all zero therefore still produces
                // field 9, with an empty body.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp12 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp11, dest);
                Write(tmp11, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp12,dest);
            }
            
            long tmp13 = obj.discount_end_timestamp;
            
            // As with field 6, a zero discount_end_timestamp is omitted. Non-zero values are
            // written as a 64-bit varint, so a negative value takes the full ten bytes.
            if ((tmp13 != (long) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(tmp13, dest);
            }
        }
        /// <summary>
        /// Reads ShopProduct fields into obj, or into a new instance when obj is null, and returns
        /// the result. A non-null obj is updated in place, so fields absent from the stream keep
        /// their current values.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.ShopProduct Read(global::Com.NordeVo.Calls.Dto.ShopProduct obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader yields the next field number and returns 0 once the current message
            // or sub-item is exhausted, which ends the loop.
            while((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        // Each case creates the instance on first use and registers it with
                        // NoteObject. The guard repeats in every branch because any field, known
                        // or not, may arrive first.
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        string tmp27 = source.ReadString();
                        
                        // The field is assigned only on a non-null result, so the existing id
                        // stays if nothing is produced.
                        if(tmp27 != null) obj.id = tmp27;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        int tmp26 = source.ReadInt32();
                        
                        // The switch maps each allowed number to itself, so it serves only as
                        // validation. A value of 1, 2 or 3 is cast to ShopCategory, while any
                        // other value, such as 4, goes to ThrowEnumException.
                        switch(tmp26)
                        {
                            case 1: tmp26 = 1; break;
                            case 2: tmp26 = 2; break;
                            case 3: tmp26 = 3; break;
                            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ShopCategory), tmp26); break;
                        }
                        global::Com.NordeVo.Calls.Dto.ShopCategory tmp25 = (global::Com.NordeVo.Calls.Dto.ShopCategory) tmp26;
                        obj.shop_category = tmp25;
                        break;
                    case 3:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // Only 1 is accepted, so reading 2 here raises through ThrowEnumException
                        // instead of storing an unlisted value in highlight_type.
                        int tmp24 = source.ReadInt32();
                        
                        switch(tmp24)
                        {
                            case 1: tmp24 = 1; break;
                            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ShopProductHighlightType), tmp24); break;
                        }
                        global::Com.NordeVo.Calls.Dto.ShopProductHighlightType tmp23 = (global::Com.NordeVo.Calls.Dto.ShopProductHighlightType) tmp24;
                        obj.highlight_type = tmp23;
                        break;
                    case 4:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        string tmp22 = source.ReadString();
                        
                        if(tmp22 != null) obj.regular_sku = tmp22;
                        break;
                    case 5:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        string tmp21 = source.ReadString();
                        
                        if(tmp21 != null) obj.discout_sku = tmp21;
                        break;
                    case 6:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // There is no zero check on read. An explicit 0 in the stream overwrites
                        // discount_value, even though Write never emits 0 for it.
                        int tmp20 = source.ReadInt32();
                        
                        obj.discount_value = tmp20;
                        break;
                    case 7:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // The current asset is passed into the nested Read, so a repeated field 7
                        // updates that same Asset instead of replacing it. StartSubItem and
                        // EndSubItem confine that read to the sub-item's length.
                        global::Com.NordeVo.Calls.Dto.Asset tmp18 = obj.asset;
                        global::ProtoBuf.SubItemToken tmp19 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.Asset tmp28 = Read(tmp18, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp19, source);
                        global::Com.NordeVo.Calls.Dto.Asset tmp17 = tmp28;
                        // A null result leaves the existing asset untouched.
                        if(tmp17 != null)
                        {
                            obj.asset = tmp17;
                        }
                        break;
                    case 8:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // earnings follows the same merge pattern, with the Wallet overload
                        // reached through the class name.
                        global::Com.NordeVo.Calls.Dto.Wallet tmp15 = obj.earnings;
                        global::ProtoBuf.SubItemToken tmp16 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.Wallet tmp29 = ProtoSerializer.Read(tmp15, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp16, source);
                        global::Com.NordeVo.Calls.Dto.Wallet tmp14 = tmp29;
                        if(tmp14 != null)
                        {
                            obj.earnings = tmp14;
                        }
                        break;
                    case 9:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // promo_data is merged the same way. Two field-9 entries combine into one
                        // PromoData, and the later value wins for each field that both contain.
                        global::Com.NordeVo.Calls.Dto.PromoData tmp12 = obj.promo_data;
                        global::ProtoBuf.SubItemToken tmp13 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.PromoData tmp30 = Read(tmp12, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp13, source);
                        global::Com.NordeVo.Calls.Dto.PromoData tmp11 = tmp30;
                        if(tmp11 != null)
                        {
                            obj.promo_data = tmp11;
                        }
                        break;
                    case 10:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        // The value is read as 64-bit to match the WriteInt64 call in Write.
                        long tmp10 = source.ReadInt64();
                        
                        obj.discount_end_timestamp = tmp10;
                        break;
                    default:
                        // Field numbers without a case are passed over with SkipField, so they do
                        // not stop the parse. The object is still created, so a message made only
                        // of such fields yields a non-null result.
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields at all still returns a fresh ShopProduct, not null, when
            // none was passed in.
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ShopProduct(), source);
            return obj;
        }
        /// <summary>
        /// Writes PromoData's four int fields, omitting each one that is zero. For example,
        /// priority 0, notification_reminder_time_hours 0, auto_display_frequency 3 and
        /// length_hours 24 produce only field 3 with value 3 and field 4 with value 24. obj must be
        /// non-null.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.PromoData obj, global::ProtoBuf.ProtoWriter dest)
        {
            // This is the same exact-type check as for ShopProduct: a derived PromoData goes to
            // ThrowUnexpectedSubtype.
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.PromoData)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.PromoData), obj.GetType());
            
            int tmp1 = obj.priority;
            
            if ((tmp1 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, dest);
            }
            
            int tmp2 = obj.notification_reminder_time_hours;
            
            if ((tmp2 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp2, dest);
            }
            
            int tmp3 = obj.auto_display_frequency;
            
            if ((tmp3 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
            }
            
            int tmp4 = obj.length_hours;
            
            if ((tmp4 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp4, dest);
            }
        }
        /// <summary>
        /// Reads PromoData fields into obj or into a lazily created instance. A field that is not
        /// present keeps its existing value, which for a fresh object is 0, the same value Write
        /// left out.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.PromoData Read(global::Com.NordeVo.Calls.Dto.PromoData obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
                        int tmp7 = source.ReadInt32();
                        
                        obj.priority = tmp7;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
                        int tmp6 = source.ReadInt32();
                        
                        obj.notification_reminder_time_hours = tmp6;
                        break;
                    case 3:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
                        int tmp5 = source.ReadInt32();
                        
                        obj.auto_display_frequency = tmp5;
                        break;
                    case 4:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
                        int tmp4 = source.ReadInt32();
                        
                        obj.length_hours = tmp4;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PromoData(), source);
            return obj;
        }
        /// <summary>
        /// Abilities fields are written unconditionally, even when zero. Attack 0, defense 5 and
        /// speed 0 still emit all three headers, whereas PromoData drops zeros. When a reader
        /// merges into an existing object, these explicit zeros overwrite its values.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.Abilities obj, global::ProtoBuf.ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.Abilities)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Abilities), obj.GetType());
            
            int tmp1 = obj.attack;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, dest);
            
            int tmp2 = obj.defense;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp2, dest);
            
            int tmp3 = obj.speed;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
        }
        /// <summary>
        /// Reads attack, defense and speed in any order into obj or a new instance. If a field is
        /// repeated in the stream, the last value read is kept.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.Abilities Read(global::Com.NordeVo.Calls.Dto.Abilities obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Abilities(), source);
                        int tmp4 = source.ReadInt32();
                        
                        obj.attack = tmp4;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Abilities(), source);
                        int tmp3 = source.ReadInt32();
                        
                        obj.defense = tmp3;
                        break;
                    case 3:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Abilities(), source);
                        int tmp2 = source.ReadInt32();
                        
                        obj.speed = tmp2;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Abilities(), source);
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Abilities(), source);
            return obj;
        }
        /// <summary>
        /// Writes a LevelPrice: lvl_constraint and price as nested sub-items when they are
        /// non-null, then time_sec only when it is non-zero.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.LevelPrice obj, global::ProtoBuf.ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.LevelPrice)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LevelPrice), obj.GetType());
            
            global::Com.NordeVo.Calls.Dto.LevelConstraint tmp1 = obj.lvl_constraint;
            if(tmp1 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp1, dest);
                // The unqualified Write picks the LevelConstraint overload further down.
                Write(tmp1, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp2,dest);
            }
            
            // price uses the Wallet overload and is omitted entirely when null.
            global::Com.NordeVo.Calls.Dto.Wallet tmp3 = obj.price;
            if(tmp3 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp4 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp3, dest);
                ProtoSerializer.Write(tmp3, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp4,dest);
            }
            
            int tmp5 = obj.time_sec;
            
            if ((tmp5 != (int) 0))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
            }
        }
        /// <summary>
        /// Reads a LevelPrice, merging the nested constraint and price into any instances the
        /// target already holds.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.LevelPrice Read(global::Com.NordeVo.Calls.Dto.LevelPrice obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelPrice(), source);
                        // Passing the current lvl_constraint lets the LevelConstraint Read update
                        // it in place. When the current value is null, that Read creates a new
                        // one.
                        global::Com.NordeVo.Calls.Dto.LevelConstraint tmp9 = obj.lvl_constraint;
                        global::ProtoBuf.SubItemToken tmp10 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.LevelConstraint tmp11 = Read(tmp9, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp10, source);
                        global::Com.NordeVo.Calls.Dto.LevelConstraint tmp8 = tmp11;
                        if(tmp8 != null)
                        {
                            obj.lvl_constraint = tmp8;
                        }
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelPrice(), source);
                        global::Com.NordeVo.Calls.Dto.Wallet tmp6 = obj.price;
                        global::ProtoBuf.SubItemToken tmp7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.Wallet tmp12 = ProtoSerializer.Read(tmp6, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tmp7, source);
                        global::Com.NordeVo.Calls.Dto.Wallet tmp5 = tmp12;
                        if(tmp5 != null)
                        {
                            obj.price = tmp5;
                        }
                        break;
                    case 3:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelPrice(), source);
                        // An explicit 0 overwrites time_sec here, though Write would not have sent
                        // it.
                        int tmp4 = source.ReadInt32();
                        
                        obj.time_sec = tmp4;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelPrice(), source);
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelPrice(), source);
            return obj;
        }
        /// <summary>
        /// Writes a LevelType value as field 1 with a varint of 1, 2 or 3. Any other value,
        /// including 0, reaches ThrowEnumException after the header has been written.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.LevelType obj, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch(obj)
            {
                case (global::Com.NordeVo.Calls.Dto.LevelType)1: global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest); break;
                case (global::Com.NordeVo.Calls.Dto.LevelType)2: global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest); break;
                case (global::Com.NordeVo.Calls.Dto.LevelType)3: global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj); break;
            }
        }
        /// <summary>
        /// Reads the varint value of the field whose header the reader has just consumed and
        /// returns it as a LevelType. No header loop runs here. For example, 3 returns LevelType 3,
        /// while 0 or 4 goes to ThrowEnumException.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.LevelType Read(global::Com.NordeVo.Calls.Dto.LevelType obj, global::ProtoBuf.ProtoReader source)
        {
            int tmp3 = source.ReadInt32();
            
            switch(tmp3)
            {
                case 1: tmp3 = 1; break;
                case 2: tmp3 = 2; break;
                case 3: tmp3 = 3; break;
                default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.LevelType), tmp3); break;
            }
            global::Com.NordeVo.Calls.Dto.LevelType tmp2 = (global::Com.NordeVo.Calls.Dto.LevelType) tmp3;
            return tmp2;
        }
        /// <summary>
        /// Writes a LevelConstraint with type as field 1 and index as field 2, both written on
        /// every call, so index 0 is sent explicitly.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.LevelConstraint obj, global::ProtoBuf.ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.LevelConstraint)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LevelConstraint), obj.GetType());
            
            global::Com.NordeVo.Calls.Dto.LevelType tmp1 = obj.type;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // This applies the same 1-to-3 check as the LevelType overload above, done inline
            // after field 1's header.
            switch(tmp1)
            {
                case (global::Com.NordeVo.Calls.Dto.LevelType)1: global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest); break;
                case (global::Com.NordeVo.Calls.Dto.LevelType)2: global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest); break;
                case (global::Com.NordeVo.Calls.Dto.LevelType)3: global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp1); break;
            }
            
            int tmp2 = obj.index;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp2, dest);
        }
        /// <summary>
        /// Reads a LevelConstraint. Type values outside 1 to 3 go to ThrowEnumException, while
        /// index is stored as read, including negative values.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.LevelConstraint Read(global::Com.NordeVo.Calls.Dto.LevelConstraint obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelConstraint(), source);
                        int tmp5 = source.ReadInt32();
                        
                        switch(tmp5)
                        {
                            case 1: tmp5 = 1; break;
                            case 2: tmp5 = 2; break;
                            case 3: tmp5 = 3; break;
                            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.LevelType), tmp5); break;
                        }
                        global::Com.NordeVo.Calls.Dto.LevelType tmp4 = (global::Com.NordeVo.Calls.Dto.LevelType) tmp5;
                        obj.type = tmp4;
                        break;
                    case 2:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelConstraint(), source);
                        int tmp3 = source.ReadInt32();
                        
                        obj.index = tmp3;
                        break;
                    default:
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelConstraint(), source);
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LevelConstraint(), source);
            return obj;
        }
        /// <summary>
        /// Writes a UserLevel. index (field 1) and xp_to_upgrade (field 3) are always written.
        /// end_gains (field 2) and desc (field 4) are written only when non-null, each as a
        /// length-delimited sub-item.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserLevel obj, global::ProtoBuf.ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserLevel)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserLevel), obj.GetType());
            
            int tmp1 = obj.index;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, dest);
            
            global::Com.NordeVo.Calls.Dto.Wallet tmp2 = obj.end_gains;
            if(tmp2 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp2, dest);
                ProtoSerializer.Write(tmp2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp3,dest);
            }
            
            // xp_to_upgrade has no zero check, so a value of 0 is still sent as field 3.
            int tmp4 = obj.xp_to_upgrade;
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp4, dest);
            
            // desc goes through the Description overload and is nested the same way as end_gains.
            global::Com.NordeVo.Calls.Dto.Description tmp5 = obj.desc;
            if(tmp5 != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken tmp6 = global::ProtoBuf.ProtoWriter.StartSubItem((object) tmp5, dest);
                Write(tmp5, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp6,dest);
            }
        }
}
