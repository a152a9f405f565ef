/*
 * Serializes and deserializes a three-level tutorial-state message in protobuf wire format, using
 * protobuf-net's ProtoWriter and ProtoReader. A UserTutorialData holds an optional nested
 * UserTutorialDataLinear as field 1 and a repeated TutorialId enum list as field 2. The linear
 * object holds flags and an optional nested UserTutorialDataLinearStep, whose writer emits a flag
 * and a step-type enum. The static type of the argument picks each Write overload, and a parent
 * wraps every nested call between StartSubItem and EndSubItem on the same writer or reader. Both
 * Read overloads here merge into an instance they are given, or create one on first use, and never
 * return null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Writes value's fields in the order linear, then completed_tutorials. value must be non-null,
    /// since GetType is called on it before anything else.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.UserTutorialData value, ProtoWriter writer)
    {
        // Only the exact type is accepted. An instance of a derived class goes to
        // ThrowUnexpectedSubtype, because this method writes only the two fields it knows.
        if (((object) value).GetType() != typeof(Com.NordeVo.Calls.Dto.UserTutorialData)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTutorialData), ((object) value).GetType());
        Com.NordeVo.Calls.Dto.UserTutorialDataLinear linear;
        linear = value.linear;
        // A null linear writes nothing for field 1, so a reader merging into an existing object
        // leaves that object's linear unchanged.
        if (((object) linear) != null)
        {
            // The header with wire type String must come first. StartSubItem then opens the
            // length-delimited body, the UserTutorialDataLinear overload writes its fields, and
            // EndSubItem closes the body with the same token, so the nested bytes are framed as
            // one field.
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken linearToken = ProtoWriter.StartSubItem(linear, writer);
            Write(linear, writer);
            ProtoWriter.EndSubItem(linearToken, writer);
        }

        List<Com.NordeVo.Calls.Dto.TutorialId> completed;
        completed = value.completed_tutorials;
        // A null list and an empty list both produce no field 2 bytes, so a reader cannot tell
        // them apart.
        if (completed != null)
        {
            // The using block disposes the enumerator. Changing the list while it is being written
            // makes MoveNext throw, as List enumerators do.
            using (List<Com.NordeVo.Calls.Dto.TutorialId>.Enumerator enumerator = completed.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Com.NordeVo.Calls.Dto.TutorialId tutorialId;
                    tutorialId = enumerator.Current;
                    // Each element gets its own field 2 varint header, which is the unpacked form.
                    // For example, [3, 5] becomes header 2, value 3, header 2, value 5.
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    // Enum members 1 through 28 are written as the same integer. Any other value,
                    // including 0 (default(TutorialId)), reaches ThrowEnumException, and by then
                    // the header for this element has already been written.
                    switch (tutorialId)
                    {
                        case (Com.NordeVo.Calls.Dto.TutorialId)1:
                            ProtoWriter.WriteInt32(1, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)2:
                            ProtoWriter.WriteInt32(2, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)3:
                            ProtoWriter.WriteInt32(3, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)4:
                            ProtoWriter.WriteInt32(4, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)5:
                            ProtoWriter.WriteInt32(5, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)6:
                            ProtoWriter.WriteInt32(6, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)7:
                            ProtoWriter.WriteInt32(7, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)8:
                            ProtoWriter.WriteInt32(8, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)9:
                            ProtoWriter.WriteInt32(9, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)10:
                            ProtoWriter.WriteInt32(10, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)11:
                            ProtoWriter.WriteInt32(11, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)12:
                            ProtoWriter.WriteInt32(12, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)13:
                            ProtoWriter.WriteInt32(13, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)14:
                            ProtoWriter.WriteInt32(14, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)15:
                            ProtoWriter.WriteInt32(15, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)16:
                            ProtoWriter.WriteInt32(16, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)17:
                            ProtoWriter.WriteInt32(17, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)18:
                            ProtoWriter.WriteInt32(18, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)19:
                            ProtoWriter.WriteInt32(19, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)20:
                            ProtoWriter.WriteInt32(20, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)21:
                            ProtoWriter.WriteInt32(21, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)22:
                            ProtoWriter.WriteInt32(22, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)23:
                            ProtoWriter.WriteInt32(23, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)24:
                            ProtoWriter.WriteInt32(24, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)25:
                            ProtoWriter.WriteInt32(25, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)26:
                            ProtoWriter.WriteInt32(26, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)27:
                            ProtoWriter.WriteInt32(27, writer);
                            break;
                        case (Com.NordeVo.Calls.Dto.TutorialId)28:
                            ProtoWriter.WriteInt32(28, writer);
                            break;
                        default:
                            ProtoWriter.ThrowEnumException(writer, tutorialId);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Merges fields from the reader into value, which may be null, and returns the instance that
    /// holds the result. Fields absent from the stream keep whatever value already held, and
    /// repeated entries are appended to the list rather than replacing it.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.UserTutorialData Read(
        Com.NordeVo.Calls.Dto.UserTutorialData value, ProtoReader reader)
    {
        // Declared once at method scope and set to default so that list.Add sees a definitely
        // assigned variable, because the default branch of each enum switch does not assign it.
        Com.NordeVo.Calls.Dto.TutorialId tutorialId = default(Com.NordeVo.Calls.Dto.TutorialId);
        int fieldNumber;
        // ReadFieldHeader yields 0 at the end of the current message or sub-item, which ends the
        // loop. Field order in the stream does not matter, because each header is dispatched by
        // its number.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                {
                    // Every branch, including the one for unknown fields, creates the object on
                    // demand. Whatever field comes first allocates it and registers it with the
                    // reader through NoteObject before any data is stored into it.
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialData created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // The existing linear, possibly null, is passed to the Read overload for
                    // UserTutorialDataLinear. A second field 1 in the same stream therefore merges
                    // into the first rather than replacing it.
                    Com.NordeVo.Calls.Dto.UserTutorialDataLinear oldLinear;
                    oldLinear = value.linear;
                    // StartSubItem limits the reader to the length-delimited body, so the nested
                    // Read loop stops at its end. EndSubItem restores the outer limit and must
                    // receive the same token.
                    SubItemToken linearToken = ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.UserTutorialDataLinear newLinear = Read(oldLinear, reader);
                    ProtoReader.EndSubItem(linearToken, reader);
                    // The UserTutorialDataLinear overload returns non-null on every path, so this
                    // check always passes and linear is always set after field 1.
                    if (((object) newLinear) != null)
                    {
                        value.linear = newLinear;
                    }

                    break;
                }
                case 2:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialData created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    List<Com.NordeVo.Calls.Dto.TutorialId> list;
                    list = value.completed_tutorials;
                    // The original reference is kept so that the list is written back only when a
                    // new one had to be created below.
                    List<Com.NordeVo.Calls.Dto.TutorialId> oldList = list;
                    if (list == null)
                    {
                        list = new List<Com.NordeVo.Calls.Dto.TutorialId>();
                    }

                    int rawValue;
                    // Field 2 accepts both encodings. A varint wire type means unpacked entries,
                    // each with its own header, and wire type String means one packed block of
                    // varints.
                    if (reader.WireType != WireType.String)
                    {
                        // The field number is captured so TryReadFieldHeader can consume following
                        // headers with the same number. For unpacked [3, 5], the value 3 is read
                        // after the outer header, TryReadFieldHeader(2) succeeds and 5 is read,
                        // and the next different header ends the loop and is left for the outer
                        // while.
                        int tag = reader.FieldNumber;
                        do
                        {
                            rawValue = reader.ReadInt32();
                            // Raw values 1 through 28 map to the TutorialId with the same number.
                            // 0, negative numbers and anything above 28 go to ThrowEnumException
                            // along with the enum type and the raw value.
                            switch (rawValue)
                            {
                                case 1:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)1;
                                    break;
                                case 2:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)2;
                                    break;
                                case 3:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)3;
                                    break;
                                case 4:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)4;
                                    break;
                                case 5:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)5;
                                    break;
                                case 6:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)6;
                                    break;
                                case 7:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)7;
                                    break;
                                case 8:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)8;
                                    break;
                                case 9:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)9;
                                    break;
                                case 10:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)10;
                                    break;
                                case 11:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)11;
                                    break;
                                case 12:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)12;
                                    break;
                                case 13:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)13;
                                    break;
                                case 14:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)14;
                                    break;
                                case 15:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)15;
                                    break;
                                case 16:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)16;
                                    break;
                                case 17:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)17;
                                    break;
                                case 18:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)18;
                                    break;
                                case 19:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)19;
                                    break;
                                case 20:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)20;
                                    break;
                                case 21:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)21;
                                    break;
                                case 22:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)22;
                                    break;
                                case 23:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)23;
                                    break;
                                case 24:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)24;
                                    break;
                                case 25:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)25;
                                    break;
                                case 26:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)26;
                                    break;
                                case 27:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)27;
                                    break;
                                case 28:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)28;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof (Com.NordeVo.Calls.Dto.TutorialId), rawValue);
                                    break;
                            }

                            // Entries are appended to the list already on value. Reading [2] into
                            // an object holding [1] gives [1, 2] in the same list object.
                            list.Add(tutorialId);
                        } while (reader.TryReadFieldHeader(tag));
                    }
                    else
                    {
                        // In the packed form, one field 2 header covers all values. A body holding
                        // the varints 3 and 5 passes HasSubValue twice and adds both before
                        // EndSubItem closes the block.
                        SubItemToken listToken = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            rawValue = reader.ReadInt32();
                            // Uses the same mapping and range as the unpacked branch: 1 through 28
                            // are accepted and all other values are sent to ThrowEnumException.
                            switch (rawValue)
                            {
                                case 1:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)1;
                                    break;
                                case 2:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)2;
                                    break;
                                case 3:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)3;
                                    break;
                                case 4:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)4;
                                    break;
                                case 5:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)5;
                                    break;
                                case 6:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)6;
                                    break;
                                case 7:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)7;
                                    break;
                                case 8:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)8;
                                    break;
                                case 9:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)9;
                                    break;
                                case 10:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)10;
                                    break;
                                case 11:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)11;
                                    break;
                                case 12:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)12;
                                    break;
                                case 13:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)13;
                                    break;
                                case 14:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)14;
                                    break;
                                case 15:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)15;
                                    break;
                                case 16:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)16;
                                    break;
                                case 17:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)17;
                                    break;
                                case 18:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)18;
                                    break;
                                case 19:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)19;
                                    break;
                                case 20:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)20;
                                    break;
                                case 21:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)21;
                                    break;
                                case 22:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)22;
                                    break;
                                case 23:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)23;
                                    break;
                                case 24:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)24;
                                    break;
                                case 25:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)25;
                                    break;
                                case 26:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)26;
                                    break;
                                case 27:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)27;
                                    break;
                                case 28:
                                    tutorialId = (Com.NordeVo.Calls.Dto.TutorialId)28;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof (Com.NordeVo.Calls.Dto.TutorialId), rawValue);
                                    break;
                            }

                            list.Add(tutorialId);
                        }

                        ProtoReader.EndSubItem(listToken, reader);
                    }

                    // The property is assigned only when completed_tutorials was null and a fresh
                    // list was built. Otherwise the items already went into the existing list.
                    if (((object) oldList) != ((object) list))
                    {
                        value.completed_tutorials = list;
                    }

                    break;
                }
                // Unknown field numbers are skipped with SkipField, which consumes their payload
                // whatever the wire type, so fields this code does not know do not stop the read.
                default:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialData created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialData();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    reader.SkipField();
                    break;
                }
            }
        }

        // An empty body never enters the switch, so the object is created here. Together with the
        // branches above, this makes the return value non-null.
        if (((object) value) == null)
        {
            Com.NordeVo.Calls.Dto.UserTutorialData created;
            created = new Com.NordeVo.Calls.Dto.UserTutorialData();
            ProtoReader.NoteObject(created, reader);
            value = created;
        }

        return value;
    }

    /// <summary>
    /// Writes a UserTutorialDataLinear body as fields 1 to 4. The caller has already written the
    /// field header and opened the sub-item, and value must be non-null for the GetType check.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.UserTutorialDataLinear value,
        ProtoWriter writer)
    {
        // Rejects derived types for the same reason as the UserTutorialData writer: only these
        // four fields are written.
        if (((object) value).GetType() != typeof(Com.NordeVo.Calls.Dto.UserTutorialDataLinear))
            TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTutorialDataLinear),
                ((object) value).GetType());
        // Fields 1 and 2 are always written, even when false, so each costs one header byte and
        // one value byte in every output.
        bool isComplete;
        isComplete = value.is_complete;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isComplete, writer);
        bool completionWasSent;
        completionWasSent = value.completion_was_sent;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(completionWasSent, writer);
        Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep currentStep;
        currentStep = value.current_step;
        // A null current_step omits field 3, which leaves a step being merged into untouched on
        // read.
        if (((object) currentStep) != null)
        {
            // Follows the same header, StartSubItem, nested Write, EndSubItem sequence as the
            // parent uses for linear, here dispatching to the UserTutorialDataLinearStep writer.
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            SubItemToken stepToken = ProtoWriter.StartSubItem(currentStep, writer);
            Write(currentStep, writer);
            ProtoWriter.EndSubItem(stepToken, writer);
        }

        bool hasBeenStarted;
        hasBeenStarted = value.has_been_started;
        // Field 4 is written only when true. With is_complete false, completion_was_sent true, no
        // step and has_been_started false, the output holds fields 1 and 2 only.
        if (hasBeenStarted)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(hasBeenStarted, writer);
        }
    }

    /// <summary>
    /// Merges fields 1 to 4 into value or a new instance, leaves any field missing from the stream
    /// as it was, and always returns a non-null object.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.UserTutorialDataLinear Read(
        Com.NordeVo.Calls.Dto.UserTutorialDataLinear value, ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            // One local serves all three boolean fields and is assigned just before each use.
            bool boolValue;
            switch (fieldNumber)
            {
                // Each case first creates value on demand, as the UserTutorialData reader does, so
                // a single field of any number yields an object.
                case 1:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // A later field 1 in the same stream overwrites an earlier one, as scalar
                    // protobuf fields do.
                    boolValue = reader.ReadBoolean();
                    value.is_complete = boolValue;
                    break;
                }
                case 2:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    boolValue = reader.ReadBoolean();
                    value.completion_was_sent = boolValue;
                    break;
                }
                case 3:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // The current step, possibly null, is handed to the Read overload for
                    // UserTutorialDataLinearStep so that repeated field 3 entries merge. The
                    // result replaces current_step only when it is non-null.
                    Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep oldStep;
                    oldStep = value.current_step;
                    // The sub-item token brackets the nested read so that it stops at the step's
                    // length limit.
                    SubItemToken stepToken = ProtoReader.StartSubItem(reader);
                    Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep newStep = Read(oldStep, reader);
                    ProtoReader.EndSubItem(stepToken, reader);
                    if (((object) newStep) != null)
                    {
                        value.current_step = newStep;
                    }

                    break;
                }
                case 4:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // Only a present field 4 changes has_been_started. Because the writer omits
                    // false, reading into an object where it is already true leaves it true.
                    boolValue = reader.ReadBoolean();
                    value.has_been_started = boolValue;
                    break;
                }
                // Unknown fields are skipped after the object is created, as in the parent reader.
                default:
                {
                    if (((object) value) == null)
                    {
                        Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
                        created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
                        ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    reader.SkipField();
                    break;
                }
            }
        }

        // value is still null here only when the body had no fields, for example a zero-length
        // field 1 body from the parent, and the parent still receives a non-null linear.
        if (((object) value) == null)
        {
            Com.NordeVo.Calls.Dto.UserTutorialDataLinear created;
            created = new Com.NordeVo.Calls.Dto.UserTutorialDataLinear();
            ProtoReader.NoteObject(created, reader);
            value = created;
        }

        return value;
    }

    /// <summary>
    /// Writes a UserTutorialDataLinearStep body. The caller has written the field 3 header and
    /// opened the sub-item, and value must be non-null.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep value,
        ProtoWriter writer)
    {
        // Only the exact type is accepted, and derived instances go to ThrowUnexpectedSubtype.
        if (((object) value).GetType() != typeof(Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep))
            TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep),
                ((object) value).GetType());
        // is_complete is written as field 1 even when false.
        bool isComplete;
        isComplete = value.is_complete;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isComplete, writer);
        Com.NordeVo.Calls.Dto.TutorialsLinearStepType stepType;
        stepType = value.type;
        // Field 2 holding the type is always written, and its header goes out before the value is
        // range-checked below.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        // Members 1 through 33 are written as their own numbers. 0
        // (default(TutorialsLinearStepType)) or any other value reaches ThrowEnumException after
        // the header has already been written.
        switch (stepType)
        {
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)1:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)2:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)3:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)4:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)5:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)6:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)7:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)8:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)9:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)10:
                ProtoWriter.WriteInt32(10, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)11:
                ProtoWriter.WriteInt32(11, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)12:
                ProtoWriter.WriteInt32(12, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)13:
                ProtoWriter.WriteInt32(13, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)14:
                ProtoWriter.WriteInt32(14, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)15:
                ProtoWriter.WriteInt32(15, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)16:
                ProtoWriter.WriteInt32(16, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)17:
                ProtoWriter.WriteInt32(17, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)18:
                ProtoWriter.WriteInt32(18, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)19:
                ProtoWriter.WriteInt32(19, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)20:
                ProtoWriter.WriteInt32(20, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)21:
                ProtoWriter.WriteInt32(21, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)22:
                ProtoWriter.WriteInt32(22, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)23:
                ProtoWriter.WriteInt32(23, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)24:
                ProtoWriter.WriteInt32(24, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)25:
                ProtoWriter.WriteInt32(25, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)26:
                ProtoWriter.WriteInt32(26, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)27:
                ProtoWriter.WriteInt32(27, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)28:
                ProtoWriter.WriteInt32(28, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)29:
                ProtoWriter.WriteInt32(29, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)30:
                ProtoWriter.WriteInt32(30, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)31:
                ProtoWriter.WriteInt32(31, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)32:
                ProtoWriter.WriteInt32(32, writer);
                break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearStepType)33:
                ProtoWriter.WriteInt32(33, writer);
                break;
            default:
                // The writer and the out-of-range step type are passed to ThrowEnumException, as
                // the TutorialId writer does for its list entries.
                ProtoWriter.ThrowEnumException(writer, stepType);
                break;
        }
    }
}
