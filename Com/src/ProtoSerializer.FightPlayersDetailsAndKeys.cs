/*
 * Serializes fight snapshots and per-player fight details to and from the protobuf wire format for
 * a protobuf-net type model. Each Read overload loops over field headers until its message ends,
 * creates its target object the first time any field appears, and fills or merges fields by
 * number; nested messages go through the matching Read or Write overload between a StartSubItem
 * and EndSubItem pair. Repeated army entries are appended to a list that is reused when present.
 * GetKeyImpl answers type-to-key lookups from the shared static knownTypes dictionary.
 */
namespace Com.NordeVo.Calls.Dto;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Lookup table read by GetKeyImpl; a type missing from it gets key -1.
    /// </summary>
    private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> knownTypes;

    /// <summary>
    /// Merges into the given snapshot, or into a new one when value is null, and never returns
    /// null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionFightSnapshot Read(global::Com.NordeVo.Calls.Dto.FactionFightSnapshot value, global::ProtoBuf.ProtoReader source)
    {
        // Declared outside the loop, so if field 4 appears twice the last accepted value is what
        // remains stored.
        global::Com.NordeVo.Calls.Dto.FactionFightResultType resultType = default(global::Com.NordeVo.Calls.Dto.FactionFightResultType);
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((num = source.ReadFieldHeader()) > 0)
            switch(num)
            {
                case 1:
                {
                    // The object is created on the first field seen, and the new instance is
                    // passed to NoteObject so the reader knows about it.
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    long timestamp = source.ReadInt64();
                    value.fight_timestamp_ms = timestamp;
                    continue;
                }
                case 2:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    long uuid = source.ReadInt64();
                    value.fight_uuid = uuid;
                    continue;
                }
                case 3:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    long sectorId = source.ReadInt64();
                    value.sector_id = sectorId;
                    continue;
                }
                case 4:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // Only wire values 1 to 5 are accepted: 3 is cast and stored, while 0 or 6 go
                    // to ThrowEnumException, so a zero result never reaches the field.
                    int rawResult = source.ReadInt32();
                    switch (rawResult)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            resultType = (global::Com.NordeVo.Calls.Dto.FactionFightResultType)rawResult;
                        break;
                        default:
                            source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.FactionFightResultType), rawResult);
                        break;
                    }
                    value.fight_result_type = resultType;
                    continue;
                }
                case 5:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // StartSubItem limits reading to the nested message, and EndSubItem must
                    // follow so reading goes back to the outer message.
                    global::ProtoBuf.SubItemToken attackingDataToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passing the current attacking data merges the incoming fields into that
                    // existing object instead of replacing it.
                    var attackingData = Read(value.attacking_faction_data, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(attackingDataToken, source);
                    // A null result leaves the existing reference untouched.
                    if (attackingData != null)
                    value.attacking_faction_data = attackingData;
                    continue;
                }
                case 6:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    global::ProtoBuf.SubItemToken defendingDataToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var defendingData = Read(value.defending_faction_data, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(defendingDataToken, source);
                    if (defendingData != null)
                    value.defending_faction_data = defendingData;
                    continue;
                }
                case 7:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // An existing list is appended to in place; a new list is created only when
                    // the field is still null.
                    var attackingArmy = value.attacking_faction_army;
                    var originalAttackingArmy = attackingArmy;
                    if (attackingArmy == null)
                    attackingArmy = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails>();
                    // The field number is kept so the do-while loop can read back-to-back entries
                    // of this same field without going through the outer switch.
                    int attackingFieldNumber = source.FieldNumber;
                    do
                    {
                        var attackingList = attackingArmy;
                        global::ProtoBuf.SubItemToken attackingItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each entry is read with null, so every element is a fresh
                        // FactionFightPlayersDetails.
                        var attackingItem = Read((global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(attackingItemToken, source);
                        attackingList.Add(attackingItem);
                    } while (source.TryReadFieldHeader(attackingFieldNumber));
                    // The variable is reused to hold the list to assign: null when the existing
                    // list was filled in place, otherwise the newly created list.
                    originalAttackingArmy = attackingArmy == originalAttackingArmy ? null : attackingArmy;
                    if (originalAttackingArmy != null)
                    value.attacking_faction_army = originalAttackingArmy;
                    continue;
                }
                case 8:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // Same append-or-create handling as field 7, applied to the defending army
                    // list.
                    var defendingArmy = value.defending_faction_army;
                    var originalDefendingArmy = defendingArmy;
                    if (defendingArmy == null)
                    defendingArmy = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails>();
                    int defendingFieldNumber = source.FieldNumber;
                    do
                    {
                        var defendingList = defendingArmy;
                        global::ProtoBuf.SubItemToken defendingItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var defendingItem = Read((global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(defendingItemToken, source);
                        defendingList.Add(defendingItem);
                    } while (source.TryReadFieldHeader(defendingFieldNumber));
                    // Assignment happens only when a new list was created, as with the attacking
                    // army.
                    originalDefendingArmy = defendingArmy == originalDefendingArmy ? null : defendingArmy;
                    if (originalDefendingArmy != null)
                    value.defending_faction_army = originalDefendingArmy;
                    continue;
                }
                case 9:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // Merges into any existing attacking stats object, as for the faction data
                    // fields.
                    global::ProtoBuf.SubItemToken attackingStatsToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var attackingStats = Read(value.attacking_faction_stats, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(attackingStatsToken, source);
                    if (attackingStats != null)
                    value.attacking_faction_stats = attackingStats;
                    continue;
                }
                case 10:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // Merges into any existing defending stats object in the same way.
                    global::ProtoBuf.SubItemToken defendingStatsToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var defendingStats = Read(value.defending_faction_stats, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(defendingStatsToken, source);
                    if (defendingStats != null)
                    value.defending_faction_stats = defendingStats;
                    continue;
                }
                default:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
                    // Unknown field numbers are skipped, but the object has still been created.
                    source.SkipField();
                    continue;
                }
            }
        // An empty message still yields a default-constructed snapshot.
        if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightSnapshot(), source);
        return value;
    }

    /// <summary>
    /// Writes fields in the order 1, 4, 5, 6; fields 1, 5 and 6 are left out when null, while field
    /// 4 is always written, even when zero.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails value, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted; a subclass instance is rejected through
        // ThrowUnexpectedSubtype.
        if (((object)value).GetType() != typeof(global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails), ((object)value).GetType());
        var backupId = value.backupId;
        if (backupId != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(backupId, dest);
        }
        var reward = value.tc_reward;
        // Variant is the varint encoding, so a small reward such as 5 takes one byte after the
        // header.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(reward, dest);
        var startingArmy = value.starting_army;
        if (startingArmy != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            // Length-delimited nesting: the army is written through its own Write overload between
            // StartSubItem and EndSubItem.
            global::ProtoBuf.SubItemToken startingArmyToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)startingArmy, dest);
            Write(startingArmy, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(startingArmyToken, dest);
        }
        var endingArmy = value.ending_army;
        if (endingArmy != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            // Same nesting as the starting army, under field 6.
            global::ProtoBuf.SubItemToken endingArmyToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)endingArmy, dest);
            Write(endingArmy, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(endingArmyToken, dest);
        }
    }

    /// <summary>
    /// Handles fields 1, 4, 5 and 6; other numbers, including 2 and 3, fall to the default branch
    /// and are skipped.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails Read(global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
            switch(num)
            {
                case 1:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
                    string backupId = source.ReadString();
                    // A null string does not overwrite an existing backupId.
                    if (backupId != null)
                    value.backupId = backupId;
                    continue;
                }
                case 4:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
                    // A later field 4 overwrites an earlier one.
                    int reward = source.ReadInt32();
                    value.tc_reward = reward;
                    continue;
                }
                case 5:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
                    global::ProtoBuf.SubItemToken startingArmyToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passes the current starting army so incoming fields merge into it.
                    var startingArmy = Read(value.starting_army, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(startingArmyToken, source);
                    if (startingArmy != null)
                    value.starting_army = startingArmy;
                    continue;
                }
                case 6:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
                    global::ProtoBuf.SubItemToken endingArmyToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Merges into any existing ending army in the same way.
                    var endingArmy = Read(value.ending_army, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(endingArmyToken, source);
                    if (endingArmy != null)
                    value.ending_army = endingArmy;
                    continue;
                }
                default:
                {
                    if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
                    source.SkipField();
                    continue;
                }
            }
        // An empty sub-message still produces a default-constructed details object.
        if (value == null) global::ProtoBuf.ProtoReader.NoteObject(value = new global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails(), source);
        return value;
    }

    /// <summary>
    /// The lookup matches the exact Type, so a type not in knownTypes, such as an unlisted
    /// subclass, gets -1.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        int key;
        if (knownTypes.TryGetValue(type, out key))
            return key;
        else return -1;
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
