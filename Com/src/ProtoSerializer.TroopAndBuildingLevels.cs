/*
 * Converts several territory, troop and building request and reply types to and from the protobuf
 * wire format, using ProtoBuf's ProtoReader and ProtoWriter inside a TypeModel subclass. Each
 * Write overload first rejects subtypes. It then emits fields in ascending field-number order and
 * hands nested messages and list elements to the matching Write overload between StartSubItem and
 * EndSubItem. Each Read overload loops over field headers and merges values into the instance it
 * was given, creating and registering that instance with NoteObject when first needed, and
 * skipping unknown field numbers. Nested reads and writes recurse through other overloads of this
 * class, so every StartSubItem must be paired with an EndSubItem on the same token before the
 * outer message continues.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

#pragma warning disable CSE0003, CS1591, CS8981, IDE1006
public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Merges a CAOAttackHostileTerritory from the stream into a, or into a new instance when a is
    /// null, and returns it. Fields 1 and 4 are scalars that overwrite the current value, while
    /// fields 2, 3 and 5 are nested messages merged into whatever object that field already holds.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory Read(global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory a, ProtoReader b) {
        int num;
        // ReadFieldHeader returns the next field number, or zero or less at the end of the current
        // message or sub-item, which ends the loop. A repeated field number simply runs its case
        // again, so for scalars the last value seen wins.
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        // Every case starts by creating the target if it is still null, so the
                        // instance exists before any field is stored, and NoteObject registers it
                        // with the reader before any nested read runs.
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        // A territory_id of 42 arrives as the tag byte 0x08, which is field 1 with
                        // the varint wire type ((1 << 3) | 0), followed by the single varint byte
                        // 0x2A.
                        long num2 = b.ReadInt64();
                        a.territory_id = num2;
                        break;
                    }
                case 2: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        // The current fight_result is passed in so the nested Read merges into it
                        // instead of replacing it. When it is null, the nested Read builds a new
                        // Fight.
                        global::Com.NordeVo.Calls.Dto.Fight fight = a.fight_result;
                        // StartSubItem limits the reader to the length-prefixed bytes of this
                        // nested message. EndSubItem must get the same token back to return the
                        // reader to the outer message.
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        global::Com.NordeVo.Calls.Dto.Fight fight2 = ProtoSerializer.Read(fight, b);
                        ProtoReader.EndSubItem(token, b);
                        global::Com.NordeVo.Calls.Dto.Fight fight3 = fight2;
                        // The field is only assigned when the nested Read returned an object, so
                        // an existing value is never cleared by this step.
                        if ((object)fight3 != null) {
                            a.fight_result = fight3;
                        }
                        break;
                    }
                case 3: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        // Same merge-into-existing pattern as field 2, applied to the Wallet held
                        // in earnings.
                        global::Com.NordeVo.Calls.Dto.Wallet wallet = a.earnings;
                        SubItemToken token2 = ProtoReader.StartSubItem(b);
                        global::Com.NordeVo.Calls.Dto.Wallet wallet2 = ProtoSerializer.Read(wallet, b);
                        ProtoReader.EndSubItem(token2, b);
                        global::Com.NordeVo.Calls.Dto.Wallet wallet3 = wallet2;
                        if ((object)wallet3 != null) {
                            a.earnings = wallet3;
                        }
                        break;
                    }
                case 4: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        int num3 = b.ReadInt32();
                        a.influence_points = num3;
                        break;
                    }
                case 5: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        // Enemy follows the same merge pattern, and its nested Read recurses into
                        // the Enemy overload of this class.
                        global::Com.NordeVo.Calls.Dto.Enemy enemy = a.enemy;
                        SubItemToken token3 = ProtoReader.StartSubItem(b);
                        global::Com.NordeVo.Calls.Dto.Enemy enemy2 = ProtoSerializer.Read(enemy, b);
                        ProtoReader.EndSubItem(token3, b);
                        global::Com.NordeVo.Calls.Dto.Enemy enemy3 = enemy2;
                        if ((object)enemy3 != null) {
                            a.enemy = enemy3;
                        }
                        break;
                    }
                default: {
                        // Unknown field numbers are passed to SkipField, which uses the wire type
                        // from the header to step over the value. A message carrying extra fields
                        // can therefore still be read.
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        // A message with no field headers at all still yields a new, registered instance rather
        // than null.
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory(), b);
        return a;
    }
    
    /// <summary>
    /// Writes a CAISetTroopArmy as field 1 (territory_id) and field 2 (troop_army, nested). a must
    /// not be null, because GetType on a null reference throws before anything is written.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISetTroopArmy a, ProtoWriter b) {
        // Only the exact type is accepted; an instance of a subclass throws through
        // ThrowUnexpectedSubtype instead of being written.
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopArmy)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopArmy), ((object)a).GetType());
        {
            long num = a.territory_id;
            // territory_id is written even when it is zero, so every output carries field 1.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt64(num, b);
        }
        {
            global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy = a.troop_army;
            // A null troop_army writes nothing for field 2, and the matching Read then leaves
            // troop_army unassigned.
            bool flag = troopArmy == null;
            if (!flag) {
                // Field 2 uses the length-delimited wire type, giving the tag byte (2 << 3) | 2 =
                // 18. StartSubItem and EndSubItem wrap the nested bytes with their length.
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem((object)troopArmy, b);
                Write(troopArmy, b);
                ProtoWriter.EndSubItem(token, b);
            }
        }
    }
    
    private static global::Com.NordeVo.Calls.Dto.CAISetTroopArmy Read(global::Com.NordeVo.Calls.Dto.CAISetTroopArmy a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmy(), b);
                        long num2 = b.ReadInt64();
                        a.territory_id = num2;
                        break;
                    }
                case 2: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmy(), b);
                        // Passing the existing troop_army in lets several field-2 occurrences
                        // merge into one TroopArmy, rather than the last one replacing the others.
                        global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy = a.troop_army;
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy2 = ProtoSerializer.Read(troopArmy, b);
                        ProtoReader.EndSubItem(token, b);
                        global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy3 = troopArmy2;
                        if ((object)troopArmy3 != null) {
                            a.troop_army = troopArmy3;
                        }
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmy(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmy(), b);
        return a;
    }
    
    /// <summary>
    /// The reply side of the troop-army call carries only territory_id as field 1, behind the same
    /// exact-type check as the other Write overloads.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy), ((object)a).GetType());
        {
            long num = a.territory_id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt64(num, b);
        }
    }
    
    /// <summary>
    /// Reads only territory_id; any other field number is skipped, and an empty stream still yields
    /// a new instance.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy Read(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy(), b);
                        long num2 = b.ReadInt64();
                        a.territory_id = num2;
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy(), b);
        return a;
    }
    
    /// <summary>
    /// Writes each entry of troops as its own field-1 sub-message, in list order. A null list and
    /// an empty list both write nothing, so both read back as an unassigned troops field.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISetTroopLevel a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopLevel), ((object)a).GetType());
        {
            List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> troops = a.troops;
            bool flag = troops == null;
            if (!flag) {
                List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> list = troops;
                // Entries are not packed: three entries produce three separate field-1 headers,
                // each followed by a length-prefixed UserTroopLevel.
                foreach (global::Com.NordeVo.Calls.Dto.UserTroopLevel current in list) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem((object)current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
    }
    
    private static global::Com.NordeVo.Calls.Dto.CAISetTroopLevel Read(global::Com.NordeVo.Calls.Dto.CAISetTroopLevel a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopLevel(), b);
                        // list starts as the existing troops list, if any, and list2 keeps that
                        // original reference so the code can later tell whether a new list was
                        // created.
                        List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> list = a.troops;
                        List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> list2 = list;
                        if (list == null) {
                            list = new List<global::Com.NordeVo.Calls.Dto.UserTroopLevel>();
                        }
                        // FieldNumber is saved so the do-while can keep consuming consecutive
                        // field-1 entries without going back through the outer switch.
                        int fieldNumber = b.FieldNumber;
                        do {
                            List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> target = list;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            // Each element is read starting from default, so every entry is a new
                            // UserTroopLevel rather than a merge into an earlier one.
                            global::Com.NordeVo.Calls.Dto.UserTroopLevel item = ProtoSerializer.Read(default(global::Com.NordeVo.Calls.Dto.UserTroopLevel), b);
                            ProtoReader.EndSubItem(token, b);
                            target.Add(item);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        // If the original list was reused, list2 becomes null and no reassignment
                        // happens, since items were added in place; if a new list was made, that
                        // list is stored. Example: troops is null and the stream holds field 1
                        // twice, then an unknown field, then field 1 again. The first pass creates
                        // and assigns a two-item list, and the second pass appends the third item
                        // to that same list.
                        list2 = ((list2 == list) ? null : list);
                        List<global::Com.NordeVo.Calls.Dto.UserTroopLevel> troops = list2;
                        if (troops != null) {
                            a.troops = troops;
                        }
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopLevel(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetTroopLevel(), b);
        return a;
    }
    
    /// <summary>
    /// Writes UserTroopLevel as four varint fields: type (1), current_level_index (2),
    /// delayed_level_index (3) and delayed_time (4). All four are written even when they are zero.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserTroopLevel a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTroopLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTroopLevel), ((object)a).GetType());
        {
            // The header for field 1 is written before the enum value is checked. A value outside
            // 1 through 14 therefore throws after that header has already gone to the writer.
            global::Com.NordeVo.Calls.Dto.TroopType troopType = a.type;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            // Only TroopType values 1 through 14 are mapped, each to the same integer. Any other
            // value, including 0 and default(TroopType), goes to ThrowEnumException.
            switch (troopType) {
                case (global::Com.NordeVo.Calls.Dto.TroopType)1:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)2:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)3:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)4:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)5:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)6:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)7:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)8:
                    ProtoWriter.WriteInt32(8, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)9:
                    ProtoWriter.WriteInt32(9, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)10:
                    ProtoWriter.WriteInt32(10, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)11:
                    ProtoWriter.WriteInt32(11, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)12:
                    ProtoWriter.WriteInt32(12, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)13:
                    ProtoWriter.WriteInt32(13, b);
                    break;
                case (global::Com.NordeVo.Calls.Dto.TroopType)14:
                    ProtoWriter.WriteInt32(14, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, troopType);
                    break;
            }
            int num = a.current_level_index;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
            int num2 = a.delayed_level_index;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
            long num3 = a.delayed_time;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt64(num3, b);
        }
    }
    
    /// <summary>
    /// Reads the four UserTroopLevel fields into a, overwriting what it held. The enum field is
    /// validated, and the other three are stored exactly as read.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserTroopLevel Read(global::Com.NordeVo.Calls.Dto.UserTroopLevel a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
                        int num2 = b.ReadInt32();
                        // troopType starts at default, but every unmatched number throws. Only
                        // values 1 through 14 are ever stored in type, and a stream carrying, for
                        // example, 0 or 15 in field 1 fails the whole read.
                        global::Com.NordeVo.Calls.Dto.TroopType troopType = default(global::Com.NordeVo.Calls.Dto.TroopType);
                        switch (num2) {
                            case 1:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)1;
                                break;
                            case 2:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)2;
                                break;
                            case 3:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)3;
                                break;
                            case 4:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)4;
                                break;
                            case 5:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)5;
                                break;
                            case 6:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)6;
                                break;
                            case 7:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)7;
                                break;
                            case 8:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)8;
                                break;
                            case 9:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)9;
                                break;
                            case 10:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)10;
                                break;
                            case 11:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)11;
                                break;
                            case 12:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)12;
                                break;
                            case 13:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)13;
                                break;
                            case 14:
                                troopType = (global::Com.NordeVo.Calls.Dto.TroopType)14;
                                break;
                            default:
                                b.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TroopType), num2);
                                break;
                        }
                        global::Com.NordeVo.Calls.Dto.TroopType type = troopType;
                        a.type = type;
                        break;
                    }
                case 2: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
                        // Level indexes are stored without any range check; any int32 value read
                        // is accepted.
                        int num3 = b.ReadInt32();
                        a.current_level_index = num3;
                        break;
                    }
                case 3: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
                        int num4 = b.ReadInt32();
                        a.delayed_level_index = num4;
                        break;
                    }
                case 4: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
                        long num5 = b.ReadInt64();
                        a.delayed_time = num5;
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserTroopLevel(), b);
        return a;
    }
    
    /// <summary>
    /// CAOSetTroopLevel has no serialized fields, so after the type check nothing is written and
    /// the message is empty on the wire.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel), ((object)a).GetType());
    }
    
    /// <summary>
    /// Every field of a CAOSetTroopLevel is unknown here. The loop only skips fields, and when a is
    /// null the result is a new instance.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel Read(global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel(), b);
        return a;
    }
    
    /// <summary>
    /// Writes buildings as repeated field 1 and troops as repeated field 2, each entry as a
    /// length-prefixed sub-message. All buildings are written before any troops, and a null list is
    /// skipped.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel), ((object)a).GetType());
        {
            List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel> buildings = a.buildings;
            if (buildings != null) {
                foreach (global::Com.NordeVo.Calls.Dto.UserBuildingLevel current in buildings) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem((object)current, b);
                    ProtoSerializer.Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
        {
            List<global::Com.NordeVo.Calls.Dto.UserTroopArmy> troops = a.troops;
            if (troops != null) {
                foreach (global::Com.NordeVo.Calls.Dto.UserTroopArmy current in troops) {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem((object)current, b);
                    // Each troop entry goes through the UserTroopArmy overload of Write.
                    ProtoSerializer.Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
    }
    
    /// <summary>
    /// Reads repeated fields 1 and 2 into buildings and troops with the same list-reuse logic as
    /// the troop-level reader. The two fields may arrive interleaved, and each run of consecutive
    /// headers is drained by its own do-while.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel Read(global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel(), b);
                        List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel> list = a.buildings;
                        List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel> list2 = list;
                        // When buildings is null, a new list is created here and assigned after
                        // the do-while; when it already exists, items are added to it directly.
                        if (list == null) {
                            list = new List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel>();
                        }
                        int fieldNumber = b.FieldNumber;
                        do {
                            List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel> target = list;
                            SubItemToken token = ProtoReader.StartSubItem(b);
                            // Each UserBuildingLevel is read fresh from default, so entries never
                            // share an instance.
                            global::Com.NordeVo.Calls.Dto.UserBuildingLevel item = ProtoSerializer.Read(default(global::Com.NordeVo.Calls.Dto.UserBuildingLevel), b);
                            ProtoReader.EndSubItem(token, b);
                            target.Add(item);
                        } while (b.TryReadFieldHeader(fieldNumber));
                        list2 = ((list2 == list) ? null : list);
                        List<global::Com.NordeVo.Calls.Dto.UserBuildingLevel> buildings = list2;
                        if (buildings != null) {
                            a.buildings = buildings;
                        }
                        break;
                    }
                case 2: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel(), b);
                        List<global::Com.NordeVo.Calls.Dto.UserTroopArmy> list3 = a.troops;
                        List<global::Com.NordeVo.Calls.Dto.UserTroopArmy> list4 = list3;
                        if (list3 == null) {
                            list3 = new List<global::Com.NordeVo.Calls.Dto.UserTroopArmy>();
                        }
                        int fieldNumber2 = b.FieldNumber;
                        do {
                            List<global::Com.NordeVo.Calls.Dto.UserTroopArmy> target2 = list3;
                            SubItemToken token2 = ProtoReader.StartSubItem(b);
                            global::Com.NordeVo.Calls.Dto.UserTroopArmy item2 = ProtoSerializer.Read(default(global::Com.NordeVo.Calls.Dto.UserTroopArmy), b);
                            ProtoReader.EndSubItem(token2, b);
                            target2.Add(item2);
                        } while (b.TryReadFieldHeader(fieldNumber2));
                        // As with buildings, the field is reassigned only when a fresh list was
                        // created. An existing troops list is appended to in place, so reading
                        // into a non-null a adds to its earlier entries instead of replacing them.
                        list4 = ((list4 == list3) ? null : list3);
                        List<global::Com.NordeVo.Calls.Dto.UserTroopArmy> troops = list4;
                        if (troops != null) {
                            a.troops = troops;
                        }
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel(), b);
        return a;
    }
    
    /// <summary>
    /// Writes UserBuildingLevel as four varint fields in order, none skipped for zero. Fields 2 to
    /// 4 use the same numbers and types as in UserTroopLevel, but field 1 here is an int64
    /// territory_id instead of an enum.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserBuildingLevel a, ProtoWriter b) {
        if (((object)a).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserBuildingLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserBuildingLevel), ((object)a).GetType());
        {
            long num = a.territory_id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt64(num, b);
        }
        {
            int num2 = a.current_level_index;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
        }
        {
            int num3 = a.delayed_level_index;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(num3, b);
        }
        {
            long num4 = a.delayed_time;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt64(num4, b);
        }
    }
    
    /// <summary>
    /// Reads the four UserBuildingLevel fields. Each field read overwrites the current value, and
    /// fields absent from the stream keep whatever a already held.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserBuildingLevel Read(global::Com.NordeVo.Calls.Dto.UserBuildingLevel a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
                        long num2 = b.ReadInt64();
                        a.territory_id = num2;
                        break;
                    }
                case 2: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
                        int num3 = b.ReadInt32();
                        a.current_level_index = num3;
                        break;
                    }
                case 3: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
                        int num4 = b.ReadInt32();
                        a.delayed_level_index = num4;
                        break;
                    }
                case 4: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
                        long num5 = b.ReadInt64();
                        a.delayed_time = num5;
                        break;
                    }
                default: {
                        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
                        b.SkipField();
                        break;
                    }
            }
        }
        // The instance exists even for an empty sub-message, so the list reader, which calls this
        // with default, always gets a non-null element to add.
        if ((object)a == null) ProtoReader.NoteObject(a = new global::Com.NordeVo.Calls.Dto.UserBuildingLevel(), b);
        return a;
    }
}
#pragma warning restore CSE0003, CS1591, CS8981, IDE1006
