/*
 * Converts quest data between the protobuf wire format and the Dto types, as part of a serializer
 * model built on protobuf-net's TypeModel. The Quest reader walks the field headers of one message
 * and dispatches on field number: plain integers and strings are stored directly, field 2 is
 * checked against the QuestType values 1 to 23, and each nested message is read by the matching
 * Read overload between StartSubItem and EndSubItem, so nested readers share one ProtoReader and
 * its position. The readers shown here merge into the instance they are handed, and create and
 * register one when given null. The small Write and Read methods for the scout parameter types
 * each handle one int32 field numbered 1, and the writers reject any runtime type other than the
 * exact declared one.
 */
namespace Com.NordeVo.Calls.Dto;
#pragma warning disable CS1591, CS0612
#pragma warning disable 618

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a Quest from the current message in source and returns it. If obj is non-null, fields
    /// found on the wire overwrite or extend it, and fields that are absent keep their values; if
    /// obj is null, a new Quest is created. For example, if obj already holds rank 4 and the wire
    /// carries only field 1 with value 12, the result has quest_id 12 and rank still 4. Nested
    /// messages are handed to other Read overloads, which are chosen by the static type of the
    /// first argument.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.Quest Read(Com.NordeVo.Calls.Dto.Quest obj, ProtoBuf.ProtoReader source)
    {
        // Holds the decoded QuestType for field 2. It lives outside the loop, so it is only ever
        // assigned from a value that passed the range switch below.
        Com.NordeVo.Calls.Dto.QuestType num = default;
        int num2;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Inside a nested call the reader's limit comes from StartSubItem, so a nested Read
        // stops at its own boundary and not at the end of the whole stream.
        while ((num2 = source.ReadFieldHeader()) > 0)
        {
            int fieldValue;
            switch (num2)
            {
                case 1:
                    // The object is created on the first field seen and not before, so a
                    // caller-supplied instance is never replaced. NoteObject tells the reader
                    // about the new instance before any of its fields are stored. The same guard
                    // is repeated in every case because any field may come first.
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Field 1 is a varint int32. protobuf encodes a negative int32 as a ten-byte
                    // varint, and ReadInt32 reverses that.
                    fieldValue = source.ReadInt32();
                    obj.quest_id = fieldValue;
                    break;
                case 2:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Only the declared values 1 through 23 are accepted, and each maps to the
                    // QuestType with the same number. A wire value of 7 sets num to QuestType 7; a
                    // value of 0 or 24 falls through to the default branch.
                    switch (fieldValue = source.ReadInt32())
                    {
                        case 1:
                            num = (Com.NordeVo.Calls.Dto.QuestType)1;
                            break;
                        case 2:
                            num = (Com.NordeVo.Calls.Dto.QuestType)2;
                            break;
                        case 3:
                            num = (Com.NordeVo.Calls.Dto.QuestType)3;
                            break;
                        case 4:
                            num = (Com.NordeVo.Calls.Dto.QuestType)4;
                            break;
                        case 5:
                            num = (Com.NordeVo.Calls.Dto.QuestType)5;
                            break;
                        case 6:
                            num = (Com.NordeVo.Calls.Dto.QuestType)6;
                            break;
                        case 7:
                            num = (Com.NordeVo.Calls.Dto.QuestType)7;
                            break;
                        case 8:
                            num = (Com.NordeVo.Calls.Dto.QuestType)8;
                            break;
                        case 9:
                            num = (Com.NordeVo.Calls.Dto.QuestType)9;
                            break;
                        case 10:
                            num = (Com.NordeVo.Calls.Dto.QuestType)10;
                            break;
                        case 11:
                            num = (Com.NordeVo.Calls.Dto.QuestType)11;
                            break;
                        case 12:
                            num = (Com.NordeVo.Calls.Dto.QuestType)12;
                            break;
                        case 13:
                            num = (Com.NordeVo.Calls.Dto.QuestType)13;
                            break;
                        case 14:
                            num = (Com.NordeVo.Calls.Dto.QuestType)14;
                            break;
                        case 15:
                            num = (Com.NordeVo.Calls.Dto.QuestType)15;
                            break;
                        case 16:
                            num = (Com.NordeVo.Calls.Dto.QuestType)16;
                            break;
                        case 17:
                            num = (Com.NordeVo.Calls.Dto.QuestType)17;
                            break;
                        case 18:
                            num = (Com.NordeVo.Calls.Dto.QuestType)18;
                            break;
                        case 19:
                            num = (Com.NordeVo.Calls.Dto.QuestType)19;
                            break;
                        case 20:
                            num = (Com.NordeVo.Calls.Dto.QuestType)20;
                            break;
                        case 21:
                            num = (Com.NordeVo.Calls.Dto.QuestType)21;
                            break;
                        case 22:
                            num = (Com.NordeVo.Calls.Dto.QuestType)22;
                            break;
                        case 23:
                            num = (Com.NordeVo.Calls.Dto.QuestType)23;
                            break;
                        default:
                            // ThrowEnumException raises an error for a value outside the accepted
                            // set, so the assignment below is not reached with an unknown number
                            // and decoding of this message stops.
                            source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.QuestType), fieldValue);
                            break;
                    }
                    // Field 2 has no null check because num is a value type that always holds one
                    // of the accepted numbers at this point.
                    obj.quest_type = num;
                    break;
                case 3:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // The current description is passed in so that a description split across
                    // several occurrences of field 3 is merged into one object rather than
                    // replaced by the last occurrence.
                    Com.NordeVo.Calls.Dto.Description quest_desc = obj.quest_desc;
                    // StartSubItem reads the length prefix of the nested message and limits the
                    // reader to it; the returned token must be passed to the matching EndSubItem,
                    // which restores the outer limit. Dropping or reordering either call leaves
                    // the reader positioned wrongly for the remaining Quest fields.
                    ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Overload resolution picks the Description reader from the static type of
                    // quest_desc; that reader is responsible for creating an instance when
                    // quest_desc is null.
                    Com.NordeVo.Calls.Dto.Description description = Read(quest_desc, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.Description value = description;
                    // The field is only assigned when the nested reader produced an object, so an
                    // existing value is never cleared to null by this path.
                    if (((object)value) != null) obj.quest_desc = value;
                    break;
                case 4:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Field 4 follows the same merge pattern as field 3: the existing wallet is
                    // read into in place when present, and a new one replaces null.
                    Com.NordeVo.Calls.Dto.Wallet earnings = obj.earnings;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.Wallet wallet = Read(earnings, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.Wallet value2 = wallet;
                    if (((object)value2) != null) obj.earnings = value2;
                    break;
                case 5:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // rank is read the same way as quest_id, as a varint int32 with no range
                    // check.
                    fieldValue = source.ReadInt32();
                    obj.rank = fieldValue;
                    break;
                case 100:
                    {
                        if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                        // modifiable keeps the reference held by obj before decoding, so the code
                        // can tell afterwards whether a new list had to be created.
                        System.Collections.Generic.List<int> list = obj.prerequisite_quest_ids;
                        System.Collections.Generic.List<int> modifiable = list;
                        // With no existing list, a fresh one is built; with an existing list,
                        // values are appended to it, so repeated reads into the same Quest
                        // accumulate IDs rather than replace them.
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<int>();
                        }
                        // A repeated int32 can arrive packed, as one length-delimited block (wire
                        // type String), or unpacked, as one varint per field header. Both forms
                        // are accepted so either encoding of field 100 decodes to the same list.
                        if (source.WireType != ProtoBuf.WireType.String)
                        {
                            // The field number is remembered so the loop below keeps consuming
                            // only headers for this same field.
                            var fieldNumber = source.FieldNumber;
                            do
                            {
                                // Unpacked form: the first value is read for the header already
                                // consumed, then TryReadFieldHeader consumes the next header only
                                // when it carries the same field number. Adjacent entries 100:5,
                                // 100:7 give two Adds in one pass; a different field after them is
                                // left for the outer loop.
                                list.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // Packed form: the block is entered as a sub-item so that HasSubValue
                            // can detect its end. For a block holding the varints 5 and 7, the
                            // loop adds 5, then 7, then stops.
                            subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue reports whether unread bytes remain inside the packed
                            // block; it is checked before each read so an empty block adds
                            // nothing.
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            {
                                list.Add(source.ReadInt32());
                            }
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                        }
                        // If the list decoded into is the one obj already held, it was modified in
                        // place and nothing needs to be assigned; only a newly created list is
                        // stored back.
                        modifiable = ReferenceEquals(modifiable, list) ? null : list;
                        if (!(null == modifiable))
                        {
                            // Reached only when obj had no list before this field, so the newly
                            // built list becomes obj.prerequisite_quest_ids.
                            obj.prerequisite_quest_ids = modifiable;
                        }

                        break;
                    }
                case 201:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Field 201 is a length-delimited UTF-8 string. The null check keeps an
                    // existing value when the reader yields no string.
                    string value4 = source.ReadString();
                    if (value4 != null) obj.achievement_id_gc = value4;
                    break;
                case 202:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Field 202 follows the same rule as field 201 and writes to a different
                    // member.
                    string value3 = source.ReadString();
                    if (value3 != null) obj.achievement_id_gpgs = value3;
                    break;
                case 500:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Fields 500 through 521 each hold one optional parameter message of a
                    // distinct type, and each case repeats the merge pattern used for fields 3 and
                    // 4. Every field number maps to its own member, so more than one parameter
                    // message can be set on the same Quest.
                    Com.NordeVo.Calls.Dto.QuestParamCountScout quest_param_count_scout = obj.quest_param_count_scout;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Resolves to the QuestParamCountScout reader below, which reads field 1 into
                    // target and skips any other field.
                    Com.NordeVo.Calls.Dto.QuestParamCountScout questParamCountScout = Read(quest_param_count_scout, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScout value5 = questParamCountScout;
                    if (((object)value5) != null) obj.quest_param_count_scout = value5;
                    break;
                case 501:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Same pattern as field 500, with the nest reader below as its target.
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutNest quest_param_count_scout_nest = obj.quest_param_count_scout_nest;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutNest questParamCountScoutNest = Read(quest_param_count_scout_nest, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutNest value6 = questParamCountScoutNest;
                    if (((object)value6) != null) obj.quest_param_count_scout_nest = value6;
                    break;
                case 502:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss quest_param_count_scout_boss = obj.quest_param_count_scout_boss;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss questParamCountScoutBoss = Read(quest_param_count_scout_boss, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss value7 = questParamCountScoutBoss;
                    if (((object)value7) != null) obj.quest_param_count_scout_boss = value7;
                    break;
                case 503:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountRecruit quest_param_count_recruit = obj.quest_param_count_recruit;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountRecruit questParamCountRecruit = Read(quest_param_count_recruit, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountRecruit value8 = questParamCountRecruit;
                    if (((object)value8) != null) obj.quest_param_count_recruit = value8;
                    break;
                case 504:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountSecuredZone quest_param_count_secured_zone = obj.quest_param_count_secured_zone;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountSecuredZone questParamCountSecuredZone = Read(quest_param_count_secured_zone, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountSecuredZone value9 = questParamCountSecuredZone;
                    if (((object)value9) != null) obj.quest_param_count_secured_zone = value9;
                    break;
                case 505:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamTerritorySize quest_param_territory_size = obj.quest_param_territory_size;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamTerritorySize questParamTerritorySize = Read(quest_param_territory_size, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamTerritorySize value10 = questParamTerritorySize;
                    if (((object)value10) != null) obj.quest_param_territory_size = value10;
                    break;
                case 506:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Same pattern; the QuestParamCountZombieTypeKill reader selected here by
                    // overload resolution does the nested decoding.
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieTypeKill quest_param_count_zombie_type_kill = obj.quest_param_count_zombie_type_kill;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieTypeKill questParamCountZombieTypeKill = Read(quest_param_count_zombie_type_kill, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieTypeKill value11 = questParamCountZombieTypeKill;
                    if (((object)value11) != null) obj.quest_param_count_zombie_type_kill = value11;
                    break;
                case 507:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieKill quest_param_count_zombie_kill = obj.quest_param_count_zombie_kill;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieKill questParamCountZombieKill = Read(quest_param_count_zombie_kill, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountZombieKill value12 = questParamCountZombieKill;
                    if (((object)value12) != null) obj.quest_param_count_zombie_kill = value12;
                    break;
                case 508:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountNestKill quest_param_count_nest_kill = obj.quest_param_count_nest_kill;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountNestKill questParamCountNestKill = Read(quest_param_count_nest_kill, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountNestKill value13 = questParamCountNestKill;
                    if (((object)value13) != null) obj.quest_param_count_nest_kill = value13;
                    break;
                case 509:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamKillBoss quest_param_kill_boss = obj.quest_param_kill_boss;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamKillBoss questParamKillBoss = Read(quest_param_kill_boss, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamKillBoss value14 = questParamKillBoss;
                    if (((object)value14) != null) obj.quest_param_kill_boss = value14;
                    break;
                case 510:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Same pattern for the vehicle-type build parameter; the previous member value
                    // is passed in so an existing object is reused.
                    Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild quest_param_count_vehicle_type_build = obj.quest_param_count_vehicle_type_build;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild questParamCountVehicleTypeBuild = Read(quest_param_count_vehicle_type_build, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild value15 = questParamCountVehicleTypeBuild;
                    if (((object)value15) != null) obj.quest_param_count_vehicle_type_build = value15;
                    break;
                case 511:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild quest_param_count_building_build = obj.quest_param_count_building_build;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild questParamCountBuildingBuild = Read(quest_param_count_building_build, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild value16 = questParamCountBuildingBuild;
                    if (((object)value16) != null) obj.quest_param_count_building_build = value16;
                    break;
                case 512:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType quest_param_upgrade_vehicle_type = obj.quest_param_upgrade_vehicle_type;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType questParamUpgradeVehicleType = Read(quest_param_upgrade_vehicle_type, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType value17 = questParamUpgradeVehicleType;
                    if (((object)value17) != null) obj.quest_param_upgrade_vehicle_type = value17;
                    break;
                case 513:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding quest_param_upgrade_building = obj.quest_param_upgrade_building;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding questParamUpgradeBuilding = Read(quest_param_upgrade_building, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding value18 = questParamUpgradeBuilding;
                    if (((object)value18) != null) obj.quest_param_upgrade_building = value18;
                    break;
                case 514:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer quest_param_upgrade_player = obj.quest_param_upgrade_player;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer questParamUpgradePlayer = Read(quest_param_upgrade_player, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer value19 = questParamUpgradePlayer;
                    if (((object)value19) != null) obj.quest_param_upgrade_player = value19;
                    break;
                case 515:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeRank quest_param_upgrade_rank = obj.quest_param_upgrade_rank;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeRank questParamUpgradeRank = Read(quest_param_upgrade_rank, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeRank value20 = questParamUpgradeRank;
                    if (((object)value20) != null) obj.quest_param_upgrade_rank = value20;
                    break;
                case 516:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade quest_param_upgrade_grade = obj.quest_param_upgrade_grade;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade questParamUpgradeGrade = Read(quest_param_upgrade_grade, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade value21 = questParamUpgradeGrade;
                    if (((object)value21) != null) obj.quest_param_upgrade_grade = value21;
                    break;
                case 517:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIP quest_param_count_ip = obj.quest_param_count_ip;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIP questParamCountIP = Read(quest_param_count_ip, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIP value22 = questParamCountIP;
                    if (((object)value22) != null) obj.quest_param_count_ip = value22;
                    break;
                case 518:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIPDaily quest_param_count_ip_daily = obj.quest_param_count_ip_daily;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIPDaily questParamCountIPDaily = Read(quest_param_count_ip_daily, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountIPDaily value23 = questParamCountIPDaily;
                    if (((object)value23) != null) obj.quest_param_count_ip_daily = value23;
                    break;
                case 519:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Same pattern for the daily-quests parameter; the null check below leaves the
                    // member unchanged if the nested reader returns null.
                    Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests quest_param_complete_all_daily_quests = obj.quest_param_complete_all_daily_quests;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests questParamCompleteAllDailyQuests = Read(quest_param_complete_all_daily_quests, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests value24 = questParamCompleteAllDailyQuests;
                    if (((object)value24) != null) obj.quest_param_complete_all_daily_quests = value24;
                    break;
                case 520:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    Com.NordeVo.Calls.Dto.QuestParamCountInstantTask quest_param_count_instant_task = obj.quest_param_count_instant_task;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountInstantTask questParamCountInstantTask = Read(quest_param_count_instant_task, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountInstantTask value25 = questParamCountInstantTask;
                    if (((object)value25) != null) obj.quest_param_count_instant_task = value25;
                    break;
                case 521:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    // Field 521 is the last known field number; any number not listed here goes to
                    // the default branch.
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutAcceleration quest_param_count_scout_acceleration = obj.quest_param_count_scout_acceleration;
                    subItemToken = ProtoBuf.ProtoReader.StartSubItem(source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutAcceleration questParamCountScoutAcceleration = Read(quest_param_count_scout_acceleration, source);
                    ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                    Com.NordeVo.Calls.Dto.QuestParamCountScoutAcceleration value26 = questParamCountScoutAcceleration;
                    if (((object)value26) != null) obj.quest_param_count_scout_acceleration = value26;
                    break;
                default:
                    // An unknown field number is skipped by its wire type, so messages carrying
                    // fields this reader does not know still decode. The object is still created
                    // first, so a message with only unknown fields yields an empty Quest and not
                    // null.
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
                    source.SkipField();
                    break;
            }
        }
        // Covers an empty message, where the loop ran zero times: the method still returns a new,
        // registered Quest, so callers get null only if the reader fails.
        if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.Quest(), source);
        return obj;
    }
    /// <summary>
    /// Writes a QuestParamCountScout as one field. obj must not be null, since GetType is called on
    /// it directly.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.QuestParamCountScout obj, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact declared type is accepted; an instance of any subclass is reported
        // through ThrowUnexpectedSubtype instead of being written with just the base fields.
        if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.QuestParamCountScout)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.QuestParamCountScout), ((object)obj).GetType());
        // target is written unconditionally, including when it is 0. With target 150, the output
        // is the header byte 0x08 (field 1 shifted left by 3, wire type 0) followed by the varint
        // bytes 0x96 0x01.
        int fieldValue = obj.target;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(fieldValue, dest);
    }
    /// <summary>
    /// Reads the body of a QuestParamCountScout sub-message. The caller has already entered the
    /// sub-item, so ReadFieldHeader returns 0 at the nested message's end.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.QuestParamCountScout Read(Com.NordeVo.Calls.Dto.QuestParamCountScout obj, ProtoBuf.ProtoReader source)
    {
        int num2;
        // Field 1 is the only known field; repeated occurrences overwrite target, so the last one
        // on the wire wins.
        while ((num2 = source.ReadFieldHeader()) > 0)
        {
            int fieldValue;
            switch (num2)
            {
                case 1:
                    // Creates and registers the instance on first use, like the Quest reader, so a
                    // caller-supplied object is kept and filled in place.
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScout(), source);
                    fieldValue = source.ReadInt32();
                    obj.target = fieldValue;
                    break;
                default:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScout(), source);
                    // Unknown fields are skipped by wire type so later additions to this message
                    // do not break reading.
                    source.SkipField();
                    break;
            }
        }
        // An empty sub-message still produces a new object, which lets the Quest reader's null
        // check assign it.
        if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScout(), source);
        return obj;
    }
    /// <summary>
    /// Same single-field writer as for QuestParamCountScout, for the nest variant; obj must not be
    /// null and must be exactly this type.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.QuestParamCountScoutNest obj, ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.QuestParamCountScoutNest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.QuestParamCountScoutNest), ((object)obj).GetType());
        // target is written even when 0, as a field-1 varint.
        int fieldValue = obj.target;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(fieldValue, dest);
    }
    /// <summary>
    /// Mirrors the QuestParamCountScout reader: field 1 goes to target, other fields are skipped,
    /// and an empty body yields a new object.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.QuestParamCountScoutNest Read(Com.NordeVo.Calls.Dto.QuestParamCountScoutNest obj, ProtoBuf.ProtoReader source)
    {
        int num2;
        // The loop ends at the sub-item boundary set by the caller's StartSubItem.
        while ((num2 = source.ReadFieldHeader()) > 0)
        {
            int fieldValue;
            switch (num2)
            {
                case 1:
                    // Lazy creation keeps an existing instance passed by the Quest reader.
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScoutNest(), source);
                    fieldValue = source.ReadInt32();
                    obj.target = fieldValue;
                    break;
                default:
                    if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScoutNest(), source);
                    // Skipped fields leave target unchanged.
                    source.SkipField();
                    break;
            }
        }
        // Guarantees a non-null result for an empty nested message.
        if (((object)obj) == null) ProtoBuf.ProtoReader.NoteObject(obj = new Com.NordeVo.Calls.Dto.QuestParamCountScoutNest(), source);
        return obj;
    }
    /// <summary>
    /// Single-field writer for the boss variant, with the same exact-type check and non-null
    /// requirement as the two writers above.
    /// </summary>
    private static void Write(Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss obj, ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss), ((object)obj).GetType());
        // target is always emitted as field 1 with varint wire type; a negative value takes ten
        // bytes on the wire.
        int fieldValue = obj.target;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(fieldValue, dest);
    }
}
