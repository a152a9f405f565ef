/*
 * Hand-written protobuf-net serialization for the TroopDb, BuildingDb and VehicleCateg messages
 * and the VehicleCategType enum, as overloads on a TypeModel subclass. Each Read loops over field
 * headers until the reader reports the end of the current message. It creates the target object
 * lazily, dispatches on the field number, and skips any field it does not recognise. Nested
 * messages are bracketed by StartSubItem/EndSubItem and handed to the matching Read or Write
 * overload of this class. Enum values are mapped one by one, and any value outside the listed
 * range raises an enum exception instead of being written or returned.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Reads a TroopDb, merging into instance when one is passed, else building a new one. Fields 1
    /// (troops) and 3 (zombies) are repeated Troop sub-messages and field 7 (bosses) is repeated
    /// ZombieBoss. Field 2 is an int32 version and fields 4 to 6 are doubles. The result is never
    /// null, even for an empty message.
    /// </summary>
    private static TroopDb Read(TroopDb instance, ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 when the current message or sub-item is exhausted, which ends
        // the loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // The object is created on the first field seen. NoteObject registers the
                        // new object with the reader before any of its fields are filled.
                        if (instance == null)
                        {
                            TroopDb obj = new TroopDb();
                            ProtoReader.NoteObject(obj, source);
                            instance = obj;
                        }

                        // An existing list is appended to rather than replaced, so reading into a
                        // populated instance adds troops after the ones already there.
                        var troops = instance.troops;
                        var orig = troops;
                        if (troops == null)
                        {
                            troops = new List<Troop>();
                        }

                        // The field number is kept so the do/while consumes every consecutive
                        // entry of this field in one pass. TryReadFieldHeader only advances when
                        // the next header matches; for headers 1,1,1,2 three troops are added here
                        // and field 2 is handled on the next loop iteration.
                        int num2 = source.FieldNumber;
                        do
                        {
                            List<Troop> list = troops;
                            // The token bounds the length-delimited Troop. Passing null makes the
                            // nested Read create a fresh Troop for each entry.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            Troop item = Read((Troop)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num2));
                        // orig ends up non-null only when a new list was created here, so the
                        // field is assigned only then. An existing list was filled in place and
                        // needs no write-back.
                        if ((object)orig != troops)
                        {
                            orig = troops;
                        }
                        else
                        {
                            orig = null;
                        }

                        if (orig != null)
                        {
                            instance.troops = orig;
                        }

                        continue;
                    }

                case 2:
                    {
                        if (instance == null)
                        {
                            TroopDb obj2 = new TroopDb();
                            ProtoReader.NoteObject(obj2, source);
                            instance = obj2;
                        }

                        int version = source.ReadInt32();
                        instance.version = version;
                        continue;
                    }

                case 3:
                    {
                        if (instance == null)
                        {
                            TroopDb obj3 = new TroopDb();
                            ProtoReader.NoteObject(obj3, source);
                            instance = obj3;
                        }

                        // Same merge pattern as troops: zombies already present are kept and the
                        // new entries are appended.
                        var zombies = instance.zombies;
                        var orig2 = zombies;
                        if (zombies == null)
                        {
                            zombies = new List<Troop>();
                        }

                        int num3 = source.FieldNumber;
                        do
                        {
                            List<Troop> list2 = zombies;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            Troop item2 = Read((Troop)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(item2);
                        }
                        while (source.TryReadFieldHeader(num3));
                        if ((object)orig2 != zombies)
                        {
                            orig2 = zombies;
                        }
                        else
                        {
                            orig2 = null;
                        }

                        if (orig2 != null)
                        {
                            instance.zombies = orig2;
                        }

                        continue;
                    }

                case 4:
                    {
                        if (instance == null)
                        {
                            TroopDb obj4 = new TroopDb();
                            ProtoReader.NoteObject(obj4, source);
                            instance = obj4;
                        }

                        // Fields 4 to 6 are doubles, and each simply overwrites the current value
                        // of its coefficient.
                        double recruited_refund_coeff = source.ReadDouble();
                        instance.recruited_refund_coeff = recruited_refund_coeff;
                        continue;
                    }

                case 5:
                    {
                        if (instance == null)
                        {
                            TroopDb obj5 = new TroopDb();
                            ProtoReader.NoteObject(obj5, source);
                            instance = obj5;
                        }

                        double traveling_refund_coeff = source.ReadDouble();
                        instance.traveling_refund_coeff = traveling_refund_coeff;
                        continue;
                    }

                case 6:
                    {
                        if (instance == null)
                        {
                            TroopDb obj6 = new TroopDb();
                            ProtoReader.NoteObject(obj6, source);
                            instance = obj6;
                        }

                        double upgrade_refund_coeff = source.ReadDouble();
                        instance.upgrade_refund_coeff = upgrade_refund_coeff;
                        continue;
                    }

                case 7:
                    {
                        if (instance == null)
                        {
                            TroopDb obj7 = new TroopDb();
                            ProtoReader.NoteObject(obj7, source);
                            instance = obj7;
                        }

                        // Bosses follow the same append-and-assign-back pattern, but the elements
                        // are ZombieBoss sub-messages.
                        var bosses = instance.bosses;
                        var orig3 = bosses;
                        if (bosses == null)
                        {
                            bosses = new List<ZombieBoss>();
                        }

                        int num4 = source.FieldNumber;
                        do
                        {
                            List<ZombieBoss> list3 = bosses;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            ZombieBoss item3 = Read((ZombieBoss)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list3.Add(item3);
                        }
                        while (source.TryReadFieldHeader(num4));
                        if ((object)orig3 != bosses)
                        {
                            orig3 = bosses;
                        }
                        else
                        {
                            orig3 = null;
                        }

                        if (orig3 != null)
                        {
                            instance.bosses = orig3;
                        }

                        continue;
                    }
            }

            // Reached only for field numbers with no case, because every handled case ends in
            // continue. The instance is still created so that a message of unknown fields alone
            // yields an object.
            if (instance == null)
            {
                TroopDb obj8 = new TroopDb();
                ProtoReader.NoteObject(obj8, source);
                instance = obj8;
            }

            // Discards the unrecognised field's payload according to its wire type, keeping the
            // reader aligned on the next header.
            source.SkipField();
        }

        // Covers an empty message, where the loop never runs, so callers always receive an
        // instance.
        if (instance == null)
        {
            TroopDb obj9 = new TroopDb();
            ProtoReader.NoteObject(obj9, source);
            instance = obj9;
        }

        return instance;
    }

    /// <summary>
    /// Writes a BuildingDb in ascending field order 1 to 9, the same numbering its Read expects.
    /// The exact-type check rejects subclasses, and because it calls GetType, instance must be
    /// non-null. Null lists write nothing. Version and the two refund coefficients are always
    /// written, even when zero. Fields 7 to 9 are omitted when zero; for example, max_attack_range
    /// 0 produces no field 9 bytes, and a reader then leaves that field at whatever value its
    /// target already holds.
    /// </summary>
    private static void Write(BuildingDb instance, ProtoWriter dest)
    {
        if (((object)instance).GetType() != typeof(BuildingDb))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(BuildingDb), ((object)instance).GetType());
        }

        {
            var levels = instance.levels;
            if (levels != null)
            {
                foreach (BuildingLevel item in levels)
                {
                    // Each level gets its own header with the length-delimited wire type, so the
                    // list is a run of repeated field-1 entries rather than one packed block.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }

            // Version is written unconditionally, so a zero version still appears on the wire as
            // field 2.
            int version = instance.version;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(version, dest);
            var favorites = instance.favorites;
            if (favorites != null)
            {
                foreach (FighterId item2 in favorites)
                {
                    // Favorites and worst are both repeated FighterId sub-messages, written as
                    // fields 3 and 4 in list order.
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }

            {
                var worst = instance.worst;
                if (worst != null)
                {
                    foreach (FighterId item3 in worst)
                    {
                        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(item3, dest);
                        Write(item3, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }

                double upgrade_refund_coeff = instance.upgrade_refund_coeff;
                // Fixed64 carries the double as its 8-byte IEEE value, matching ReadDouble on the
                // reading side.
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, dest);
                ProtoWriter.WriteDouble(upgrade_refund_coeff, dest);
                double scout_refund_coeff = instance.scout_refund_coeff;
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed64, dest);
                ProtoWriter.WriteDouble(scout_refund_coeff, dest);
                int secured_zone_visibility_range = instance.secured_zone_visibility_range;
                // Zero is treated as absent for fields 7 to 9, unlike the coefficients above,
                // which are emitted even at 0.0.
                if (secured_zone_visibility_range != 0)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(secured_zone_visibility_range, dest);
                }

                int scout_invisible_zone_duration_multiplier = instance.scout_invisible_zone_duration_multiplier;
                if (scout_invisible_zone_duration_multiplier != 0)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(scout_invisible_zone_duration_multiplier, dest);
                }

                int max_attack_range = instance.max_attack_range;
                if (max_attack_range != 0)
                {
                    ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(max_attack_range, dest);
                }
            }
        }
    }

    /// <summary>
    /// Reads a BuildingDb using the same lazy-create, merge-and-skip pattern as the TroopDb reader.
    /// Field 1 is repeated BuildingLevel, fields 3 and 4 are repeated FighterId, field 2 and fields
    /// 7 to 9 are int32, and fields 5 and 6 are doubles. Repeated fields append to existing lists,
    /// and scalars overwrite.
    /// </summary>
    private static BuildingDb Read(BuildingDb instance, ProtoReader source)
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
                            BuildingDb obj = new BuildingDb();
                            ProtoReader.NoteObject(obj, source);
                            instance = obj;
                        }

                        var levels = instance.levels;
                        var orig = levels;
                        if (levels == null)
                        {
                            levels = new List<BuildingLevel>();
                        }

                        // Consumes all adjacent entries of field 1 in one pass. A later,
                        // non-adjacent field-1 entry re-enters this case and appends to the same
                        // list.
                        int num2 = source.FieldNumber;
                        do
                        {
                            List<BuildingLevel> list = levels;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            BuildingLevel item = Read((BuildingLevel)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(num2));
                        // Assigns the list back only if it was created in this call; an existing
                        // list was already updated in place.
                        if ((object)orig != levels)
                        {
                            orig = levels;
                        }
                        else
                        {
                            orig = null;
                        }

                        if (orig != null)
                        {
                            instance.levels = orig;
                        }

                        continue;
                    }

                case 2:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj2 = new BuildingDb();
                            ProtoReader.NoteObject(obj2, source);
                            instance = obj2;
                        }

                        int version = source.ReadInt32();
                        instance.version = version;
                        continue;
                    }

                case 3:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj3 = new BuildingDb();
                            ProtoReader.NoteObject(obj3, source);
                            instance = obj3;
                        }

                        // Favorites and worst below share one element type but are kept apart
                        // solely by field number 3 versus 4.
                        var favorites = instance.favorites;
                        var orig2 = favorites;
                        if (favorites == null)
                        {
                            favorites = new List<FighterId>();
                        }

                        int num3 = source.FieldNumber;
                        do
                        {
                            List<FighterId> list2 = favorites;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            FighterId item2 = Read((FighterId)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(item2);
                        }
                        while (source.TryReadFieldHeader(num3));
                        if ((object)orig2 != favorites)
                        {
                            orig2 = favorites;
                        }
                        else
                        {
                            orig2 = null;
                        }

                        if (orig2 != null)
                        {
                            instance.favorites = orig2;
                        }

                        continue;
                    }

                case 4:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj4 = new BuildingDb();
                            ProtoReader.NoteObject(obj4, source);
                            instance = obj4;
                        }

                        var worst = instance.worst;
                        var orig3 = worst;
                        if (worst == null)
                        {
                            worst = new List<FighterId>();
                        }

                        int num4 = source.FieldNumber;
                        do
                        {
                            List<FighterId> list3 = worst;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            FighterId item3 = Read((FighterId)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list3.Add(item3);
                        }
                        while (source.TryReadFieldHeader(num4));
                        if ((object)orig3 != worst)
                        {
                            orig3 = worst;
                        }
                        else
                        {
                            orig3 = null;
                        }

                        if (orig3 != null)
                        {
                            instance.worst = orig3;
                        }

                        continue;
                    }

                case 5:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj5 = new BuildingDb();
                            ProtoReader.NoteObject(obj5, source);
                            instance = obj5;
                        }

                        double upgrade_refund_coeff = source.ReadDouble();
                        instance.upgrade_refund_coeff = upgrade_refund_coeff;
                        continue;
                    }

                case 6:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj6 = new BuildingDb();
                            ProtoReader.NoteObject(obj6, source);
                            instance = obj6;
                        }

                        double scout_refund_coeff = source.ReadDouble();
                        instance.scout_refund_coeff = scout_refund_coeff;
                        continue;
                    }

                case 7:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj7 = new BuildingDb();
                            ProtoReader.NoteObject(obj7, source);
                            instance = obj7;
                        }

                        // Fields 7 to 9 are set only when present on the wire. Since the writer
                        // omits zeros, an absent field leaves the instance's prior value
                        // untouched.
                        int secured_zone_visibility_range = source.ReadInt32();
                        instance.secured_zone_visibility_range = secured_zone_visibility_range;
                        continue;
                    }

                case 8:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj8 = new BuildingDb();
                            ProtoReader.NoteObject(obj8, source);
                            instance = obj8;
                        }

                        int scout_invisible_zone_duration_multiplier = source.ReadInt32();
                        instance.scout_invisible_zone_duration_multiplier = scout_invisible_zone_duration_multiplier;
                        continue;
                    }

                case 9:
                    {
                        if (instance == null)
                        {
                            BuildingDb obj9 = new BuildingDb();
                            ProtoReader.NoteObject(obj9, source);
                            instance = obj9;
                        }

                        int max_attack_range = source.ReadInt32();
                        instance.max_attack_range = max_attack_range;
                        continue;
                    }
            }

            // Unknown field numbers still force creation of the instance before the payload is
            // skipped.
            if (instance == null)
            {
                BuildingDb obj10 = new BuildingDb();
                ProtoReader.NoteObject(obj10, source);
                instance = obj10;
            }

            source.SkipField();
        }

        // An empty BuildingDb message yields a new default instance rather than null.
        if (instance == null)
        {
            BuildingDb obj11 = new BuildingDb();
            ProtoReader.NoteObject(obj11, source);
            instance = obj11;
        }

        return instance;
    }

    /// <summary>
    /// Writes a VehicleCategType as field 1 with the varint wire type. Only the values 1, 2 and 3
    /// are accepted; 0, which is the enum's default, or any other value reaches ThrowEnumException.
    /// </summary>
    private static void Write(VehicleCategType instance, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (instance)
        {
            case (VehicleCategType)1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case (VehicleCategType)2:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case (VehicleCategType)3:
                ProtoWriter.WriteInt32(3, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, instance);
                break;
        }
    }

    /// <summary>
    /// Reads a varint and maps 1, 2 and 3 onto the enum. Any other number, including 0, goes to
    /// ThrowEnumException with the offending value.
    /// </summary>
    private static VehicleCategType Read(VehicleCategType instance, ProtoReader source)
    {
        VehicleCategType result = default(VehicleCategType);
        int value = source.ReadInt32();
        switch (value)
        {
            case 1:
                result = (VehicleCategType)1;
                break;
            case 2:
                result = (VehicleCategType)2;
                break;
            case 3:
                result = (VehicleCategType)3;
                break;
            default:
                source.ThrowEnumException(typeof(VehicleCategType), value);
                break;
        }

        return result;
    }

    /// <summary>
    /// Writes a VehicleCateg: field 1 is the category enum, always written, field 2 is an optional
    /// Description sub-message, and field 3 is the repeated VehicleType list. Subclasses are
    /// rejected by the exact-type check, so instance must be non-null.
    /// </summary>
    private static void Write(VehicleCateg instance, ProtoWriter dest)
    {
        if (((object)instance).GetType() != typeof(VehicleCateg))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(VehicleCateg), ((object)instance).GetType());
        }

        VehicleCategType categ_type = instance.categ_type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Same 1 to 3 mapping as the standalone VehicleCategType writer, so an unset category (0)
        // fails here.
        switch (categ_type)
        {
            case (VehicleCategType)1:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case (VehicleCategType)2:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case (VehicleCategType)3:
                ProtoWriter.WriteInt32(3, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, categ_type);
                break;
        }

        Description desc = instance.desc;
        // A null description is simply omitted; there is no field 2 for it on the wire.
        if (desc != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(desc, dest);
            Write(desc, dest);
            ProtoWriter.EndSubItem(token, dest);
        }

        {
            var vehicles = instance.vehicles;
            if (vehicles != null)
            {
                foreach (VehicleType item in vehicles)
                {
                    // Each vehicle value carries its own field-3 header, so the list is written
                    // unpacked: for [2, 5] the output is header 3, varint 2, header 3, varint 5.
                    // An empty or null list writes no field 3.
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                    switch (item)
                    {
                        case (VehicleType)1:
                            ProtoWriter.WriteInt32(1, dest);
                            break;
                        case (VehicleType)2:
                            ProtoWriter.WriteInt32(2, dest);
                            break;
                        case (VehicleType)3:
                            ProtoWriter.WriteInt32(3, dest);
                            break;
                        case (VehicleType)4:
                            ProtoWriter.WriteInt32(4, dest);
                            break;
                        case (VehicleType)5:
                            ProtoWriter.WriteInt32(5, dest);
                            break;
                        case (VehicleType)6:
                            ProtoWriter.WriteInt32(6, dest);
                            break;
                        case (VehicleType)7:
                            ProtoWriter.WriteInt32(7, dest);
                            break;
                        case (VehicleType)8:
                            ProtoWriter.WriteInt32(8, dest);
                            break;
                        case (VehicleType)9:
                            ProtoWriter.WriteInt32(9, dest);
                            break;
                        case (VehicleType)10:
                            ProtoWriter.WriteInt32(10, dest);
                            break;
                        case (VehicleType)11:
                            ProtoWriter.WriteInt32(11, dest);
                            break;
                        case (VehicleType)12:
                            ProtoWriter.WriteInt32(12, dest);
                            break;
                        case (VehicleType)13:
                            ProtoWriter.WriteInt32(13, dest);
                            break;
                        case (VehicleType)14:
                            ProtoWriter.WriteInt32(14, dest);
                            break;
                        case (VehicleType)15:
                            ProtoWriter.WriteInt32(15, dest);
                            break;
                        case (VehicleType)16:
                            ProtoWriter.WriteInt32(16, dest);
                            break;
                        case (VehicleType)17:
                            ProtoWriter.WriteInt32(17, dest);
                            break;
                        // Any VehicleType outside 1 to 17, including 0, is passed to
                        // ThrowEnumException.
                        default:
                            ProtoWriter.ThrowEnumException(dest, item);
                            break;
                    }
                }
            }
        }
    }
}
