/*
 * Converts six territory state objects to and from the protocol buffers wire format using
 * protobuf-net's ProtoWriter and ProtoReader. Each type has a Write overload that emits fixed
 * field numbers in ascending order and a Read overload that loops over incoming field headers and
 * fills an instance. Nested messages are delegated to other Write and Read overloads of this
 * partial class, always bracketed by a StartSubItem and EndSubItem pair so the inner message gets
 * its own length prefix and end marker. Read either merges into a passed instance or creates one
 * on the first field, and skips unknown field numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
        /// <summary>
        /// Writes a UserTerritoryLoading as fields 1 to 3; obj must not be null, because the
        /// GetType call on the first line would throw NullReferenceException before anything is
        /// written.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryLoading obj, ProtoWriter dest)
        {
            // Only the exact type is accepted; a derived instance is rejected here instead of
            // being written with only the base fields.
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryLoading)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryLoading), obj.GetType());

            // A Variant header for field 1 encodes as the single byte (1 << 3) | 0 = 0x08,
            // followed by territory_id as a varint; a negative id takes ten bytes.
            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.territory_id, dest);
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            // Only TerritoryNextState value 1 has a wire mapping, so the enum's zero default or
            // any other value goes to ThrowEnumException after the field 2 header is already
            // written.
            switch(obj.next_state_type)
            {
                case (global::Com.NordeVo.Calls.Dto.TerritoryNextState)1:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(dest, obj.next_state_type);
                    break;
            }
            // Field 3 is written only when true, so a false flag costs no bytes and a reader sees
            // it as absent.
            if(obj.should_check_territory_state != default(bool)) {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteBoolean(obj.should_check_territory_state, dest);
            }
        }

        /// <summary>
        /// Reads a UserTerritoryLoading from the current message or sub-item; obj may be null, or
        /// an existing instance to merge into, and fields missing from the input keep whatever
        /// value obj already had.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryLoading Read(global::Com.NordeVo.Calls.Dto.UserTerritoryLoading obj, ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
            // loop; fields may arrive in any order and a repeated number simply overwrites the
            // earlier value.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        // The instance is created lazily on the first field so that a
                        // caller-supplied obj is reused, and NoteObject registers the new instance
                        // with the reader.
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryLoading();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.territory_id = source.ReadInt64();
                        break;
                    case 2:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryLoading();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Only wire value 1 maps to a TerritoryNextState; any other number,
                        // including 0, is passed to ThrowEnumException instead of being assigned.
                        global::Com.NordeVo.Calls.Dto.TerritoryNextState num5 = default(global::Com.NordeVo.Calls.Dto.TerritoryNextState);
                        var num2 = source.ReadInt32();
                        switch(num2)
                        {
                            case 1:
                                num5 = (global::Com.NordeVo.Calls.Dto.TerritoryNextState)1;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TerritoryNextState), num2);
                                break;
                        }
                        obj.next_state_type = num5;
                        break;
                    case 3:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryLoading();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // This switch has only a default branch, so field 3 is always read as a
                        // boolean.
                        switch(num) {
                            default:
                                obj.should_check_territory_state = source.ReadBoolean();
                                break;
                        }
                        break;
                    // Unknown field numbers are consumed with SkipField so the reader stays
                    // aligned with the next header, while the object is still created so a message
                    // with only unknown fields yields an instance.
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryLoading();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty message never enters the loop, so this guarantees a non-null result: for
            // null obj and no bytes, a fresh default instance is returned.
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryLoading();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a UserTerritoryHostileTroopsComing; field 3 is never emitted, so the numbers used
        /// are 1, 2, 4, 5, 6 and 7.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing), obj.GetType());

            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.territory_id, dest);
            // A null enemy is omitted entirely rather than written as an empty sub-message.
            if(obj.enemy != null) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // StartSubItem must precede the nested Write and the returned token must be passed
                // to EndSubItem afterwards; skipping either call leaves the length prefix of field
                // 2 wrong.
                var tok = ProtoWriter.StartSubItem(obj.enemy, dest);
                Write(obj.enemy, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.vehicle != null) {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(obj.vehicle, dest);
                Write(obj.vehicle, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            // These three scalars are written unconditionally even when zero; for example a
            // travel_duration_sec of 90 encodes as header 0x30 followed by the single byte 0x5A.
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.travel_start_timestamp, dest);
            ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.travel_duration_sec, dest);
            ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.difficulty, dest);
        }
        /// <summary>
        /// Reads a UserTerritoryHostileTroopsComing; a field 3 in the input is not matched by any
        /// case and is skipped like any other unknown number.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing Read(global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.territory_id = source.ReadInt64();
                        break;
                    case 2:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The current enemy is passed to the nested Read so repeated occurrences
                        // of field 2 merge into one object instead of replacing it.
                        global::Com.NordeVo.Calls.Dto.Enemy num2 = obj.enemy;
                        global::ProtoBuf.SubItemToken objaa_token = ProtoReader.StartSubItem(source);
                        var objaa = Read(num2, source);
                        ProtoReader.EndSubItem(objaa_token, source);
                        var objaa_outvalue = objaa;
                        // The property is assigned only when the nested Read returns a non-null
                        // value, so an existing enemy is never cleared by this step.
                        if(objaa_outvalue != null) {
                           obj.enemy = objaa_outvalue;
                       }
                        break;
                    case 4:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Field 4 follows the same merge pattern as field 2, using the
                        // UserVehicleComing overload of Read.
                        global::Com.NordeVo.Calls.Dto.UserVehicleComing num3 = obj.vehicle;
                        global::ProtoBuf.SubItemToken objaa_token2 = ProtoReader.StartSubItem(source);
                        var objaa2 = Read(num3, source);
                        ProtoReader.EndSubItem(objaa_token2, source);
                        var objaa_outvalue2 = objaa2;
                        if(objaa_outvalue2 != null) {
                           obj.vehicle = objaa_outvalue2;
                       }
                        break;
                    case 5:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.travel_start_timestamp = source.ReadInt64();
                        break;
                    case 6:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.travel_duration_sec = source.ReadInt32();
                        break;
                    case 7:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.difficulty = source.ReadInt32();
                        break;
                    // Any field number other than 1, 2 and 4 to 7 is skipped after ensuring the
                    // instance exists.
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // Guarantees a non-null return when the input contained no fields at all.
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a UserTerritoryOwned; fields 2, 4 and 5 are optional sub-messages, field 6 is
        /// always written and field 7 repeats once per production entry.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryOwned obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryOwned)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryOwned), obj.GetType());

            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.territory_id, dest);
            // Each of level, tasks and troops is written only when non-null, each in its own
            // length-delimited sub-item.
            if(obj.level != null) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(obj.level, dest);
                Write(obj.level, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.tasks != null) {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(obj.tasks, dest);
                Write(obj.tasks, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            if(obj.troops != null) {
                ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(obj.troops, dest);
                Write(obj.troops, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            // influence_points_base is written even when zero, so field 6 is always present in the
            // output.
            ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.influence_points_base, dest);
            // A repeated field writes one header and sub-item per element, so two entries produce
            // two field 7 records; a null or empty list writes nothing, and a null element would
            // reach the GetType check in the UserTerritoryProduction Write and throw.
            if(obj.prod != null) { var tmp = obj.prod; foreach(var tmpv23 in tmp) {
                ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(tmpv23, dest);
                Write(tmpv23, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }}
        }
        /// <summary>
        /// Reads a UserTerritoryOwned, merging the three sub-messages into existing values and
        /// appending production entries to the list.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryOwned Read(global::Com.NordeVo.Calls.Dto.UserTerritoryOwned obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.territory_id = source.ReadInt64();
                        break;
                    case 2:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The existing level, tasks and troops are each handed to their nested
                        // Read so repeated occurrences of the field merge into one object.
                        global::Com.NordeVo.Calls.Dto.UserDataLevel num2 = obj.level;
                        global::ProtoBuf.SubItemToken objaa_token = ProtoReader.StartSubItem(source);
                        var objaa = Read(num2, source);
                        ProtoReader.EndSubItem(objaa_token, source);
                        var objaa_outvalue = objaa;
                        if(objaa_outvalue != null) {
                           obj.level = objaa_outvalue;
                       }
                        break;
                    case 4:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        global::Com.NordeVo.Calls.Dto.UserTasksList num3 = obj.tasks;
                        global::ProtoBuf.SubItemToken objaa_token2 = ProtoReader.StartSubItem(source);
                        var objaa2 = Read(num3, source);
                        ProtoReader.EndSubItem(objaa_token2, source);
                        var objaa_outvalue2 = objaa2;
                        if(objaa_outvalue2 != null) {
                           obj.tasks = objaa_outvalue2;
                       }
                        break;
                    case 5:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        global::Com.NordeVo.Calls.Dto.TroopArmy num4 = obj.troops;
                        global::ProtoBuf.SubItemToken objaa_token3 = ProtoReader.StartSubItem(source);
                        var objaa3 = Read(num4, source);
                        ProtoReader.EndSubItem(objaa_token3, source);
                        var objaa_outvalue3 = objaa3;
                        if(objaa_outvalue3 != null) {
                           obj.troops = objaa_outvalue3;
                       }
                        break;
                    case 6:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.influence_points_base = source.ReadInt32();
                        break;
                    case 7:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The existing list is appended to rather than replaced, so reading into a
                        // populated instance keeps its earlier entries; a list is created only
                        // when prod is null.
                        global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.UserTerritoryProduction> num5 = obj.prod;
                        if(num5 == null) {
                            obj.prod = num5 = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.UserTerritoryProduction>();
                        }
                        // The current field number is kept so the loop can keep consuming
                        // consecutive records with the same number.
                        int tmpfld = source.FieldNumber;
                        // Each iteration reads one length-delimited element; TryReadFieldHeader
                        // consumes the next header only if it is field 7 again, otherwise the
                        // outer loop handles it, and a later non-adjacent field 7 re-enters this
                        // case and appends to the same list.
                        do {
                            global::Com.NordeVo.Calls.Dto.UserTerritoryProduction tmpv202;
                            global::ProtoBuf.SubItemToken tok = ProtoReader.StartSubItem(source);
                            // Elements are always read into a fresh instance by passing null, so
                            // each wire record becomes a new list entry.
                            tmpv202 = Read((global::Com.NordeVo.Calls.Dto.UserTerritoryProduction)null, source);
                            ProtoReader.EndSubItem(tok, source);
                            num5.Add(tmpv202);
                        } while (source.TryReadFieldHeader(tmpfld));
                        break;
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryOwned();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a UserTerritoryProduction as currency type, amount and start time; obj must be a
        /// non-null instance of exactly this type.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryProduction obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryProduction)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryProduction), obj.GetType());

            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // Only CurrencyType values 1 to 5 are accepted, each written as the same integer; zero
            // or any other value is passed to ThrowEnumException.
            switch(obj.currency_type)
            {
                case (global::Com.NordeVo.Calls.Dto.CurrencyType)1:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case (global::Com.NordeVo.Calls.Dto.CurrencyType)2:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case (global::Com.NordeVo.Calls.Dto.CurrencyType)3:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case (global::Com.NordeVo.Calls.Dto.CurrencyType)4:
                    ProtoWriter.WriteInt32(4, dest);
                    break;
                case (global::Com.NordeVo.Calls.Dto.CurrencyType)5:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(dest, obj.currency_type);
                    break;
            }
            // The double is written as Fixed64, so its header byte is (2 << 3) | 1 = 0x11 followed
            // by exactly eight bytes regardless of the value.
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(obj.prod, dest);
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.start_time, dest);
        }
        /// <summary>
        /// Reads a UserTerritoryProduction; with obj null, as the UserTerritoryOwned list reader
        /// passes, a new instance is created on the first field.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryProduction Read(global::Com.NordeVo.Calls.Dto.UserTerritoryProduction obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryProduction();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Wire values 1 to 5 map to the matching CurrencyType; any other number is
                        // passed to ThrowEnumException, so for example an input of 6 is never
                        // stored.
                        global::Com.NordeVo.Calls.Dto.CurrencyType num5 = default(global::Com.NordeVo.Calls.Dto.CurrencyType);
                        var num2 = source.ReadInt32();
                        switch(num2)
                        {
                            case 1:
                                num5 = (global::Com.NordeVo.Calls.Dto.CurrencyType)1;
                                break;
                            case 2:
                                num5 = (global::Com.NordeVo.Calls.Dto.CurrencyType)2;
                                break;
                            case 3:
                                num5 = (global::Com.NordeVo.Calls.Dto.CurrencyType)3;
                                break;
                            case 4:
                                num5 = (global::Com.NordeVo.Calls.Dto.CurrencyType)4;
                                break;
                            case 5:
                                num5 = (global::Com.NordeVo.Calls.Dto.CurrencyType)5;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.CurrencyType), num2);
                                break;
                        }
                        obj.currency_type = num5;
                        break;
                    case 2:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryProduction();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // ReadDouble matches the Fixed64 encoding used by the matching Write for
                        // field 2.
                        obj.prod = source.ReadDouble();
                        break;
                    case 3:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryProduction();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.start_time = source.ReadInt64();
                        break;
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryProduction();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty production sub-item still yields an instance, so the list in
            // UserTerritoryOwned gets an entry for every field 7 record.
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryProduction();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a UserTerritoryScouting with an optional vehicle sub-message and two travel
        /// values that are always written.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryScouting obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryScouting)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryScouting), obj.GetType());

            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.territory_id, dest);
            // A null vehicle omits field 2; a present one is framed as its own sub-item and
            // written by the UserVehicleComing overload.
            if(obj.vehicle != null) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var tok = ProtoWriter.StartSubItem(obj.vehicle, dest);
                Write(obj.vehicle, dest);
                ProtoWriter.EndSubItem(tok, dest);
            }
            // The start timestamp is written as a 64-bit varint and the duration as a 32-bit
            // varint, matching the reads for fields 3 and 4.
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.travel_start_timestamp, dest);
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.travel_duration_sec, dest);
        }
        /// <summary>
        /// Reads a UserTerritoryScouting, merging a field 2 vehicle into any existing one.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryScouting Read(global::Com.NordeVo.Calls.Dto.UserTerritoryScouting obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.territory_id = source.ReadInt64();
                        break;
                    case 2:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The existing vehicle is passed in so its fields absent from the input
                        // are kept, and it is replaced only by a non-null result.
                        global::Com.NordeVo.Calls.Dto.UserVehicleComing num2 = obj.vehicle;
                        global::ProtoBuf.SubItemToken objaa_token = ProtoReader.StartSubItem(source);
                        var objaa = Read(num2, source);
                        ProtoReader.EndSubItem(objaa_token, source);
                        var objaa_outvalue = objaa;
                        if(objaa_outvalue != null) {
                           obj.vehicle = objaa_outvalue;
                       }
                        break;
                    case 3:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.travel_start_timestamp = source.ReadInt64();
                        break;
                    case 4:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.travel_duration_sec = source.ReadInt32();
                        break;
                    // Unrecognised numbers are skipped so input with extra fields still reads.
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryScouting();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Writes a UserTerritoryCleaned as two always-present varints; field 2 is never emitted.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned), obj.GetType());

            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.territory_id, dest);
            // influence_points_base uses field 3 here, so a reader must not expect it at field 2.
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.influence_points_base, dest);
        }
        /// <summary>
        /// Reads a UserTerritoryCleaned; any field 2 in the input falls to the default branch and
        /// is skipped.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned Read(global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.territory_id = source.ReadInt64();
                        break;
                    // Field 3 carries influence_points_base, the same number used by the matching
                    // Write.
                    case 3:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.influence_points_base = source.ReadInt32();
                        break;
                    default:
                        if(obj == null) {
                            obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // Returns a default instance when the input had no fields and no object was supplied.
            if(obj == null) {
                obj = new global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
}
