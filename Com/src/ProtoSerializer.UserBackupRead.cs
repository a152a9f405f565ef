/*
 * Reads protobuf-encoded data into the UserBackup, CheatData and RateThisAppCycleData objects, and
 * writes the latter two back to protobuf. Each Read loops over field headers until the reader
 * reports the end of the current message, sends each field number to a case that decodes one
 * value, and returns the filled object. Nested messages are read by calling the matching Read
 * overload between StartSubItem and EndSubItem, which bound the reader to the nested bytes. Each
 * Write first checks the exact runtime type, then emits only fields that differ from their type's
 * default, so a default value leaves no bytes on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer: TypeModel {
  /// <summary>
  /// Merges the fields of one UserBackup message into obj, or into a new instance when obj is null,
  /// and returns the result. The object is created on the first field seen, or at the end if there
  /// were none, so callers never get null back. Scalar fields are overwritten by each later
  /// occurrence. Nested messages merge into whatever sub-object is already there. List fields
  /// append to any existing list.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.UserBackup Read(global::Com.NordeVo.Calls.Dto.UserBackup obj, ProtoReader reader) {
    int num;
    // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
    // loop; any positive value is the field number decoded from the tag.
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          // Every case repeats this creation step, so the instance exists before any value is
          // stored. NoteObject registers the new instance with the reader before nested data is
          // read.
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.version = value;
          break;
        }
        case 2: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // The current sub-object is passed to Read so incoming fields merge into it rather than
          // replacing it; when the field is absent, the Read overload creates a fresh instance.
          global::Com.NordeVo.Calls.Dto.UserShopData _shop_data = obj.shop_data;
          // StartSubItem reads the length prefix and limits the reader to those bytes. The token
          // must go to the matching EndSubItem, or reading falls out of step with the outer
          // message.
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserShopData newval = Read(_shop_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserShopData oldval = newval;
          // The nested Read always returns an instance, so this assigns it back. That matters when
          // the sub-object started as null and a new one was created.
          if (oldval != null) obj.shop_data = oldval;
          break;
        }
        case 3: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserHqData _hq_data = obj.hq_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserHqData newval = Read(_hq_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserHqData oldval = newval;
          if (oldval != null) obj.hq_data = oldval;
          break;
        }
        case 4: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // Field 4 follows the same merge-into-existing pattern as field 2, as do every other
          // nested message field up to 25.
          global::Com.NordeVo.Calls.Dto.UserTroopsData _troop_data = obj.troop_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserTroopsData newval = Read(_troop_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserTroopsData oldval = newval;
          if (oldval != null) obj.troop_data = oldval;
          break;
        }
        case 5: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserTerritoriesData _territories_data = obj.territories_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserTerritoriesData newval = Read(_territories_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserTerritoriesData oldval = newval;
          if (oldval != null) obj.territories_data = oldval;
          break;
        }
        case 6: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserXpData _xp_data = obj.xp_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserXpData newval = Read(_xp_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserXpData oldval = newval;
          if (oldval != null) obj.xp_data = oldval;
          break;
        }
        case 7: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // Field 7 holds a single UserInfluenceData. Field 31 reuses the same Read overload for a
          // list of these.
          global::Com.NordeVo.Calls.Dto.UserInfluenceData _ip_data = obj.ip_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserInfluenceData newval = Read(_ip_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserInfluenceData oldval = newval;
          if (oldval != null) obj.ip_data = oldval;
          break;
        }
        case 8: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.last_grade_seen = value;
          break;
        }
        case 9: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // A 64-bit read; the value is stored as given, with no unit conversion or range check.
          long value = reader.ReadInt64();
          obj.last_known_night_attack_timestamp = value;
          break;
        }
        case 10: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // Read ints are appended to the list already on the object. Reading the same message
          // twice into one object therefore doubles the entries rather than replacing them.
          List<int> value = obj.defeated_boss_indices;
          List<int> oldval = value;
          if (value == null) value = new List<int>();
          // Repeated ints may arrive in either layout. In the unpacked layout each int carries its
          // own tag with the same field number. In the packed layout one length-delimited block
          // (wire type String) holds all of them. For example, the values 3 and 7 arrive either as
          // two tagged varints or as one block holding both.
          if (reader.WireType != WireType.String) {
            int fieldNumber = reader.FieldNumber;
            // Unpacked: the current header is already consumed, so one value is read at once.
            // TryReadFieldHeader then takes further headers only while they carry this same field
            // number, so consecutive entries are gathered in one pass.
            do {
              value.Add(reader.ReadInt32());
            } while (reader.TryReadFieldHeader(fieldNumber));
          } else {
            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
            // Packed: HasSubValue keeps returning true until the block's bytes are used up, and
            // each remaining varint becomes one list entry.
            while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
              value.Add(reader.ReadInt32());
            }
            ProtoReader.EndSubItem(token, reader);
          }
          // When the list already existed, oldval and value are the same reference and this yields
          // null, skipping a needless assignment. When a new list was created, the new list is
          // assigned to the object.
          oldval = (ReferenceEquals(oldval, value) ? null : value);
          if (oldval != null) obj.defeated_boss_indices = oldval;
          break;
        }
        case 11: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserQuestsData _quests_data = obj.quests_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserQuestsData newval = Read(_quests_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserQuestsData oldval = newval;
          if (oldval != null) obj.quests_data = oldval;
          break;
        }
        case 12: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserContextualHintsData _contextual_hints_data = obj.contextual_hints_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserContextualHintsData newval = Read(_contextual_hints_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserContextualHintsData oldval = newval;
          if (oldval != null) obj.contextual_hints_data = oldval;
          break;
        }
        case 13: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserLocationData _location_data = obj.location_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserLocationData newval = Read(_location_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserLocationData oldval = newval;
          if (oldval != null) obj.location_data = oldval;
          break;
        }
        case 14: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // A null string is never stored, so an existing username is kept in that case. An empty
          // string on the wire does overwrite it.
          string value = reader.ReadString();
          if (value != null) obj.username = value;
          break;
        }
        case 15: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserSettingData _settings_data = obj.settings_data;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserSettingData newval = Read(_settings_data, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserSettingData oldval = newval;
          if (oldval != null) obj.settings_data = oldval;
          break;
        }
        case 16: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // Any nonzero varint decodes as true.
          bool value = reader.ReadBoolean();
          obj.has_init_rv_location = value;
          break;
        }
        case 17: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.jet_lag = value;
          break;
        }
        case 18: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserChatCollectedData _chat_collected_messages = obj.chat_collected_messages;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserChatCollectedData newval = Read(_chat_collected_messages, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserChatCollectedData oldval = newval;
          if (oldval != null) obj.chat_collected_messages = oldval;
          break;
        }
        case 19: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.should_sync_inventory = value;
          break;
        }
        case 20: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserFactionFightsData _faction_fights = obj.faction_fights;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserFactionFightsData newval = Read(_faction_fights, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserFactionFightsData oldval = newval;
          if (oldval != null) obj.faction_fights = oldval;
          break;
        }
        case 21: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserTutorialData _tutorial = obj.tutorial;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserTutorialData newval = Read(_tutorial, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserTutorialData oldval = newval;
          if (oldval != null) obj.tutorial = oldval;
          break;
        }
        case 22: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.victory_count = value;
          break;
        }
        case 23: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.notifications_register_count = value;
          break;
        }
        case 24: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.sessions_count = value;
          break;
        }
        case 25: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          global::Com.NordeVo.Calls.Dto.UserAnalyticsData _analytics = obj.analytics;
          ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Com.NordeVo.Calls.Dto.UserAnalyticsData newval = Read(_analytics, reader);
          ProtoReader.EndSubItem(token, reader);
          global::Com.NordeVo.Calls.Dto.UserAnalyticsData oldval = newval;
          if (oldval != null) obj.analytics = oldval;
          break;
        }
        case 26: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.rate_this_app_appear_count = value;
          break;
        }
        case 27: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          // Repeated message field: each element is a separate length-delimited record tagged 27,
          // and all are appended to the existing or a new list.
          List<global::Com.NordeVo.Calls.Dto.RateThisAppCycleData> _rate_this_app_data = obj.rate_this_app_data;
          List<global::Com.NordeVo.Calls.Dto.RateThisAppCycleData> oldval = _rate_this_app_data;
          if (_rate_this_app_data == null) _rate_this_app_data = new List<global::Com.NordeVo.Calls.Dto.RateThisAppCycleData>();
          int fieldNumber = reader.FieldNumber;
          do {
            List<global::Com.NordeVo.Calls.Dto.RateThisAppCycleData> list = _rate_this_app_data;
            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
            // Passing a typed null chooses the RateThisAppCycleData overload and forces a new
            // element for each record. Elements never merge into earlier ones, so N records yield
            // N added items.
            global::Com.NordeVo.Calls.Dto.RateThisAppCycleData newval = Read((global::Com.NordeVo.Calls.Dto.RateThisAppCycleData) null, reader);
            ProtoReader.EndSubItem(token, reader);
            list.Add(newval);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // Same reference check as for field 10. The field is assigned only when a new list was
          // created.
          oldval = (ReferenceEquals(oldval, _rate_this_app_data) ? null : _rate_this_app_data);
          if (oldval != null) obj.rate_this_app_data = oldval;
          break;
        }
        case 28: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.show_me_to_others_players = value;
          break;
        }
        case 29: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.hide_me_from_other_players = value;
          break;
        }
        case 30: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          List<global::Com.NordeVo.Calls.Dto.CheatData> _cheat_data = obj.cheat_data;
          List<global::Com.NordeVo.Calls.Dto.CheatData> oldval = _cheat_data;
          if (_cheat_data == null) _cheat_data = new List<global::Com.NordeVo.Calls.Dto.CheatData>();
          int fieldNumber = reader.FieldNumber;
          do {
            List<global::Com.NordeVo.Calls.Dto.CheatData> list = _cheat_data;
            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
            // Each cheat record is decoded by the CheatData Read below into a new instance.
            global::Com.NordeVo.Calls.Dto.CheatData newval = Read((global::Com.NordeVo.Calls.Dto.CheatData) null, reader);
            ProtoReader.EndSubItem(token, reader);
            list.Add(newval);
          } while (reader.TryReadFieldHeader(fieldNumber));
          oldval = (ReferenceEquals(oldval, _cheat_data) ? null : _cheat_data);
          if (oldval != null) obj.cheat_data = oldval;
          break;
        }
        case 31: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          List<global::Com.NordeVo.Calls.Dto.UserInfluenceData> _dr_data = obj.dr_data;
          List<global::Com.NordeVo.Calls.Dto.UserInfluenceData> oldval = _dr_data;
          if (_dr_data == null) _dr_data = new List<global::Com.NordeVo.Calls.Dto.UserInfluenceData>();
          int fieldNumber = reader.FieldNumber;
          do {
            List<global::Com.NordeVo.Calls.Dto.UserInfluenceData> list = _dr_data;
            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
            // Each list entry is read into its own new UserInfluenceData, unlike field 7, which
            // merges into the existing one.
            global::Com.NordeVo.Calls.Dto.UserInfluenceData newval = Read((global::Com.NordeVo.Calls.Dto.UserInfluenceData) null, reader);
            ProtoReader.EndSubItem(token, reader);
            list.Add(newval);
          } while (reader.TryReadFieldHeader(fieldNumber));
          oldval = (ReferenceEquals(oldval, _dr_data) ? null : _dr_data);
          if (oldval != null) obj.dr_data = oldval;
          break;
        }
        case 32: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          // Like username, an absent or null value leaves the existing email untouched.
          if (value != null) obj.user_email = value;
          break;
        }
        case 33: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.user_email_sent = value;
          break;
        }
        default: {
          // Unknown field numbers are skipped with SkipField. Data from a newer schema therefore
          // does not break reading, and the unread fields are dropped. The object is still created
          // so that a message with only unknown fields yields an instance.
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
          reader.SkipField();
          break;
        }
      }
    }
    // Reached when the message held no fields at all. An empty input returns a default-constructed
    // UserBackup rather than null.
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.UserBackup(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  
  /// <summary>
  /// Serializes one CheatData. The exact-type check rejects subclasses, because this writer only
  /// knows the fields of CheatData itself. A null cheat_type and a timestamp of 0 are both left off
  /// the wire.
  /// </summary>
  private static void Write(global::Com.NordeVo.Calls.Dto.CheatData obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CheatData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CheatData), obj.GetType());
    string _cheat_type = obj.cheat_type;
    if (_cheat_type != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(_cheat_type, writer);
    }
    long _timestamp_last_cheat = obj.timestamp_last_cheat;
    // Omitting 0 means a reader never sees field 2 and leaves timestamp_last_cheat at whatever the
    // fresh or merged instance already holds.
    if (_timestamp_last_cheat != default(long)) {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt64(_timestamp_last_cheat, writer);
    }
  }
  /// <summary>
  /// Mirror of the CheatData writer. Field 1 becomes cheat_type, field 2 becomes
  /// timestamp_last_cheat, and anything else is skipped. As with UserBackup, an empty sub-item
  /// still yields a new instance.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.CheatData Read(global::Com.NordeVo.Calls.Dto.CheatData obj, ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CheatData(); ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          // A null read value is not assigned, so an existing cheat_type is kept.
          if (value != null) obj.cheat_type = value;
          break;
        }
        case 2: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CheatData(); ProtoReader.NoteObject(obj, reader); }
          long value = reader.ReadInt64();
          obj.timestamp_last_cheat = value;
          break;
        }
        default: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CheatData(); ProtoReader.NoteObject(obj, reader); }
          reader.SkipField();
          break;
        }
      }
    }
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.CheatData(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  
  /// <summary>
  /// Serializes one RateThisAppCycleData in field order 1 to 5, omitting each member that equals
  /// its default: platform 0, null version, false flags, a count of 0.
  /// </summary>
  private static void Write(global::Com.NordeVo.Calls.Dto.RateThisAppCycleData obj, ProtoWriter writer) {
    if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.RateThisAppCycleData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.RateThisAppCycleData), obj.GetType());
    global::Com.NordeVo.Calls.Dto.Platform _platform = obj.platform;
    // The default platform value is skipped entirely. Otherwise, only values 1 to 5 are accepted.
    if (_platform != default(global::Com.NordeVo.Calls.Dto.Platform)) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      switch (_platform) {
        // The enum is written as its int value. For example, Platform 3 goes out as field 1 with
        // varint 3.
        case (global::Com.NordeVo.Calls.Dto.Platform)1	 : ProtoWriter.WriteInt32((int) 1, writer); break;
        case (global::Com.NordeVo.Calls.Dto.Platform)2	 : ProtoWriter.WriteInt32((int) 2, writer); break;
        case (global::Com.NordeVo.Calls.Dto.Platform)3	 : ProtoWriter.WriteInt32((int) 3, writer); break;
        case (global::Com.NordeVo.Calls.Dto.Platform)4	 : ProtoWriter.WriteInt32((int) 4, writer); break;
        case (global::Com.NordeVo.Calls.Dto.Platform)5	 : ProtoWriter.WriteInt32((int) 5, writer); break;
        // Any platform value outside 1 to 5 throws instead of being written, so the wire only ever
        // carries the known values.
        default: ProtoWriter.ThrowEnumException(writer, _platform); break;
      }
    }
    string _app_version = obj.app_version;
    if (_app_version != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(_app_version, writer);
    }
    bool _should_show_rate_this_app = obj.should_show_rate_this_app;
    if (_should_show_rate_this_app != default(bool)) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(_should_show_rate_this_app, writer);
    }
    bool _is_in_later_mode = obj.is_in_later_mode;
    if (_is_in_later_mode != default(bool)) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(_is_in_later_mode, writer);
    }
    int _victory_count_in_cycle = obj.victory_count_in_cycle;
    // A count of 0 is not emitted. A reader therefore keeps the instance's existing value for this
    // field when it sees no field 5.
    if (_victory_count_in_cycle != default(int)) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32(_victory_count_in_cycle, writer);
    }
  }
  /// <summary>
  /// Reads one cycle record. Passing null, as the UserBackup list case does, always builds a new
  /// instance. Platform values are checked against the same set that the writer allows.
  /// </summary>
  private static global::Com.NordeVo.Calls.Dto.RateThisAppCycleData Read(global::Com.NordeVo.Calls.Dto.RateThisAppCycleData obj, ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
        case 1: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          // The platform arrives as a plain varint and is checked before it is cast to the enum
          // type.
          var value = reader.ReadInt32();
          // Each accepted number maps to itself. Any other value, 0 included, throws instead of
          // yielding an unknown enum value. The writer never emits 0, because it skips the
          // default.
          switch (value) {
            case 1: value = 1	; break;
            case 2: value = 2	; break;
            case 3: value = 3	; break;
            case 4: value = 4	; break;
            case 5: value = 5	; break;
            default: reader.ThrowEnumException(typeof (global::Com.NordeVo.Calls.Dto.Platform), value); break;
          }
          // The cast is reached only after validation, so obj.platform always holds one of 1 to 5
          // when set from the wire.
          var _platform = (global::Com.NordeVo.Calls.Dto.Platform) value;
          obj.platform = _platform;
          break;
        }
        case 2: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          string value = reader.ReadString();
          // As with the other strings, a null result leaves app_version unchanged.
          if (value != null) obj.app_version = value;
          break;
        }
        case 3: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          bool value = reader.ReadBoolean();
          obj.should_show_rate_this_app = value;
          break;
        }
        case 4: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          // Any nonzero varint reads as true, which matches the writer's boolean encoding.
          bool value = reader.ReadBoolean();
          obj.is_in_later_mode = value;
          break;
        }
        case 5: {
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          int value = reader.ReadInt32();
          obj.victory_count_in_cycle = value;
          break;
        }
        default: {
          // Unknown fields are skipped, so a record with extra fields still decodes into the five
          // known members.
          if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
          reader.SkipField();
          break;
        }
      }
    }
    // An empty record still yields a new instance, so the caller's list.Add never receives null
    // from this overload.
    if (obj == null) { obj = new global::Com.NordeVo.Calls.Dto.RateThisAppCycleData(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
}
