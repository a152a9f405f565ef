/*
 * Converts Vehicle, HqDb and LocalUserData objects to and from the protobuf wire format with
 * protobuf-net's ProtoWriter and ProtoReader. HqDb holds lists of Vehicle and VehicleCateg, and
 * each Vehicle holds a list of VehicleLevel, so the Write and Read overloads call each other
 * recursively, each nested message sitting inside a StartSubItem/EndSubItem pair. Each Write
 * overload emits its fields in ascending field-number order, skips null references, and always
 * writes scalar fields, even default ones. Each Read overload loops over field headers until the
 * current message ends, creates its instance on first need, and skips field numbers it does not
 * know.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
    private static void Write(global::Com.NordeVo.Calls.Dto.Vehicle instance, global::ProtoBuf.ProtoWriter dest) {
        // Only the exact declared type is accepted; an instance of a derived class throws here
        // rather than being written without its extra members.
        Type type = instance.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.Vehicle)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Vehicle), type);
        {   // type
            global::Com.NordeVo.Calls.Dto.VehicleType val = instance.type;
            // The header for field 1 goes out before the value is checked, and only values 1
            // through 17 are written. Any other value throws, including 0, which is what an unset
            // VehicleType field holds.
            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (val) {
                case (global::Com.NordeVo.Calls.Dto.VehicleType)1: ProtoWriter.WriteInt32(1, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)2: ProtoWriter.WriteInt32(2, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)3: ProtoWriter.WriteInt32(3, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)4: ProtoWriter.WriteInt32(4, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)5: ProtoWriter.WriteInt32(5, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)6: ProtoWriter.WriteInt32(6, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)7: ProtoWriter.WriteInt32(7, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)8: ProtoWriter.WriteInt32(8, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)9: ProtoWriter.WriteInt32(9, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)10: ProtoWriter.WriteInt32(10, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)11: ProtoWriter.WriteInt32(11, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)12: ProtoWriter.WriteInt32(12, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)13: ProtoWriter.WriteInt32(13, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)14: ProtoWriter.WriteInt32(14, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)15: ProtoWriter.WriteInt32(15, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)16: ProtoWriter.WriteInt32(16, dest); break;
                case (global::Com.NordeVo.Calls.Dto.VehicleType)17: ProtoWriter.WriteInt32(17, dest); break;
                default: ProtoWriter.ThrowEnumException(dest, val); break;
            }
        }
        // A null list writes nothing, and so does an empty one, so a reader cannot tell them
        // apart. Each element becomes its own length-delimited field-2 entry rather than one
        // packed block; three levels give three separate field-2 entries.
        if(instance.levels != null) {
            List<global::Com.NordeVo.Calls.Dto.VehicleLevel> val = instance.levels;
            foreach(global::Com.NordeVo.Calls.Dto.VehicleLevel item in val) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // The token from StartSubItem has to reach the matching EndSubItem, which closes
                // the nested message and its length prefix. The order header, start, body, end
                // must be kept for every nested element.
                SubItemToken sub = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(sub, dest);
            }
        }
        {   // max_count_rv_depend
            // The flag is written even when false, so every Vehicle produces a field-3 entry.
            bool val = instance.max_count_rv_depend;
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val, dest);
        }
    }

    private static void Write(global::Com.NordeVo.Calls.Dto.HqDb instance, global::ProtoBuf.ProtoWriter dest) {
        Type type = instance.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.HqDb)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.HqDb), type);
        // Each vehicle is written as a separate length-delimited field-1 entry through the Vehicle
        // overload above. A null list is left out.
        if(instance.vehicles != null) {
            List<global::Com.NordeVo.Calls.Dto.Vehicle> val = instance.vehicles;
            foreach(global::Com.NordeVo.Calls.Dto.Vehicle item in val) {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                SubItemToken sub = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(sub, dest);
            }
        }
        // Categories follow the same per-element pattern under field 2.
        if(instance.categs != null) {
            List<global::Com.NordeVo.Calls.Dto.VehicleCateg> val = instance.categs;
            foreach(global::Com.NordeVo.Calls.Dto.VehicleCateg item in val) {
                ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                SubItemToken sub = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(sub, dest);
            }
        }
        {   // version
            // The version is written as a varint. Under protobuf's int32 encoding a negative value
            // takes ten bytes.
            int val = instance.version;
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }
        {   // upgrade_refund_coeff
            double val = instance.upgrade_refund_coeff;
            // The coefficient is written as a fixed 8-byte double whatever its value, including 0.
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(val, dest);
        }
    }

    private static void Write(global::Com.NordeVo.Calls.Dto.LocalUserData instance, global::ProtoBuf.ProtoWriter dest) {
        Type type = instance.GetType();
        if (type != typeof(global::Com.NordeVo.Calls.Dto.LocalUserData)) ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LocalUserData), type);
        // The backup is written as a nested field-1 message only when it is set. A null backup
        // leaves the field out.
        if(instance.backup != null) {
            global::Com.NordeVo.Calls.Dto.UserBackup val = instance.backup;
            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            SubItemToken sub = ProtoWriter.StartSubItem(val, dest);
            Write(val, dest);
            ProtoWriter.EndSubItem(sub, dest);
        }
        {   // saved_on_server
            // The flag is always written under field 2, even when false.
            bool val = instance.saved_on_server;
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val, dest);
        }
    }

    private static global::Com.NordeVo.Calls.Dto.Vehicle Read(global::Com.NordeVo.Calls.Dto.Vehicle instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Inside a StartSubItem call, that end is the nested message's boundary.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // The instance is created lazily the first time a field arrives. NoteObject
                    // registers it with the reader as the object now being built.
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.Vehicle(); ProtoReader.NoteObject(instance, source); }
                    {
                        int raw = source.ReadInt32();
                        // Any raw number outside 1 through 17 throws instead of being stored.
                        global::Com.NordeVo.Calls.Dto.VehicleType val = default(global::Com.NordeVo.Calls.Dto.VehicleType);
                        switch (raw) {
                            case 1: val = (global::Com.NordeVo.Calls.Dto.VehicleType)1; break;
                            case 2: val = (global::Com.NordeVo.Calls.Dto.VehicleType)2; break;
                            case 3: val = (global::Com.NordeVo.Calls.Dto.VehicleType)3; break;
                            case 4: val = (global::Com.NordeVo.Calls.Dto.VehicleType)4; break;
                            case 5: val = (global::Com.NordeVo.Calls.Dto.VehicleType)5; break;
                            case 6: val = (global::Com.NordeVo.Calls.Dto.VehicleType)6; break;
                            case 7: val = (global::Com.NordeVo.Calls.Dto.VehicleType)7; break;
                            case 8: val = (global::Com.NordeVo.Calls.Dto.VehicleType)8; break;
                            case 9: val = (global::Com.NordeVo.Calls.Dto.VehicleType)9; break;
                            case 10: val = (global::Com.NordeVo.Calls.Dto.VehicleType)10; break;
                            case 11: val = (global::Com.NordeVo.Calls.Dto.VehicleType)11; break;
                            case 12: val = (global::Com.NordeVo.Calls.Dto.VehicleType)12; break;
                            case 13: val = (global::Com.NordeVo.Calls.Dto.VehicleType)13; break;
                            case 14: val = (global::Com.NordeVo.Calls.Dto.VehicleType)14; break;
                            case 15: val = (global::Com.NordeVo.Calls.Dto.VehicleType)15; break;
                            case 16: val = (global::Com.NordeVo.Calls.Dto.VehicleType)16; break;
                            case 17: val = (global::Com.NordeVo.Calls.Dto.VehicleType)17; break;
                            default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.VehicleType), raw); break;
                        }
                        instance.type = val;
                    }
                    break;
                case 2:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.Vehicle(); ProtoReader.NoteObject(instance, source); }
                    {
                        // tmpVal keeps the list the instance already had. Entries are appended to
                        // that list, so reading into a pre-filled Vehicle adds to its levels
                        // instead of replacing them.
                        List<global::Com.NordeVo.Calls.Dto.VehicleLevel> val = instance.levels, tmpVal = val;
                        if(val == null) val = new List<global::Com.NordeVo.Calls.Dto.VehicleLevel>();
                        // The current field number is saved so that TryReadFieldHeader can go on
                        // reading consecutive field-2 entries within this loop. A field-2 entry
                        // that comes later, after other fields, re-enters this case and appends to
                        // the same list.
                        fieldNumber = source.FieldNumber;
                        do {
                            // Passing null lets the VehicleLevel overload create a fresh object
                            // for each entry.
                            global::Com.NordeVo.Calls.Dto.VehicleLevel newItem = default(global::Com.NordeVo.Calls.Dto.VehicleLevel);
                            SubItemToken sub = ProtoReader.StartSubItem(source);
                            newItem = Read(newItem, source);
                            ProtoReader.EndSubItem(sub, source);
                            val.Add(newItem);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // The list is stored back only if a new one was made here. If levels was
                        // null and two entries arrive, a new two-item list is assigned. If it
                        // already held one item, that list grows to three and no assignment
                        // happens.
                        tmpVal = ReferenceEquals(tmpVal, val) ? null : val;
                        if(tmpVal != null) instance.levels = tmpVal;
                    }
                    break;
                case 3:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.Vehicle(); ProtoReader.NoteObject(instance, source); }
                    // A repeated field 3 overwrites the flag, so the last value read is kept.
                    instance.max_count_rv_depend = source.ReadBoolean();
                    break;
                default:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.Vehicle(); ProtoReader.NoteObject(instance, source); }
                    // Unknown field numbers are skipped, so data carrying extra fields still reads
                    // without failing.
                    source.SkipField();
                    break;
            }
        }
        // An empty message still yields a new Vehicle with constructor defaults, never null.
        if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.Vehicle(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }

    private static global::Com.NordeVo.Calls.Dto.HqDb Read(global::Com.NordeVo.Calls.Dto.HqDb instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
                    {
                        // Vehicles use the same append pattern as levels. Entries merge into an
                        // existing list, and a new list is assigned only when vehicles was null.
                        List<global::Com.NordeVo.Calls.Dto.Vehicle> val = instance.vehicles, tmpVal = val;
                        if(val == null) val = new List<global::Com.NordeVo.Calls.Dto.Vehicle>();
                        fieldNumber = source.FieldNumber;
                        do {
                            // Each entry starts from null, so the Vehicle overload builds a
                            // separate Vehicle for every length-delimited field-1 item.
                            global::Com.NordeVo.Calls.Dto.Vehicle newItem = default(global::Com.NordeVo.Calls.Dto.Vehicle);
                            SubItemToken sub = ProtoReader.StartSubItem(source);
                            newItem = Read(newItem, source);
                            ProtoReader.EndSubItem(sub, source);
                            val.Add(newItem);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // A reference comparison decides whether the list is new. Only a newly
                        // created list is written back to the instance.
                        tmpVal = ReferenceEquals(tmpVal, val) ? null : val;
                        if(tmpVal != null) instance.vehicles = tmpVal;
                    }
                    break;
                case 2:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
                    {
                        // Categories are read the same way under field 2, through the VehicleCateg
                        // overload.
                        List<global::Com.NordeVo.Calls.Dto.VehicleCateg> val = instance.categs, tmpVal = val;
                        if(val == null) val = new List<global::Com.NordeVo.Calls.Dto.VehicleCateg>();
                        fieldNumber = source.FieldNumber;
                        do {
                            global::Com.NordeVo.Calls.Dto.VehicleCateg newItem = default(global::Com.NordeVo.Calls.Dto.VehicleCateg);
                            SubItemToken sub = ProtoReader.StartSubItem(source);
                            newItem = Read(newItem, source);
                            ProtoReader.EndSubItem(sub, source);
                            val.Add(newItem);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        tmpVal = ReferenceEquals(tmpVal, val) ? null : val;
                        if(tmpVal != null) instance.categs = tmpVal;
                    }
                    break;
                case 3:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
                    // The varint is read back as a 32-bit signed value, matching WriteInt32 on the
                    // write side.
                    instance.version = source.ReadInt32();
                    break;
                case 4:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
                    // The value comes back from the 8-byte field written by WriteDouble. A
                    // repeated field 4 keeps the last value read.
                    instance.upgrade_refund_coeff = source.ReadDouble();
                    break;
                default:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    break;
            }
        }
        // Input with no fields still returns a new HqDb rather than null.
        if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.HqDb(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }

    private static global::Com.NordeVo.Calls.Dto.LocalUserData Read(global::Com.NordeVo.Calls.Dto.LocalUserData instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.LocalUserData(); ProtoReader.NoteObject(instance, source); }
                    // The existing backup is passed in, so a second field-1 entry merges into the
                    // same UserBackup object instead of replacing it.
                    global::Com.NordeVo.Calls.Dto.UserBackup val = instance.backup;
                    SubItemToken sub = ProtoReader.StartSubItem(source);
                    val = Read(val, source);
                    ProtoReader.EndSubItem(sub, source);
                    // A backup is assigned only when the nested read returned one, so a null
                    // result never clears an existing backup.
                    if(val != null) instance.backup = val;
                    break;
                case 2:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.LocalUserData(); ProtoReader.NoteObject(instance, source); }
                    // A repeated field 2 overwrites the flag, so the last value read is kept.
                    instance.saved_on_server = source.ReadBoolean();
                    break;
                default:
                    if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.LocalUserData(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty message yields a new LocalUserData whose fields hold constructor defaults.
        if(instance == null) { instance = new global::Com.NordeVo.Calls.Dto.LocalUserData(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
}
