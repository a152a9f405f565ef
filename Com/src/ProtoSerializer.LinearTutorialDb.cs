/*
 * Converts LinearTutorialDb and LinearTutorialSection objects to and from the protobuf wire format
 * using protobuf-net's ProtoWriter and ProtoReader. Each Write method checks that the object's
 * runtime type matches exactly, then emits its fields in field-number order, wrapping nested
 * messages in StartSubItem/EndSubItem so they are written length-prefixed. Each Read method loops
 * over field headers until the current message ends. It creates its object on the first field it
 * sees and registers it with NoteObject, appends repeated elements to any list already present,
 * merges into an existing nested object, and skips field numbers it does not know. Enum fields
 * accept only fixed ranges (TutorialId 1..28, TutorialsLinearSectionType 1..6), and any other
 * value goes to ThrowEnumException on both the read and write paths.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Decodes a bare TutorialId from a varint. The incoming value is overwritten rather than
    /// merged, so it only matters as the return type's carrier. For example, wire value 5 yields
    /// (TutorialId)5, while 0 or 29 falls to the default branch.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.TutorialId Read(Com.NordeVo.Calls.Dto.TutorialId value, ProtoBuf.ProtoReader source) {
        int tutorialIdValue = source.ReadInt32();
        switch (tutorialIdValue) {
            case 1: value = (Com.NordeVo.Calls.Dto.TutorialId)1; break;
            case 2: value = (Com.NordeVo.Calls.Dto.TutorialId)2; break;
            case 3: value = (Com.NordeVo.Calls.Dto.TutorialId)3; break;
            case 4: value = (Com.NordeVo.Calls.Dto.TutorialId)4; break;
            case 5: value = (Com.NordeVo.Calls.Dto.TutorialId)5; break;
            case 6: value = (Com.NordeVo.Calls.Dto.TutorialId)6; break;
            case 7: value = (Com.NordeVo.Calls.Dto.TutorialId)7; break;
            case 8: value = (Com.NordeVo.Calls.Dto.TutorialId)8; break;
            case 9: value = (Com.NordeVo.Calls.Dto.TutorialId)9; break;
            case 10: value = (Com.NordeVo.Calls.Dto.TutorialId)10; break;
            case 11: value = (Com.NordeVo.Calls.Dto.TutorialId)11; break;
            case 12: value = (Com.NordeVo.Calls.Dto.TutorialId)12; break;
            case 13: value = (Com.NordeVo.Calls.Dto.TutorialId)13; break;
            case 14: value = (Com.NordeVo.Calls.Dto.TutorialId)14; break;
            case 15: value = (Com.NordeVo.Calls.Dto.TutorialId)15; break;
            case 16: value = (Com.NordeVo.Calls.Dto.TutorialId)16; break;
            case 17: value = (Com.NordeVo.Calls.Dto.TutorialId)17; break;
            case 18: value = (Com.NordeVo.Calls.Dto.TutorialId)18; break;
            case 19: value = (Com.NordeVo.Calls.Dto.TutorialId)19; break;
            case 20: value = (Com.NordeVo.Calls.Dto.TutorialId)20; break;
            case 21: value = (Com.NordeVo.Calls.Dto.TutorialId)21; break;
            case 22: value = (Com.NordeVo.Calls.Dto.TutorialId)22; break;
            case 23: value = (Com.NordeVo.Calls.Dto.TutorialId)23; break;
            case 24: value = (Com.NordeVo.Calls.Dto.TutorialId)24; break;
            case 25: value = (Com.NordeVo.Calls.Dto.TutorialId)25; break;
            case 26: value = (Com.NordeVo.Calls.Dto.TutorialId)26; break;
            case 27: value = (Com.NordeVo.Calls.Dto.TutorialId)27; break;
            case 28: value = (Com.NordeVo.Calls.Dto.TutorialId)28; break;
            // Any value outside 1..28 is rejected here instead of being cast through, so an
            // unknown enum number on the wire fails the read rather than producing an undefined
            // enum value.
            default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TutorialId), tutorialIdValue); break;
        }
        return value;
    }
    /// <summary>
    /// Serializes a LinearTutorialDb as fields 1 (sections), 2 (tutorial_id) and 3 (end_reward). It
    /// requires obj to be non-null, because GetType is called on it before anything else.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.LinearTutorialDb obj, ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted. A subclass would carry members this writer does not
        // know about, so it is rejected up front instead of being silently truncated.
        if((object)obj.GetType() != (object)typeof(Com.NordeVo.Calls.Dto.LinearTutorialDb))
        	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.LinearTutorialDb), obj.GetType());
        // A null list and an empty list both produce no bytes for field 1. Each element is handed
        // to the section writer, which calls GetType on it, so the list's elements must be
        // non-null.
        List<Com.NordeVo.Calls.Dto.LinearTutorialSection> _sections = obj.sections;
        if(_sections != null) {
            List<Com.NordeVo.Calls.Dto.LinearTutorialSection>.Enumerator sectionsEnum = _sections.GetEnumerator();
            while(sectionsEnum.MoveNext()) {
                Com.NordeVo.Calls.Dto.LinearTutorialSection sectionsItem = sectionsEnum.Current;
                // The header goes out before StartSubItem. The token returned by StartSubItem lets
                // EndSubItem go back and fill in the nested message's length prefix once its
                // contents are known.
                ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                SubItemToken sectionsToken = ProtoWriter.StartSubItem(sectionsItem, dest);
                Write(sectionsItem, dest);
                ProtoWriter.EndSubItem(sectionsToken, dest);
            }
        }
        // Zero is the enum's default, so it is omitted entirely. On reading, an absent field 2
        // leaves tutorial_id at whatever value the object already holds, which keeps 0
        // round-tripping as "not set".
        Com.NordeVo.Calls.Dto.TutorialId tutorial_id__0 = obj.tutorial_id;
        if(tutorial_id__0 != (Com.NordeVo.Calls.Dto.TutorialId)0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            // Only 1..28 are writable. Any other non-zero value, such as 29 or -1, throws here
            // after the field header has already been written.
            switch (tutorial_id__0) {
                case (Com.NordeVo.Calls.Dto.TutorialId)1: ProtoWriter.WriteInt32(1, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)2: ProtoWriter.WriteInt32(2, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)3: ProtoWriter.WriteInt32(3, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)4: ProtoWriter.WriteInt32(4, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)5: ProtoWriter.WriteInt32(5, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)6: ProtoWriter.WriteInt32(6, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)7: ProtoWriter.WriteInt32(7, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)8: ProtoWriter.WriteInt32(8, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)9: ProtoWriter.WriteInt32(9, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)10: ProtoWriter.WriteInt32(10, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)11: ProtoWriter.WriteInt32(11, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)12: ProtoWriter.WriteInt32(12, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)13: ProtoWriter.WriteInt32(13, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)14: ProtoWriter.WriteInt32(14, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)15: ProtoWriter.WriteInt32(15, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)16: ProtoWriter.WriteInt32(16, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)17: ProtoWriter.WriteInt32(17, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)18: ProtoWriter.WriteInt32(18, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)19: ProtoWriter.WriteInt32(19, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)20: ProtoWriter.WriteInt32(20, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)21: ProtoWriter.WriteInt32(21, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)22: ProtoWriter.WriteInt32(22, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)23: ProtoWriter.WriteInt32(23, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)24: ProtoWriter.WriteInt32(24, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)25: ProtoWriter.WriteInt32(25, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)26: ProtoWriter.WriteInt32(26, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)27: ProtoWriter.WriteInt32(27, dest); break;
                case (Com.NordeVo.Calls.Dto.TutorialId)28: ProtoWriter.WriteInt32(28, dest); break;
                default: ProtoWriter.ThrowEnumException(dest, tutorial_id__0); break;
            }
        }
        // A null end_reward is simply omitted as field 3. A non-null one is written as a nested,
        // length-delimited message through its own Write overload.
        Com.NordeVo.Calls.Dto.Wallet _end_reward = obj.end_reward;
        if(_end_reward != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            SubItemToken _end_rewardToken = ProtoWriter.StartSubItem(_end_reward, dest);
            Write(_end_reward, dest);
            ProtoWriter.EndSubItem(_end_rewardToken, dest);
        }
    }
    /// <summary>
    /// obj may be null, meaning a fresh object is created, or an existing instance whose fields are
    /// merged into. The loop ends when ReadFieldHeader returns 0 at the end of the message or
    /// sub-item.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.LinearTutorialDb Read(Com.NordeVo.Calls.Dto.LinearTutorialDb obj, ProtoBuf.ProtoReader source) {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
        	switch (num) {
                case 1:
                    // Creation is deferred until a field actually arrives. NoteObject registers
                    // the new instance with the reader before its contents are read, and every
                    // case repeats this step so that obj is non-null before it is touched.
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialDb tmp = new Com.NordeVo.Calls.Dto.LinearTutorialDb();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // _sections__1 keeps the original reference so that, after reading, the code
                    // can tell whether it had to allocate a new list or appended to the existing
                    // one.
                    List<Com.NordeVo.Calls.Dto.LinearTutorialSection> _sections = obj.sections;
                    List<Com.NordeVo.Calls.Dto.LinearTutorialSection> _sections__1 = _sections;
                    if (_sections == null)
                    	_sections = new List<Com.NordeVo.Calls.Dto.LinearTutorialSection>();
                    // Repeated elements usually arrive back to back under the same field number.
                    // TryReadFieldHeader consumes the next header only if it matches, so the whole
                    // run is read in this single loop.
                    int sectionsFieldNumber = source.FieldNumber;
                    do {
                    	List<Com.NordeVo.Calls.Dto.LinearTutorialSection> localSections = _sections;
                        SubItemToken sectionsToken = ProtoReader.StartSubItem(source);
                        // Each element is read starting from null, so it becomes a brand-new
                        // section that is appended, never merged into an existing element.
                        Com.NordeVo.Calls.Dto.LinearTutorialSection arg = Read((Com.NordeVo.Calls.Dto.LinearTutorialSection)null, source);
                        ProtoReader.EndSubItem(sectionsToken, source);
                        localSections.Add(arg);
                    } while (source.TryReadFieldHeader(sectionsFieldNumber));
                    // The list is assigned back only when it was newly created. For example, if
                    // obj.sections already held 2 sections and the wire carries 3, the same list
                    // object ends up with 5 and no assignment happens.
                    _sections__1 = (object)_sections__1 == (object)_sections ? null : _sections;
                    if (_sections__1 != null)
                    	obj.sections = _sections__1;
                    break;
                case 2:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialDb tmp = new Com.NordeVo.Calls.Dto.LinearTutorialDb();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // The decode is the same as the standalone TutorialId reader. A 0 on the wire
                    // throws here, even though the writer never emits 0 for this field.
                    int tutorialIdValue = source.ReadInt32();
                    switch (tutorialIdValue) {
                        case 1: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)1; break;
                        case 2: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)2; break;
                        case 3: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)3; break;
                        case 4: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)4; break;
                        case 5: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)5; break;
                        case 6: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)6; break;
                        case 7: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)7; break;
                        case 8: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)8; break;
                        case 9: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)9; break;
                        case 10: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)10; break;
                        case 11: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)11; break;
                        case 12: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)12; break;
                        case 13: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)13; break;
                        case 14: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)14; break;
                        case 15: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)15; break;
                        case 16: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)16; break;
                        case 17: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)17; break;
                        case 18: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)18; break;
                        case 19: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)19; break;
                        case 20: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)20; break;
                        case 21: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)21; break;
                        case 22: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)22; break;
                        case 23: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)23; break;
                        case 24: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)24; break;
                        case 25: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)25; break;
                        case 26: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)26; break;
                        case 27: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)27; break;
                        case 28: obj.tutorial_id = (Com.NordeVo.Calls.Dto.TutorialId)28; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TutorialId), tutorialIdValue); break;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialDb tmp = new Com.NordeVo.Calls.Dto.LinearTutorialDb();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // The current end_reward is passed in, so incoming Wallet fields are merged
                    // into it rather than replacing it. The returned instance is stored only if it
                    // is non-null.
                    Com.NordeVo.Calls.Dto.Wallet _end_reward = obj.end_reward;
                    SubItemToken _end_rewardToken = ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.Wallet _end_reward__1 = Read(_end_reward, source);
                    ProtoReader.EndSubItem(_end_rewardToken, source);
                    if ((object)_end_reward__1 != null)
                    	obj.end_reward = _end_reward__1;
                    break;
                // Unknown field numbers are consumed and discarded, so messages carrying extra
                // fields still parse. The object is still created, so a message made only of
                // unknown fields yields an empty instance.
                default:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialDb tmp = new Com.NordeVo.Calls.Dto.LinearTutorialDb();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    source.SkipField();
                    break;
            }
        }
        // An empty message, or one with no fields at all, still returns a new instance. This
        // method therefore never returns null.
        if (obj == null) {
            Com.NordeVo.Calls.Dto.LinearTutorialDb tmp = new Com.NordeVo.Calls.Dto.LinearTutorialDb();
            ProtoReader.NoteObject(tmp, source);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Serializes a LinearTutorialSection as fields 1 (type), 2 (steps) and 3 (title). It has the
    /// same exact-type and non-null requirements as the outer writer.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.LinearTutorialSection obj, ProtoBuf.ProtoWriter dest) {
        if((object)obj.GetType() != (object)typeof(Com.NordeVo.Calls.Dto.LinearTutorialSection))
        	ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.LinearTutorialSection), obj.GetType());
        Com.NordeVo.Calls.Dto.TutorialsLinearSectionType _type = obj.type;
        // Unlike tutorial_id, type has no zero check and is always written. A section whose type
        // is still the default 0 therefore throws at the default branch below, which means every
        // section must have a type in 1..6.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch (_type) {
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)1: ProtoWriter.WriteInt32(1, dest); break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)2: ProtoWriter.WriteInt32(2, dest); break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)3: ProtoWriter.WriteInt32(3, dest); break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)4: ProtoWriter.WriteInt32(4, dest); break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)5: ProtoWriter.WriteInt32(5, dest); break;
            case (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)6: ProtoWriter.WriteInt32(6, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, _type); break;
        }
        // Steps follow the same repeated-field rule as sections: nothing is written for a null or
        // empty list, and each element goes out as its own length-delimited field 2.
        List<Com.NordeVo.Calls.Dto.LinearTutorialStep> _steps = obj.steps;
        if(_steps != null) {
            List<Com.NordeVo.Calls.Dto.LinearTutorialStep>.Enumerator stepsEnum = _steps.GetEnumerator();
            while(stepsEnum.MoveNext()) {
                Com.NordeVo.Calls.Dto.LinearTutorialStep stepsItem = stepsEnum.Current;
                ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                SubItemToken stepsToken = ProtoWriter.StartSubItem(stepsItem, dest);
                Write(stepsItem, dest);
                ProtoWriter.EndSubItem(stepsToken, dest);
            }
        }
        string _title = obj.title;
        // A null title is omitted, while an empty string is written as a zero-length field 3, so
        // after reading the two cases come back as null and "" respectively.
        if(_title != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoWriter.WriteString(_title, dest);
        }
    }
    /// <summary>
    /// Mirrors the outer reader: creation is deferred to the first field, steps are appended to any
    /// existing list, and unknown fields are skipped.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.LinearTutorialSection Read(Com.NordeVo.Calls.Dto.LinearTutorialSection obj, ProtoBuf.ProtoReader source) {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
        	switch (num) {
                case 1:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialSection tmp = new Com.NordeVo.Calls.Dto.LinearTutorialSection();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // Only 1..6 are accepted. Any other number, including 0, throws instead of
                    // being stored in type.
                    int typeValue = source.ReadInt32();
                    switch (typeValue) {
                        case 1: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)1; break;
                        case 2: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)2; break;
                        case 3: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)3; break;
                        case 4: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)4; break;
                        case 5: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)5; break;
                        case 6: obj.type = (Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)6; break;
                        default: source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TutorialsLinearSectionType), typeValue); break;
                    }
                    break;
                case 2:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialSection tmp = new Com.NordeVo.Calls.Dto.LinearTutorialSection();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // This is the same keep-original, append, assign-only-if-new pattern as
                    // sections. Existing steps stay in front of the newly read ones.
                    List<Com.NordeVo.Calls.Dto.LinearTutorialStep> _steps = obj.steps;
                    List<Com.NordeVo.Calls.Dto.LinearTutorialStep> _steps__1 = _steps;
                    if (_steps == null)
                    	_steps = new List<Com.NordeVo.Calls.Dto.LinearTutorialStep>();
                    int stepsFieldNumber = source.FieldNumber;
                    do {
                    	List<Com.NordeVo.Calls.Dto.LinearTutorialStep> localSteps = _steps;
                        SubItemToken stepsToken = ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.LinearTutorialStep arg = Read((Com.NordeVo.Calls.Dto.LinearTutorialStep)null, source);
                        ProtoReader.EndSubItem(stepsToken, source);
                        localSteps.Add(arg);
                    } while (source.TryReadFieldHeader(stepsFieldNumber));
                    _steps__1 = (object)_steps__1 == (object)_steps ? null : _steps;
                    if (_steps__1 != null)
                    	obj.steps = _steps__1;
                    break;
                case 3:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialSection tmp = new Com.NordeVo.Calls.Dto.LinearTutorialSection();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    // A title present on the wire replaces any existing title outright. Strings
                    // are not merged, and a missing field 3 leaves the current title untouched.
                    string _title = source.ReadString();
                    if (_title != null)
                    	obj.title = _title;
                    break;
                default:
                    if (obj == null) {
                        Com.NordeVo.Calls.Dto.LinearTutorialSection tmp = new Com.NordeVo.Calls.Dto.LinearTutorialSection();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    source.SkipField();
                    break;
            }
        }
        // A section with no fields on the wire still comes back as a non-null instance, so the
        // outer reader's list never receives null from this path.
        if (obj == null) {
            Com.NordeVo.Calls.Dto.LinearTutorialSection tmp = new Com.NordeVo.Calls.Dto.LinearTutorialSection();
            ProtoReader.NoteObject(tmp, source);
            obj = tmp;
        }
        return obj;
    }
}
