/*
 * Deserializes a TutorialsDb message from a protobuf-net ProtoReader and converts three enum types
 * to and from their integer wire values. The TutorialsDb Read loops over field headers and
 * dispatches on field numbers 1 to 9. Nested messages go through other Read overloads of this
 * class, bracketed by StartSubItem and EndSubItem so the reader knows where each length-prefixed
 * sub-message ends. Integer lists accept both packed and unpacked encodings. Each enum Write emits
 * field 1 as a varint and each enum Read maps a varint back, both accepting only a fixed range of
 * values and throwing on anything else.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto { 
public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
/// <summary>
/// Fills the given instance, or a new one when it is null, with every field found until the current
/// message or sub-message ends. Repeated fields append to lists the instance already holds. The
/// return value is never null, so callers can use it directly as the merged result.
/// </summary>
private static global::Com.NordeVo.Calls.Dto.TutorialsDb Read(global::Com.NordeVo.Calls.Dto.TutorialsDb instance, global::ProtoBuf.ProtoReader source)
{
 int num;
 // ReadFieldHeader returns 0 at the end of the enclosing message or sub-item, which ends the loop.
 // A field number that appears twice is simply handled twice: scalars are overwritten and lists
 // grow.
 while((num = source.ReadFieldHeader()) > 0)
    switch(num)
    {
        
        case 1:
        // The instance is created lazily, only once a field is actually present. NoteObject
        // registers the new object with the reader right after construction, before any of its
        // members are read.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        // Field 1 is read as a 32-bit integer, so a later occurrence of field 1 replaces an
        // earlier one.
        instance.version = source.ReadInt32();
        break;
        
        case 2:
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        // The current linear value is passed in so the nested data merges into it instead of
        // replacing it.
        var __ctag_2___1 = instance.linear;
        // StartSubItem must come before the nested Read and EndSubItem after it. Without them, the
        // nested loop would not stop at the sub-message's length and would consume the parent's
        // remaining fields.
        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
        var newobj = Read(__ctag_2___1, source);
        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
        // linear is only replaced when the overload returns an object, so a null result leaves the
        // previous value untouched.
        if (newobj != null) {
        instance.linear = newobj;
        }
        break;
        
        case 3:
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_3___1 = instance.events;
        var __existingArray_3___1 = __ctag_3___1;
        // The current field number is kept so that TryReadFieldHeader below consumes only
        // consecutive headers with this same number, one element each.
        var field = source.FieldNumber;
        // When events is null, a new list is created here. When it is not null, the existing list
        // is reused and the decoded elements are appended to it.
        if(__ctag_3___1 == null) __ctag_3___1 = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.LinearTutorialDb>();
        do
        {
            var token_3___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // Each element starts from default, meaning null, so every entry is a fresh
            // LinearTutorialDb and is never merged into an existing element.
            var newobj_3___1 = Read(default(global::Com.NordeVo.Calls.Dto.LinearTutorialDb), source);
            global::ProtoBuf.ProtoReader.EndSubItem(token_3___1, source);
            // Whatever the overload returns is added as-is, with no null check, unlike the single
            // linear field above.
            __ctag_3___1.Add(newobj_3___1);
        } while (source.TryReadFieldHeader(field));
        // The list is assigned back only when it was newly created. For example, if events is null
        // and two elements arrive, the new two-element list is stored. If events already holds one
        // element and two arrive, that same list now has three and needs no assignment.
        __existingArray_3___1 = (__ctag_3___1 == __existingArray_3___1) ? null : __ctag_3___1;
        if (__existingArray_3___1 != null)
        {
        instance.events = __existingArray_3___1;
        }
        break;
        
        case 4:
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_4___1 = instance.loading_hints_general;
        var __existingArray_4___1 = __ctag_4___1;
        // WireType.String means the packed form: one length-delimited block holding several
        // varints. Any other wire type is treated as one value per field header.
        if (source.WireType == WireType.String)
        {
            // For packed data the sub-item token limits the reads to the block's byte length.
            var token_4___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // The list is created before the loop, so an empty packed block still yields an empty
            // non-null list. Traced: the field starts null, no values are read, the new list
            // differs from the original, and an empty list is stored.
            if (__ctag_4___1 == null) __ctag_4___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            // HasSubValue stays true while bytes remain in the packed block. For a block encoding
            // 3 and 7, it adds 3, then 7, and then stops.
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_4___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_4___1, source);
        }
        else
        {
            if (__ctag_4___1 == null) __ctag_4___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            // The field variable declared in case 3 is shared by the whole switch and is
            // reassigned here before TryReadFieldHeader uses it.
            field = source.FieldNumber;
            do
            {
                    // In the unpacked form each value has its own header. The do/while reads the
                    // value under the current header first, then continues while the next header
                    // repeats the same field number.
                    __ctag_4___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        // This uses the same rule as events: a list that was already present has been filled in
        // place, and only a newly created list is assigned to the field.
        __existingArray_4___1 = (__ctag_4___1 == __existingArray_4___1) ? null : __ctag_4___1;
        if (__existingArray_4___1 != null)
        {
        instance.loading_hints_general = __existingArray_4___1;
        }
        break;
        
        case 5:
        // Field 5 uses the same packed-or-unpacked integer list handling as field 4, targeting
        // loading_hints_no_faction_vehicule.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_5___1 = instance.loading_hints_no_faction_vehicule;
        var __existingArray_5___1 = __ctag_5___1;
        // Mixed encodings work because each occurrence of the field is dispatched again. A packed
        // block followed later by unpacked values appends to the same list.
        if (source.WireType == WireType.String)
        {
            var token_5___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            if (__ctag_5___1 == null) __ctag_5___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_5___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_5___1, source);
        }
        else
        {
            if (__ctag_5___1 == null) __ctag_5___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            field = source.FieldNumber;
            do
            {
                    __ctag_5___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        __existingArray_5___1 = (__ctag_5___1 == __existingArray_5___1) ? null : __ctag_5___1;
        if (__existingArray_5___1 != null)
        {
        instance.loading_hints_no_faction_vehicule = __existingArray_5___1;
        }
        break;
        
        case 6:
        // Field 6 fills loading_hints_faction_vehicule using the same packed-or-unpacked branching
        // as field 4.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_6___1 = instance.loading_hints_faction_vehicule;
        var __existingArray_6___1 = __ctag_6___1;
        if (source.WireType == WireType.String)
        {
            var token_6___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            if (__ctag_6___1 == null) __ctag_6___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_6___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_6___1, source);
        }
        else
        {
            if (__ctag_6___1 == null) __ctag_6___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            field = source.FieldNumber;
            do
            {
                    __ctag_6___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        __existingArray_6___1 = (__ctag_6___1 == __existingArray_6___1) ? null : __ctag_6___1;
        if (__existingArray_6___1 != null)
        {
        instance.loading_hints_faction_vehicule = __existingArray_6___1;
        }
        break;
        
        case 7:
        // Field 7 fills loading_hints_fun_facts with the same packed-or-unpacked integer list
        // handling.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_7___1 = instance.loading_hints_fun_facts;
        var __existingArray_7___1 = __ctag_7___1;
        if (source.WireType == WireType.String)
        {
            var token_7___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            if (__ctag_7___1 == null) __ctag_7___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_7___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_7___1, source);
        }
        else
        {
            if (__ctag_7___1 == null) __ctag_7___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            field = source.FieldNumber;
            do
            {
                    __ctag_7___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        __existingArray_7___1 = (__ctag_7___1 == __existingArray_7___1) ? null : __ctag_7___1;
        if (__existingArray_7___1 != null)
        {
        instance.loading_hints_fun_facts = __existingArray_7___1;
        }
        break;
        
        case 8:
        // Field 8 fills loading_hints_first_launch with the same packed-or-unpacked integer list
        // handling.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_8___1 = instance.loading_hints_first_launch;
        var __existingArray_8___1 = __ctag_8___1;
        if (source.WireType == WireType.String)
        {
            var token_8___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            if (__ctag_8___1 == null) __ctag_8___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_8___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_8___1, source);
        }
        else
        {
            if (__ctag_8___1 == null) __ctag_8___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            field = source.FieldNumber;
            do
            {
                    __ctag_8___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        __existingArray_8___1 = (__ctag_8___1 == __existingArray_8___1) ? null : __ctag_8___1;
        if (__existingArray_8___1 != null)
        {
        instance.loading_hints_first_launch = __existingArray_8___1;
        }
        break;
        
        case 9:
        // Field 9 fills loading_hints_tutorial_not_complete, the last field number this method
        // recognises.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        var __ctag_9___1 = instance.loading_hints_tutorial_not_complete;
        var __existingArray_9___1 = __ctag_9___1;
        if (source.WireType == WireType.String)
        {
            var token_9___1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            if (__ctag_9___1 == null) __ctag_9___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
            {
                    __ctag_9___1.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token_9___1, source);
        }
        else
        {
            if (__ctag_9___1 == null) __ctag_9___1 = new global::System.Collections.Generic.List<global::System.Int32>();
            field = source.FieldNumber;
            do
            {
                    __ctag_9___1.Add(source.ReadInt32());
            } while (source.TryReadFieldHeader(field));
        }
        __existingArray_9___1 = (__ctag_9___1 == __existingArray_9___1) ? null : __ctag_9___1;
        if (__existingArray_9___1 != null)
        {
        instance.loading_hints_tutorial_not_complete = __existingArray_9___1;
        }
        break;
        default:
        // A field number outside 1 to 9 still creates the instance, so a message made only of
        // unknown fields still yields an object.
        if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
        // SkipField advances past the unknown field's payload according to its wire type, keeping
        // the reader aligned on the next header.
        source.SkipField();
        break;
    }
    // This covers an empty message with no headers at all, which returns a new instance. If the
    // caller passed a non-null instance, that same object is returned.
    if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.TutorialsDb(), source);
    return instance;
}


/// <summary>
/// Encodes a TutorialsLinearSectionType as field 1 with a varint payload. Only the values 1 to 6
/// have a case.
/// </summary>
private static void Write(global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType value, global::ProtoBuf.ProtoWriter dest)
{
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
// The enum is cast to int, so any underlying value is checked. For example, the default value 0
// falls to the default branch and is never written as a value.
switch ((int)value)
{
case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
case 2:
        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
        break;
case 3:
        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
        break;
case 4:
        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
        break;
case 5:
        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
        break;
case 6:
        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
        break;
default:
        // ThrowEnumException reports a value that has no case here, so writing any value other
        // than 1 to 6 fails.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
}
}

/// <summary>
/// Decodes a TutorialsLinearSectionType from a varint that the caller has already positioned on.
/// </summary>
private static global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType Read(global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType value, global::ProtoBuf.ProtoReader source)
{
// Only the varint payload is read here. The field header must already have been consumed by the
// caller.
int num = source.ReadInt32();
switch (num)
{
// Each accepted integer maps to the enum member with the same numeric value, so 4 on the wire
// becomes (TutorialsLinearSectionType)4.
case 1: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)1;
case 2: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)2;
case 3: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)3;
case 4: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)4;
case 5: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)5;
case 6: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)6;
default:
        // Any integer outside 1 to 6, such as 0 or 7, is reported through the reader's
        // ThrowEnumException, naming the enum type and the offending number.
        source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType), num);
    // This return gives the method a value on every path, as C# requires after the throwing call.
    return default(global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType);
}
}

/// <summary>
/// Encodes a TutorialsLinearStepType as field 1 with a varint payload. The accepted range is 1 to
/// 33, each written unchanged.
/// </summary>
private static void Write(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType value, global::ProtoBuf.ProtoWriter dest)
{
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
// Values are matched on their integer form, so a combined or unlisted value such as 34 reaches the
// default branch.
switch ((int)value)
{
case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
case 2:
        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
        break;
case 3:
        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
        break;
case 4:
        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
        break;
case 5:
        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
        break;
case 6:
        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
        break;
case 7:
        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
        break;
case 8:
        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
        break;
case 9:
        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
        break;
case 10:
        global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
        break;
case 11:
        global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
        break;
case 12:
        global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
        break;
case 13:
        global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
        break;
case 14:
        global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
        break;
case 15:
        global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
        break;
case 16:
        global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
        break;
case 17:
        global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
        break;
case 18:
        global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
        break;
case 19:
        global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
        break;
case 20:
        global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
        break;
case 21:
        global::ProtoBuf.ProtoWriter.WriteInt32(21, dest);
        break;
case 22:
        global::ProtoBuf.ProtoWriter.WriteInt32(22, dest);
        break;
case 23:
        global::ProtoBuf.ProtoWriter.WriteInt32(23, dest);
        break;
case 24:
        global::ProtoBuf.ProtoWriter.WriteInt32(24, dest);
        break;
case 25:
        global::ProtoBuf.ProtoWriter.WriteInt32(25, dest);
        break;
case 26:
        global::ProtoBuf.ProtoWriter.WriteInt32(26, dest);
        break;
case 27:
        global::ProtoBuf.ProtoWriter.WriteInt32(27, dest);
        break;
case 28:
        global::ProtoBuf.ProtoWriter.WriteInt32(28, dest);
        break;
case 29:
        global::ProtoBuf.ProtoWriter.WriteInt32(29, dest);
        break;
case 30:
        global::ProtoBuf.ProtoWriter.WriteInt32(30, dest);
        break;
case 31:
        global::ProtoBuf.ProtoWriter.WriteInt32(31, dest);
        break;
case 32:
        global::ProtoBuf.ProtoWriter.WriteInt32(32, dest);
        break;
case 33:
        global::ProtoBuf.ProtoWriter.WriteInt32(33, dest);
        break;
default:
        // Writing a step type outside 1 to 33 fails here instead of producing a number that the
        // matching Read would reject.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
}
}

/// <summary>
/// Decodes a TutorialsLinearStepType. The accepted range of 1 to 33 is the same as in the Write
/// above, so a written value reads back unchanged.
/// </summary>
private static global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType Read(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType value, global::ProtoBuf.ProtoReader source)
{
// The caller must have consumed the field header. Here only the integer payload is taken from the
// reader.
int num = source.ReadInt32();
switch (num)
{
case 1: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)1;
case 2: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)2;
case 3: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)3;
case 4: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)4;
case 5: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)5;
case 6: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)6;
case 7: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)7;
case 8: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)8;
case 9: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)9;
case 10: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)10;
case 11: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)11;
case 12: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)12;
case 13: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)13;
case 14: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)14;
case 15: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)15;
case 16: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)16;
case 17: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)17;
case 18: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)18;
case 19: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)19;
case 20: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)20;
case 21: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)21;
case 22: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)22;
case 23: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)23;
case 24: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)24;
case 25: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)25;
case 26: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)26;
case 27: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)27;
case 28: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)28;
case 29: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)29;
case 30: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)30;
case 31: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)31;
case 32: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)32;
case 33: return (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)33;
default:
        // An out-of-range number, for example 0 or 40, is rejected through the reader's
        // ThrowEnumException with the enum type and the number.
        source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType), num);
    // This line only satisfies C#'s rule that every path of a non-void method returns a value.
    return default(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType);
}
}

/// <summary>
/// Encodes a TutorialId as field 1 with a varint payload. The accepted values are 1 to 28, each
/// written as the same integer.
/// </summary>
private static void Write(global::Com.NordeVo.Calls.Dto.TutorialId value, global::ProtoBuf.ProtoWriter dest)
{
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
// The cast to int means the check covers the raw underlying value. An uninitialised TutorialId of
// 0 therefore cannot be written.
switch ((int)value)
{
case 1:
        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
        break;
case 2:
        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
        break;
case 3:
        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
        break;
case 4:
        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
        break;
case 5:
        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
        break;
case 6:
        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
        break;
case 7:
        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
        break;
case 8:
        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
        break;
case 9:
        global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
        break;
case 10:
        global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
        break;
case 11:
        global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
        break;
case 12:
        global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
        break;
case 13:
        global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
        break;
case 14:
        global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
        break;
case 15:
        global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
        break;
case 16:
        global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
        break;
case 17:
        global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
        break;
case 18:
        global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
        break;
case 19:
        global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
        break;
case 20:
        global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
        break;
case 21:
        global::ProtoBuf.ProtoWriter.WriteInt32(21, dest);
        break;
case 22:
        global::ProtoBuf.ProtoWriter.WriteInt32(22, dest);
        break;
case 23:
        global::ProtoBuf.ProtoWriter.WriteInt32(23, dest);
        break;
case 24:
        global::ProtoBuf.ProtoWriter.WriteInt32(24, dest);
        break;
case 25:
        global::ProtoBuf.ProtoWriter.WriteInt32(25, dest);
        break;
case 26:
        global::ProtoBuf.ProtoWriter.WriteInt32(26, dest);
        break;
case 27:
        global::ProtoBuf.ProtoWriter.WriteInt32(27, dest);
        break;
case 28:
        global::ProtoBuf.ProtoWriter.WriteInt32(28, dest);
        break;
default:
        // Any TutorialId outside 1 to 28 reaches ThrowEnumException, so the value is never written
        // as an out-of-range number.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
}
}
}
}
