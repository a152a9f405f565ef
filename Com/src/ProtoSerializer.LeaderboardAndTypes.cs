/*
 * Encodes and decodes leaderboard, faction chat and troop unit messages, plus several
 * integer-backed enums, as static Write/Read overloads on the partial protobuf-net serializer
 * model. Each Write emits field headers with fixed field numbers and wire types, and recurses into
 * other Write overloads for nested messages between StartSubItem and EndSubItem. Each message Read
 * loops over field headers, creates its target lazily, registers it with NoteObject, and merges
 * values into it. Enum overloads map only the listed numeric values and send anything else to
 * ThrowEnumException. Some zero or null fields are left off the wire, so a reader sees them as
 * whatever the target already held.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
  private static void Write(Leaderboard obj, ProtoWriter writer)
  {
    // Exact type check: a subclass of Leaderboard is rejected rather than written with only the
    // base fields.
    if (obj.GetType() != typeof(Leaderboard))
      TypeModel.ThrowUnexpectedSubtype(typeof(Leaderboard), obj.GetType());
    // user_rank is written on every call, even when it is 0, unlike user_territories_count below,
    // so field 1 is always present in the output.
    int num1 = obj.user_rank;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num1, writer);
    List<UserInfo> topUsers = obj.top_users;
    if (topUsers != null)
    {
      // Each element gets its own field-2 header and length-delimited sub-message, so the list is
      // not packed; a null list and an empty list both write nothing and look the same to a
      // reader.
      foreach (UserInfo userInfo in topUsers)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        // StartSubItem and EndSubItem must bracket the nested Write so the writer can complete the
        // nested UserInfo message; the token ties the two calls together.
        SubItemToken subItemToken = ProtoWriter.StartSubItem((object) userInfo, writer);
        Write(userInfo, writer);
        ProtoWriter.EndSubItem(subItemToken, writer);
      }
    }
    // neighbor_users uses the same repeated sub-message layout, under field 3.
    List<UserInfo> neighborUsers = obj.neighbor_users;
    if (neighborUsers != null)
    {
      foreach (UserInfo userInfo in neighborUsers)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        SubItemToken subItemToken = ProtoWriter.StartSubItem((object) userInfo, writer);
        Write(userInfo, writer);
        ProtoWriter.EndSubItem(subItemToken, writer);
      }
    }
    // Only a null user_id is omitted; an empty string is still written under field 4.
    string userId = obj.user_id;
    if (userId != null)
    {
      ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
      ProtoWriter.WriteString(userId, writer);
    }
    // Zero counts as absent here: a value of 0 writes no bytes, and on reading the field keeps
    // whatever the target instance already holds.
    int num2 = obj.user_territories_count;
    if (num2 != 0)
    {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32(num2, writer);
    }
  }

  /// <summary>
  /// Merges fields from the reader into obj, or into a new Leaderboard when obj is null, and
  /// returns the result; fields missing from the wire keep their existing values.
  /// </summary>
  private static Leaderboard Read(Leaderboard obj, ProtoReader reader)
  {
    int field;
    // ReadFieldHeader returns 0 at the end of the current message, which ends the loop.
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          // The instance is created only when the first field arrives and is registered with the
          // reader via NoteObject before any child is read; every case repeats this because any
          // field can come first.
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          int num1 = reader.ReadInt32();
          obj.user_rank = num1;
          continue;
        case 2:
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          List<UserInfo> topUsers = obj.top_users;
          // list keeps the original reference so that, after the loop, the code can tell whether a
          // new list was made; if top_users was already non-null, items are appended to it in
          // place and no assignment happens.
          List<UserInfo> list = topUsers;
          if (topUsers == null)
            topUsers = new List<UserInfo>();
          // The do-while consumes a run of consecutive field-2 entries in one pass, because
          // TryReadFieldHeader only advances when the next header has the same number. Example:
          // fields 2, 2, 3, 2 add two users here, then case 3 runs, then case 2 runs again and
          // appends the third user to the list now stored on obj.
          int fieldNumber = reader.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            // Each element is read into a fresh UserInfo (null target) rather than merged into an
            // existing element.
            UserInfo subItem = Read((UserInfo) null, reader);
            ProtoReader.EndSubItem(token, reader);
            topUsers.Add(subItem);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          List<UserInfo> local = list == topUsers ? (List<UserInfo>) null : topUsers;
          if (local != null)
          {
            obj.top_users = local;
            continue;
          }
          continue;
        case 3:
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          // Same run-and-append scheme as top_users, for field 3.
          List<UserInfo> neighborUsers = obj.neighbor_users;
          List<UserInfo> list1 = neighborUsers;
          if (neighborUsers == null)
            neighborUsers = new List<UserInfo>();
          int fieldNumber1 = reader.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            UserInfo subItem = Read((UserInfo) null, reader);
            ProtoReader.EndSubItem(token, reader);
            neighborUsers.Add(subItem);
          }
          while (reader.TryReadFieldHeader(fieldNumber1));
          List<UserInfo> local1 = list1 == neighborUsers ? (List<UserInfo>) null : neighborUsers;
          if (local1 != null)
          {
            obj.neighbor_users = local1;
            continue;
          }
          continue;
        case 4:
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          string str = reader.ReadString();
          // A null string from the reader leaves user_id unchanged.
          if (str != null)
          {
            obj.user_id = str;
            continue;
          }
          continue;
        case 5:
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          int num2 = reader.ReadInt32();
          obj.user_territories_count = num2;
          continue;
        // Unknown field numbers are skipped, so messages carrying extra fields still decode; obj
        // is still created, so a message with only unknown fields yields an instance.
        default:
          if (obj == null)
          {
            Leaderboard instance = new Leaderboard();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          reader.SkipField();
          continue;
      }
    }
    // An empty message with no fields still returns a new, registered Leaderboard rather than null
    // when obj was null.
    if (obj == null)
    {
      Leaderboard instance = new Leaderboard();
      ProtoReader.NoteObject((object) instance, reader);
      obj = instance;
    }
    return obj;
  }

  private static void Write(FactionChat obj, ProtoWriter writer)
  {
    if (obj.GetType() != typeof(FactionChat))
      TypeModel.ThrowUnexpectedSubtype(typeof(FactionChat), obj.GetType());
    // A null messages list returns at once and produces an empty message; otherwise each element
    // becomes its own field-1 sub-message.
    List<ChatMessage> messages = obj.messages;
    if (messages == null)
      return;
    foreach (ChatMessage chatMessage in messages)
    {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) chatMessage, writer);
      Write(chatMessage, writer);
      ProtoWriter.EndSubItem(subItemToken, writer);
    }
  }

  /// <summary>
  /// Uses the same lazy-create and run-append logic as the Leaderboard reader, with field 1 as the
  /// only known field; an existing messages list is appended to, not replaced.
  /// </summary>
  private static FactionChat Read(FactionChat obj, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      switch (field)
      {
        case 1:
          if (obj == null)
          {
            FactionChat instance = new FactionChat();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          List<ChatMessage> messages = obj.messages;
          List<ChatMessage> list = messages;
          if (messages == null)
            messages = new List<ChatMessage>();
          int fieldNumber = reader.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            ChatMessage subItem = Read((ChatMessage) null, reader);
            ProtoReader.EndSubItem(token, reader);
            messages.Add(subItem);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          List<ChatMessage> local = list == messages ? (List<ChatMessage>) null : messages;
          if (local != null)
          {
            obj.messages = local;
            continue;
          }
          continue;
        default:
          if (obj == null)
          {
            FactionChat instance = new FactionChat();
            ProtoReader.NoteObject((object) instance, reader);
            obj = instance;
          }
          reader.SkipField();
          continue;
      }
    }
    if (obj == null)
    {
      FactionChat instance = new FactionChat();
      ProtoReader.NoteObject((object) instance, reader);
      obj = instance;
    }
    return obj;
  }

  /// <summary>
  /// Writes the enum as a field-1 varint. IOS maps to 1, ANDROID to 2 and the values 3 to 5 to
  /// themselves; any other value goes to ThrowEnumException after the header has already been
  /// written.
  /// </summary>
  private static void Write(Platform obj, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if (obj == Platform.IOS)
      ProtoWriter.WriteInt32(1, writer);
    else if (obj == Platform.ANDROID)
      ProtoWriter.WriteInt32(2, writer);
    else if (obj == (Platform)3)
      ProtoWriter.WriteInt32(3, writer);
    else if (obj == (Platform)4)
      ProtoWriter.WriteInt32(4, writer);
    else if (obj == (Platform)5)
      ProtoWriter.WriteInt32(5, writer);
    else
      ProtoWriter.ThrowEnumException(writer, (object) obj);
  }

  /// <summary>
  /// Reads one varint from the current position without reading a field header, then maps wire
  /// values 1 to 5 back, with 1 becoming IOS and 2 ANDROID; any other number goes to
  /// ThrowEnumException.
  /// </summary>
  private static Platform Read(Platform obj, ProtoReader reader)
  {
    Platform platform = default(Platform);
    int value = reader.ReadInt32();
    switch (value)
    {
      case 1:
        platform = Platform.IOS;
        break;
      case 2:
        platform = Platform.ANDROID;
        break;
      case 3:
        platform = (Platform)3;
        break;
      case 4:
        platform = (Platform)4;
        break;
      case 5:
        platform = (Platform)5;
        break;
      default:
        reader.ThrowEnumException(typeof (Platform), value);
        break;
    }
    return platform;
  }

  /// <summary>
  /// The wire value equals the enum's numeric value for 1 to 5; 0 and anything above 5 are
  /// rejected, so default(CurrencyType) cannot be written.
  /// </summary>
  private static void Write(CurrencyType obj, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if (obj == (CurrencyType)1)
      ProtoWriter.WriteInt32(1, writer);
    else if (obj == (CurrencyType)2)
      ProtoWriter.WriteInt32(2, writer);
    else if (obj == (CurrencyType)3)
      ProtoWriter.WriteInt32(3, writer);
    else if (obj == (CurrencyType)4)
      ProtoWriter.WriteInt32(4, writer);
    else if (obj == (CurrencyType)5)
      ProtoWriter.WriteInt32(5, writer);
    else
      ProtoWriter.ThrowEnumException(writer, (object) obj);
  }

  /// <summary>
  /// Inverse of the writer: reads a bare varint and accepts 1 to 5. For example, wire value 3
  /// becomes (CurrencyType)3, while 6 goes to ThrowEnumException.
  /// </summary>
  private static CurrencyType Read(CurrencyType obj, ProtoReader reader)
  {
    CurrencyType currencyType = default(CurrencyType);
    int value = reader.ReadInt32();
    switch (value)
    {
      case 1:
        currencyType = (CurrencyType)1;
        break;
      case 2:
        currencyType = (CurrencyType)2;
        break;
      case 3:
        currencyType = (CurrencyType)3;
        break;
      case 4:
        currencyType = (CurrencyType)4;
        break;
      case 5:
        currencyType = (CurrencyType)5;
        break;
      default:
        reader.ThrowEnumException(typeof (CurrencyType), value);
        break;
    }
    return currencyType;
  }

  /// <summary>
  /// Same identity mapping as the other enum writers, over 1 to 17; 0 and values above 17 are
  /// rejected.
  /// </summary>
  private static void Write(VehicleType obj, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if (obj == (VehicleType)1)
      ProtoWriter.WriteInt32(1, writer);
    else if (obj == (VehicleType)2)
      ProtoWriter.WriteInt32(2, writer);
    else if (obj == (VehicleType)3)
      ProtoWriter.WriteInt32(3, writer);
    else if (obj == (VehicleType)4)
      ProtoWriter.WriteInt32(4, writer);
    else if (obj == (VehicleType)5)
      ProtoWriter.WriteInt32(5, writer);
    else if (obj == (VehicleType)6)
      ProtoWriter.WriteInt32(6, writer);
    else if (obj == (VehicleType)7)
      ProtoWriter.WriteInt32(7, writer);
    else if (obj == (VehicleType)8)
      ProtoWriter.WriteInt32(8, writer);
    else if (obj == (VehicleType)9)
      ProtoWriter.WriteInt32(9, writer);
    else if (obj == (VehicleType)10)
      ProtoWriter.WriteInt32(10, writer);
    else if (obj == (VehicleType)11)
      ProtoWriter.WriteInt32(11, writer);
    else if (obj == (VehicleType)12)
      ProtoWriter.WriteInt32(12, writer);
    else if (obj == (VehicleType)13)
      ProtoWriter.WriteInt32(13, writer);
    else if (obj == (VehicleType)14)
      ProtoWriter.WriteInt32(14, writer);
    else if (obj == (VehicleType)15)
      ProtoWriter.WriteInt32(15, writer);
    else if (obj == (VehicleType)16)
      ProtoWriter.WriteInt32(16, writer);
    else if (obj == (VehicleType)17)
      ProtoWriter.WriteInt32(17, writer);
    else
      ProtoWriter.ThrowEnumException(writer, (object) obj);
  }

  /// <summary>
  /// Accepts wire values 1 to 17 and casts them straight back; any other value goes to
  /// ThrowEnumException.
  /// </summary>
  private static VehicleType Read(VehicleType obj, ProtoReader reader)
  {
    VehicleType vehicleType = default(VehicleType);
    int value = reader.ReadInt32();
    switch (value)
    {
      case 1:
        vehicleType = (VehicleType)1;
        break;
      case 2:
        vehicleType = (VehicleType)2;
        break;
      case 3:
        vehicleType = (VehicleType)3;
        break;
      case 4:
        vehicleType = (VehicleType)4;
        break;
      case 5:
        vehicleType = (VehicleType)5;
        break;
      case 6:
        vehicleType = (VehicleType)6;
        break;
      case 7:
        vehicleType = (VehicleType)7;
        break;
      case 8:
        vehicleType = (VehicleType)8;
        break;
      case 9:
        vehicleType = (VehicleType)9;
        break;
      case 10:
        vehicleType = (VehicleType)10;
        break;
      case 11:
        vehicleType = (VehicleType)11;
        break;
      case 12:
        vehicleType = (VehicleType)12;
        break;
      case 13:
        vehicleType = (VehicleType)13;
        break;
      case 14:
        vehicleType = (VehicleType)14;
        break;
      case 15:
        vehicleType = (VehicleType)15;
        break;
      case 16:
        vehicleType = (VehicleType)16;
        break;
      case 17:
        vehicleType = (VehicleType)17;
        break;
      default:
        reader.ThrowEnumException(typeof (VehicleType), value);
        break;
    }
    return vehicleType;
  }

  /// <summary>
  /// Identity mapping over 1 to 14; 0 and values above 14 are rejected after the field-1 header has
  /// been written.
  /// </summary>
  private static void Write(TroopType obj, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if (obj == (TroopType)1)
      ProtoWriter.WriteInt32(1, writer);
    else if (obj == (TroopType)2)
      ProtoWriter.WriteInt32(2, writer);
    else if (obj == (TroopType)3)
      ProtoWriter.WriteInt32(3, writer);
    else if (obj == (TroopType)4)
      ProtoWriter.WriteInt32(4, writer);
    else if (obj == (TroopType)5)
      ProtoWriter.WriteInt32(5, writer);
    else if (obj == (TroopType)6)
      ProtoWriter.WriteInt32(6, writer);
    else if (obj == (TroopType)7)
      ProtoWriter.WriteInt32(7, writer);
    else if (obj == (TroopType)8)
      ProtoWriter.WriteInt32(8, writer);
    else if (obj == (TroopType)9)
      ProtoWriter.WriteInt32(9, writer);
    else if (obj == (TroopType)10)
      ProtoWriter.WriteInt32(10, writer);
    else if (obj == (TroopType)11)
      ProtoWriter.WriteInt32(11, writer);
    else if (obj == (TroopType)12)
      ProtoWriter.WriteInt32(12, writer);
    else if (obj == (TroopType)13)
      ProtoWriter.WriteInt32(13, writer);
    else if (obj == (TroopType)14)
      ProtoWriter.WriteInt32(14, writer);
    else
      ProtoWriter.ThrowEnumException(writer, (object) obj);
  }

  /// <summary>
  /// Accepts wire values 1 to 14 as read from a bare varint; any other value goes to
  /// ThrowEnumException.
  /// </summary>
  private static TroopType Read(TroopType obj, ProtoReader reader)
  {
    TroopType troopType = default(TroopType);
    int value = reader.ReadInt32();
    switch (value)
    {
      case 1:
        troopType = (TroopType)1;
        break;
      case 2:
        troopType = (TroopType)2;
        break;
      case 3:
        troopType = (TroopType)3;
        break;
      case 4:
        troopType = (TroopType)4;
        break;
      case 5:
        troopType = (TroopType)5;
        break;
      case 6:
        troopType = (TroopType)6;
        break;
      case 7:
        troopType = (TroopType)7;
        break;
      case 8:
        troopType = (TroopType)8;
        break;
      case 9:
        troopType = (TroopType)9;
        break;
      case 10:
        troopType = (TroopType)10;
        break;
      case 11:
        troopType = (TroopType)11;
        break;
      case 12:
        troopType = (TroopType)12;
        break;
      case 13:
        troopType = (TroopType)13;
        break;
      case 14:
        troopType = (TroopType)14;
        break;
      default:
        reader.ThrowEnumException(typeof (TroopType), value);
        break;
    }
    return troopType;
  }

  private static void Write(TroopUnit obj, ProtoWriter writer)
  {
    // Exact type check, as in the other message writers: subclasses are rejected.
    if (obj.GetType() != typeof(TroopUnit))
      TypeModel.ThrowUnexpectedSubtype(typeof(TroopUnit), obj.GetType());
    // type is always written under field 1, using the TroopType mapping inlined here. An unlisted
    // value such as 0 makes the whole TroopUnit write fail through ThrowEnumException.
    TroopType num1 = obj.type;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    TroopType troopType = num1;
    if (troopType == (TroopType)1)
      ProtoWriter.WriteInt32(1, writer);
    else if (troopType == (TroopType)2)
      ProtoWriter.WriteInt32(2, writer);
    else if (troopType == (TroopType)3)
      ProtoWriter.WriteInt32(3, writer);
    else if (troopType == (TroopType)4)
      ProtoWriter.WriteInt32(4, writer);
    else if (troopType == (TroopType)5)
      ProtoWriter.WriteInt32(5, writer);
    else if (troopType == (TroopType)6)
      ProtoWriter.WriteInt32(6, writer);
    else if (troopType == (TroopType)7)
      ProtoWriter.WriteInt32(7, writer);
    else if (troopType == (TroopType)8)
      ProtoWriter.WriteInt32(8, writer);
    else if (troopType == (TroopType)9)
      ProtoWriter.WriteInt32(9, writer);
    else if (troopType == (TroopType)10)
      ProtoWriter.WriteInt32(10, writer);
    else if (troopType == (TroopType)11)
      ProtoWriter.WriteInt32(11, writer);
    else if (troopType == (TroopType)12)
      ProtoWriter.WriteInt32(12, writer);
    else if (troopType == (TroopType)13)
      ProtoWriter.WriteInt32(13, writer);
    else if (troopType == (TroopType)14)
      ProtoWriter.WriteInt32(14, writer);
    else
      ProtoWriter.ThrowEnumException(writer, (object) troopType);
    // level is omitted when it is 0.
    int num2 = obj.level;
    if (num2 != 0)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32(num2, writer);
    }
    // count is always written, even when it is 0.
    int count = obj.count;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(count, writer);
    // owner_id is the last field; a null value ends the method without writing field 4.
    string ownerId = obj.owner_id;
    if (ownerId == null)
      return;
    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
    ProtoWriter.WriteString(ownerId, writer);
  }
}
