/*
 * Encodes and decodes several message types and one enum in the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader, with one Write and one Read overload per type.
 * Faction holds a nested light-data message in field 1 and a repeated list of UserInfo messages in
 * field 9, and its methods hand both to their own Write and Read overloads inside length-prefixed
 * sub-items. Each Read takes an optional existing instance and merges the incoming fields into it,
 * creating the object only when the first field arrives or the message ends. Enum values are
 * checked against a fixed set in both directions, and any value outside it throws.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
  /// <summary>
  /// Emits the enum as field 1 with the Variant wire type, putting the numeric enum value unchanged
  /// on the wire, so value 5 is sent as the varint 5.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.AnalyticsEventType value, ProtoWriter writer) {
    // The header goes out before the value is checked, so an unlisted value throws after field 1's
    // header is already in the output.
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    // The accepted set is 1 to 18, 20 to 27, 29 and 31 to 41; 19, 28 and 30 are absent, so they
    // fall to the default branch just like 0 or 42.
    switch (value) {
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)1: ProtoWriter.WriteInt32(1, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)2: ProtoWriter.WriteInt32(2, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)3: ProtoWriter.WriteInt32(3, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)4: ProtoWriter.WriteInt32(4, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)5: ProtoWriter.WriteInt32(5, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)6: ProtoWriter.WriteInt32(6, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)7: ProtoWriter.WriteInt32(7, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)8: ProtoWriter.WriteInt32(8, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)9: ProtoWriter.WriteInt32(9, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)10: ProtoWriter.WriteInt32(10, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)11: ProtoWriter.WriteInt32(11, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)12: ProtoWriter.WriteInt32(12, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)13: ProtoWriter.WriteInt32(13, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)14: ProtoWriter.WriteInt32(14, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)15: ProtoWriter.WriteInt32(15, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)16: ProtoWriter.WriteInt32(16, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)17: ProtoWriter.WriteInt32(17, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)18: ProtoWriter.WriteInt32(18, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)20: ProtoWriter.WriteInt32(20, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)21: ProtoWriter.WriteInt32(21, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)22: ProtoWriter.WriteInt32(22, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)23: ProtoWriter.WriteInt32(23, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)24: ProtoWriter.WriteInt32(24, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)25: ProtoWriter.WriteInt32(25, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)26: ProtoWriter.WriteInt32(26, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)27: ProtoWriter.WriteInt32(27, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)29: ProtoWriter.WriteInt32(29, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)31: ProtoWriter.WriteInt32(31, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)32: ProtoWriter.WriteInt32(32, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)33: ProtoWriter.WriteInt32(33, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)34: ProtoWriter.WriteInt32(34, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)35: ProtoWriter.WriteInt32(35, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)36: ProtoWriter.WriteInt32(36, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)37: ProtoWriter.WriteInt32(37, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)38: ProtoWriter.WriteInt32(38, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)39: ProtoWriter.WriteInt32(39, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)40: ProtoWriter.WriteInt32(40, writer); break;
      case (Com.NordeVo.Calls.Dto.AnalyticsEventType)41: ProtoWriter.WriteInt32(41, writer); break;
      // ThrowEnumException raises an exception rather than writing anything, so no fallback number
      // is ever encoded.
      default: ProtoWriter.ThrowEnumException(writer, value); break;
    }
  }

  /// <summary>
  /// Reads only the varint at the current position and expects the caller to have consumed the
  /// field header already; it returns the same number as the enum, so wire value 7 becomes enum
  /// value 7.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.AnalyticsEventType Read(Com.NordeVo.Calls.Dto.AnalyticsEventType value, ProtoReader reader) {
    Com.NordeVo.Calls.Dto.AnalyticsEventType result = default(Com.NordeVo.Calls.Dto.AnalyticsEventType);
    int wireValue = reader.ReadInt32();
    switch (wireValue) {
      case 1: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)1; break;
      case 2: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)2; break;
      case 3: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)3; break;
      case 4: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)4; break;
      case 5: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)5; break;
      case 6: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)6; break;
      case 7: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)7; break;
      case 8: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)8; break;
      case 9: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)9; break;
      case 10: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)10; break;
      case 11: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)11; break;
      case 12: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)12; break;
      case 13: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)13; break;
      case 14: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)14; break;
      case 15: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)15; break;
      case 16: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)16; break;
      case 17: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)17; break;
      case 18: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)18; break;
      case 20: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)20; break;
      case 21: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)21; break;
      case 22: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)22; break;
      case 23: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)23; break;
      case 24: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)24; break;
      case 25: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)25; break;
      case 26: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)26; break;
      case 27: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)27; break;
      case 29: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)29; break;
      case 31: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)31; break;
      case 32: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)32; break;
      case 33: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)33; break;
      case 34: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)34; break;
      case 35: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)35; break;
      case 36: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)36; break;
      case 37: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)37; break;
      case 38: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)38; break;
      case 39: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)39; break;
      case 40: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)40; break;
      case 41: result = (Com.NordeVo.Calls.Dto.AnalyticsEventType)41; break;
      // An unlisted wire value, such as 19 or 0, throws here, so the default result from above is
      // never returned for it.
      default: reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.AnalyticsEventType), wireValue); break;
    }
    return result;
  }

  /// <summary>
  /// Writes only the fields that differ from their defaults: a null string, false, 0 or 0L produces
  /// no bytes, so an all-default parameter encodes as an empty message.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.AnalyticsParam instance, ProtoWriter writer) {
    // Only the exact type is accepted; a derived instance is rejected, because this layout carries
    // no tag to tell subtypes apart.
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.AnalyticsParam)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.AnalyticsParam), instance.GetType());
    }
    var name = instance.name;
    if (name != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(name, writer);
    }
    var valueString = instance.value_string;
    if (valueString != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(valueString, writer);
    }
    var valueBool = instance.value_bool;
    // False is dropped, so a reader merging into an existing instance keeps whatever value_bool
    // that instance already held.
    if (valueBool) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(valueBool, writer);
    }
    int valueInt = instance.value_int;
    // The same rule applies to the integers: a value of 0 is omitted and cannot overwrite a
    // non-zero value already in the target.
    if (valueInt != 0) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt32(valueInt, writer);
    }
    var valueLong = instance.value_long;
    if (valueLong != 0L) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt64(valueLong, writer);
    }
  }

  /// <summary>
  /// Merges fields into the instance passed in, or into a new one if null; fields that are absent
  /// keep their current values, and a field repeated in the stream ends with its last occurrence.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.AnalyticsParam Read(Com.NordeVo.Calls.Dto.AnalyticsParam instance, ProtoReader reader) {
    int field;
    // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
    // loop.
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          // The object is made lazily on the first field and registered with the reader through
          // NoteObject before its fields are filled in.
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          // A null result leaves the existing name in place instead of clearing it.
          if (text != null) {
            instance.name = text;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.value_string = text;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var flag = reader.ReadBoolean();
          instance.value_bool = flag;
          continue;
        }
        case 4: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int number = reader.ReadInt32();
          instance.value_int = number;
          continue;
        }
        case 5: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var longNumber = reader.ReadInt64();
          instance.value_long = longNumber;
          continue;
        }
      }
      // Any field number other than 1 to 5 still forces the object to exist and is then skipped,
      // so unknown fields are tolerated and lost.
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    // An empty message still yields a fresh object, so this method never returns null.
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.AnalyticsParam();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Fields 4, 5, 6, 7 and 10 are written even when zero, unlike the optional strings, the light
  /// data and the members list, which are skipped when null.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.Faction instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.Faction)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.Faction), instance.GetType());
    }
    var lightData = instance.light_data;
    // One token serves both the light data and every member; each StartSubItem must be matched by
    // its EndSubItem before the next sub-item starts.
    SubItemToken token;
    if (lightData != null) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      // StartSubItem opens a length-delimited block, and the nested Write fills it; EndSubItem
      // closes it so the length covers exactly those bytes.
      token = ProtoWriter.StartSubItem(lightData, writer);
      Write(lightData, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    var name = instance.name;
    if (name != null) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(name, writer);
    }
    var description = instance.description;
    if (description != null) {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      ProtoWriter.WriteString(description, writer);
    }
    var rankIndex = instance.rank_index;
    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
    ProtoWriter.WriteInt32(rankIndex, writer);
    var rankProgression = instance.rank_progression;
    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
    ProtoWriter.WriteInt32(rankProgression, writer);
    var maxMembersCount = instance.max_members_count;
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
    ProtoWriter.WriteInt32(maxMembersCount, writer);
    var recruitmentType = instance.recruitment_type;
    ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
    // Only 1, 2 and 3 are accepted; any other value, the enum's zero value included, throws after
    // the field 7 header has been written.
    switch (recruitmentType) {
      case (Com.NordeVo.Calls.Dto.RecruitmentType)1: ProtoWriter.WriteInt32(1, writer); break;
      case (Com.NordeVo.Calls.Dto.RecruitmentType)2: ProtoWriter.WriteInt32(2, writer); break;
      case (Com.NordeVo.Calls.Dto.RecruitmentType)3: ProtoWriter.WriteInt32(3, writer); break;
      default: ProtoWriter.ThrowEnumException(writer, recruitmentType); break;
    }
    var originCode = instance.origin_code;
    if (originCode != null) {
      ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
      ProtoWriter.WriteString(originCode, writer);
    }
    var members = instance.members;
    if (members != null) {
      // Each member is written as its own field 9 entry rather than one packed block, so three
      // members produce three headers and three sub-items.
      using (var enumerator = members.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var member = enumerator.Current;
          ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
          token = ProtoWriter.StartSubItem(member, writer);
          Write(member, writer);
          ProtoWriter.EndSubItem(token, writer);
        }
      }
    }
    var prestigePoints = instance.prestige_points;
    ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
    ProtoWriter.WriteInt32(prestigePoints, writer);
  }

  /// <summary>
  /// Merges into the given Faction or a new one; scalar fields take the last value seen, and the
  /// light data and members are merged into the objects already on the instance.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.Faction Read(Com.NordeVo.Calls.Dto.Faction instance, ProtoReader reader) {
    // Declared outside the loop; every path through case 7 either assigns it or throws, so no
    // stale value is stored.
    var recruitmentType = default(Com.NordeVo.Calls.Dto.RecruitmentType);
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // The current light data is passed down so the nested Read can merge into it instead of
          // replacing it.
          var currentLightData = instance.light_data;
          var token = ProtoReader.StartSubItem(reader);
          var lightData = Read(currentLightData, reader);
          ProtoReader.EndSubItem(token, reader);
          // A null result keeps the existing light data.
          if (lightData != null) {
            instance.light_data = lightData;
          }
          continue;
        }
        case 2: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.name = text;
          }
          continue;
        }
        case 3: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.description = text;
          }
          continue;
        }
        case 4: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int number = reader.ReadInt32();
          instance.rank_index = number;
          continue;
        }
        case 5: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int number = reader.ReadInt32();
          instance.rank_progression = number;
          continue;
        }
        case 6: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int number = reader.ReadInt32();
          instance.max_members_count = number;
          continue;
        }
        case 7: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // A recruitment value outside 1 to 3 aborts the whole read with an exception.
          int wireValue = reader.ReadInt32();
          switch (wireValue) {
            case 1: recruitmentType = (Com.NordeVo.Calls.Dto.RecruitmentType)1; break;
            case 2: recruitmentType = (Com.NordeVo.Calls.Dto.RecruitmentType)2; break;
            case 3: recruitmentType = (Com.NordeVo.Calls.Dto.RecruitmentType)3; break;
            default: reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.RecruitmentType), wireValue); break;
          }
          instance.recruitment_type = recruitmentType;
          continue;
        }
        case 8: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          var text = reader.ReadString();
          if (text != null) {
            instance.origin_code = text;
          }
          continue;
        }
        case 9: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          // If the instance already has a list, new members are appended to it; otherwise a new
          // list is made.
          var members = instance.members;
          var replacement = members;
          if (members == null) {
            members = new List<Com.NordeVo.Calls.Dto.UserInfo>();
          }
          // The field number is captured so that the loop below keeps reading only while the next
          // header is also 9.
          int fieldNumber = reader.FieldNumber;
          // TryReadFieldHeader consumes the next header only if it matches, so consecutive field 9
          // entries are read here in one pass and any other field returns to the outer loop.
          do {
            var token = ProtoReader.StartSubItem(reader);
            // Each member is read with a null target, so it is always a newly built object rather
            // than a merge into an existing member.
            var member = Read((Com.NordeVo.Calls.Dto.UserInfo)null, reader);
            ProtoReader.EndSubItem(token, reader);
            members.Add(member);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // If the list was the one already on the instance, it was filled in place and needs no
          // reassignment; only a newly created list is stored. A stream with 9, 9, 2, 9 therefore
          // gives three members, because the third is appended to the list made by the first two.
          replacement = replacement == members ? null : members;
          if (replacement != null) {
            instance.members = replacement;
          }
          continue;
        }
        case 10: {
          if (instance == null) {
            var created = new Com.NordeVo.Calls.Dto.Faction();
            ProtoReader.NoteObject(created, reader);
            instance = created;
          }
          int number = reader.ReadInt32();
          instance.prestige_points = number;
          continue;
        }
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.Faction();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    // As with the other Read methods, an empty message still yields a new Faction rather than
    // null.
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.Faction();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

  /// <summary>
  /// Writes each tag as a separate field 1 string; a null list writes nothing, so an empty and a
  /// null list encode identically.
  /// </summary>
  private static void Write(Com.NordeVo.Calls.Dto.CAIGetFactions instance, ProtoWriter writer) {
    if (instance.GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetFactions)) {
      TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetFactions), instance.GetType());
    }
    var factionTags = instance.faction_tag;
    if (factionTags != null) {
      using (var enumerator = factionTags.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var factionTag = enumerator.Current;
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          ProtoWriter.WriteString(factionTag, writer);
        }
      }
    }
  }

  /// <summary>
  /// Reads field 1 as a repeated string and skips every other field; tags are appended to any list
  /// already on the instance.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.CAIGetFactions Read(Com.NordeVo.Calls.Dto.CAIGetFactions instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      if (field == 1) {
        if (instance == null) {
          var created = new Com.NordeVo.Calls.Dto.CAIGetFactions();
          ProtoReader.NoteObject(created, reader);
          instance = created;
        }
        var factionTags = instance.faction_tag;
        var replacement = factionTags;
        if (factionTags == null) {
          factionTags = new List<string>();
        }
        // Consecutive field 1 entries are gathered in this inner loop; a field 1 that reappears
        // after another field re-enters this branch and appends to the same list.
        int fieldNumber = reader.FieldNumber;
        do {
          factionTags.Add(reader.ReadString());
        } while (reader.TryReadFieldHeader(fieldNumber));
        // The list is assigned to the instance only when it was newly created here, since an
        // existing list has already been filled in place.
        replacement = replacement == factionTags ? null : factionTags;
        if (replacement != null) {
          instance.faction_tag = replacement;
        }
        continue;
      }
      if (instance == null) {
        var created = new Com.NordeVo.Calls.Dto.CAIGetFactions();
        ProtoReader.NoteObject(created, reader);
        instance = created;
      }
      reader.SkipField();
    }
    // An empty message returns a new object whose tag list is left as the constructor set it.
    if (instance == null) {
      var created = new Com.NordeVo.Calls.Dto.CAIGetFactions();
      ProtoReader.NoteObject(created, reader);
      instance = created;
    }
    return instance;
  }

}
