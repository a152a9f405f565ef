/*
 * Reads and writes the protobuf wire form of a troop level, a troop, a zombie boss record and an
 * enemy-type value, as static overloads inside the partial TypeModel. Each Read loops over field
 * headers until the reader reports the end of the current message. It creates the target object
 * lazily on the first field and registers it with NoteObject. It then dispatches on the field
 * number, and nested messages pass through the matching Read overload between StartSubItem and
 * EndSubItem. Each Write first rejects subclasses, then emits fields in ascending number order,
 * writing every repeated element as its own length-delimited entry. Enum values go through
 * explicit case tables, and any number outside a table throws.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE0079, IDE1006

using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a TroopLevel from the current message, merging into the given instance or into a new
    /// one if it is null. Field 1 is a LevelPrice, 2 a Description, 3 and 4 are Wallets, 6 a
    /// FighterDef, and 5 and 7 are plain ints. The result is non-null even for an empty message, so
    /// callers such as the Troop reader can add it to a list without checking.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.TroopLevel Read(global::Com.NordeVo.Calls.Dto.TroopLevel instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 once the current message or sub-item is used up, which ends
        // the loop. Inside a sub-item, that limit is the bound set by the caller's StartSubItem.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // The object is created only when the first field arrives, so a
                    // caller-supplied instance is filled in place. NoteObject registers the new
                    // object with the reader before any nested read runs.
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The existing nested value is handed to Read, so a second occurrence of field
                    // 1 merges into the first LevelPrice instead of discarding it, as protobuf
                    // merge rules require.
                    global::Com.NordeVo.Calls.Dto.LevelPrice levelPrice = instance.level_price;
                    // The token from StartSubItem limits the nested Read to this field's
                    // length-prefixed payload. Skipping the paired EndSubItem would leave the
                    // outer loop reading from the wrong position.
                    global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.LevelPrice levelPrice1 = Read(levelPrice, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
                    // Only a non-null result is stored. A null would leave the previous
                    // level_price untouched rather than clearing it.
                    if (levelPrice1 != null)
                    {
                        instance.level_price = levelPrice1;
                        continue;
                    }
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.Description description = instance.desc;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Description description1 = Read(description, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
                    if (description1 != null)
                    {
                        instance.desc = description1;
                        continue;
                    }
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Fields 3 and 4 share the Wallet type and differ only by field number.
                    // recruit_price and prod must keep these numbers to match the data being read.
                    global::Com.NordeVo.Calls.Dto.Wallet wallet1 = instance.recruit_price;
                    global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Wallet wallet2 = Read(wallet1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
                    if (wallet2 != null)
                    {
                        instance.recruit_price = wallet2;
                        continue;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.Wallet wallet3 = instance.prod;
                    global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Wallet wallet4 = Read(wallet3, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
                    if (wallet4 != null)
                    {
                        instance.prod = wallet4;
                        continue;
                    }
                    continue;
                case 5:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // This is a varint int32. If field 5 appears more than once, the last value
                    // wins.
                    instance.xp_gains = source.ReadInt32();
                    continue;
                case 6:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.FighterDef fighter1 = instance.fighter;
                    global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.FighterDef fighter2 = Read(fighter1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token5, source);
                    if (fighter2 != null)
                    {
                        instance.fighter = fighter2;
                        continue;
                    }
                    continue;
                case 7:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Field 7 follows the same last-value-wins rule as field 5.
                    instance.influence_points = source.ReadInt32();
                    continue;
                // Unknown field numbers are skipped rather than rejected, so a message carrying
                // extra fields still parses. The object is created here too, so even a message
                // made only of unknown fields yields an instance.
                default:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                    continue;
            }
        }
        // This branch covers a zero-length message, where the loop body never runs. It means the
        // method never returns null.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.TroopLevel();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Serialises a Troop as field 1 (type), then every element of levels (2), favorites (3) and
    /// worst (4). A subclass instance is refused, because this layout describes Troop exactly and
    /// would silently drop any subclass data.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.Troop obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.Troop))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Troop), obj.GetType());
        // The type field is written on every call, even when it holds the default. The header goes
        // out before the switch, so the switch only chooses the varint that follows it.
        global::Com.NordeVo.Calls.Dto.TroopType type = obj.type;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        // Each case writes the same number as the enum's underlying value, so the wire numbers are
        // 1 through 14. Any other value goes to ThrowEnumException, so a Troop whose type lies
        // outside the table cannot be written at all.
        switch (type)
        {
            case global::Com.NordeVo.Calls.Dto.TroopType.SOLDIER:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)2:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)3:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)4:
                global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)5:
                global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)6:
                global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)7:
                global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)8:
                global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)9:
                global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)10:
                global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)11:
                global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)12:
                global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)13:
                global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.TroopType)14:
                global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, type);
                break;
        }
        // A null list writes nothing, and so does an empty list. The reader therefore sees no
        // difference between the two and leaves whatever list the target already holds.
        if (obj.levels != null)
        {
            // Elements are not packed: each one gets its own field-2 header with WireType.String
            // and a length-prefixed body. For example, three levels produce three separate field-2
            // records in list order.
            List<global::Com.NordeVo.Calls.Dto.TroopLevel>.Enumerator enumerator = obj.levels.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    global::Com.NordeVo.Calls.Dto.TroopLevel current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves space for the length prefix, and EndSubItem fills it
                    // in once the nested Write has finished. The two calls must stay paired around
                    // the nested Write.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                // The finally block disposes the List enumerator even if a nested Write throws.
                // Changing the list while it is being written makes MoveNext throw.
                enumerator.Dispose();
            }
        }
        // favorites and worst share the FighterId element type and are told apart only by field
        // numbers 3 and 4. Swapping those numbers would swap the two lists for every reader.
        if (obj.favorites != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FighterId>.Enumerator enumerator = obj.favorites.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    global::Com.NordeVo.Calls.Dto.FighterId current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        if (obj.worst != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FighterId>.Enumerator enumerator = obj.worst.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    global::Com.NordeVo.Calls.Dto.FighterId current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }

    /// <summary>
    /// Rebuilds a Troop. Field 1 is decoded into the type local and then stored, and fields 2 to 4
    /// append to their lists. Unknown fields are skipped, and a new Troop is returned for an empty
    /// message.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.Troop Read(global::Com.NordeVo.Calls.Dto.Troop instance, global::ProtoBuf.ProtoReader source)
    {
        // This holds the decoded enum between the table lookup and the assignment. If field 1
        // never appears, instance.type keeps whatever value it already had.
        global::Com.NordeVo.Calls.Dto.TroopType type = default(global::Com.NordeVo.Calls.Dto.TroopType);
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.Troop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The wire int is mapped back through an explicit table that mirrors the
                    // writer. A value such as 15 or 0 reaches ThrowEnumException and aborts the
                    // whole read.
                    int value = source.ReadInt32();
                    switch (value)
                    {
                        case 1:
                            type = global::Com.NordeVo.Calls.Dto.TroopType.SOLDIER;
                            break;
                        case 2:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)2;
                            break;
                        case 3:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)3;
                            break;
                        case 4:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)4;
                            break;
                        case 5:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)5;
                            break;
                        case 6:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)6;
                            break;
                        case 7:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)7;
                            break;
                        case 8:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)8;
                            break;
                        case 9:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)9;
                            break;
                        case 10:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)10;
                            break;
                        case 11:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)11;
                            break;
                        case 12:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)12;
                            break;
                        case 13:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)13;
                            break;
                        case 14:
                            type = (global::Com.NordeVo.Calls.Dto.TroopType)14;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.TroopType), value);
                            break;
                    }
                    // If field 1 is repeated, the last value wins.
                    instance.type = type;
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.Troop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<global::Com.NordeVo.Calls.Dto.TroopLevel> levels;
                    // originalLevels remembers the list the instance already had, so the code can
                    // later tell whether a new list was made. New elements are appended, never
                    // replaced, so merging into a populated Troop extends its levels.
                    List<global::Com.NordeVo.Calls.Dto.TroopLevel> originalLevels = levels = instance.levels;
                    if (levels == null)
                        levels = new List<global::Com.NordeVo.Calls.Dto.TroopLevel>();
                    // The field number is captured so TryReadFieldHeader can take in consecutive
                    // entries with the same number in one pass. When the next header differs, it
                    // is left in place for the outer loop.
                    int fieldNumber1 = source.FieldNumber;
                    // A do-while is used because the outer loop has already consumed this
                    // element's header, so at least one element must be read here.
                    do
                    {
                        List<global::Com.NordeVo.Calls.Dto.TroopLevel> targetLevels = levels;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes each element a fresh TroopLevel rather than a merge
                        // into an earlier one. Since that reader never returns null, no null
                        // entries are added.
                        global::Com.NordeVo.Calls.Dto.TroopLevel troopLevel = Read((global::Com.NordeVo.Calls.Dto.TroopLevel)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetLevels.Add(troopLevel);
                    }
                    while (source.TryReadFieldHeader(fieldNumber1));
                    // The list is assigned back only when it was created here, because an existing
                    // list was filled in place. For example, a null levels plus two entries gives
                    // a new two-item list; an existing one-item list plus two entries becomes
                    // three items in the same list. If the sequence is fields 2, 3, 2, the second
                    // run of field 2 appends to the list stored by the first.
                    List<global::Com.NordeVo.Calls.Dto.TroopLevel> newLevels = originalLevels == levels ? null : levels;
                    if (newLevels != null)
                    {
                        instance.levels = newLevels;
                        continue;
                    }
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.Troop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<global::Com.NordeVo.Calls.Dto.FighterId> favorites;
                    // The favorites field (3) follows the same append-and-assign-if-new pattern as
                    // levels, reading each FighterId as a fresh sub-item.
                    List<global::Com.NordeVo.Calls.Dto.FighterId> originalFavorites = favorites = instance.favorites;
                    if (favorites == null)
                        favorites = new List<global::Com.NordeVo.Calls.Dto.FighterId>();
                    int fieldNumber2 = source.FieldNumber;
                    do
                    {
                        List<global::Com.NordeVo.Calls.Dto.FighterId> targetFavorites = favorites;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.FighterId fighterId = Read((global::Com.NordeVo.Calls.Dto.FighterId)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetFavorites.Add(fighterId);
                    }
                    while (source.TryReadFieldHeader(fieldNumber2));
                    List<global::Com.NordeVo.Calls.Dto.FighterId> newFavorites = originalFavorites == favorites ? null : favorites;
                    if (newFavorites != null)
                    {
                        instance.favorites = newFavorites;
                        continue;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.Troop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<global::Com.NordeVo.Calls.Dto.FighterId> worst;
                    // The worst field (4) uses that same pattern under its own number. A later run
                    // of field 4 extends the list, just as for levels.
                    List<global::Com.NordeVo.Calls.Dto.FighterId> originalWorst = worst = instance.worst;
                    if (worst == null)
                        worst = new List<global::Com.NordeVo.Calls.Dto.FighterId>();
                    int fieldNumber3 = source.FieldNumber;
                    do
                    {
                        List<global::Com.NordeVo.Calls.Dto.FighterId> targetWorst = worst;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.FighterId fighterId = Read((global::Com.NordeVo.Calls.Dto.FighterId)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetWorst.Add(fighterId);
                    }
                    while (source.TryReadFieldHeader(fieldNumber3));
                    List<global::Com.NordeVo.Calls.Dto.FighterId> newWorst = originalWorst == worst ? null : worst;
                    if (newWorst != null)
                    {
                        instance.worst = newWorst;
                        continue;
                    }
                    continue;
                default:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.Troop();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Unknown fields are skipped, so a message with extra fields still yields a
                    // Troop.
                    source.SkipField();
                    continue;
            }
        }
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.Troop();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Serialises a ZombieBoss in the order favorites (1), worst (2), desc (3), fighter (4),
    /// influence_points (5) and verbose_dialog_ids (6). Its numbering differs from Troop's, where
    /// favorites is 3 and worst is 4, so the two records are not interchangeable on the wire.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.ZombieBoss obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ZombieBoss))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ZombieBoss), obj.GetType());
        // Each FighterId is written as its own length-delimited field-1 entry. A null or empty
        // list produces no bytes.
        if (obj.favorites != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FighterId>.Enumerator enumerator = obj.favorites.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    global::Com.NordeVo.Calls.Dto.FighterId current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        if (obj.worst != null)
        {
            List<global::Com.NordeVo.Calls.Dto.FighterId>.Enumerator enumerator = obj.worst.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    global::Com.NordeVo.Calls.Dto.FighterId current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        // A null desc omits field 3 entirely, and the reader then leaves the target's desc as it
        // was.
        global::Com.NordeVo.Calls.Dto.Description description = obj.desc;
        if (description != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(description, dest);
            Write(description, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // fighter follows the same rule as desc: it is written only when present, as a nested
        // field-4 sub-item.
        global::Com.NordeVo.Calls.Dto.FighterDef fighter = obj.fighter;
        if (fighter != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(fighter, dest);
            Write(fighter, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // influence_points is written on every call, even when zero. A zero takes two bytes, one
        // for the tag and one for the value, while a negative int32 varint is sign-extended to ten
        // bytes.
        int influencePoints = obj.influence_points;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(influencePoints, dest);
        // Strings need no sub-item, because a string payload is already length-delimited. Each
        // entry becomes one field-6 record, written in list order.
        if (obj.verbose_dialog_ids != null)
        {
            List<string>.Enumerator enumerator = obj.verbose_dialog_ids.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(current, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }

    /// <summary>
    /// Rebuilds a ZombieBoss by the field numbers its writer uses. The three lists append to any
    /// list the instance already has, desc and fighter merge into existing objects, and
    /// influence_points takes the last value seen.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.ZombieBoss Read(global::Com.NordeVo.Calls.Dto.ZombieBoss instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<global::Com.NordeVo.Calls.Dto.FighterId> favorites;
                    // The favorites list is reused if one is present, otherwise created. It is
                    // stored back only when it was created here.
                    List<global::Com.NordeVo.Calls.Dto.FighterId> originalFavorites = favorites = instance.favorites;
                    if (favorites == null)
                        favorites = new List<global::Com.NordeVo.Calls.Dto.FighterId>();
                    // Consecutive field-1 headers are consumed inside this loop, so a run of
                    // favorites entries is handled in one pass.
                    int fieldNumber1 = source.FieldNumber;
                    do
                    {
                        List<global::Com.NordeVo.Calls.Dto.FighterId> targetFavorites = favorites;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.FighterId fighterId = Read((global::Com.NordeVo.Calls.Dto.FighterId)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetFavorites.Add(fighterId);
                    }
                    while (source.TryReadFieldHeader(fieldNumber1));
                    List<global::Com.NordeVo.Calls.Dto.FighterId> newFavorites = originalFavorites == favorites ? null : favorites;
                    if (newFavorites != null)
                    {
                        instance.favorites = newFavorites;
                        continue;
                    }
                    continue;
                case 2:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<global::Com.NordeVo.Calls.Dto.FighterId> worst;
                    // The worst list (field 2) uses the same reuse-or-create rule and run handling
                    // as favorites.
                    List<global::Com.NordeVo.Calls.Dto.FighterId> originalWorst = worst = instance.worst;
                    if (worst == null)
                        worst = new List<global::Com.NordeVo.Calls.Dto.FighterId>();
                    int fieldNumber2 = source.FieldNumber;
                    do
                    {
                        List<global::Com.NordeVo.Calls.Dto.FighterId> targetWorst = worst;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.FighterId fighterId = Read((global::Com.NordeVo.Calls.Dto.FighterId)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        targetWorst.Add(fighterId);
                    }
                    while (source.TryReadFieldHeader(fieldNumber2));
                    List<global::Com.NordeVo.Calls.Dto.FighterId> newWorst = originalWorst == worst ? null : worst;
                    if (newWorst != null)
                    {
                        instance.worst = newWorst;
                        continue;
                    }
                    continue;
                case 3:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Passing the current desc lets a repeated field 3 merge into it. A null
                    // result leaves the field unchanged.
                    global::Com.NordeVo.Calls.Dto.Description description = instance.desc;
                    global::ProtoBuf.SubItemToken token1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Description description1 = Read(description, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token1, source);
                    if (description1 != null)
                    {
                        instance.desc = description1;
                        continue;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // fighter merges the same way as desc, bounded by its own sub-item token.
                    global::Com.NordeVo.Calls.Dto.FighterDef fighter1 = instance.fighter;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.FighterDef fighter2 = Read(fighter1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
                    if (fighter2 != null)
                    {
                        instance.fighter = fighter2;
                        continue;
                    }
                    continue;
                case 5:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The last field-5 value wins if the field repeats.
                    instance.influence_points = source.ReadInt32();
                    continue;
                case 6:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    List<string> verboseIds;
                    // verbose_dialog_ids follows the list rule used above: append to the existing
                    // list, or create one and assign it.
                    List<string> originalVerboseIds = verboseIds = instance.verbose_dialog_ids;
                    if (verboseIds == null)
                        verboseIds = new List<string>();
                    int fieldNumber3 = source.FieldNumber;
                    do
                    {
                        // Strings are read straight from the payload with no StartSubItem,
                        // matching the writer, which wrote them with WriteString.
                        verboseIds.Add(source.ReadString());
                    }
                    while (source.TryReadFieldHeader(fieldNumber3));
                    List<string> newVerboseIds = originalVerboseIds == verboseIds ? null : verboseIds;
                    if (newVerboseIds != null)
                    {
                        instance.verbose_dialog_ids = newVerboseIds;
                        continue;
                    }
                    continue;
                default:
                    if (instance == null)
                    {
                        instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
                        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Unknown fields are skipped, and the instance is still created so the caller
                    // gets an object back.
                    source.SkipField();
                    continue;
            }
        }
        // This covers an empty message: it returns a new ZombieBoss rather than null.
        if (instance == null)
        {
            instance = new global::Com.NordeVo.Calls.Dto.ZombieBoss();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes field header 1 with a varint body, accepting only the values 1, 2 and 3. Anything
    /// else, including the default value, is passed to ThrowEnumException.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.EnemyType obj, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (obj)
        {
            case (global::Com.NordeVo.Calls.Dto.EnemyType)1:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.EnemyType)2:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            case (global::Com.NordeVo.Calls.Dto.EnemyType)3:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
                break;
        }
    }

    /// <summary>
    /// Consumes one int32 from the reader's current position without reading a field header, and
    /// maps it through the same three-entry table the writer uses.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.EnemyType Read(global::Com.NordeVo.Calls.Dto.EnemyType instance, global::ProtoBuf.ProtoReader source)
    {
        global::Com.NordeVo.Calls.Dto.EnemyType result = default(global::Com.NordeVo.Calls.Dto.EnemyType);
        int value = source.ReadInt32();
        // Wire values 1 to 3 map to the same enum values. For example, a 2 on the wire becomes
        // EnemyType 2, while a 4 reaches ThrowEnumException.
        switch (value)
        {
            case 1:
                result = (global::Com.NordeVo.Calls.Dto.EnemyType)1;
                break;
            case 2:
                result = (global::Com.NordeVo.Calls.Dto.EnemyType)2;
                break;
            case 3:
                result = (global::Com.NordeVo.Calls.Dto.EnemyType)3;
                break;
            default:
                source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.EnemyType), value);
                break;
        }
        return result;
    }
}
