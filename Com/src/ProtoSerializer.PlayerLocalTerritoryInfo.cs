/*
 * Serializes and deserializes several message types to and from the protobuf wire format through
 * the ProtoBuf writer and reader, with one static Write and one static Read per type on the
 * partial ProtoSerializer type model. Each class Write checks the exact runtime type, then emits
 * field headers and values in ascending field-number order. Nested lists such as building
 * resources and analytics events are written as length-delimited sub-items by calling the matching
 * Write between StartSubItem and EndSubItem. Each class Read loops over field headers until the
 * reader reports none left, creates and registers the target object with NoteObject the first time
 * it needs one, and skips unknown field numbers. Enum fields are mapped case by case, and any
 * number outside the listed cases goes to ThrowEnumException in both directions, while the class
 * Read methods never return null.
 */
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// Writes all four fields unconditionally, even when they are zero, so an all-default result
  /// still produces four header-value pairs. Every field is an integer, so every header uses the
  /// Variant wire type.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.ZombieAttackResult value, ProtoBuf.ProtoWriter writer)
  {
    // Compares exact runtime types, so an instance of any derived type is rejected through
    // ThrowUnexpectedSubtype rather than written with only this type's four fields.
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.ZombieAttackResult))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.ZombieAttackResult), ((object) value).GetType());
    long zombieAttackTimestamp = value.zombie_attack_timestamp;
    // The header for field 1 with the Variant wire type is the single byte (1 << 3) | 0 = 8,
    // followed by the timestamp as a 64-bit varint.
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt64(zombieAttackTimestamp, writer);
    int zombiesKilled = value.zombies_killed;
    // Example: zombies_killed = 5 is written as header byte 16, which is (2 << 3) | 0, followed by
    // the varint byte 5.
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(zombiesKilled, writer);
    int troopsKilled = value.troops_killed;
    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(troopsKilled, writer);
    long attackId = value.attack_id;
    // attack_id is field 4, with header byte (4 << 3) | 0 = 32. Read matches fields by number
    // rather than by position, so the order here is not what ties the two sides together.
    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt64(attackId, writer);
  }

  /// <summary>
  /// Fills value when the caller passes one, otherwise creates a ZombieAttackResult lazily on the
  /// first field so that NoteObject registers it before any member is stored. Fields missing from
  /// the input leave existing members untouched, and a field number that appears twice overwrites
  /// the earlier value, so the last one wins.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.ZombieAttackResult Read(
    Com.NordeVo.Calls.Dto.ZombieAttackResult value,
    ProtoBuf.ProtoReader reader)
  {
    int field;
    // ReadFieldHeader returns the next field number, and a result of zero or less ends the loop at
    // the end of this message or sub-item.
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          // The same lazy-create block repeats in every case and must run before the assignment,
          // because value can still be null on the first field seen.
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
            // NoteObject hands the new instance to the reader as soon as it exists, so the reader
            // knows the object before any of its fields are read.
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          long timestamp = reader.ReadInt64();
          value.zombie_attack_timestamp = timestamp;
          continue;
        case 2:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int zombiesKilled = reader.ReadInt32();
          value.zombies_killed = zombiesKilled;
          continue;
        case 3:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int troopsKilled = reader.ReadInt32();
          value.troops_killed = troopsKilled;
          continue;
        case 4:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          long attackId = reader.ReadInt64();
          value.attack_id = attackId;
          continue;
        // Unknown field numbers are consumed with SkipField so the following fields stay aligned.
        // The object is still created, so a message made only of unknown fields returns a non-null
        // result.
        default:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          reader.SkipField();
          continue;
      }
    }
    // Reached when the message had no fields at all, for example a zero-length sub-item. The
    // caller still gets a new object instead of null.
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.ZombieAttackResult created = new Com.NordeVo.Calls.Dto.ZombieAttackResult();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }

  /// <summary>
  /// No fields are written for PlayerLocalTerritoryInfo, so after the subtype check the encoded
  /// message is empty, which is zero bytes inside any enclosing sub-item.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo value, ProtoBuf.ProtoWriter writer)
  {
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo), ((object) value).GetType());
  }

  private static Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo Read(
    Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo value,
    ProtoBuf.ProtoReader reader)
  {
    // Every field is skipped whatever its number, so any content sent for this type is consumed
    // and discarded. The loop's only effect is to make sure an object exists and is registered.
    while (reader.ReadFieldHeader() > 0)
    {
      if (value == null)
      {
        Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo created = new Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo();
        ProtoBuf.ProtoReader.NoteObject((object) created, reader);
        value = created;
      }
      reader.SkipField();
    }
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo created = new Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }

  /// <summary>
  /// Writes fields 1 to 7 in order, with the repeated resources list as field 4 between level and
  /// the three flags. Integers and booleans are written even when they are zero or false; the list
  /// is the only member that can be omitted, and only when it is null.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.BuildingInfo value, ProtoBuf.ProtoWriter writer)
  {
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.BuildingInfo))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.BuildingInfo), ((object) value).GetType());
    int troopCapacity = value.troop_capacity;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(troopCapacity, writer);
    int troopSlotsCount = value.troop_slots_count;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(troopSlotsCount, writer);
    int level = value.level;
    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(level, writer);
    // A null list writes nothing for field 4. An empty list also writes nothing because the loop
    // body never runs, so Read cannot tell the two cases apart.
    if (value.resources != null)
    {
      foreach (Com.NordeVo.Calls.Dto.BuildingResourceInfo resource in value.resources)
      {
        // Each element gets its own field-4 header with the String (length-delimited) wire type,
        // header byte (4 << 3) | 2 = 34. StartSubItem and EndSubItem frame the element's bytes,
        // and each token must go back to EndSubItem in the same nesting order.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) resource, writer);
        // Recurses into the BuildingResourceInfo overload, which checks the resource_type range.
        // An element with an unlisted resource_type therefore stops the whole building's write via
        // ThrowEnumException.
        ProtoSerializer.Write(resource, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
    }
    // The three flags are written as varint 0 or 1 under header bytes 40, 48 and 56 for fields 5,
    // 6 and 7.
    bool isUpgrading = value.is_upgrading;
    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteBoolean(isUpgrading, writer);
    bool isSearching = value.is_searching;
    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteBoolean(isSearching, writer);
    bool isDeactivated = value.is_deactivated;
    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteBoolean(isDeactivated, writer);
  }

  /// <summary>
  /// Reads a BuildingInfo field by field: the scalar cases overwrite members, case 4 appends
  /// resources, and unknown fields are skipped. Example: input holding field 3 with value 2 and
  /// field 4 twice yields level 2 and two added resources, while troop_capacity keeps whatever the
  /// passed-in object held, or its default on a new object.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.BuildingInfo Read(
    Com.NordeVo.Calls.Dto.BuildingInfo value,
    ProtoBuf.ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int troopCapacity = reader.ReadInt32();
          value.troop_capacity = troopCapacity;
          continue;
        case 2:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int troopSlotsCount = reader.ReadInt32();
          value.troop_slots_count = troopSlotsCount;
          continue;
        case 3:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int level = reader.ReadInt32();
          value.level = level;
          continue;
        case 4:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // Elements are appended to any list already on value, so reading into an existing object
          // adds to its resources rather than replacing them. A new list is created only when the
          // member is null.
          List<Com.NordeVo.Calls.Dto.BuildingResourceInfo> buildingResourceInfoList1 = value.resources;
          List<Com.NordeVo.Calls.Dto.BuildingResourceInfo> buildingResourceInfoList2 = buildingResourceInfoList1;
          if (buildingResourceInfoList1 == null)
            buildingResourceInfoList2 = new List<Com.NordeVo.Calls.Dto.BuildingResourceInfo>();
          // Remembers the current field number so that TryReadFieldHeader below keeps consuming
          // directly following elements that carry the same number.
          int fieldNumber = reader.FieldNumber;
          // The do-while reads at least one element because ReadFieldHeader has already consumed
          // the header of the first one.
          do
          {
            List<Com.NordeVo.Calls.Dto.BuildingResourceInfo> buildingResourceInfoList3 = buildingResourceInfoList2;
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
            // Passing null makes the BuildingResourceInfo Read create a fresh element each time,
            // so no element object is shared between entries.
            Com.NordeVo.Calls.Dto.BuildingResourceInfo buildingResourceInfo = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.BuildingResourceInfo) null, reader);
            ProtoBuf.ProtoReader.EndSubItem(token, reader);
            buildingResourceInfoList3.Add(buildingResourceInfo);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // Only a list created in this call needs to be stored back; if value already had a list,
          // the elements were added to it in place. Example: three consecutive field-4 items with
          // resources null produce a new three-element list that is assigned here. A later field-4
          // item that follows a different field re-enters this case and appends to that same list.
          List<Com.NordeVo.Calls.Dto.BuildingResourceInfo> buildingResourceInfoList4 = buildingResourceInfoList1 != buildingResourceInfoList2 ? buildingResourceInfoList2 : (List<Com.NordeVo.Calls.Dto.BuildingResourceInfo>) null;
          if (buildingResourceInfoList4 != null)
          {
            value.resources = buildingResourceInfoList4;
            continue;
          }
          continue;
        case 5:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          bool isUpgrading = reader.ReadBoolean();
          value.is_upgrading = isUpgrading;
          continue;
        case 6:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          bool isSearching = reader.ReadBoolean();
          value.is_searching = isSearching;
          continue;
        case 7:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          bool isDeactivated = reader.ReadBoolean();
          value.is_deactivated = isDeactivated;
          continue;
        default:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          reader.SkipField();
          continue;
      }
    }
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.BuildingInfo created = new Com.NordeVo.Calls.Dto.BuildingInfo();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }

  /// <summary>
  /// resource_type must be 1, 2 or 3. Any other numeric value, including the enum's zero default,
  /// goes to ThrowEnumException after field 1's header has already been written.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.BuildingResourceInfo value, ProtoBuf.ProtoWriter writer)
  {
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.BuildingResourceInfo))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.BuildingResourceInfo), ((object) value).GetType());
    Com.NordeVo.Calls.Dto.ResourceType resourceType = value.resource_type;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    // Each allowed enum value is mapped explicitly to the same integer, and this mapping is what
    // turns unlisted values into the default branch.
    switch (resourceType)
    {
      case (Com.NordeVo.Calls.Dto.ResourceType)1:
        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
        break;
      case (Com.NordeVo.Calls.Dto.ResourceType)2:
        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
        break;
      case (Com.NordeVo.Calls.Dto.ResourceType)3:
        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
        break;
      default:
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) resourceType);
        break;
    }
    int resourceProduction = value.resource_production;
    // Production and capacity follow as plain Int32 varints under header bytes 16 and 24.
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(resourceProduction, writer);
    int resourceCapacity = value.resource_capacity;
    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(resourceCapacity, writer);
  }

  /// <summary>
  /// resourceType starts at the enum's zero default and is only replaced by a mapped value. A
  /// message without field 1 therefore leaves value.resource_type as it was.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.BuildingResourceInfo Read(
    Com.NordeVo.Calls.Dto.BuildingResourceInfo value,
    ProtoBuf.ProtoReader reader)
  {
    Com.NordeVo.Calls.Dto.ResourceType resourceType = new Com.NordeVo.Calls.Dto.ResourceType();
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingResourceInfo created = new Com.NordeVo.Calls.Dto.BuildingResourceInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // The raw value is read as Int32 and checked against 1 to 3. For example, raw 2 becomes
          // ResourceType 2 and is stored, while raw 0 or raw 4 goes to ThrowEnumException.
          int rawType = reader.ReadInt32();
          switch (rawType)
          {
            case 1:
              resourceType = (Com.NordeVo.Calls.Dto.ResourceType)1;
              break;
            case 2:
              resourceType = (Com.NordeVo.Calls.Dto.ResourceType)2;
              break;
            case 3:
              resourceType = (Com.NordeVo.Calls.Dto.ResourceType)3;
              break;
            default:
              reader.ThrowEnumException(typeof (Com.NordeVo.Calls.Dto.ResourceType), rawType);
              break;
          }
          // The assignment sits inside case 1, so the enum member is set only when field 1 is
          // actually present in the input.
          Com.NordeVo.Calls.Dto.ResourceType selectedType = resourceType;
          value.resource_type = selectedType;
          continue;
        case 2:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingResourceInfo created = new Com.NordeVo.Calls.Dto.BuildingResourceInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int production = reader.ReadInt32();
          value.resource_production = production;
          continue;
        case 3:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingResourceInfo created = new Com.NordeVo.Calls.Dto.BuildingResourceInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int capacity = reader.ReadInt32();
          value.resource_capacity = capacity;
          continue;
        default:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.BuildingResourceInfo created = new Com.NordeVo.Calls.Dto.BuildingResourceInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          reader.SkipField();
          continue;
      }
    }
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.BuildingResourceInfo created = new Com.NordeVo.Calls.Dto.BuildingResourceInfo();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }

  /// <summary>
  /// Writes a bare ResourceType as a field 1 of its own, using the same 1-to-3 check as the
  /// BuildingResourceInfo field.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.ResourceType value, ProtoBuf.ProtoWriter writer)
  {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (value)
    {
      case (Com.NordeVo.Calls.Dto.ResourceType)1:
        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
        break;
      case (Com.NordeVo.Calls.Dto.ResourceType)2:
        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
        break;
      case (Com.NordeVo.Calls.Dto.ResourceType)3:
        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
        break;
      default:
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) value);
        break;
    }
  }

  /// <summary>
  /// Reads one Int32 straight from the reader's current position without reading a field header,
  /// then maps it with the same 1-to-3 table. The result depends only on the value on the wire.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.ResourceType Read(
    Com.NordeVo.Calls.Dto.ResourceType value,
    ProtoBuf.ProtoReader reader)
  {
    Com.NordeVo.Calls.Dto.ResourceType resourceType = new Com.NordeVo.Calls.Dto.ResourceType();
    int rawType = reader.ReadInt32();
    switch (rawType)
    {
      case 1:
        resourceType = (Com.NordeVo.Calls.Dto.ResourceType)1;
        break;
      case 2:
        resourceType = (Com.NordeVo.Calls.Dto.ResourceType)2;
        break;
      case 3:
        resourceType = (Com.NordeVo.Calls.Dto.ResourceType)3;
        break;
      default:
        reader.ThrowEnumException(typeof (Com.NordeVo.Calls.Dto.ResourceType), rawType);
        break;
    }
    return resourceType;
  }

  /// <summary>
  /// troop_type must be one of 1 to 14, and values outside that range, including zero, go to
  /// ThrowEnumException. troop_count and troop_arrival_time are then written unconditionally as
  /// fields 2 and 3, the latter as a 64-bit varint.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.TroopInfo value, ProtoBuf.ProtoWriter writer)
  {
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.TroopInfo))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.TroopInfo), ((object) value).GetType());
    Com.NordeVo.Calls.Dto.TroopType troopType = value.troop_type;
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    // Each of the 14 cases writes the number it matches, so the wire value equals the enum's
    // underlying value. For example, TroopType 9 becomes header byte 8 followed by varint 9.
    switch (troopType)
    {
      case (Com.NordeVo.Calls.Dto.TroopType)1:
        ProtoBuf.ProtoWriter.WriteInt32(1, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)2:
        ProtoBuf.ProtoWriter.WriteInt32(2, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)3:
        ProtoBuf.ProtoWriter.WriteInt32(3, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)4:
        ProtoBuf.ProtoWriter.WriteInt32(4, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)5:
        ProtoBuf.ProtoWriter.WriteInt32(5, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)6:
        ProtoBuf.ProtoWriter.WriteInt32(6, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)7:
        ProtoBuf.ProtoWriter.WriteInt32(7, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)8:
        ProtoBuf.ProtoWriter.WriteInt32(8, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)9:
        ProtoBuf.ProtoWriter.WriteInt32(9, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)10:
        ProtoBuf.ProtoWriter.WriteInt32(10, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)11:
        ProtoBuf.ProtoWriter.WriteInt32(11, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)12:
        ProtoBuf.ProtoWriter.WriteInt32(12, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)13:
        ProtoBuf.ProtoWriter.WriteInt32(13, writer);
        break;
      case (Com.NordeVo.Calls.Dto.TroopType)14:
        ProtoBuf.ProtoWriter.WriteInt32(14, writer);
        break;
      default:
        ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) troopType);
        break;
    }
    int troopCount = value.troop_count;
    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(troopCount, writer);
    long troopArrivalTime = value.troop_arrival_time;
    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt64(troopArrivalTime, writer);
  }

  /// <summary>
  /// Uses the same lazy-create pattern as the other readers. troopType persists across loop
  /// iterations, but it is assigned to value only inside case 1, right after a successful mapping.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.TroopInfo Read(
    Com.NordeVo.Calls.Dto.TroopInfo value,
    ProtoBuf.ProtoReader reader)
  {
    Com.NordeVo.Calls.Dto.TroopType troopType = new Com.NordeVo.Calls.Dto.TroopType();
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.TroopInfo created = new Com.NordeVo.Calls.Dto.TroopInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // Raw values 1 to 14 map to themselves. For example, raw 14 is accepted, while raw 15
          // goes to ThrowEnumException before anything is stored.
          int rawType = reader.ReadInt32();
          switch (rawType)
          {
            case 1:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)1;
              break;
            case 2:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)2;
              break;
            case 3:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)3;
              break;
            case 4:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)4;
              break;
            case 5:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)5;
              break;
            case 6:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)6;
              break;
            case 7:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)7;
              break;
            case 8:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)8;
              break;
            case 9:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)9;
              break;
            case 10:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)10;
              break;
            case 11:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)11;
              break;
            case 12:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)12;
              break;
            case 13:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)13;
              break;
            case 14:
              troopType = (Com.NordeVo.Calls.Dto.TroopType)14;
              break;
            default:
              reader.ThrowEnumException(typeof (Com.NordeVo.Calls.Dto.TroopType), rawType);
              break;
          }
          Com.NordeVo.Calls.Dto.TroopType selectedType = troopType;
          value.troop_type = selectedType;
          continue;
        case 2:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.TroopInfo created = new Com.NordeVo.Calls.Dto.TroopInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          int troopCount = reader.ReadInt32();
          value.troop_count = troopCount;
          continue;
        case 3:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.TroopInfo created = new Com.NordeVo.Calls.Dto.TroopInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // The arrival time is read as Int64 to match the 64-bit write of field 3 in the
          // TroopInfo Write.
          long arrivalTime = reader.ReadInt64();
          value.troop_arrival_time = arrivalTime;
          continue;
        default:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.TroopInfo created = new Com.NordeVo.Calls.Dto.TroopInfo();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          reader.SkipField();
          continue;
      }
    }
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.TroopInfo created = new Com.NordeVo.Calls.Dto.TroopInfo();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }

  /// <summary>
  /// env is optional here: it is written as field 1 with the String wire type only when it is
  /// non-null, so a null env and an absent field look the same on the wire. An empty string is
  /// still written.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.AnalyticsPayload value, ProtoBuf.ProtoWriter writer)
  {
    if (((object) value).GetType() != typeof (Com.NordeVo.Calls.Dto.AnalyticsPayload))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (Com.NordeVo.Calls.Dto.AnalyticsPayload), ((object) value).GetType());
    if (value.env != null)
    {
      string env = value.env;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
      ProtoBuf.ProtoWriter.WriteString(env, writer);
    }
    // Returning here ends the method, which works because events is the last field written. A
    // field added after it would have to move above this check, or it would be skipped whenever
    // events is null.
    if (value.events == null)
      return;
    foreach (Com.NordeVo.Calls.Dto.AnalyticsEvent analyticsEvent in value.events)
    {
      // Each event is framed as its own length-delimited field-2 item, header byte (2 << 3) | 2 =
      // 18, and its contents are written by the AnalyticsEvent overload of Write.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object) analyticsEvent, writer);
      ProtoSerializer.Write(analyticsEvent, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }
  }

  /// <summary>
  /// Reads env and the events list. Fields 1 and 2 may arrive in any order and more than once, and
  /// any other field is skipped.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.AnalyticsPayload Read(
    Com.NordeVo.Calls.Dto.AnalyticsPayload value,
    ProtoBuf.ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.AnalyticsPayload created = new Com.NordeVo.Calls.Dto.AnalyticsPayload();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // A string from the reader is kept only when it is non-null, so a null leaves any
          // existing env untouched. A repeated field 1 replaces the earlier string.
          string env = reader.ReadString();
          if (env != null)
          {
            value.env = env;
            continue;
          }
          continue;
        case 2:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.AnalyticsPayload created = new Com.NordeVo.Calls.Dto.AnalyticsPayload();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          // Uses the same append-or-create list handling as BuildingInfo resources: events already
          // on value are kept and new ones are added after them.
          List<Com.NordeVo.Calls.Dto.AnalyticsEvent> analyticsEventList1 = value.events;
          List<Com.NordeVo.Calls.Dto.AnalyticsEvent> analyticsEventList2 = analyticsEventList1;
          if (analyticsEventList1 == null)
            analyticsEventList2 = new List<Com.NordeVo.Calls.Dto.AnalyticsEvent>();
          int fieldNumber = reader.FieldNumber;
          do
          {
            List<Com.NordeVo.Calls.Dto.AnalyticsEvent> analyticsEventList3 = analyticsEventList2;
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
            // Each event is read by the AnalyticsEvent overload of Read with null, which yields a
            // new instance per element.
            Com.NordeVo.Calls.Dto.AnalyticsEvent analyticsEvent = ProtoSerializer.Read((Com.NordeVo.Calls.Dto.AnalyticsEvent) null, reader);
            ProtoBuf.ProtoReader.EndSubItem(token, reader);
            analyticsEventList3.Add(analyticsEvent);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // The list is assigned back only if it was created here; with an existing list, the Add
          // calls above have already updated it.
          List<Com.NordeVo.Calls.Dto.AnalyticsEvent> analyticsEventList4 = analyticsEventList1 != analyticsEventList2 ? analyticsEventList2 : (List<Com.NordeVo.Calls.Dto.AnalyticsEvent>) null;
          if (analyticsEventList4 != null)
          {
            value.events = analyticsEventList4;
            continue;
          }
          continue;
        default:
          if (value == null)
          {
            Com.NordeVo.Calls.Dto.AnalyticsPayload created = new Com.NordeVo.Calls.Dto.AnalyticsPayload();
            ProtoBuf.ProtoReader.NoteObject((object) created, reader);
            value = created;
          }
          reader.SkipField();
          continue;
      }
    }
    if (value == null)
    {
      Com.NordeVo.Calls.Dto.AnalyticsPayload created = new Com.NordeVo.Calls.Dto.AnalyticsPayload();
      ProtoBuf.ProtoReader.NoteObject((object) created, reader);
      value = created;
    }
    return value;
  }
}
