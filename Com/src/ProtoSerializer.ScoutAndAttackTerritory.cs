/*
 * Converts the scouting and territory-attack message types to and from the protobuf wire format
 * through paired static Write and Read overloads on the ProtoSerializer partial class. Write emits
 * fields in ascending field-number order. Nested messages go through the overload that matches
 * their static type, framed by StartSubItem/EndSubItem so that each becomes a length-delimited
 * blob. Read loops over field headers and creates the target object when the first field arrives,
 * registering it with NoteObject. It skips unknown field numbers and merges nested messages into
 * any instance that already exists. Zero, false and null members are mostly left off the wire,
 * which leaves the reader holding the type's defaults, but some fields are written
 * unconditionally.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
  /// <summary>
  /// Rejects any runtime subclass, because only the fields declared here would reach the wire.
  /// territory_id is written even when it is 0, while end_timer_date is left out when it is 0 and
  /// army is left out when it is null.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.ZombieNestOut obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ZombieNestOut)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ZombieNestOut), obj.GetType());

    // serialize territory_id (field 1)
    System.Int64 val = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(val, writer);
    // serialize end_timer_date (field 2)
    val = obj.end_timer_date;
    // Skipping a zero value is lossless, because a reader that never sees field 2 keeps
    // end_timer_date at its default of 0.
    if(val != default(System.Int64)) {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt64(val, writer);
    }
    // serialize army (field 3)
    global::Com.NordeVo.Calls.Dto.TroopArmy objSub = obj.army;
    if(objSub != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      // The token returned by StartSubItem must be passed to the matching EndSubItem, which
      // completes the length prefix of the nested TroopArmy; Write(objSub) resolves to the
      // TroopArmy overload.
      var tok = ProtoWriter.StartSubItem(objSub, writer);
      Write(objSub, writer);
      ProtoWriter.EndSubItem(tok, writer);
    }

  }
  /// <summary>
  /// obj may be null or an existing instance, and incoming fields overwrite or merge into it. The
  /// loop ends when ReadFieldHeader returns 0, which happens at the end of the stream or of the
  /// enclosing sub-item.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.ZombieNestOut Read (global::Com.NordeVo.Calls.Dto.ZombieNestOut obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // territory_id (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ZombieNestOut(); ProtoReader.NoteObject(obj, reader);}
          var val = reader.ReadInt64();
          obj.territory_id = val;
          continue;
        case 2:
          // end_timer_date (field 2)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ZombieNestOut(); ProtoReader.NoteObject(obj, reader);}
          // Reuses val from case 1, because every section of a C# switch shares one scope; it is
          // assigned here before use, so the first case does not need to run first.
          val = reader.ReadInt64();
          obj.end_timer_date = val;
          continue;
        case 3:
          // army (field 3)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ZombieNestOut(); ProtoReader.NoteObject(obj, reader);}
          // Passing the current army lets the nested Read merge into it; when it is null, the
          // nested Read creates a new TroopArmy.
          global::Com.NordeVo.Calls.Dto.TroopArmy army = obj.army;
          {
            var tok = ProtoReader.StartSubItem(reader);
            var __result = Read(army, reader);
            ProtoReader.EndSubItem(tok, reader);
            // The field is replaced only when the nested Read produced an object, so an existing
            // army is never cleared.
            if(__result != null) obj.army = __result;
          }
          continue;
      }

      // Field numbers with no case fall out of the switch, because every known case ends in
      // continue. The object is still created so that the result is non-null, and the unknown
      // payload is skipped whatever its wire type.
      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ZombieNestOut(); ProtoReader.NoteObject(obj, reader); }
      reader.SkipField();
    }
    // An empty message still yields a fresh instance, so this method never returns null.
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ZombieNestOut(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes each list element under its own field-1 header as a separate sub-message. A null list
  /// writes nothing, and zombie_boss_on_map is always written, even when it is false.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult), obj.GetType());

    // serialize scouted_territories (field 1)
    List<global::Com.NordeVo.Calls.Dto.ScoutedTerritory> scouted_territories = obj.scouted_territories;
    if(scouted_territories != null) {
      using(List<global::Com.NordeVo.Calls.Dto.ScoutedTerritory>.Enumerator en = scouted_territories.GetEnumerator()) {
        while(en.MoveNext()) {
          global::Com.NordeVo.Calls.Dto.ScoutedTerritory objSub = en.Current;
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          var tok = ProtoWriter.StartSubItem(objSub, writer);
          Write(objSub, writer);
          ProtoWriter.EndSubItem(tok, writer);
        }
      }
    }
    // serialize zombie_boss_on_map (field 2)
    System.Boolean valBool = obj.zombie_boss_on_map;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteBoolean(valBool, writer);
  }
  /// <summary>
  /// Repeated field 1 appends to any list that is already on obj rather than replacing it.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult Read (global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // scouted_territories (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          List<global::Com.NordeVo.Calls.Dto.ScoutedTerritory> scouted_territories = obj.scouted_territories;
          // Keeps the original reference so that the code can later tell whether a new list had to
          // be allocated.
          var scouted_territories_tmp = scouted_territories;
          if(scouted_territories == null) scouted_territories = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.ScoutedTerritory>();
          // The captured number lets TryReadFieldHeader consume the run of consecutive headers
          // that repeat this field. For example, three back-to-back field-1 entries are read in
          // one pass of the do-while.
          int num = reader.FieldNumber;
          do {
            {
              var tok = ProtoReader.StartSubItem(reader);
              // A null target makes every element a new ScoutedTerritory instead of merging into a
              // previous one.
              var __result = Read((global::Com.NordeVo.Calls.Dto.ScoutedTerritory) null, reader);
              ProtoReader.EndSubItem(tok, reader);
              scouted_territories.Add(__result);
            }
          } while (reader.TryReadFieldHeader(num));
          // Assigns the list only when one was created here; an existing list was already filled
          // in place.
          if(scouted_territories != scouted_territories_tmp) obj.scouted_territories = scouted_territories;
          continue;
        case 2:
          // zombie_boss_on_map (field 2)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          bool valBool = reader.ReadBoolean();
          obj.zombie_boss_on_map = valBool;
          continue;
      }

      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
      reader.SkipField();
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// territory_id is always written. distance_to_nearest_building is skipped when it is 0, and
  /// should_check_territory_state is skipped when it is false. The int list is written unpacked,
  /// with one field-3 header per value.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.ScoutedTerritory obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ScoutedTerritory)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ScoutedTerritory), obj.GetType());

    // serialize territory_id (field 1)
    System.Int64 val = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(val, writer);
    // serialize distance_to_nearest_building (field 2)
    System.Int32 val32 = obj.distance_to_nearest_building;
    if(val32 != default(System.Int32)) {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32(val32, writer);
    }
    // serialize territories_by_attack_range (field 3)
    List<global::System.Int32> territories_by_attack_range = obj.territories_by_attack_range;
    if(territories_by_attack_range != null) {
      using(List<global::System.Int32>.Enumerator en = territories_by_attack_range.GetEnumerator()) {
        while(en.MoveNext()) {
          // A null list writes nothing, and an empty list also writes nothing, so the reader
          // cannot tell the two apart.
          ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
          ProtoWriter.WriteInt32(en.Current, writer);
        }
      }
    }
    // serialize should_check_territory_state (field 4)
    System.Boolean valBool = obj.should_check_territory_state;
    if(valBool != default(System.Boolean)) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(valBool, writer);
    }
  }
  private static global::Com.NordeVo.Calls.Dto.ScoutedTerritory Read (global::Com.NordeVo.Calls.Dto.ScoutedTerritory obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // territory_id (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader);}
          var val = reader.ReadInt64();
          obj.territory_id = val;
          continue;
        case 2:
          // This val32 is visible to the other sections of the switch, which share its scope, but
          // it is assigned here before it is read.
          var val32 = 0;
          // distance_to_nearest_building (field 2)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader);}
          val32 = reader.ReadInt32();
          obj.distance_to_nearest_building = val32;
          continue;
        case 3:
          // territories_by_attack_range (field 3)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader);}
          List<global::System.Int32> territories_by_attack_range = obj.territories_by_attack_range;
          var territories_by_attack_range_tmp = territories_by_attack_range;
          if(territories_by_attack_range == null) territories_by_attack_range = new global::System.Collections.Generic.List<global::System.Int32>();
          // Accepts both repeated encodings. Unpacked data arrives as a Variant field per value.
          // Packed data arrives as one length-delimited field: values 3 and 5 come as a single
          // field-3 header, length 2, then bytes 03 05.
          if (reader.WireType != ProtoBuf.WireType.String) {
            int num = reader.FieldNumber;
            do {
              territories_by_attack_range.Add(reader.ReadInt32());
            } while(reader.TryReadFieldHeader(num));
          } else {
            var tok = ProtoReader.StartSubItem(reader);
            // HasSubValue stays true while unread bytes remain inside the packed sub-item, so each
            // iteration reads one varint until the declared length is used up.
            while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
              territories_by_attack_range.Add(reader.ReadInt32());
            }
            ProtoReader.EndSubItem(tok, reader);
          }
          // As with the message lists, values are appended to any list that already exists.
          if(territories_by_attack_range != territories_by_attack_range_tmp) obj.territories_by_attack_range = territories_by_attack_range;
          continue;
        case 4:
          // should_check_territory_state (field 4)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader);}
          bool valBool = reader.ReadBoolean();
          obj.should_check_territory_state = valBool;
          continue;
      }

      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader); }
      reader.SkipField();
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritory(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes only the repeated result list, one field-1 sub-message per element; a null list
  /// produces an empty message.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult), obj.GetType());

    // serialize scouted_territories_results (field 1)
    List<global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult> scouted_territories_results = obj.scouted_territories_results;
    if(scouted_territories_results != null) {
      using(List<global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult>.Enumerator en = scouted_territories_results.GetEnumerator()) {
        while(en.MoveNext()) {
          global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult objSub = en.Current;
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          var tok = ProtoWriter.StartSubItem(objSub, writer);
          Write(objSub, writer);
          ProtoWriter.EndSubItem(tok, writer);
        }
      }
    }
  }
  /// <summary>
  /// Follows the same append-and-merge pattern as the CAIGetScoutedTerritoryResult reader. Every
  /// entry is read into a new ScoutedTerritoryResult and appended.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult Read (global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // scouted_territories_results (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          List<global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult> scouted_territories_results = obj.scouted_territories_results;
          var scouted_territories_results_tmp = scouted_territories_results;
          if(scouted_territories_results == null) scouted_territories_results = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult>();
          // The captured field number lets TryReadFieldHeader read a consecutive run of field-1
          // entries in one pass.
          int num = reader.FieldNumber;
          do {
            {
              var tok = ProtoReader.StartSubItem(reader);
              var __result = Read((global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult) null, reader);
              ProtoReader.EndSubItem(tok, reader);
              scouted_territories_results.Add(__result);
            }
          } while (reader.TryReadFieldHeader(num));
          // The list is written back only when it was allocated in this call.
          if(scouted_territories_results != scouted_territories_results_tmp) obj.scouted_territories_results = scouted_territories_results;
          continue;
      }

      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
      reader.SkipField();
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// The enum field is always written and is strictly checked. Nested earnings and enemy are
  /// written only when they are non-null, and difficulty and influence_points are written only when
  /// they are non-zero.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult), obj.GetType());

    // serialize territory_id (field 1)
    System.Int64 val = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(val, writer);
    // serialize type (field 2)
    global::Com.NordeVo.Calls.Dto.ScoutedResultType type = obj.type;
    // The header is emitted before the value is validated, so a failing enum leaves a partial
    // field in the writer.
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    switch (type)
    {
      // Only the numeric value 1 is accepted. Every other value, including the default 0 of an
      // unset field, goes to ThrowEnumException, so the object must have type set to 1 before it
      // can be written.
      case (global::Com.NordeVo.Calls.Dto.ScoutedResultType)1:
        ProtoWriter.WriteInt32((int)type, writer);
        break;
      default:
        ProtoWriter.ThrowEnumException(writer, type);
        break;
    }
    // serialize earnings (field 3)
    global::Com.NordeVo.Calls.Dto.Wallet objSub = obj.earnings;
    if(objSub != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      var tok = ProtoWriter.StartSubItem(objSub, writer);
      Write(objSub, writer);
      ProtoWriter.EndSubItem(tok, writer);
    }
    // serialize enemy (field 4)
    global::Com.NordeVo.Calls.Dto.Enemy objSub2 = obj.enemy;
    if(objSub2 != null) {
      ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
      var tok2 = ProtoWriter.StartSubItem(objSub2, writer);
      Write(objSub2, writer);
      ProtoWriter.EndSubItem(tok2, writer);
    }
    // serialize difficulty (field 5)
    System.Int32 val32 = obj.difficulty;
    if(val32 != default(System.Int32)) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32(val32, writer);
    }
    // serialize influence_points (field 6)
    val32 = obj.influence_points;
    if(val32 != default(System.Int32)) {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteInt32(val32, writer);
    }
  }
  /// <summary>
  /// Nested Wallet and Enemy messages merge into existing members. Scalar fields overwrite each
  /// time they appear, so the last occurrence wins.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult Read (global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // territory_id (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          var val = reader.ReadInt64();
          obj.territory_id = val;
          continue;
        case 2:
          var val32 = 0;
          // type (field 2)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          val32 = reader.ReadInt32();
          // Mirrors the write-side check: a wire value of 1 is stored, and any other value, such
          // as 0 or 2, makes ThrowEnumException raise an error.
          switch (val32) {
            default:
              reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ScoutedResultType), val32);
              break;
            case 1:
              obj.type = (global::Com.NordeVo.Calls.Dto.ScoutedResultType)1;
              break;
          }
          continue;
        case 3:
          // earnings (field 3)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          global::Com.NordeVo.Calls.Dto.Wallet earnings = obj.earnings;
          {
            var tok = ProtoReader.StartSubItem(reader);
            var __result = Read(earnings, reader);
            ProtoReader.EndSubItem(tok, reader);
            // earnings is replaced only when the nested Read returned an instance, and that Read
            // was given the existing Wallet to merge into.
            if(__result != null) obj.earnings = __result;
          }
          continue;
        case 4:
          // enemy (field 4)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          global::Com.NordeVo.Calls.Dto.Enemy enemy = obj.enemy;
          {
            var tok = ProtoReader.StartSubItem(reader);
            var __result = Read(enemy, reader);
            ProtoReader.EndSubItem(tok, reader);
            if(__result != null) obj.enemy = __result;
          }
          continue;
        case 5:
          // difficulty (field 5)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          // Reuses the val32 declared in case 2; shared switch scope makes this legal, and the
          // assignment comes before any read.
          val32 = reader.ReadInt32();
          obj.difficulty = val32;
          continue;
        case 6:
          // influence_points (field 6)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader);}
          val32 = reader.ReadInt32();
          obj.influence_points = val32;
          continue;
      }

      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
      reader.SkipField();
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Unlike ScoutedTerritoryResult, difficulty is written here even when it is 0. troop_army and
  /// enemy are written only when they are non-null.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory), obj.GetType());

    // serialize territory_id (field 1)
    System.Int64 val = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(val, writer);
    // serialize troop_army (field 2)
    global::Com.NordeVo.Calls.Dto.TroopArmy objSub = obj.troop_army;
    if(objSub != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      var tok = ProtoWriter.StartSubItem(objSub, writer);
      Write(objSub, writer);
      ProtoWriter.EndSubItem(tok, writer);
    }
    // serialize enemy (field 3)
    global::Com.NordeVo.Calls.Dto.Enemy objSub2 = obj.enemy;
    if(objSub2 != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      var tok2 = ProtoWriter.StartSubItem(objSub2, writer);
      Write(objSub2, writer);
      ProtoWriter.EndSubItem(tok2, writer);
    }
    // serialize difficulty (field 4)
    System.Int32 val32 = obj.difficulty;
    // difficulty has no default check, so a value of 0 still produces a field-4 entry on the wire.
    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
    ProtoWriter.WriteInt32(val32, writer);
  }
  /// <summary>
  /// Reads four known fields and merges nested TroopArmy and Enemy messages into existing members.
  /// Unknown fields are skipped, and an empty input still returns a new instance.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory Read (global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory obj, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // territory_id (field 1)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader);}
          var val = reader.ReadInt64();
          obj.territory_id = val;
          continue;
        case 2:
          // troop_army (field 2)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader);}
          global::Com.NordeVo.Calls.Dto.TroopArmy troop_army = obj.troop_army;
          {
            var tok = ProtoReader.StartSubItem(reader);
            // A null troop_army makes the nested Read allocate one; a non-null one receives the
            // incoming fields in place.
            var __result = Read(troop_army, reader);
            ProtoReader.EndSubItem(tok, reader);
            if(__result != null) obj.troop_army = __result;
          }
          continue;
        case 3:
          // enemy (field 3)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader);}
          global::Com.NordeVo.Calls.Dto.Enemy enemy = obj.enemy;
          {
            var tok = ProtoReader.StartSubItem(reader);
            var __result = Read(enemy, reader);
            ProtoReader.EndSubItem(tok, reader);
            if(__result != null) obj.enemy = __result;
          }
          continue;
        case 4:
          // val32 is declared inside this section and is only used here, where it receives the
          // decoded difficulty.
          var val32 = 0;
          // difficulty (field 4)
          if(obj == null) {obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader);}
          val32 = reader.ReadInt32();
          obj.difficulty = val32;
          continue;
      }

      if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader); }
      // Skipping keeps unknown or newer field numbers from stopping the read of the rest of the
      // message.
      reader.SkipField();
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes fields 1 to 5 in order. territory_id is always written, nested Fight, Wallet and Enemy
  /// messages are written only when they are non-null, and influence_points is written only when it
  /// is non-zero.
  /// </summary>
  private static void Write (global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory), obj.GetType());

    // serialize territory_id (field 1)
    System.Int64 val = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(val, writer);
    // serialize fight_result (field 2)
    global::Com.NordeVo.Calls.Dto.Fight objSub = obj.fight_result;
    if(objSub != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      var tok = ProtoWriter.StartSubItem(objSub, writer);
      Write(objSub, writer);
      ProtoWriter.EndSubItem(tok, writer);
    }
    // serialize earnings (field 3)
    global::Com.NordeVo.Calls.Dto.Wallet objSub2 = obj.earnings;
    if(objSub2 != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      var tok2 = ProtoWriter.StartSubItem(objSub2, writer);
      Write(objSub2, writer);
      ProtoWriter.EndSubItem(tok2, writer);
    }
    // serialize influence_points (field 4)
    System.Int32 val32 = obj.influence_points;
    // A zero value is omitted, and a reader leaves influence_points at its default 0.
    if(val32 != default(System.Int32)) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt32(val32, writer);
    }
    // serialize enemy (field 5)
    global::Com.NordeVo.Calls.Dto.Enemy objSub3 = obj.enemy;
    if(objSub3 != null) {
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      // tok3 must be passed to the EndSubItem for this same sub-item, which finishes the enemy
      // message's length prefix.
      var tok3 = ProtoWriter.StartSubItem(objSub3, writer);
      Write(objSub3, writer);
      ProtoWriter.EndSubItem(tok3, writer);
    }
  }
}
