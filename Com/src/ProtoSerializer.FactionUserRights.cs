/*
 * Converts FactionUserRights objects to and from the protobuf wire format, and writes TutorialsDb
 * objects, using protobuf-net's low-level ProtoWriter and ProtoReader. The FactionUserRights
 * writer always emits the six boolean flags. It emits the three Role lists as unpacked varints and
 * rejects any role outside 1–4. The reader walks field headers until the message ends and creates
 * the target object lazily. It accepts both packed and unpacked role lists and appends to lists
 * that already exist, so reading into an existing instance merges rather than replaces. The
 * TutorialsDb writer emits a version number, nested sub-messages for the linear entry and each
 * event, and six integer hint lists.
 */
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fields are written in ascending field-number order (1 to 9), with the three role lists
    /// placed between flags 2 and 6.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.FactionUserRights obj, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact FactionUserRights type is accepted. A subclass instance throws here,
        // before any bytes reach dest, so no partial message is produced for it.
        if(((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.FactionUserRights))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FactionUserRights), ((object)obj).GetType());
        }
        // Boolean flags are written unconditionally, so a false flag still costs a header plus a
        // zero varint rather than being omitted.
        var editFaction = obj.edit_faction;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(editFaction, dest);
        var answerApplication = obj.answer_application;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(answerApplication, dest);
        // A null list and an empty list both write nothing, so a reader cannot tell them apart.
        // Each element gets its own field-3 header: for example, [2, 4] becomes header, 2, header,
        // 4.
        var upgrade = obj.upgrade;
        if(upgrade != null)
        {
            foreach(var role in upgrade)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                // Each Role is mapped explicitly to its wire number. Any other value, including 0,
                // throws through ThrowEnumException, and fields written earlier in this call stay
                // in dest.
                switch(role)
                {
                    case (Com.NordeVo.Calls.Dto.Role)1:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)2:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)3:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)4:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, role);
                        break;
                }
            }
        }
        // Same unpacked layout as the upgrade list, under field 4, with the same 1–4 range check
        // per element.
        var downgrade = obj.downgrade;
        if(downgrade != null)
        {
            foreach(var role in downgrade)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                switch(role)
                {
                    case (Com.NordeVo.Calls.Dto.Role)1:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)2:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)3:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)4:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, role);
                        break;
                }
            }
        }
        // Same unpacked layout again, under field 5. An out-of-range role here throws after fields
        // 1–4 have already been written.
        var exclude = obj.exclude;
        if(exclude != null)
        {
            foreach(var role in exclude)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                switch(role)
                {
                    case (Com.NordeVo.Calls.Dto.Role)1:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)2:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)3:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case (Com.NordeVo.Calls.Dto.Role)4:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, role);
                        break;
                }
            }
        }
        // The remaining flags follow the lists so that the field numbers stay ascending; each is
        // written even when false.
        var launchFight = obj.launch_fight;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(launchFight, dest);
        var invite = obj.invite;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(invite, dest);
        var contributeFight = obj.contribute_fight;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(contributeFight, dest);
        var chat = obj.chat;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(chat, dest);
    }
    /// <summary>
    /// Reads into obj if one is passed in, otherwise creates an instance. Scalars are overwritten
    /// and lists are appended to, so reading into a populated instance merges the two.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.FactionUserRights Read(Com.NordeVo.Calls.Dto.FactionUserRights obj, ProtoBuf.ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the message or enclosing sub-item, which ends
        // the loop; every positive header is dispatched by field number.
        while((field = source.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 1:
                    // The instance is created on the first field that arrives and registered with
                    // the reader through NoteObject. Every case repeats this check because any
                    // field may come first.
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    // If field 1 occurs more than once, each read overwrites the previous value,
                    // so the last one wins.
                    var editFaction = source.ReadBoolean();
                    obj.edit_faction = editFaction;
                    break;
                case 2:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    var answerApplication = source.ReadBoolean();
                    obj.answer_application = answerApplication;
                    break;
                case 3:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    // An existing list is reused and appended to. originalUpgrade remembers which
                    // list was found, so the code can later tell whether a new list was allocated
                    // here.
                    var upgrade = obj.upgrade;
                    var originalUpgrade = upgrade;
                    if(upgrade == null)
                    {
                        upgrade = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role>();
                    }
                    // A Variant wire type means unpacked: one value per header. A String wire type
                    // means packed: a length-prefixed run of varints under a single header.
                    if(source.WireType != WireType.String)
                    {
                        int num = 0;
                        // The field number is captured so the loop below can keep consuming
                        // headers only while they repeat this same field.
                        var fieldNumber = source.FieldNumber;
                        // The first value is already positioned after the header, so a do-while
                        // reads it before checking for more. TryReadFieldHeader consumes the next
                        // header only if it matches fieldNumber; a different header is left for
                        // the outer loop.
                        do
                        {
                            int value;
                            // Each wire value is validated against 1–4 before it is cast to Role;
                            // for example, 3 becomes Role 3, while 0 or 5 throws and nothing is
                            // appended for it.
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            // Values are appended in wire order, after any elements the list
                            // already held.
                            upgrade.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        while(source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        int num = 0;
                        // StartSubItem bounds reading to the length prefix. HasSubValue reports
                        // whether bytes remain inside it, so a packed payload holding 1 and 4
                        // produces exactly two appends.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while(ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int value;
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            upgrade.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        // EndSubItem closes the bounded region, after which the outer loop resumes
                        // reading headers from the parent message.
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // Assignment is needed only when a list was created here, because a reused
                    // list already holds the new elements. A newly created list is assigned even
                    // when a packed run turns out to be empty.
                    upgrade = (originalUpgrade != upgrade) ? upgrade : null;
                    if(upgrade != null)
                    {
                        obj.upgrade = upgrade;
                    }
                    break;
                case 4:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    // Identical to the upgrade case, applied to field 4 and the downgrade list,
                    // including append-on-merge and both encodings.
                    var downgrade = obj.downgrade;
                    var originalDowngrade = downgrade;
                    if(downgrade == null)
                    {
                        downgrade = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role>();
                    }
                    // Packed and unpacked forms are both accepted here too, whichever form the
                    // writer chose.
                    if(source.WireType != WireType.String)
                    {
                        int num = 0;
                        var fieldNumber = source.FieldNumber;
                        do
                        {
                            int value;
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            downgrade.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        while(source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        int num = 0;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while(ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int value;
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            downgrade.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // As with upgrade, only a freshly allocated list is stored back on obj.
                    downgrade = (originalDowngrade != downgrade) ? downgrade : null;
                    if(downgrade != null)
                    {
                        obj.downgrade = downgrade;
                    }
                    break;
                case 5:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    // Identical handling for field 5 and the exclude list.
                    var exclude = obj.exclude;
                    var originalExclude = exclude;
                    if(exclude == null)
                    {
                        exclude = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Role>();
                    }
                    // Both encodings are accepted, with the same 1–4 check on each value.
                    if(source.WireType != WireType.String)
                    {
                        int num = 0;
                        var fieldNumber = source.FieldNumber;
                        do
                        {
                            int value;
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            exclude.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        while(source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        int num = 0;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while(ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            int value;
                            switch(value = source.ReadInt32())
                            {
                                case 1:
                                    num = 1;
                                    break;
                                case 2:
                                    num = 2;
                                    break;
                                case 3:
                                    num = 3;
                                    break;
                                case 4:
                                    num = 4;
                                    break;
                                default:
                                    source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.Role), value);
                                    break;
                            }
                            exclude.Add((Com.NordeVo.Calls.Dto.Role)num);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // As with upgrade, only a freshly allocated list is stored back on obj.
                    exclude = (originalExclude != exclude) ? exclude : null;
                    if(exclude != null)
                    {
                        obj.exclude = exclude;
                    }
                    break;
                case 6:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    // Fields 6–9 are plain booleans, read and assigned as in fields 1 and 2, with
                    // the last occurrence winning.
                    var launchFight = source.ReadBoolean();
                    obj.launch_fight = launchFight;
                    break;
                case 7:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    var invite = source.ReadBoolean();
                    obj.invite = invite;
                    break;
                case 8:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    var contributeFight = source.ReadBoolean();
                    obj.contribute_fight = contributeFight;
                    break;
                case 9:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    var chat = source.ReadBoolean();
                    obj.chat = chat;
                    break;
                // Unknown field numbers still create the instance and are skipped as whole fields,
                // so messages carrying extra fields read without error.
                default:
                    if(obj == null)
                    {
                        ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
                    }
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields at all still yields a fresh, registered instance rather than
        // null.
        if(obj == null)
        {
            ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.FactionUserRights(), source);
        }
        // Returns either the caller's instance, now updated, or the newly created one.
        return obj;
    }
    /// <summary>
    /// Writes TutorialsDb fields 1 to 9 in ascending order. Nested messages are length-delimited,
    /// and the integer lists are unpacked with one header per element.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.TutorialsDb obj, ProtoBuf.ProtoWriter dest)
    {
        // As with FactionUserRights, only the exact type passes; a subclass throws before anything
        // is written.
        if(((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.TutorialsDb))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.TutorialsDb), ((object)obj).GetType());
        }
        // version is written even when it is 0. Because it uses WriteInt32, a negative value takes
        // ten varint bytes on the wire.
        var version = obj.version;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(version, dest);
        var linear = obj.linear;
        // A null linear entry is omitted. Otherwise field 2 wraps it: StartSubItem reserves the
        // length prefix, the nested Write fills the body, and EndSubItem completes the prefix.
        // That pairing must not be split or reordered.
        if(linear != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            var linearToken = ProtoBuf.ProtoWriter.StartSubItem((object)linear, dest);
            Write(linear, dest);
            ProtoBuf.ProtoWriter.EndSubItem(linearToken, dest);
        }
        var events = obj.events;
        if(events != null)
        {
            // Each event becomes its own field-3 sub-message with its own start/end token pair, so
            // the events appear in list order as repeated entries.
            foreach(var tutorialEvent in events)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                var eventToken = ProtoBuf.ProtoWriter.StartSubItem((object)tutorialEvent, dest);
                Write(tutorialEvent, dest);
                ProtoBuf.ProtoWriter.EndSubItem(eventToken, dest);
            }
        }
        // Hint lists are written unpacked: each integer gets a field-4 header followed by its
        // varint, so [5, 7] produces two header/value pairs. A null or empty list writes nothing.
        var hintsGeneral = obj.loading_hints_general;
        if(hintsGeneral != null)
        {
            foreach(var hint in hintsGeneral)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
        // Same unpacked integer layout under field 5.
        var hintsNoFactionVehicule = obj.loading_hints_no_faction_vehicule;
        if(hintsNoFactionVehicule != null)
        {
            foreach(var hint in hintsNoFactionVehicule)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
        // Same unpacked integer layout under field 6.
        var hintsFactionVehicule = obj.loading_hints_faction_vehicule;
        if(hintsFactionVehicule != null)
        {
            foreach(var hint in hintsFactionVehicule)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
        // Same unpacked integer layout under field 7.
        var hintsFunFacts = obj.loading_hints_fun_facts;
        if(hintsFunFacts != null)
        {
            foreach(var hint in hintsFunFacts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
        // Same unpacked integer layout under field 8.
        var hintsFirstLaunch = obj.loading_hints_first_launch;
        if(hintsFirstLaunch != null)
        {
            foreach(var hint in hintsFirstLaunch)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
        // Last field, number 9. Like the other hint lists, it has no range check, so any int value
        // is written as is.
        var hintsTutorialNotComplete = obj.loading_hints_tutorial_not_complete;
        if(hintsTutorialNotComplete != null)
        {
            foreach(var hint in hintsTutorialNotComplete)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(hint, dest);
            }
        }
    }
}
