/*
 * Converts a set of call request and response objects, and a user backup record, to and from the
 * protobuf wire format using protobuf-net's ProtoWriter and ProtoReader. Each Write method checks
 * that it has the exact type, then writes one field header followed by the value for each member.
 * Nested objects are framed with StartSubItem and EndSubItem, and each is handed to the Write or
 * Read overload that matches its declared type. Each Read method loops over field headers until
 * its message or sub-item ends. It fills an instance in place when one is passed and creates one
 * otherwise, so it never returns null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

/// <summary>
/// Keys 115 to 124 and the UserBackup writer (250), in the same form as the pieces around them: each field
/// number and wire type follows the [ProtoMember] attributes of the DTO. Null references, zero numbers
/// and false are left out unless the member is required.
/// </summary>
public sealed partial class ProtoSerializer : TypeModel {
  /// <summary>
  /// Writes fields 1 to 3 in ascending order. The nested my_faction and every element of factions
  /// are length-delimited sub-messages, so their bytes are only complete once the matching
  /// EndSubItem has run.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAOGetFactions instance, ProtoWriter writer) {
    // Only the exact class is accepted; an instance of a derived class stops the write here
    // instead of losing that class's extra members on the wire.
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetFactions)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetFactions), instance.GetType());
    }
    // One token variable serves every nested write in this method; that works because each
    // StartSubItem is closed by its EndSubItem before the next one opens.
    SubItemToken token;
    var userId = instance.user_id;
    if (userId != null) {
      // For field 1 with the length-delimited wire type, the header is the single byte (1 << 3) |
      // 2 = 0x0A, followed by the UTF-8 length and bytes of the string.
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(userId, writer);
    }
    var myFaction = instance.my_faction;
    if (myFaction != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      // StartSubItem opens a length-prefixed frame that the nested Write fills; calling EndSubItem
      // with this same token closes it and settles the length, so the three calls must stay in
      // this order.
      token = ProtoWriter.StartSubItem(myFaction, writer);
      Write(myFaction, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var factions = instance.factions;
    if (factions != null) {
      // The list is written unpacked, with its own field-3 header for each element. An empty list
      // produces no bytes, so on the wire it looks the same as a null list.
      using (var enumerator = factions.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
          token = ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
  }

  /// <summary>
  /// Reads a CAOGetFactions, merging into instance when one is given. A field that is present
  /// overwrites a scalar or string, merges into a nested object, and appends to the list; a field
  /// that is absent leaves the current value alone.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAOGetFactions Read(Com.NordeVo.Calls.Dto.CAOGetFactions instance, ProtoReader reader) {
    int field;
    // ReadFieldHeader returns 0 when the stream or the current sub-item ends, which is the only
    // normal way this loop stops.
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          // The object is created lazily, at the first field that needs it. NoteObject registers
          // it with the reader before any of its fields are filled.
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetFactions();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          // A null string never overwrites an existing user_id, so merging keeps the earlier value
          // in that case.
          if (text != null) {
            instance.user_id = text;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetFactions();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // Passing the current my_faction lets the nested Read merge into it rather than replace
          // it; when it is null, the nested Read creates a new object.
          var current = instance.my_faction;
          var token = ProtoReader.StartSubItem(reader);
          var value = Read(current, reader);
          ProtoReader.EndSubItem(token, reader);
          // The nested Read always returns an object, so in practice this assigns it back; when
          // the object was merged in place, the assignment simply stores the same reference again.
          if (value != null) {
            instance.my_faction = value;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetFactions();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // items keeps a reference to the existing list, so new elements are appended after any
          // the instance already holds instead of replacing them.
          var items = instance.factions;
          var replacement = items;
          if (items == null) {
            items = new List<Com.NordeVo.Calls.Dto.Faction>();
          }
          // The field number is saved so the loop below can keep reading elements for as long as
          // consecutive headers repeat it.
          int fieldNumber = reader.FieldNumber;
          do {
            var token = ProtoReader.StartSubItem(reader);
            // Each element is read with a null target, so it always starts as a new Faction and is
            // never merged into an existing element.
            var item = Read((Com.NordeVo.Calls.Dto.Faction)null, reader);
            ProtoReader.EndSubItem(token, reader);
            items.Add(item);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // replacement equals items only when the instance already had a list, which was filled
          // in place and so needs no assignment. Example: with factions null and two consecutive
          // field-3 items, a new two-element list is created and assigned; with an existing
          // one-element list, it grows to three and stays the same object.
          replacement = replacement == items ? null : items;
          if (replacement != null) {
            instance.factions = replacement;
          }
          continue;
        }
      }
      // Field numbers that no case handles fall through to here. The instance is still created, so
      // a message holding only unknown fields yields an object rather than null.
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAOGetFactions();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      // SkipField discards the payload according to the wire type in its header, which keeps the
      // reader aligned on the next header.
      reader.SkipField();
    }
    // When the input is empty, no field ever creates an object, so a default one is made here to
    // keep the return value non-null.
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAOGetFactions();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes fields 1 to 6. Fields 2 and 3 are written on every call; the others are written only
  /// when they are non-null.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAIEditFaction instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIEditFaction)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIEditFaction), instance.GetType());
    }
    var description = instance.description;
    if (description != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(description, writer);
    }
    var recruitmentType = instance.recruitment_type;
    // The header for field 2 is written before the value is checked, so an unsupported value fails
    // after the header bytes are already in the writer.
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    switch (recruitmentType) {
      // Only the enum values 1, 2 and 3 can be written, each as the same integer. Any other value,
      // including the default 0, makes ThrowEnumException raise an error.
      case (Com.NordeVo.Calls.Dto.RecruitmentType)1: ProtoWriter.WriteInt32(1, writer); break;
      case (Com.NordeVo.Calls.Dto.RecruitmentType)2: ProtoWriter.WriteInt32(2, writer); break;
      case (Com.NordeVo.Calls.Dto.RecruitmentType)3: ProtoWriter.WriteInt32(3, writer); break;
      default: ProtoWriter.ThrowEnumException(writer, recruitmentType); break;
    }
    var blasonId = instance.blason_id;
    // blason_id has no zero check and is always written; for 0 that adds two bytes, the header
    // 0x18 followed by 0x00.
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(blasonId, writer);
    var tag = instance.tag;
    if (tag != null) {
      ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
      ProtoWriter.WriteString(tag, writer);
    }
    var name = instance.name;
    if (name != null) {
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      ProtoWriter.WriteString(name, writer);
    }
    var originCode = instance.origin_code;
    if (originCode != null) {
      ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
      ProtoWriter.WriteString(originCode, writer);
    }
  }

  /// <summary>
  /// Reads a CAIEditFaction, merging into instance when one is given, with the same creation,
  /// skipping and empty-input handling as the reader for CAOGetFactions.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAIEditFaction Read(Com.NordeVo.Calls.Dto.CAIEditFaction instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.description = text;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int wireValue = reader.ReadInt32();
          // This mirrors the writer: wire values 1 to 3 map to the enum, and any other value, such
          // as 0 or 4, raises an error through ThrowEnumException and does not leave a stray enum
          // value on the object.
          switch (wireValue) {
            case 1: instance.recruitment_type = (Com.NordeVo.Calls.Dto.RecruitmentType)1; break;
            case 2: instance.recruitment_type = (Com.NordeVo.Calls.Dto.RecruitmentType)2; break;
            case 3: instance.recruitment_type = (Com.NordeVo.Calls.Dto.RecruitmentType)3; break;
            default: reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.RecruitmentType), wireValue); break;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // The number is assigned even when it is 0, unlike strings, whose null values are
          // ignored.
          int number = reader.ReadInt32();
          instance.blason_id = number;
          continue;
        }
        case 4: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.tag = text;
          }
          continue;
        }
        case 5: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.name = text;
          }
          continue;
        }
        case 6: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.origin_code = text;
          }
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAIEditFaction();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes the single nested field my_faction as a length-delimited sub-message; when it is null,
  /// the output is empty.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAOEditFaction instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOEditFaction)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOEditFaction), instance.GetType());
    }
    SubItemToken token;
    var myFaction = instance.my_faction;
    if (myFaction != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      token = ProtoWriter.StartSubItem(myFaction, writer);
      Write(myFaction, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
  }

  /// <summary>
  /// Reads field 1 into my_faction, merging into any object already there; every other field is
  /// skipped.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAOEditFaction Read(Com.NordeVo.Calls.Dto.CAOEditFaction instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOEditFaction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // Handing the existing my_faction to the nested Read means repeated field-1 entries in
          // the input are merged into one object rather than the last entry replacing the earlier
          // ones.
          var current = instance.my_faction;
          var token = ProtoReader.StartSubItem(reader);
          var value = Read(current, reader);
          ProtoReader.EndSubItem(token, reader);
          if (value != null) {
            instance.my_faction = value;
          }
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAOEditFaction();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAOEditFaction();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  private static void Write(Com.NordeVo.Calls.Dto.CAIGetFactionChat instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetFactionChat)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetFactionChat), instance.GetType());
    }
    // A timestamp of 0 is written as nothing at all, so a reader cannot tell it apart from a
    // missing field and leaves the target's value unchanged.
    var lastKnownMessageTimestamp = instance.last_known_message_timestamp;
    if (lastKnownMessageTimestamp != 0L) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt64(lastKnownMessageTimestamp, writer);
    }
  }

  /// <summary>
  /// Reads field 1 as a signed 64-bit varint into last_known_message_timestamp; other fields are
  /// skipped.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAIGetFactionChat Read(Com.NordeVo.Calls.Dto.CAIGetFactionChat instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIGetFactionChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // A value read from the wire is always assigned, even 0. An explicit 0 written by
          // another encoder therefore does overwrite an earlier value, unlike an omitted field.
          long number = reader.ReadInt64();
          instance.last_known_message_timestamp = number;
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAIGetFactionChat();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAIGetFactionChat();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes chat as the only field, as a length-delimited sub-message; when chat is null, the
  /// output is empty.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAOGetFactionChat instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetFactionChat)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetFactionChat), instance.GetType());
    }
    SubItemToken token;
    var chat = instance.chat;
    if (chat != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      token = ProtoWriter.StartSubItem(chat, writer);
      Write(chat, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
  }

  private static Com.NordeVo.Calls.Dto.CAOGetFactionChat Read(Com.NordeVo.Calls.Dto.CAOGetFactionChat instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetFactionChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // Like my_faction above, an existing chat object is merged into rather than replaced.
          var current = instance.chat;
          var token = ProtoReader.StartSubItem(reader);
          var value = Read(current, reader);
          ProtoReader.EndSubItem(token, reader);
          if (value != null) {
            instance.chat = value;
          }
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAOGetFactionChat();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAOGetFactionChat();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes message, target_backup_id and target_sector_id in field order. A sector id of 0 and
  /// null strings produce no bytes.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAIPutFactionMessage instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIPutFactionMessage)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIPutFactionMessage), instance.GetType());
    }
    var message = instance.message;
    if (message != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(message, writer);
    }
    var targetBackupId = instance.target_backup_id;
    if (targetBackupId != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(targetBackupId, writer);
    }
    var targetSectorId = instance.target_sector_id;
    // WriteInt64 writes a plain varint; a negative sector id therefore takes the full ten bytes,
    // because the sign bits are part of the value.
    if (targetSectorId != 0L) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt64(targetSectorId, writer);
    }
  }

  /// <summary>
  /// Reads fields 1 to 3 of a CAIPutFactionMessage; any other field number is skipped through
  /// SkipField.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAIPutFactionMessage Read(Com.NordeVo.Calls.Dto.CAIPutFactionMessage instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIPutFactionMessage();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.message = text;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIPutFactionMessage();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.target_backup_id = text;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIPutFactionMessage();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // Read as a signed 64-bit value to match the writer's WriteInt64 on field 3.
          long number = reader.ReadInt64();
          instance.target_sector_id = number;
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAIPutFactionMessage();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAIPutFactionMessage();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// The type has no serialized members, so after the type check nothing is written and the encoded
  /// form is zero bytes.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAOPutFactionMessage instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOPutFactionMessage)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOPutFactionMessage), instance.GetType());
    }
  }

  /// <summary>
  /// Every field in the input is skipped. The loop still creates the instance as soon as any field
  /// appears, and the check after it covers empty input.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAOPutFactionMessage Read(Com.NordeVo.Calls.Dto.CAOPutFactionMessage instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAOPutFactionMessage();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAOPutFactionMessage();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Same layout as the faction chat request: one optional int64 timestamp in field 1, omitted when
  /// 0.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAIGetLocalChat instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetLocalChat)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetLocalChat), instance.GetType());
    }
    var lastKnownMessageTimestamp = instance.last_known_message_timestamp;
    if (lastKnownMessageTimestamp != 0L) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt64(lastKnownMessageTimestamp, writer);
    }
  }

  /// <summary>
  /// Reads field 1 into last_known_message_timestamp and skips any other field.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAIGetLocalChat Read(Com.NordeVo.Calls.Dto.CAIGetLocalChat instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAIGetLocalChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          long number = reader.ReadInt64();
          instance.last_known_message_timestamp = number;
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAIGetLocalChat();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAIGetLocalChat();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes chat as a sub-message in field 1, then user_id and name_region as strings in fields 2
  /// and 3, then chat_id as an int64 varint in field 4 unless it is 0.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAOGetLocalChat instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetLocalChat)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetLocalChat), instance.GetType());
    }
    SubItemToken token;
    var chat = instance.chat;
    if (chat != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      token = ProtoWriter.StartSubItem(chat, writer);
      Write(chat, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var userId = instance.user_id;
    if (userId != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(userId, writer);
    }
    var nameRegion = instance.name_region;
    if (nameRegion != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      ProtoWriter.WriteString(nameRegion, writer);
    }
    var chatId = instance.chat_id;
    if (chatId != 0L) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt64(chatId, writer);
    }
  }

  /// <summary>
  /// Reads the four fields of a CAOGetLocalChat. The nested chat is merged in place, while strings
  /// and chat_id overwrite the current value when they are present.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAOGetLocalChat Read(Com.NordeVo.Calls.Dto.CAOGetLocalChat instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var current = instance.chat;
          var token = ProtoReader.StartSubItem(reader);
          var value = Read(current, reader);
          ProtoReader.EndSubItem(token, reader);
          if (value != null) {
            instance.chat = value;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.user_id = text;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.name_region = text;
          }
          continue;
        }
        case 4: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // chat_id is taken exactly as read; a 0 present on the wire replaces a non-zero value
          // already held by the target.
          long number = reader.ReadInt64();
          instance.chat_id = number;
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAOGetLocalChat();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Uses the layout of the faction message request for fields 1 to 3 and adds chat_id as field 4.
  /// The two int64 fields are each omitted when they are 0.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage), instance.GetType());
    }
    var message = instance.message;
    if (message != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(message, writer);
    }
    var targetBackupId = instance.target_backup_id;
    if (targetBackupId != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(targetBackupId, writer);
    }
    var targetSectorId = instance.target_sector_id;
    if (targetSectorId != 0L) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt64(targetSectorId, writer);
    }
    var chatId = instance.chat_id;
    if (chatId != 0L) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt64(chatId, writer);
    }
  }

  /// <summary>
  /// Writes up to 33 fields in ascending field order. Only version (1) and last_grade_seen (8) are
  /// written unconditionally. The other members are written only when non-null, non-zero or true,
  /// and each nested object or list element becomes its own length-delimited sub-message.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.UserBackup instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.UserBackup)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserBackup), instance.GetType());
    }
    // One token serves every sub-message below, because each StartSubItem is closed before the
    // next member is written.
    SubItemToken token;
    var version = instance.version;
    // version is written even when it is 0, so the field is always present in the output.
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(version, writer);
    var shopData = instance.shop_data;
    if (shopData != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      token = ProtoWriter.StartSubItem(shopData, writer);
      // Each nested member, here and below, is written through the Write overload for its declared
      // type between its own StartSubItem and EndSubItem.
      Write(shopData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var hqData = instance.hq_data;
    if (hqData != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      token = ProtoWriter.StartSubItem(hqData, writer);
      Write(hqData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var troopData = instance.troop_data;
    if (troopData != null) {
      ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
      token = ProtoWriter.StartSubItem(troopData, writer);
      Write(troopData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var territoriesData = instance.territories_data;
    if (territoriesData != null) {
      ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
      token = ProtoWriter.StartSubItem(territoriesData, writer);
      Write(territoriesData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var xpData = instance.xp_data;
    if (xpData != null) {
      ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
      token = ProtoWriter.StartSubItem(xpData, writer);
      Write(xpData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var ipData = instance.ip_data;
    if (ipData != null) {
      ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
      token = ProtoWriter.StartSubItem(ipData, writer);
      Write(ipData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var lastGradeSeen = instance.last_grade_seen;
    // last_grade_seen is always written, like version, even when it is 0.
    ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
    ProtoWriter.WriteInt32(lastGradeSeen, writer);
    var lastKnownNightAttackTimestamp = instance.last_known_night_attack_timestamp;
    if (lastKnownNightAttackTimestamp != 0L) {
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
      ProtoWriter.WriteInt64(lastKnownNightAttackTimestamp, writer);
    }
    var defeatedBossIndices = instance.defeated_boss_indices;
    if (defeatedBossIndices != null) {
      // The integers are unpacked, each behind its own header. For the list [2, 5] the bytes are
      // 0x50 0x02 0x50 0x05, where 0x50 is (10 << 3) | 0 for field 10 with the varint wire type.
      using (var enumerator = defeatedBossIndices.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
          ProtoWriter.WriteInt32(item, writer);
        }
      }
    }
    var questsData = instance.quests_data;
    if (questsData != null) {
      ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
      token = ProtoWriter.StartSubItem(questsData, writer);
      Write(questsData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var contextualHintsData = instance.contextual_hints_data;
    if (contextualHintsData != null) {
      ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
      token = ProtoWriter.StartSubItem(contextualHintsData, writer);
      Write(contextualHintsData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var locationData = instance.location_data;
    if (locationData != null) {
      ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
      token = ProtoWriter.StartSubItem(locationData, writer);
      Write(locationData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var username = instance.username;
    if (username != null) {
      ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
      ProtoWriter.WriteString(username, writer);
    }
    var settingsData = instance.settings_data;
    if (settingsData != null) {
      ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
      token = ProtoWriter.StartSubItem(settingsData, writer);
      Write(settingsData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var hasInitRvLocation = instance.has_init_rv_location;
    // A boolean is written only when true, as header 0x80 0x01 (field 16 needs a two-byte header)
    // followed by 0x01; false produces nothing.
    if (hasInitRvLocation) {
      ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(hasInitRvLocation, writer);
    }
    var jetLag = instance.jet_lag;
    // jet_lag is a signed int32 written as a plain varint, so a negative value takes ten bytes,
    // while for example 3 takes one byte after the header.
    if (jetLag != 0) {
      ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
      ProtoWriter.WriteInt32(jetLag, writer);
    }
    var chatCollectedMessages = instance.chat_collected_messages;
    if (chatCollectedMessages != null) {
      ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
      token = ProtoWriter.StartSubItem(chatCollectedMessages, writer);
      Write(chatCollectedMessages, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var shouldSyncInventory = instance.should_sync_inventory;
    if (shouldSyncInventory) {
      ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(shouldSyncInventory, writer);
    }
    var factionFights = instance.faction_fights;
    if (factionFights != null) {
      ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
      token = ProtoWriter.StartSubItem(factionFights, writer);
      Write(factionFights, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var tutorial = instance.tutorial;
    if (tutorial != null) {
      ProtoWriter.WriteFieldHeader(21, WireType.String, writer);
      token = ProtoWriter.StartSubItem(tutorial, writer);
      Write(tutorial, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var victoryCount = instance.victory_count;
    // The three counters here and rate_this_app_appear_count below are each skipped when 0. An
    // encoding of a fresh backup therefore carries none of them.
    if (victoryCount != 0) {
      ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
      ProtoWriter.WriteInt32(victoryCount, writer);
    }
    var notificationsRegisterCount = instance.notifications_register_count;
    if (notificationsRegisterCount != 0) {
      ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
      ProtoWriter.WriteInt32(notificationsRegisterCount, writer);
    }
    var sessionsCount = instance.sessions_count;
    if (sessionsCount != 0) {
      ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
      ProtoWriter.WriteInt32(sessionsCount, writer);
    }
    var analytics = instance.analytics;
    if (analytics != null) {
      ProtoWriter.WriteFieldHeader(25, WireType.String, writer);
      token = ProtoWriter.StartSubItem(analytics, writer);
      Write(analytics, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var rateThisAppAppearCount = instance.rate_this_app_appear_count;
    if (rateThisAppAppearCount != 0) {
      ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
      ProtoWriter.WriteInt32(rateThisAppAppearCount, writer);
    }
    var rateThisAppData = instance.rate_this_app_data;
    if (rateThisAppData != null) {
      // Each entry of rate_this_app_data becomes a separate field-27 sub-message, in the order the
      // enumerator yields them; an empty collection writes nothing.
      using (var enumerator = rateThisAppData.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(27, WireType.String, writer);
          token = ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    var showMeToOthersPlayers = instance.show_me_to_others_players;
    if (showMeToOthersPlayers) {
      ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(showMeToOthersPlayers, writer);
    }
    var hideMeFromOtherPlayers = instance.hide_me_from_other_players;
    if (hideMeFromOtherPlayers) {
      ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(hideMeFromOtherPlayers, writer);
    }
    var cheatData = instance.cheat_data;
    if (cheatData != null) {
      // cheat_data follows the same per-element pattern under field 30. dr_data does too under
      // field 31, and is written after it.
      using (var enumerator = cheatData.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
          token = ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    var drData = instance.dr_data;
    if (drData != null) {
      using (var enumerator = drData.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(31, WireType.String, writer);
          token = ProtoWriter.StartSubItem(item, writer);
          Write(item, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    var userEmail = instance.user_email;
    // user_email is written under field 32 as a length-delimited string. Field numbers from 16
    // upward need a two-byte header, here 0x82 0x02.
    if (userEmail != null) {
      ProtoWriter.WriteFieldHeader(32, WireType.String, writer);
      ProtoWriter.WriteString(userEmail, writer);
    }
    var userEmailSent = instance.user_email_sent;
    // user_email_sent is the last field, written only when true, so an encoding of an object whose
    // booleans are all false ends with the last non-empty member before it.
    if (userEmailSent) {
      ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(userEmailSent, writer);
    }
  }
}
