/*
 * Converts call request and response messages to and from the protobuf wire format, with one
 * static Write and one static Read per message type, all inside a partial TypeModel. Each Write
 * first rejects any instance whose runtime type is not exactly the declared type. It then emits
 * fields in ascending field-number order, scalars as varints and nested messages as
 * length-delimited sub-items framed by StartSubItem and EndSubItem. Each Read loops over field
 * headers until ReadFieldHeader returns zero, creates its object lazily and registers it with
 * NoteObject, then fills known fields and skips unknown ones. Nested messages and list elements go
 * through the matching Read or Write overload for their type, so the overloads recurse over one
 * shared reader or writer.
 */
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a message that has no known fields, so every field in the stream is skipped and the
    /// result only ever holds default state. A non-null instance is returned as is, which lets a
    /// caller merge into an existing object; a null instance leads to a new object.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOSyncInventory Read(global::Com.NordeVo.Calls.Dto.CAOSyncInventory
         instance, global::ProtoBuf.ProtoReader source)
    {
        // num holds the field number of the header just read; the wire type from that header stays
        // inside the reader, where SkipField uses it.
        int num;
        // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
        // the loop; a positive value is the field number just read.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // The object is created only once a field is actually seen, so an empty payload falls
            // through to the fallback below instead.
            if (instance == null)
            {
                instance = new global::Com.NordeVo.Calls.Dto.CAOSyncInventory();
                // NoteObject registers the fresh object with the reader right after construction,
                // before any of its content is read.
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            switch (num)
            {
                default:
                    // Every field number lands here, so unknown data is consumed and dropped
                    // rather than stopping the read; SkipField uses the header's wire type to know
                    // how many bytes to pass over.
                    source.SkipField();
                    break;
            }
        }
        // Reached when the stream held no fields at all, for example a zero-length payload: the
        // loop body never ran, so without this block the method would return null instead of an
        // empty message.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOSyncInventory();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes nothing beyond the type check because the message has no fields; its encoding is zero
    /// bytes, which the matching Read turns back into a new empty object.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete instance, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type may be written, and ThrowUnexpectedSubtype raises for a derived
        // instance whose extra data this method would not emit. The GetType call also means
        // instance must not be null.
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete), instance.GetType());
        }
    }

    /// <summary>
    /// Same shape as the other field-less readers: any fields found are skipped and an object is
    /// returned even for an empty stream.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete Read(global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            switch (num)
            {
                default:
                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Field-less response: only the exact-type check runs, and the encoded body is empty.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete), instance.GetType());
        }
    }

    private static global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete Read(global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            switch (num)
            {
                default:
                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Encodes the request as two varint fields and always writes both, even when a value is zero.
    /// For example central_sector_id 7 and radius 2 produce the bytes 0x08 0x07 0x10 0x02, where
    /// 0x08 is field 1 with wire type 0 and 0x10 is field 2 with wire type 0.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetSectors instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetSectors))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetSectors), instance.GetType());
        }
        {
            // As with protobuf int64 varints, a negative id is sign-extended and takes ten bytes,
            // since no zig-zag encoding is applied.
            long num = instance.central_sector_id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        }
        {
            // The reader below pairs field 2 with ReadInt32, so the write and read sides of radius
            // must be changed together.
            int num = instance.radius;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
    }

    /// <summary>
    /// Decodes fields 1 and 2 in whatever order they arrive; a field repeated in the stream
    /// overwrites the earlier value, so the last occurrence wins. Fields absent from the stream
    /// keep the value already on a passed-in instance, or the constructor's value on a new one.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAIGetSectors Read(global::Com.NordeVo.Calls.Dto.CAIGetSectors
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // Each case repeats the lazy creation because any case may be the first
                        // field seen.
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadInt64 matches the WriteInt64 used for field 1 in Write; the value
                        // read replaces whatever the instance held.
                        long val = source.ReadInt64();
                        instance.central_sector_id = val;
                    }
                    break;
                case 2:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int val = source.ReadInt32();
                        instance.radius = val;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Unknown fields still cause an object to be created, so a payload with
                        // only unrecognised fields yields an empty request rather than null.
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectors();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes each list element as its own field-1 record with a length prefix rather than as one
    /// packed block, because the elements are messages. A list of three sectors gives three
    /// consecutive field-1 records; a null list and an empty list both write nothing, so the reader
    /// cannot tell them apart.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetSectors instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetSectors))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetSectors), instance.GetType());
        }
        if (instance.sectors != null)
        {
            List<global::Com.NordeVo.Calls.Dto.Sector> vals = instance.sectors;
            foreach (global::Com.NordeVo.Calls.Dto.Sector val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem reserves the length prefix and EndSubItem fills it once the nested
                // Write has run, so the nested Write must sit between these two calls.
                global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);
            }
        }
    }

    /// <summary>
    /// Rebuilds the sectors list from repeated field-1 records. Elements are appended, so when
    /// instance already holds a list the decoded sectors are added after the existing ones rather
    /// than replacing them.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOGetSectors Read(global::Com.NordeVo.Calls.Dto.CAOGetSectors
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        global::Com.NordeVo.Calls.Dto.Sector val;
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }

                        // oldList keeps the reference seen on entry, so the property is assigned
                        // only when a new list had to be created.
                        List<global::Com.NordeVo.Calls.Dto.Sector> valList = instance.sectors;
                        List<global::Com.NordeVo.Calls.Dto.Sector> oldList = valList;
                        if (valList == null) valList = new List<global::Com.NordeVo.Calls.Dto.Sector>();
                        // FieldNumber is captured so the do-while below can keep consuming records
                        // of this same field without going back through the outer switch.
                        int _currentField = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken subToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each element is read into a fresh object by passing null, so
                            // elements never merge into one another.
                            val = Read((global::Com.NordeVo.Calls.Dto.Sector)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subToken, source);
                            // Elements are appended in stream order, so the decoded list keeps the
                            // order in which Write emitted them.
                            valList.Add(val);
                        } while (source.TryReadFieldHeader(_currentField));
                        if (!ReferenceEquals(oldList, valList))
                            instance.sectors = valList;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        // Covers the empty payload: sectors is never assigned on this path, so it holds whatever
        // the constructor sets.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectors();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Field-less request: only the exact-type check runs.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetMySectors instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetMySectors))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetMySectors), instance.GetType());
        }
    }

    private static global::Com.NordeVo.Calls.Dto.CAIGetMySectors Read(global::Com.NordeVo.Calls.Dto.CAIGetMySectors
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new global::Com.NordeVo.Calls.Dto.CAIGetMySectors();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            switch (num)
            {
                default:
                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetMySectors();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes two independent repeated fields, sectors under field 1 and fights_history under field
    /// 2, with all sectors before any fights. Each list is skipped when null, and every element
    /// goes out as its own length-delimited record.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetMySectors instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetMySectors))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetMySectors), instance.GetType());
        }
        if (instance.sectors != null)
        {
            List<global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight> vals = instance.sectors;
            foreach (global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);
            }
        }
        // fights_history follows the whole sectors list; the reader does not rely on that order,
        // since it handles either field whenever its header appears.
        if (instance.fights_history != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FactionFightLight> vals = instance.fights_history;
            foreach (global::Com.NordeVo.Calls.Dto.FactionFightLight val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);
            }
        }
    }

    /// <summary>
    /// Fills two lists from fields 1 and 2, appending to any lists already on instance. Each case
    /// gathers one consecutive run, so a stream ordered 1, 2, 1 still puts both sectors into
    /// sectors and the single fight into fights_history, each list in stream order.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOGetMySectors Read(global::Com.NordeVo.Calls.Dto.CAOGetMySectors
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight val;
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetMySectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }

                        List<global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight> valList = instance.sectors;
                        List<global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight> oldList = valList;
                        if (valList == null) valList = new List<global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight>();
                        // The captured field number keeps this inner loop on sectors records only;
                        // a field-2 header ends it and is handled by the next case.
                        int _currentField = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken subToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            val = Read((global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subToken, source);
                            valList.Add(val);
                        } while (source.TryReadFieldHeader(_currentField));
                        if (!ReferenceEquals(oldList, valList))
                            instance.sectors = valList;
                    }
                    break;
                case 2:
                    {
                        global::Com.NordeVo.Calls.Dto.FactionFightLight val;
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetMySectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }

                        List<global::Com.NordeVo.Calls.Dto.FactionFightLight> valList = instance.fights_history;
                        List<global::Com.NordeVo.Calls.Dto.FactionFightLight> oldList = valList;
                        if (valList == null) valList = new List<global::Com.NordeVo.Calls.Dto.FactionFightLight>();
                        // Same run-gathering as for field 1, but bound to field 2 and appending to
                        // fights_history.
                        int _currentField = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken subToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The element type is FactionFightLight, unlike the FactionFightFull
                            // list in the history response, so the overload chosen by this cast
                            // decides the element layout.
                            val = Read((global::Com.NordeVo.Calls.Dto.FactionFightLight)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subToken, source);
                            valList.Add(val);
                        } while (source.TryReadFieldHeader(_currentField));
                        if (!ReferenceEquals(oldList, valList))
                            instance.fights_history = valList;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetMySectors();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetMySectors();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Sends a single sector id as a varint on field 1; it is written even when zero, so the reader
    /// always sees the field.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails), instance.GetType());
        }
        {
            long num = instance.sector_id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        }
    }

    /// <summary>
    /// A repeated field 1 keeps only the last value read; any other field is skipped.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails Read(global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The id is written with WriteInt64, so ReadInt64 is its matching decoder.
                        long val = source.ReadInt64();
                        instance.sector_id = val;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes the nested sector as one length-delimited field 1 when present; a null sector writes
    /// nothing, which leaves the reader's instance.sector untouched.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails), instance.GetType());
        }
        if (instance.sector != null)
        {
            global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull sector = instance.sector;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(sector, dest);
            Write(sector, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);

        }
    }

    /// <summary>
    /// Decodes the optional nested sector. If instance already holds a sector, that object is
    /// passed to Read so incoming fields are merged into it instead of replacing it.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails Read(global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // StartSubItem reads the length prefix and limits the nested Read to those
                        // bytes; EndSubItem restores the outer message's bounds so reading resumes
                        // after the nested bytes.
                        global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull sector = instance.sector;
                        // The existing sector, possibly null, goes in as the merge target; if
                        // field 1 appears twice, the second occurrence is merged into the object
                        // made by the first.
                        global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull x = Read(sector, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(st, source);
                        // The object cast makes this a plain reference test, so the property is
                        // assigned only when the nested Read returned an object; a null result
                        // leaves the current sector in place.
                        var y = x as global::System.Object;
                        if (y != null)
                            instance.sector = x;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Field-less request: only the exact-type check runs, and the body is empty.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory), instance.GetType());
        }
    }

    private static global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory Read(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            switch (num)
            {
                default:
                    source.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes the history list as repeated field-1 records of FactionFightFull, one
    /// length-delimited record per element, in list order.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory), instance.GetType());
        }
        if (instance.fights_history != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FactionFightFull> vals = instance.fights_history;
            foreach (global::Com.NordeVo.Calls.Dto.FactionFightFull val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                // The FactionFightFull overload writes the element body, and the surrounding
                // sub-item calls supply its length.
                Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);
            }
        }
    }

    /// <summary>
    /// Gathers the history list, appending to one already on instance. The list is created only
    /// when at least one field-1 record is found, so a payload without any leaves fights_history as
    /// it was.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory Read(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        global::Com.NordeVo.Calls.Dto.FactionFightFull val;
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }

                        List<global::Com.NordeVo.Calls.Dto.FactionFightFull> valList = instance.fights_history;
                        List<global::Com.NordeVo.Calls.Dto.FactionFightFull> oldList = valList;
                        if (valList == null) valList = new List<global::Com.NordeVo.Calls.Dto.FactionFightFull>();
                        int _currentField = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken subToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each history entry is decoded into its own new object, so no entry
                            // shares state with another.
                            val = Read((global::Com.NordeVo.Calls.Dto.FactionFightFull)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subToken, source);
                            valList.Add(val);
                        } while (source.TryReadFieldHeader(_currentField));
                        if (!ReferenceEquals(oldList, valList))
                            instance.fights_history = valList;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes sector_id on field 1 and fight_uuid on field 2, both as int64 varints and both always
    /// present. For sector_id 3 and fight_uuid 10 the bytes are 0x08 0x03 0x10 0x0A.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult), instance.GetType());
        }
        {
            long num = instance.sector_id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        }
        {
            long num = instance.fight_uuid;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        }
    }

    /// <summary>
    /// Reads the two ids back. Field numbers map to properties through the case labels, so
    /// renumbering the writer's fields without changing these cases would put each id into the
    /// other property.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult Read(global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        long val = source.ReadInt64();
                        instance.sector_id = val;
                    }
                    break;
                case 2:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        long val = source.ReadInt64();
                        // The uuid is decoded with ReadInt64 to match the WriteInt64 on field 2,
                        // and a later field-2 record overwrites it.
                        instance.fight_uuid = val;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes the nested fight result on field 1 only when it is set; its bytes come from the
    /// FactionFightFull Write overload, wrapped in a length prefix.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult), instance.GetType());
        }
        if (instance.fight_result != null)
        {
            global::Com.NordeVo.Calls.Dto.FactionFightFull fight_result = instance.fight_result;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoWriter.StartSubItem(fight_result, dest);
            Write(fight_result, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(st, dest);

        }
    }

    /// <summary>
    /// Works like the sector-details reader: the existing fight_result is the merge target, a
    /// repeated field 1 merges into the same object, and a null result from the nested Read does
    /// not clear the property.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult Read(global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult
     instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        global::ProtoBuf.SubItemToken st = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.FactionFightFull fight_result = instance.fight_result;
                        // Passing the current fight_result lets the nested Read fill an existing
                        // object; when it is null the nested Read supplies the object.
                        global::Com.NordeVo.Calls.Dto.FactionFightFull x = Read(fight_result, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(st, source);
                        var y = x as global::System.Object;
                        if (y != null)
                            instance.fight_result = x;
                    }
                    break;
                default:
                    {
                        if (instance == null)
                        {
                            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                    }
                    break;
            }
        }
        // With no fields in the stream this returns a new response whose fight_result is never
        // assigned here, so it holds whatever the constructor sets.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
}
