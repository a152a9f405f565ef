/*
 * Serializes and deserializes several message types with protobuf-net by writing and reading each
 * field explicitly, through one Write and one Read overload per type inside a partial class that
 * derives from TypeModel. Each Write first rejects any object whose runtime type is not exactly
 * the declared type, then emits fields in ascending field-number order, each preceded by a header
 * made of the field number and wire type. Nested messages are framed with StartSubItem and
 * EndSubItem around a call to the matching Write overload, and the Read side mirrors this framing.
 * Each Read loops over field headers until the reader reports the end of the current message,
 * creates the model lazily and registers it with NoteObject, and skips field numbers it does not
 * recognise. Repeated fields are written as one header per element and read back in runs of
 * same-numbered headers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Writes territory_id as field 1 and the nested troop_army as field 2. A null troop_army is
    /// omitted entirely, so a reader sees no field 2 and leaves its own value untouched.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.UserTroopArmy model, ProtoBuf.ProtoWriter dest)
    {
        // The exact-type check stops a subclass from being written with only the base layout,
        // which would silently drop the subclass's extra members.
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTroopArmy))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTroopArmy), model.GetType());
        {
            // Scalar fields are written unconditionally, so a territory_id of 0 still costs a
            // header byte (0x08, from field 1 shifted left 3 with wire type 0) plus one varint
            // byte.
            Int64 tmp = model.territory_id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
        }
        if(model.troop_army != null)
        {
            // Field 2 is length-delimited: StartSubItem opens a framed region, the TroopArmy
            // overload of Write fills it, and EndSubItem closes it so the length is known. The
            // token must be passed back to EndSubItem on the same writer.
            Com.NordeVo.Calls.Dto.TroopArmy tmp = model.troop_army;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
            Write(tmp, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Passing a non-null model merges the incoming fields into that instance: fields absent from
    /// the stream keep their current values. Passing null makes the method build a new instance.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.UserTroopArmy Read(Com.NordeVo.Calls.Dto.UserTroopArmy model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 when the current message, or the current sub-item's framed
        // region, ends, which is what stops a nested Read at its own boundary.
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    // The model is created only when the first field arrives, and NoteObject
                    // registers it with the reader right after construction. Every branch repeats
                    // this guard, because any field number may arrive first.
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.UserTroopArmy(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int64 tmp = source.ReadInt64();
                    model.territory_id = tmp;
                    break;
                }
                case 2:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.UserTroopArmy(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    // The current troop_army is handed to the nested Read, so a second field-2
                    // entry merges into the same object instead of replacing it.
                    Com.NordeVo.Calls.Dto.TroopArmy tmp = model.troop_army;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // The field is only reassigned when the nested Read returns an object, so a
                    // null result cannot clear an existing troop_army.
                    if (tmp != null) model.troop_army = tmp;
                    break;
                }
                default:
                    // Unknown field numbers still cause the model to be created before the field
                    // is skipped. A message holding only unknown fields therefore yields an
                    // instance with default values.
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.UserTroopArmy(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        // With no fields at all (an empty body), this final guard still returns a fresh instance.
        // The method never returns null.
        if(model == null){ model = new Com.NordeVo.Calls.Dto.UserTroopArmy(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// CAOSetBuildingLevel has no serialized members, so after the type check its body is empty:
    /// zero bytes, or a zero length prefix when it is nested.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAOSetBuildingLevel model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOSetBuildingLevel))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOSetBuildingLevel), model.GetType());
    }
    /// <summary>
    /// With no known field numbers, every incoming field falls to the default branch and is
    /// skipped. The result is a new or unchanged instance.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOSetBuildingLevel Read(Com.NordeVo.Calls.Dto.CAOSetBuildingLevel model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetBuildingLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetBuildingLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes level_index as field 1. For example, level_index = 5 produces the bytes 0x08 0x05.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAISetXPLevel model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAISetXPLevel))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAISetXPLevel), model.GetType());
        {
            Int32 tmp = model.level_index;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            // The Int32 is varint-encoded: small non-negative values take one byte, while a
            // negative value is sign-extended and takes the full ten-byte varint.
            ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
        }
    }
    /// <summary>
    /// Only field 1 is mapped. If the field repeats, the last value read wins, because each
    /// occurrence overwrites level_index.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAISetXPLevel Read(Com.NordeVo.Calls.Dto.CAISetXPLevel model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetXPLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int32 tmp = source.ReadInt32();
                    model.level_index = tmp;
                    break;
                }
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetXPLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetXPLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// CAOSetXPLevel carries no fields, so the write consists of the type check alone.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAOSetXPLevel model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOSetXPLevel))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOSetXPLevel), model.GetType());
    }
    /// <summary>
    /// Every field is skipped, so the result depends only on whether a model was passed in.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOSetXPLevel Read(Com.NordeVo.Calls.Dto.CAOSetXPLevel model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetXPLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetXPLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes three varints in order: current_level_index (field 1), delayed_level_index (field 2,
    /// header 0x10) and the 64-bit delayed_time (field 3, header 0x18). All three are present even
    /// when zero.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAISetRVLevel model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAISetRVLevel))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAISetRVLevel), model.GetType());
        {
            Int32 tmp = model.current_level_index;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
        }
        {
            Int32 tmp = model.delayed_level_index;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
        }
        {
            Int64 tmp = model.delayed_time;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
        }
    }
    /// <summary>
    /// The switch does not depend on arrival order, so fields 3, 1, 2 in that sequence fill the
    /// same members as 1, 2, 3.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAISetRVLevel Read(Com.NordeVo.Calls.Dto.CAISetRVLevel model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int32 tmp = source.ReadInt32();
                    model.current_level_index = tmp;
                    break;
                }
                case 2:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int32 tmp = source.ReadInt32();
                    model.delayed_level_index = tmp;
                    break;
                }
                case 3:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    // delayed_time is read as a 64-bit varint, matching WriteInt64 on the write
                    // side. Reading it as Int32 would misinterpret values above the 32-bit range.
                    Int64 tmp = source.ReadInt64();
                    model.delayed_time = tmp;
                    break;
                }
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAISetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    private static void Write(Com.NordeVo.Calls.Dto.CAOSetRVLevel model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOSetRVLevel))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOSetRVLevel), model.GetType());
    }
    private static Com.NordeVo.Calls.Dto.CAOSetRVLevel Read(Com.NordeVo.Calls.Dto.CAOSetRVLevel model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOSetRVLevel(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes territory_id as field 1 and is_accelerated as field 2. The Boolean is a varint, so
    /// false becomes 0x10 0x00 and true becomes 0x10 0x01.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAIGetNewTasks model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetNewTasks))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetNewTasks), model.GetType());
        {
            Int64 tmp = model.territory_id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
        }
        {
            Boolean tmp = model.is_accelerated;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp, dest);
        }
    }
    /// <summary>
    /// Reads the two fields back with matching types. ReadBoolean consumes the varint written by
    /// WriteBoolean.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIGetNewTasks Read(Com.NordeVo.Calls.Dto.CAIGetNewTasks model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int64 tmp = source.ReadInt64();
                    model.territory_id = tmp;
                    break;
                }
                case 2:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Boolean tmp = source.ReadBoolean();
                    model.is_accelerated = tmp;
                    break;
                }
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes territory_id, then each task as its own field-2 entry, then expiration_time_sec as
    /// field 3. A null tasks list writes nothing for field 2.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAOGetNewTasks model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetNewTasks))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetNewTasks), model.GetType());
        {
            Int64 tmp = model.territory_id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(tmp, dest);
        }
        if(model.tasks != null)
        {
            List<Com.NordeVo.Calls.Dto.Task> tmp = model.tasks;
            // Each element gets its own header and framed sub-item, so three tasks produce three
            // consecutive field-2 entries rather than one combined block.
            foreach(Com.NordeVo.Calls.Dto.Task task in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(task, dest);
                Write(task, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            Int32 tmp = model.expiration_time_sec;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, dest);
        }
    }
    /// <summary>
    /// Reads tasks back into a list, appending to any list the model already holds.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOGetNewTasks Read(Com.NordeVo.Calls.Dto.CAOGetNewTasks model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    Int64 tmp = source.ReadInt64();
                    model.territory_id = tmp;
                    break;
                }
                case 2:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    // oldTmp keeps the list the model held before this run. Comparing against it
                    // later shows whether a new list had to be created.
                    var tmp = model.tasks;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<Com.NordeVo.Calls.Dto.Task>();
                    // FieldNumber still holds the number of the header consumed by the outer loop.
                    // It is kept so that only following headers with this same number continue the
                    // run.
                    var field = source.FieldNumber;
                    // do-while is used because the first element's header was already read by the
                    // outer loop. TryReadFieldHeader consumes the next header only when it matches
                    // the field; otherwise it leaves that header for the outer loop.
                    do { 
                        List<Com.NordeVo.Calls.Dto.Task> targetList = tmp;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // A null model is passed for each element, so every entry becomes a
                        // separate Task instead of merging into the previous one.
                        Com.NordeVo.Calls.Dto.Task task = Read((Com.NordeVo.Calls.Dto.Task)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetList.Add(task);
                    } while(source.TryReadFieldHeader(field));
                    // If the model's existing list was reused, items were already appended in
                    // place and no assignment is needed. A newly created list is stored. For
                    // example, with tasks null and two field-2 entries, a new two-item list is
                    // assigned.
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    if (tmp != null) model.tasks = tmp;
                    break;
                }
                case 3:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    // expiration_time_sec is read as Int32, mirroring the WriteInt32 on the write
                    // side.
                    Int32 tmp = source.ReadInt32();
                    model.expiration_time_sec = tmp;
                    break;
                }
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAOGetNewTasks(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes five independent string lists as fields 1 to 5, one header per element, each as a
    /// length-delimited string. A null list is skipped, and so is an empty list, because the loop
    /// never runs; reading back a fresh model then leaves that member null rather than empty.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAIVerifyIap model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIVerifyIap))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIVerifyIap), model.GetType());
        if(model.order_ids != null)
        {
            List<String> tmp = model.order_ids;
            foreach(String orderId in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                // WriteString writes the element's length followed by its bytes under the String
                // wire type.
                ProtoBuf.ProtoWriter.WriteString(orderId, dest);
            }
        }
        if(model.signatures != null)
        {
            List<String> tmp = model.signatures;
            foreach(String signature in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(signature, dest);
            }
        }
        if(model.tokens != null)
        {
            List<String> tmp = model.tokens;
            foreach(String token in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(token, dest);
            }
        }
        if(model.payloads != null)
        {
            List<String> tmp = model.payloads;
            foreach(String payload in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(payload, dest);
            }
        }
        if(model.datas != null)
        {
            List<String> tmp = model.datas;
            foreach(String data in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(data, dest);
            }
        }
    }
    /// <summary>
    /// All five list cases follow the same pattern: reuse or create the list, append a run of
    /// same-numbered strings, and assign only when the list is new.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIVerifyIap Read(Com.NordeVo.Calls.Dto.CAIVerifyIap model, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 1:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    var tmp = model.order_ids;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<String>();
                    var field = source.FieldNumber;
                    // Consecutive entries are collected in one pass. For example, three field-1
                    // headers in a row with values "a", "b" and "c" give a three-item order_ids
                    // list in that order. If other fields come between entries, this case is
                    // re-entered and appends to the same list.
                    do { tmp.Add(source.ReadString()); } while(source.TryReadFieldHeader(field));
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    // A second run of field 1 finds the list already stored on the model, so the
                    // reference check skips the assignment while the new items stay appended.
                    if (tmp != null) model.order_ids = tmp;
                    break;
                }
                case 2:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    var tmp = model.signatures;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<String>();
                    var field = source.FieldNumber;
                    do { tmp.Add(source.ReadString()); } while(source.TryReadFieldHeader(field));
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    if (tmp != null) model.signatures = tmp;
                    break;
                }
                case 3:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    var tmp = model.tokens;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<String>();
                    var field = source.FieldNumber;
                    do { tmp.Add(source.ReadString()); } while(source.TryReadFieldHeader(field));
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    if (tmp != null) model.tokens = tmp;
                    break;
                }
                case 4:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    var tmp = model.payloads;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<String>();
                    var field = source.FieldNumber;
                    do { tmp.Add(source.ReadString()); } while(source.TryReadFieldHeader(field));
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    if (tmp != null) model.payloads = tmp;
                    break;
                }
                case 5:
                {
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    var tmp = model.datas;
                    var oldTmp = tmp;
                    if (tmp == null                    ) tmp = new List<String>();
                    var field = source.FieldNumber;
                    do { tmp.Add(source.ReadString()); } while(source.TryReadFieldHeader(field));
                    tmp = object.ReferenceEquals(tmp, oldTmp) ? null : tmp;
                    if (tmp != null) model.datas = tmp;
                    break;
                }
                default:
                    if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
                    source.SkipField();
                    break;
            }
        }
        if(model == null){ model = new Com.NordeVo.Calls.Dto.CAIVerifyIap(); ProtoBuf.ProtoReader.NoteObject(model, source); }
        return model;
    }
    /// <summary>
    /// Writes order_ids as repeated strings in field 1, then each status as a field-2 varint. Both
    /// lists are skipped when null.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.CAOVerifyIap model, ProtoBuf.ProtoWriter dest)
    {
        if(model.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOVerifyIap))ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOVerifyIap), model.GetType());
        if(model.order_ids != null)
        {
            List<String> tmp = model.order_ids;
            foreach(String orderId in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(orderId, dest);
            }
        }
        if(model.status != null)
        {
            List<Com.NordeVo.Calls.Dto.IapStatus> tmp = model.status;
            foreach(Com.NordeVo.Calls.Dto.IapStatus status in tmp)
            {
                // Each status gets its own header, so a list of n statuses takes n headers rather
                // than one packed block.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                // Only the values 1 through 4 are accepted, and each maps to the same integer on
                // the wire. Any other value, including 0, reaches the default branch.
                switch(status)
                {
                    case (Com.NordeVo.Calls.Dto.IapStatus)1:
                        ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.IapStatus)2:
                        ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.IapStatus)3:
                        ProtoBuf.ProtoWriter.WriteInt32((Int32)3, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.IapStatus)4:
                        ProtoBuf.ProtoWriter.WriteInt32((Int32)4, dest);
                        break;
                    default:
                        // An unmapped status, for example (IapStatus)7, raises the enum exception
                        // through the writer rather than writing an integer the reader could not
                        // map back.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, status);
                        break;
                }
            }
        }
    }
}
