/*
 * Serializes three data types to and from protocol buffer wire format with protobuf-net's
 * ProtoWriter and ProtoReader, as part of a custom TypeModel. Each type gets a Write overload that
 * emits numbered fields and a Read overload that loops over incoming field headers and assigns the
 * matching members. NotificationsDb nests NotificationData: its Write frames each list entry as a
 * length-delimited sub-item, and its Read opens each sub-item and hands it to the NotificationData
 * Read overload. Enum fields accept only a fixed range of values and throw on anything else. Most
 * scalar fields are written only when they differ from their default.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf.Meta;
// ReSharper disable all
#pragma warning disable
namespace Com.NordeVo.Calls.Dto {
    public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes a LinearTutorialStep as up to three fields: the step type (field 1), the key-step
        /// flag (field 2) and the text (field 3), in that order.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.LinearTutorialStep a, ProtoBuf.ProtoWriter b) {
            // Only the exact LinearTutorialStep type is accepted; a derived instance throws,
            // because this layout has no way to record a subtype.
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.LinearTutorialStep)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LinearTutorialStep), ((object)a).GetType());
            var f = a.type;
            // Unlike every other field in this document, the step type has no default check, so
            // field 1 is emitted even when the value is zero.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
            // Each accepted enum value is written as its own integer, so the wire value equals the
            // numeric enum value: type 7 becomes varint 7.
            switch (f) {
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)1:
                ProtoBuf.ProtoWriter.WriteInt32(1, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)2:
                ProtoBuf.ProtoWriter.WriteInt32(2, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)3:
                ProtoBuf.ProtoWriter.WriteInt32(3, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)4:
                ProtoBuf.ProtoWriter.WriteInt32(4, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)5:
                ProtoBuf.ProtoWriter.WriteInt32(5, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)6:
                ProtoBuf.ProtoWriter.WriteInt32(6, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)7:
                ProtoBuf.ProtoWriter.WriteInt32(7, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)8:
                ProtoBuf.ProtoWriter.WriteInt32(8, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)9:
                ProtoBuf.ProtoWriter.WriteInt32(9, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)10:
                ProtoBuf.ProtoWriter.WriteInt32(10, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)11:
                ProtoBuf.ProtoWriter.WriteInt32(11, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)12:
                ProtoBuf.ProtoWriter.WriteInt32(12, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)13:
                ProtoBuf.ProtoWriter.WriteInt32(13, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)14:
                ProtoBuf.ProtoWriter.WriteInt32(14, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)15:
                ProtoBuf.ProtoWriter.WriteInt32(15, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)16:
                ProtoBuf.ProtoWriter.WriteInt32(16, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)17:
                ProtoBuf.ProtoWriter.WriteInt32(17, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)18:
                ProtoBuf.ProtoWriter.WriteInt32(18, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)19:
                ProtoBuf.ProtoWriter.WriteInt32(19, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)20:
                ProtoBuf.ProtoWriter.WriteInt32(20, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)21:
                ProtoBuf.ProtoWriter.WriteInt32(21, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)22:
                ProtoBuf.ProtoWriter.WriteInt32(22, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)23:
                ProtoBuf.ProtoWriter.WriteInt32(23, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)24:
                ProtoBuf.ProtoWriter.WriteInt32(24, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)25:
                ProtoBuf.ProtoWriter.WriteInt32(25, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)26:
                ProtoBuf.ProtoWriter.WriteInt32(26, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)27:
                ProtoBuf.ProtoWriter.WriteInt32(27, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)28:
                ProtoBuf.ProtoWriter.WriteInt32(28, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)29:
                ProtoBuf.ProtoWriter.WriteInt32(29, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)30:
                ProtoBuf.ProtoWriter.WriteInt32(30, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)31:
                ProtoBuf.ProtoWriter.WriteInt32(31, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)32:
                ProtoBuf.ProtoWriter.WriteInt32(32, b);
                break;
            case (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)33:
                ProtoBuf.ProtoWriter.WriteInt32(33, b);
                break;
            // Any value outside 1 to 33, including 0, throws an enum exception.
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)f);
                break;
            }
            // False is the wire default for a bool, so the flag is sent only when true and a
            // reader that misses field 2 sees false.
            if (a.is_key_step) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteBoolean(a.is_key_step, b);
            }
            // Only null is skipped here; an empty string is still written as a zero-length field
            // 3.
            if (a.text != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(a.text, b);
            }
        }
        /// <summary>
        /// Fills an existing LinearTutorialStep or, when a is null, creates one as soon as the
        /// first field arrives; an empty message still yields a new instance.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.LinearTutorialStep Read(global::Com.NordeVo.Calls.Dto.LinearTutorialStep a, ProtoBuf.ProtoReader b) {
            int num;
            // ReadFieldHeader returns 0 or less at the end of the message or sub-item, which ends
            // the loop; fields may arrive in any order and a repeated field simply overwrites the
            // earlier value.
            while ((num = b.ReadFieldHeader()) > 0) {
                switch(num) {
                    case 1:
                        // The instance is created lazily and registered with the reader through
                        // NoteObject right after creation, before any member is set.
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // The raw value comes in as a plain int and is only cast to the enum after
                        // it has passed the range check below.
                        var f = b.ReadInt32();
                        // Maps each wire value to the same number; anything outside 1 to 33
                        // reaches the default branch. For example, wire value 12 sets type 12,
                        // while 0 or 34 throws.
                        switch ((int)f) {
                        case 1:
                            f = 1;
                            break;
                        case 2:
                            f = 2;
                            break;
                        case 3:
                            f = 3;
                            break;
                        case 4:
                            f = 4;
                            break;
                        case 5:
                            f = 5;
                            break;
                        case 6:
                            f = 6;
                            break;
                        case 7:
                            f = 7;
                            break;
                        case 8:
                            f = 8;
                            break;
                        case 9:
                            f = 9;
                            break;
                        case 10:
                            f = 10;
                            break;
                        case 11:
                            f = 11;
                            break;
                        case 12:
                            f = 12;
                            break;
                        case 13:
                            f = 13;
                            break;
                        case 14:
                            f = 14;
                            break;
                        case 15:
                            f = 15;
                            break;
                        case 16:
                            f = 16;
                            break;
                        case 17:
                            f = 17;
                            break;
                        case 18:
                            f = 18;
                            break;
                        case 19:
                            f = 19;
                            break;
                        case 20:
                            f = 20;
                            break;
                        case 21:
                            f = 21;
                            break;
                        case 22:
                            f = 22;
                            break;
                        case 23:
                            f = 23;
                            break;
                        case 24:
                            f = 24;
                            break;
                        case 25:
                            f = 25;
                            break;
                        case 26:
                            f = 26;
                            break;
                        case 27:
                            f = 27;
                            break;
                        case 28:
                            f = 28;
                            break;
                        case 29:
                            f = 29;
                            break;
                        case 30:
                            f = 30;
                            break;
                        case 31:
                            f = 31;
                            break;
                        case 32:
                            f = 32;
                            break;
                        case 33:
                            f = 33;
                            break;
                        default:
                            // Throws with the enum type and the offending value, so a step type
                            // unknown to this range stops the whole read instead of storing an
                            // unlisted value.
                            b.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType), (int)f);
                            break;
                        }
                        a.type = (global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)f;
                        break;
                    case 2:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // Any wire bool sets the flag, so a sender that writes an explicit false
                        // overwrites a true already held by a passed-in instance.
                        var r = b.ReadBoolean();
                        a.is_key_step = r;
                        break;
                    case 3:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var s = b.ReadString();
                        // A null result leaves any existing text in place rather than clearing it.
                        if (s != null) a.text = s;
                        break;
                    // Unknown field numbers are skipped with SkipField so newer data with extra
                    // fields can still be read; the instance is still created so the result is
                    // never null.
                    default:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        b.SkipField();
                        break;
                }
            }
            // Covers a message with no fields at all: the caller still receives a fresh,
            // registered instance rather than null.
            if ((object)a == null) {
                a = new global::Com.NordeVo.Calls.Dto.LinearTutorialStep();
                ProtoBuf.ProtoReader.NoteObject(a, b);
            }
            return (global::Com.NordeVo.Calls.Dto.LinearTutorialStep)a;
        }
        /// <summary>
        /// Writes a NotificationsDb as a repeated list of notifications (field 1) followed by five
        /// integer settings (fields 2 to 6).
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.NotificationsDb a, ProtoBuf.ProtoWriter b) {
            // Same exact-type rule as the other Write overloads: subclasses of NotificationsDb
            // throw.
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.NotificationsDb)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.NotificationsDb), ((object)a).GetType());
            // A null list writes nothing; an empty list also writes nothing, since the loop has no
            // entries, so both read back the same way.
            if (a.notifications != null) {
                // The member is cast to List<NotificationData> before iterating.
                var tmpCollection = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)a.notifications;
                foreach (var tmp in tmpCollection) {
                    // Each entry gets its own field 1 header with the length-delimited wire type,
                    // so the list is repeated field 1 with one sub-message per entry, not a single
                    // packed block.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                    // StartSubItem and EndSubItem bracket the nested write so the writer can fill
                    // in the length prefix of that entry; the token must be passed back to
                    // EndSubItem in the same order.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, b);
                    Write((global::Com.NordeVo.Calls.Dto.NotificationData)tmp, b);
                    ProtoBuf.ProtoWriter.EndSubItem(token, b);
                }
            }
            // Each integer setting is written only when non-zero, so a value of 0 is absent on the
            // wire and Read then leaves whatever the receiving instance already holds. For
            // example, victory_count_min 3 writes field 2 with value 3, while 0 writes nothing.
            var fvictory_count_min = a.victory_count_min;
            if (fvictory_count_min != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fvictory_count_min, b);
            }
            var fvictory_count_min_second_round = a.victory_count_min_second_round;
            if (fvictory_count_min_second_round != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fvictory_count_min_second_round, b);
            }
            var fnb_ask_max = a.nb_ask_max;
            if (fnb_ask_max != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fnb_ask_max, b);
            }
            var fmax_schedulable_notifications = a.max_schedulable_notifications;
            if (fmax_schedulable_notifications != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fmax_schedulable_notifications, b);
            }
            // Version follows the same rule: a version of 0 is never sent, so a reader cannot tell
            // 0 from a missing field.
            var fversion = a.version;
            if (fversion != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fversion, b);
            }
        }
        /// <summary>
        /// Fills an existing NotificationsDb or creates one on the first field; the notifications
        /// list is appended to rather than replaced.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.NotificationsDb Read(global::Com.NordeVo.Calls.Dto.NotificationsDb a, ProtoBuf.ProtoReader b) {
            int num;
            while ((num = b.ReadFieldHeader()) > 0) {
                switch(num) {
                    case 1:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // Starts from the list the instance already holds; tmptmp2 keeps the
                        // original reference so it can be compared later.
                        var tmptmp = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)a.notifications;
                        var tmptmp2 = tmptmp;
                        // Only when there is no list yet is a new one created; otherwise new
                        // entries are added to the existing list in place.
                        if (tmptmp == null) {
                            tmptmp = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)new System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>();
                        }
                        // The current field number is saved so the loop below keeps consuming
                        // entries only while the next header has that same number.
                        var tmpField = b.FieldNumber;
                        // Reads consecutive field 1 entries in one pass: each is opened as a
                        // sub-item, decoded and appended, and TryReadFieldHeader advances only if
                        // the next field is again field 1.
                        do {
                            var dataObj = tmptmp;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            // Passes null so the NotificationData Read overload builds a fresh
                            // object for every entry instead of reusing one.
                            var data = Read((global::Com.NordeVo.Calls.Dto.NotificationData)null, b);
                            ProtoBuf.ProtoReader.EndSubItem(token, b);
                            dataObj.Add((global::Com.NordeVo.Calls.Dto.NotificationData)data);
                        } while (b.TryReadFieldHeader(tmpField));
                        // If the list was the one already on the instance, tmptmp2 becomes null
                        // and no assignment is needed; if a new list was created, it becomes that
                        // list. For example, an instance holding 2 notifications that reads 3
                        // entries ends with the same list object holding 5.
                        tmptmp2 = (object)tmptmp2 == (object)tmptmp ? null : tmptmp;
                        var tmptmp1 = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)tmptmp2;
                        // Only a newly created list is stored back on the instance; the existing
                        // list case has already been updated in place.
                        if (tmptmp1 != null) {
                            a.notifications = (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.NotificationData>)tmptmp1;
                        }
                        break;
                    // Fields 2 to 6 each overwrite their integer with whatever the wire holds;
                    // fields not present keep the instance's current value.
                    case 2:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        // ReadInt32 decodes the varint as a signed 32-bit value, matching
                        // WriteInt32 on the writing side.
                        var rvictory_count_min = (global::System.Int32)b.ReadInt32();
                        a.victory_count_min = rvictory_count_min;
                        break;
                    case 3:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rvictory_count_min_second_round = (global::System.Int32)b.ReadInt32();
                        a.victory_count_min_second_round = rvictory_count_min_second_round;
                        break;
                    case 4:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rnb_ask_max = (global::System.Int32)b.ReadInt32();
                        a.nb_ask_max = rnb_ask_max;
                        break;
                    case 5:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rmax_schedulable_notifications = (global::System.Int32)b.ReadInt32();
                        a.max_schedulable_notifications = rmax_schedulable_notifications;
                        break;
                    case 6:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        var rversion = (global::System.Int32)b.ReadInt32();
                        a.version = rversion;
                        break;
                    // Unknown fields are skipped, and the instance is still created so the result
                    // is never null.
                    default:
                        if ((object)a == null) {
                            a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                            ProtoBuf.ProtoReader.NoteObject(a, b);
                        }
                        b.SkipField();
                        break;
                }
            }
            // An empty message still returns a new registered instance with a null notifications
            // list.
            if ((object)a == null) {
                a = new global::Com.NordeVo.Calls.Dto.NotificationsDb();
                ProtoBuf.ProtoReader.NoteObject(a, b);
            }
            return (global::Com.NordeVo.Calls.Dto.NotificationsDb)a;
        }
        /// <summary>
        /// Writes a NotificationData as an optional id (field 1), five optional integers (fields 2
        /// to 6) and an optional audio asset name (field 7).
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.NotificationData a, ProtoBuf.ProtoWriter b) {
            if (((object)a).GetType() != (object)typeof(global::Com.NordeVo.Calls.Dto.NotificationData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.NotificationData), ((object)a).GetType());
            // The id is checked before writing so that an id at its default is omitted entirely
            // instead of throwing.
            var fid = a.id;
            // Only a non-default id writes field 1; the header is emitted before the value is
            // range-checked.
            if (fid != default(global::Com.NordeVo.Calls.Dto.NotificationId)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                // Accepted ids are 19 to 36, each written as its own number: id 25 becomes varint
                // 25, while any other non-default value such as 5 or 37 throws.
                switch (fid) {
                case (global::Com.NordeVo.Calls.Dto.NotificationId)19:
                    ProtoBuf.ProtoWriter.WriteInt32(19, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)20:
                    ProtoBuf.ProtoWriter.WriteInt32(20, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)21:
                    ProtoBuf.ProtoWriter.WriteInt32(21, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)22:
                    ProtoBuf.ProtoWriter.WriteInt32(22, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)23:
                    ProtoBuf.ProtoWriter.WriteInt32(23, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)24:
                    ProtoBuf.ProtoWriter.WriteInt32(24, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)25:
                    ProtoBuf.ProtoWriter.WriteInt32(25, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)26:
                    ProtoBuf.ProtoWriter.WriteInt32(26, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)27:
                    ProtoBuf.ProtoWriter.WriteInt32(27, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)28:
                    ProtoBuf.ProtoWriter.WriteInt32(28, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)29:
                    ProtoBuf.ProtoWriter.WriteInt32(29, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)30:
                    ProtoBuf.ProtoWriter.WriteInt32(30, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)31:
                    ProtoBuf.ProtoWriter.WriteInt32(31, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)32:
                    ProtoBuf.ProtoWriter.WriteInt32(32, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)33:
                    ProtoBuf.ProtoWriter.WriteInt32(33, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)34:
                    ProtoBuf.ProtoWriter.WriteInt32(34, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)35:
                    ProtoBuf.ProtoWriter.WriteInt32(35, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.NotificationId)36:
                    ProtoBuf.ProtoWriter.WriteInt32(36, b);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)fid);
                    break;
                }
            }
            // The postpone hours, priority, postpone hour and repeat count each follow the
            // zero-means-absent rule: for example priority 0 is not written, while
            // postpone_start_hour 8 writes field 2 with value 8.
            var fpostpone_start_hour = a.postpone_start_hour;
            if (fpostpone_start_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_start_hour, b);
            }
            var fpostpone_end_hour = a.postpone_end_hour;
            if (fpostpone_end_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_end_hour, b);
            }
            var fpriority = a.priority;
            if (fpriority != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpriority, b);
            }
            var fpostpone_hour = a.postpone_hour;
            if (fpostpone_hour != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(fpostpone_hour, b);
            }
            // Repeat count 0 is omitted like the other integers, so it cannot be told apart from a
            // missing field on read.
            var frepeat_count = a.repeat_count;
            if (frepeat_count != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                ProtoBuf.ProtoWriter.WriteInt32(frepeat_count, b);
            }
            // The audio asset name is the only string in this type; it is skipped only when null,
            // so an empty name is still sent as a zero-length field 7.
            var faudio_asset = a.audio_asset;
            if (faudio_asset != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                ProtoBuf.ProtoWriter.WriteString(faudio_asset, b);
            }
        }
    }
}
