/*
 * Converts Fight and ConversionDb objects to and from protobuf-net's wire format, one field at a
 * time, without reflection. Each Write emits fields in ascending field-number order. Nested
 * messages are wrapped in a length-delimited sub-item and handed to the matching Write or Read
 * overload for FighterState, FightTurn or ConversionSubDb. Read pulls field headers until its
 * message ends and dispatches on the number. It creates the target only when needed, appends
 * repeated elements to any lists already present, and skips field numbers it does not recognise.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer : TypeModel
{

    /// <summary>
    /// Serializes one Fight into dest. The scalars opponent_wins, time and territory_id are written
    /// on every call, even when they hold false or 0. The six list members are each written as one
    /// header and value per element, so a null list and an empty list look identical on the wire.
    /// The instance must not be null, because GetType is called on it first.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.Fight instance, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = instance.GetType();
        // Only an exact Fight is accepted, since this method writes only Fight's own members. An
        // instance of a derived class makes ThrowUnexpectedSubtype raise an exception instead of
        // writing a partial message.
        if (type != typeof(Com.NordeVo.Calls.Dto.Fight)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.Fight), type);
        bool val = instance.opponent_wins;
        // The header must precede the value. A bool goes out as a varint of 0 or 1 under field 1.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        // Repeated fields are not packed: every element gets its own field-2 header. For example,
        // three FighterState entries in me_start produce three separate field-2 records in list
        // order.
        if(instance.me_start != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FighterState subval in instance.me_start)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                // StartSubItem and EndSubItem bracket the nested message so its length can be
                // recorded. The token from StartSubItem must be passed back to EndSubItem, and the
                // nested Write must run between the two calls, or the framing is wrong.
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // Same per-element layout as me_start, here for opp_start under field 3.
        if(instance.opp_start != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FighterState subval in instance.opp_start)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // me_end is written under field 4, with the same framing as the start lists.
        if(instance.me_end != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FighterState subval in instance.me_end)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // opp_end is written under field 5.
        if(instance.opp_end != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FighterState subval in instance.opp_end)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // time and territory_id are written as plain varint Int64, fields 6 and 7. A negative
        // value still round-trips, but it occupies ten bytes because the varint is sign-extended.
        long val0 = instance.@time;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(val0, dest);
        long val1 = instance.territory_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(val1, dest);
        // turns and attack_order both hold FightTurn messages. They are kept apart only by their
        // field numbers, 8 and 9.
        if(instance.turns != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FightTurn subval in instance.turns)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // attack_order is written last, under field 9, with the same sub-item framing as turns.
        if(instance.attack_order != null)
        {
            foreach(Com.NordeVo.Calls.Dto.FightTurn subval in instance.attack_order)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Fills a Fight from source and returns it. If instance is non-null, fields are merged into
    /// it: scalars are overwritten, and list elements are appended to whatever the lists already
    /// contain. If instance is null, a new Fight is created at the first header or after the loop,
    /// so the result is never null.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.Fight Read(Com.NordeVo.Calls.Dto.Fight instance, ProtoBuf.ProtoReader source)
    {
        int num;
        // A return of zero means the current message or sub-item has no more fields, which ends
        // the loop.
        while((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 1:
                // Each case creates the Fight on demand and registers it with the reader via
                // NoteObject before assigning anything. When a field number repeats, the value
                // read last overwrites earlier ones.
                if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                bool val = source.ReadBoolean();
                instance.opponent_wins = val;
                break;
            case 2:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // dummyList remembers the list that was already on the instance. A fresh list
                    // is allocated only when the member was null.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> list = instance.me_start;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState>();
                    // The field number is saved before the loop because reading nested items moves
                    // the reader on. TryReadFieldHeader needs the original number to recognise
                    // further elements of this same field.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes the nested Read build a fresh FighterState for each
                        // element, so no element object is reused.
                        Com.NordeVo.Calls.Dto.FighterState newItem = Read((Com.NordeVo.Calls.Dto.FighterState)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    // If the list was the existing one, the elements were added to it in place and
                    // nothing needs reassigning. Only a newly allocated list is stored. Example:
                    // with me_start null and two field-2 records, a new two-element list is
                    // assigned. With an existing one-element list, that list grows to three and
                    // the member is left as it was.
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.me_start = list;
                }
                break;
            case 3:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // Same merge-or-allocate steps as case 2, targeting opp_start.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> list = instance.opp_start;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.FighterState newItem = Read((Com.NordeVo.Calls.Dto.FighterState)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.opp_start = list;
                }
                break;
            case 4:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // Same steps for me_end, field 4.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> list = instance.me_end;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.FighterState newItem = Read((Com.NordeVo.Calls.Dto.FighterState)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.me_end = list;
                }
                break;
            case 5:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // Same steps for opp_end, field 5.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> list = instance.opp_end;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FighterState> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.FighterState newItem = Read((Com.NordeVo.Calls.Dto.FighterState)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.opp_end = list;
                }
                break;
            case 6:
                if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                // The value is read as a varint Int64, matching how Write emits time.
                long val0 = source.ReadInt64();
                instance.@time = val0;
                break;
            case 7:
                if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                // territory_id is read the same way as time.
                long val1 = source.ReadInt64();
                instance.territory_id = val1;
                break;
            case 8:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // Same list handling as the FighterState cases, but elements are built by the
                    // FightTurn overload of Read.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> list = instance.turns;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.FightTurn newItem = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.FightTurn)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.turns = list;
                }
                break;
            case 9:
                {
                    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                    // attack_order is rebuilt exactly like turns, only under field 9.
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> list = instance.attack_order;
                    System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> dummyList = list;
                    if(list == null) list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn>();
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<Com.NordeVo.Calls.Dto.FightTurn> subValue = list;
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        Com.NordeVo.Calls.Dto.FightTurn newItem = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.FightTurn)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subValue.Add(newItem);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(dummyList, list))
                    {
                        list = null;
                    }
                    if (list != null) instance.attack_order = list;
                }
                break;
            default:
                // An unrecognised field number still causes the Fight to be created. SkipField
                // then consumes the value according to its wire type, so the next header is read
                // from the correct position.
                if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
                source.SkipField();
                break;
            }
        }
        // With an empty message the loop body never runs. This line then guarantees that a new,
        // default Fight is returned instead of null.
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new Com.NordeVo.Calls.Dto.Fight(), source);
        return instance;
    }
    /// <summary>
    /// Serializes one ConversionDb into dest. version is always written as field 1. Seventeen int
    /// lists follow as fields 2 through 18, and scout_tc_by_rv_level comes last as field 19. The
    /// same exact-type check and non-null precondition apply as for Fight.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.ConversionDb instance, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = instance.GetType();
        if (type != typeof(Com.NordeVo.Calls.Dto.ConversionDb)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.ConversionDb), type);
        int val = instance.version;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        // Int32 values go out as varints. A negative number is sign-extended and takes ten bytes.
        ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        // Each int element gets its own field-2 header, unpacked. For example, scout_distance [5,
        // 10] writes two field-2 varints, 5 then 10. If the list is null or empty, nothing is
        // written.
        if(instance.scout_distance != null)
        {
            foreach(int subval in instance.scout_distance)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        // Each int list from here to field 18 follows the pattern of scout_distance, differing
        // only in the member read and the field number.
        if(instance.scout_duration_seconds != null)
        {
            foreach(int subval in instance.scout_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.scout_sc != null)
        {
            foreach(int subval in instance.scout_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.scout_tc != null)
        {
            foreach(int subval in instance.scout_tc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.send_troops_distance != null)
        {
            foreach(int subval in instance.send_troops_distance)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.send_troops_duration_seconds != null)
        {
            foreach(int subval in instance.send_troops_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.send_troops_sc != null)
        {
            foreach(int subval in instance.send_troops_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.tasks_list_duration_seconds != null)
        {
            foreach(int subval in instance.tasks_list_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.tasks_list_sc != null)
        {
            foreach(int subval in instance.tasks_list_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.timed_task_duration_seconds != null)
        {
            foreach(int subval in instance.timed_task_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.timed_task_sc != null)
        {
            foreach(int subval in instance.timed_task_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.building_upgrade_duration_seconds != null)
        {
            foreach(int subval in instance.building_upgrade_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.building_upgrade_sc != null)
        {
            foreach(int subval in instance.building_upgrade_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.vehicle_upgrade_duration_seconds != null)
        {
            foreach(int subval in instance.vehicle_upgrade_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.vehicle_upgrade_sc != null)
        {
            foreach(int subval in instance.vehicle_upgrade_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.troop_upgrade_duration_seconds != null)
        {
            foreach(int subval in instance.troop_upgrade_duration_seconds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        if(instance.troop_upgrade_sc != null)
        {
            foreach(int subval in instance.troop_upgrade_sc)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(subval, dest);
            }
        }
        // The ConversionSubDb elements are nested messages. Each one is framed as a
        // length-delimited sub-item under field 19 and written by its own overload.
        if(instance.scout_tc_by_rv_level != null)
        {
            foreach(Com.NordeVo.Calls.Dto.ConversionSubDb subval in instance.scout_tc_by_rv_level)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, dest);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subval, dest);
                ProtoSerializer.Write(subval, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
}
