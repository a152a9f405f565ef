/*
 * Serializes request and response messages to and from the protocol-buffer wire format using
 * protobuf-net's ProtoReader and ProtoWriter. Each Read loops over field headers until
 * ReadFieldHeader returns 0. It dispatches on the field number, creates the target object only
 * when first needed, and skips any field number it does not handle. Each Write first rejects
 * subclasses, then emits fields in ascending field-number order. Nested messages are written and
 * read through the Read/Write overload matching their type, framed between StartSubItem and
 * EndSubItem. Enum values of IapStatus are limited to 1 through 4 in both directions, and any
 * other value throws.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
  /// <summary>
  /// Merges a CAOVerifyIap from the reader into the instance passed in, or into a new one if that
  /// is null. Field 1 appends strings to order_ids. Field 2 appends IapStatus values to status and
  /// accepts both the packed and the unpacked encoding. Existing list contents are kept, so reading
  /// two messages into the same object concatenates their lists.
  /// </summary>
  private static CAOVerifyIap Read(CAOVerifyIap a, ProtoReader b)
  {
    // Declared outside the loops. Every path that leaves it unassigned ends in ThrowEnumException,
    // so the default value is never added to the list.
    IapStatus iapStatus = default(IapStatus);
    int num;
    // ReadFieldHeader returns 0 at the end of the message or current sub-item, which ends the
    // loop.
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num != 1)
      {
        if (num == 2)
        {
          // The object is created lazily inside each branch and registered with NoteObject, so the
          // reader can track it before any of its fields are filled.
          if (a == null)
          {
            CAOVerifyIap caoVerifyIap = new CAOVerifyIap();
            ProtoReader.NoteObject(caoVerifyIap, b);
            a = caoVerifyIap;
          }
          List<IapStatus> iapStatusList = a.status;
          // Keeps the original reference so that status is reassigned only when a new list had to
          // be created. An existing list is appended to in place.
          List<IapStatus> iapStatusList1 = iapStatusList;
          if (iapStatusList == null)
            iapStatusList = new List<IapStatus>();
          // A non-String wire type means the unpacked form, where every element carries its own
          // header. TryReadFieldHeader consumes the next header only if it repeats the same field
          // number, so a run of entries for field 2 is read in one pass.
          if (b.WireType != WireType.String)
          {
            int fieldNumber = b.FieldNumber;
            do
            {
              int value = b.ReadInt32();
              switch (value)
              {
                case 1:
                  iapStatus = (IapStatus)1;
                  break;
                case 2:
                  iapStatus = (IapStatus)2;
                  break;
                case 3:
                  iapStatus = (IapStatus)3;
                  break;
                case 4:
                  iapStatus = (IapStatus)4;
                  break;
                default:
                  // Values outside 1–4 throw here instead of being stored. For example, an
                  // incoming 5 aborts the whole read.
                  b.ThrowEnumException(typeof (IapStatus), value);
                  break;
              }
              iapStatusList.Add(iapStatus);
            }
            while (b.TryReadFieldHeader(fieldNumber));
          }
          else
          {
            // A String wire type means the packed form: one length-delimited block of varints.
            // HasSubValue stays true until the block's bytes are used up.
            SubItemToken token = ProtoReader.StartSubItem(b);
            while (ProtoReader.HasSubValue(WireType.Variant, b))
            {
              int value = b.ReadInt32();
              switch (value)
              {
                case 1:
                  iapStatus = (IapStatus)1;
                  break;
                case 2:
                  iapStatus = (IapStatus)2;
                  break;
                case 3:
                  iapStatus = (IapStatus)3;
                  break;
                case 4:
                  iapStatus = (IapStatus)4;
                  break;
                default:
                  b.ThrowEnumException(typeof (IapStatus), value);
                  break;
              }
              iapStatusList.Add(iapStatus);
            }
            // Must be paired with the token from StartSubItem so the reader returns to the
            // enclosing message's bounds.
            ProtoReader.EndSubItem(token, b);
          }
          if (iapStatusList != iapStatusList1)
            a.status = iapStatusList;
          continue;
        }
        // Any field number other than 1 or 2 still forces an instance to exist and is then
        // skipped. Unknown fields therefore do not fail the read.
        if ((object) a == null)
        {
          CAOVerifyIap caoVerifyIap = new CAOVerifyIap();
          ProtoReader.NoteObject(caoVerifyIap, b);
          a = caoVerifyIap;
        }
        b.SkipField();
      }
      else
      {
        if ((object) a == null)
        {
          CAOVerifyIap caoVerifyIap = new CAOVerifyIap();
          ProtoReader.NoteObject(caoVerifyIap, b);
          a = caoVerifyIap;
        }
        // Same merge pattern as status: new strings are appended to an existing order_ids list if
        // there is one.
        List<string> stringList = a.order_ids;
        List<string> stringList1 = stringList;
        if (stringList == null)
          stringList = new List<string>();
        // Strings are length-delimited and never packed, so consecutive field 1 entries are
        // consumed by repeated header checks.
        int fieldNumber = b.FieldNumber;
        do
        {
          stringList.Add(b.ReadString());
        }
        while (b.TryReadFieldHeader(fieldNumber));
        if (stringList != stringList1)
          a.order_ids = stringList;
      }
    }
    // An empty input with no fields still yields a fresh, registered instance rather than null.
    // The same closing step appears in every Read here.
    if ((object) a == null)
    {
      CAOVerifyIap caoVerifyIap = new CAOVerifyIap();
      ProtoReader.NoteObject(caoVerifyIap, b);
      a = caoVerifyIap;
    }
    return a;
  }

  /// <summary>
  /// Writes one IapStatus as field 1 with the varint wire type. The header is written before the
  /// switch, so an invalid value throws only after the header bytes are already in the output.
  /// </summary>
  private static void Write(IapStatus a, ProtoWriter b)
  {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    switch (a)
    {
      case (IapStatus)1:
        ProtoWriter.WriteInt32(1, b);
        break;
      case (IapStatus)2:
        ProtoWriter.WriteInt32(2, b);
        break;
      case (IapStatus)3:
        ProtoWriter.WriteInt32(3, b);
        break;
      case (IapStatus)4:
        ProtoWriter.WriteInt32(4, b);
        break;
      default:
        ProtoWriter.ThrowEnumException(b, (object) a);
        break;
    }
  }

  /// <summary>
  /// Reads a bare varint and maps it to IapStatus. The incoming parameter value is not used, and
  /// anything outside 1–4 throws.
  /// </summary>
  private static IapStatus Read(IapStatus a, ProtoReader b)
  {
    IapStatus iapStatus1 = default(IapStatus);
    int value = b.ReadInt32();
    switch (value)
    {
      case 1:
        iapStatus1 = (IapStatus)1;
        break;
      case 2:
        iapStatus1 = (IapStatus)2;
        break;
      case 3:
        iapStatus1 = (IapStatus)3;
        break;
      case 4:
        iapStatus1 = (IapStatus)4;
        break;
      default:
        b.ThrowEnumException(typeof (IapStatus), value);
        break;
    }
    return iapStatus1;
  }

  /// <summary>
  /// Rejects any runtime subtype of CAIAttackZombieTask, because only this exact type's fields are
  /// written. territory_id is written unconditionally, even when 0. Reference fields are written
  /// only when non-null.
  /// </summary>
  private static void Write(CAIAttackZombieTask a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAIAttackZombieTask))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAIAttackZombieTask), ((object) a).GetType());
    long territoryId = a.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    ProtoWriter.WriteInt64(territoryId, b);
    TroopArmy zombieArmy = a.zombie_army;
    if (zombieArmy != null)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, b);
      // StartSubItem and EndSubItem frame the nested TroopArmy so that its length prefix covers
      // exactly the bytes written by the nested Write.
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) zombieArmy, b);
      Write(zombieArmy, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }
    string taskId = a.task_id;
    if (taskId != null)
    {
      ProtoWriter.WriteFieldHeader(3, WireType.String, b);
      ProtoWriter.WriteString(taskId, b);
    }
    TroopArmy troopArmy = a.troop_army;
    // troop_army is the last field, so returning early when it is null skips nothing else.
    if (troopArmy == null)
      return;
    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
    SubItemToken subItemToken1 = ProtoWriter.StartSubItem((object) troopArmy, b);
    Write(troopArmy, b);
    ProtoWriter.EndSubItem(subItemToken1, b);
  }

  /// <summary>
  /// Reads fields 1–4 into territory_id, zombie_army, task_id and troop_army, merging into the
  /// instance passed in. Unhandled numbers are skipped.
  /// </summary>
  private static CAIAttackZombieTask Read(CAIAttackZombieTask a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
          ProtoReader.NoteObject(caiAttackZombieTask, b);
          a = caiAttackZombieTask;
        }
        long num1 = b.ReadInt64();
        // A repeated field 1 overwrites the earlier value, so the last one read wins.
        a.territory_id = num1;
      }
      else if (num == 2)
      {
        if (a == null)
        {
          CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
          ProtoReader.NoteObject(caiAttackZombieTask, b);
          a = caiAttackZombieTask;
        }
        TroopArmy zombieArmy = a.zombie_army;
        SubItemToken token = ProtoReader.StartSubItem(b);
        // Passing the current zombie_army lets the nested Read merge into an existing army instead
        // of replacing it.
        TroopArmy troopArmy1 = Read(zombieArmy, b);
        ProtoReader.EndSubItem(token, b);
        TroopArmy troopArmy2 = troopArmy1;
        // Only a non-null result is assigned, so a nested read cannot clear an existing reference.
        if (troopArmy2 != null)
          a.zombie_army = troopArmy2;
      }
      else if (num == 3)
      {
        if (a == null)
        {
          CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
          ProtoReader.NoteObject(caiAttackZombieTask, b);
          a = caiAttackZombieTask;
        }
        string str = b.ReadString();
        // A null string never overwrites an already set task_id.
        if (str != null)
          a.task_id = str;
      }
      else if (num == 4)
      {
        if (a == null)
        {
          CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
          ProtoReader.NoteObject(caiAttackZombieTask, b);
          a = caiAttackZombieTask;
        }
        TroopArmy troopArmy1 = a.troop_army;
        SubItemToken token = ProtoReader.StartSubItem(b);
        // Same merge-then-assign pattern as field 2, applied to troop_army.
        TroopArmy troopArmy2 = Read(troopArmy1, b);
        ProtoReader.EndSubItem(token, b);
        TroopArmy troopArmy3 = troopArmy2;
        if (troopArmy3 != null)
          a.troop_army = troopArmy3;
      }
      else
      {
        if ((object) a == null)
        {
          CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
          ProtoReader.NoteObject(caiAttackZombieTask, b);
          a = caiAttackZombieTask;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAIAttackZombieTask caiAttackZombieTask = new CAIAttackZombieTask();
      ProtoReader.NoteObject(caiAttackZombieTask, b);
      a = caiAttackZombieTask;
    }
    return a;
  }

  /// <summary>
  /// Same layout as the CAIAttackZombieTask writer: territory_id always, then fight_result, task_id
  /// and earnings, each only when non-null.
  /// </summary>
  private static void Write(CAOAttackZombieTask a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAOAttackZombieTask))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAOAttackZombieTask), ((object) a).GetType());
    long territoryId = a.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    ProtoWriter.WriteInt64(territoryId, b);
    Fight fightResult = a.fight_result;
    if (fightResult != null)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, b);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) fightResult, b);
      Write(fightResult, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }
    string taskId = a.task_id;
    if (taskId != null)
    {
      ProtoWriter.WriteFieldHeader(3, WireType.String, b);
      ProtoWriter.WriteString(taskId, b);
    }
    Wallet earnings = a.earnings;
    // earnings is the last field, so a null value ends the method without writing field 4.
    if (earnings == null)
      return;
    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
    SubItemToken subItemToken1 = ProtoWriter.StartSubItem((object) earnings, b);
    Write(earnings, b);
    ProtoWriter.EndSubItem(subItemToken1, b);
  }

  /// <summary>
  /// Reads fields 1–4 into territory_id, fight_result, task_id and earnings. The nested Fight and
  /// Wallet are merged into any existing values.
  /// </summary>
  private static CAOAttackZombieTask Read(CAOAttackZombieTask a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
          ProtoReader.NoteObject(caoAttackZombieTask, b);
          a = caoAttackZombieTask;
        }
        long num1 = b.ReadInt64();
        a.territory_id = num1;
      }
      else if (num == 2)
      {
        if (a == null)
        {
          CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
          ProtoReader.NoteObject(caoAttackZombieTask, b);
          a = caoAttackZombieTask;
        }
        Fight fightResult = a.fight_result;
        SubItemToken token = ProtoReader.StartSubItem(b);
        Fight fight1 = Read(fightResult, b);
        ProtoReader.EndSubItem(token, b);
        Fight fight2 = fight1;
        if (fight2 != null)
          a.fight_result = fight2;
      }
      else if (num == 3)
      {
        if (a == null)
        {
          CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
          ProtoReader.NoteObject(caoAttackZombieTask, b);
          a = caoAttackZombieTask;
        }
        string str = b.ReadString();
        if (str != null)
          a.task_id = str;
      }
      else if (num == 4)
      {
        if (a == null)
        {
          CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
          ProtoReader.NoteObject(caoAttackZombieTask, b);
          a = caoAttackZombieTask;
        }
        Wallet wallet1 = a.earnings;
        SubItemToken token = ProtoReader.StartSubItem(b);
        // The existing earnings Wallet is handed to the nested Read so that its fields can be
        // merged rather than rebuilt.
        Wallet wallet2 = Read(wallet1, b);
        ProtoReader.EndSubItem(token, b);
        Wallet wallet3 = wallet2;
        if (wallet3 != null)
          a.earnings = wallet3;
      }
      else
      {
        if ((object) a == null)
        {
          CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
          ProtoReader.NoteObject(caoAttackZombieTask, b);
          a = caoAttackZombieTask;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAOAttackZombieTask caoAttackZombieTask = new CAOAttackZombieTask();
      ProtoReader.NoteObject(caoAttackZombieTask, b);
      a = caoAttackZombieTask;
    }
    return a;
  }

  /// <summary>
  /// Writes points as field 1 even when it is 0. For example, points = 0 still produces a header
  /// byte followed by a single zero varint byte.
  /// </summary>
  private static void Write(CAIGetDailyRewards a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAIGetDailyRewards))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAIGetDailyRewards), ((object) a).GetType());
    int num = a.points;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    ProtoWriter.WriteInt32(num, b);
  }

  /// <summary>
  /// Only field 1 is understood. A repeated field 1 overwrites points, and any other number is
  /// skipped.
  /// </summary>
  private static CAIGetDailyRewards Read(CAIGetDailyRewards a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAIGetDailyRewards caiGetDailyRewards = new CAIGetDailyRewards();
          ProtoReader.NoteObject(caiGetDailyRewards, b);
          a = caiGetDailyRewards;
        }
        int num1 = b.ReadInt32();
        a.points = num1;
      }
      else
      {
        if ((object) a == null)
        {
          CAIGetDailyRewards caiGetDailyRewards = new CAIGetDailyRewards();
          ProtoReader.NoteObject(caiGetDailyRewards, b);
          a = caiGetDailyRewards;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAIGetDailyRewards caiGetDailyRewards = new CAIGetDailyRewards();
      ProtoReader.NoteObject(caiGetDailyRewards, b);
      a = caiGetDailyRewards;
    }
    return a;
  }

  /// <summary>
  /// When earnings is null nothing at all is written, so the message serializes as zero bytes.
  /// </summary>
  private static void Write(CAOGetDailyRewards a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAOGetDailyRewards))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAOGetDailyRewards), ((object) a).GetType());
    Wallet earnings = a.earnings;
    if (earnings == null)
      return;
    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
    SubItemToken subItemToken = ProtoWriter.StartSubItem((object) earnings, b);
    Write(earnings, b);
    ProtoWriter.EndSubItem(subItemToken, b);
  }

  /// <summary>
  /// Field 1 is merged into earnings through the Wallet reader. A message with no fields returns a
  /// new, empty instance.
  /// </summary>
  private static CAOGetDailyRewards Read(CAOGetDailyRewards a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAOGetDailyRewards caoGetDailyRewards = new CAOGetDailyRewards();
          ProtoReader.NoteObject(caoGetDailyRewards, b);
          a = caoGetDailyRewards;
        }
        Wallet earnings = a.earnings;
        SubItemToken token = ProtoReader.StartSubItem(b);
        Wallet wallet1 = Read(earnings, b);
        ProtoReader.EndSubItem(token, b);
        Wallet wallet2 = wallet1;
        if (wallet2 != null)
          a.earnings = wallet2;
      }
      else
      {
        if ((object) a == null)
        {
          CAOGetDailyRewards caoGetDailyRewards = new CAOGetDailyRewards();
          ProtoReader.NoteObject(caoGetDailyRewards, b);
          a = caoGetDailyRewards;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAOGetDailyRewards caoGetDailyRewards = new CAOGetDailyRewards();
      ProtoReader.NoteObject(caoGetDailyRewards, b);
      a = caoGetDailyRewards;
    }
    return a;
  }

  /// <summary>
  /// territory_id is the only field and is always emitted as a 64-bit varint.
  /// </summary>
  private static void Write(CAIGetLeaderboardLocal a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAIGetLeaderboardLocal))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAIGetLeaderboardLocal), ((object) a).GetType());
    long territoryId = a.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    ProtoWriter.WriteInt64(territoryId, b);
  }

  /// <summary>
  /// Reads territory_id from field 1. Later occurrences replace earlier ones.
  /// </summary>
  private static CAIGetLeaderboardLocal Read(CAIGetLeaderboardLocal a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAIGetLeaderboardLocal caiGetLeaderboardLocal = new CAIGetLeaderboardLocal();
          ProtoReader.NoteObject(caiGetLeaderboardLocal, b);
          a = caiGetLeaderboardLocal;
        }
        long num1 = b.ReadInt64();
        a.territory_id = num1;
      }
      else
      {
        if ((object) a == null)
        {
          CAIGetLeaderboardLocal caiGetLeaderboardLocal = new CAIGetLeaderboardLocal();
          ProtoReader.NoteObject(caiGetLeaderboardLocal, b);
          a = caiGetLeaderboardLocal;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAIGetLeaderboardLocal caiGetLeaderboardLocal = new CAIGetLeaderboardLocal();
      ProtoReader.NoteObject(caiGetLeaderboardLocal, b);
      a = caiGetLeaderboardLocal;
    }
    return a;
  }

  /// <summary>
  /// All four fields are optional and are written only when non-null. An instance with all of them
  /// null serializes as zero bytes.
  /// </summary>
  private static void Write(CAOGetLeaderboardLocal a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAOGetLeaderboardLocal))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAOGetLeaderboardLocal), ((object) a).GetType());
    Leaderboard leaderboardCountry = a.leaderboard_country;
    if (leaderboardCountry != null)
    {
      ProtoWriter.WriteFieldHeader(1, WireType.String, b);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) leaderboardCountry, b);
      // Both leaderboard fields share the Leaderboard writer and differ only in field number (1
      // for country, 2 for region).
      Write(leaderboardCountry, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }
    Leaderboard leaderboardRegion = a.leaderboard_region;
    if (leaderboardRegion != null)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, b);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) leaderboardRegion, b);
      Write(leaderboardRegion, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }
    string nameCountry = a.name_country;
    if (nameCountry != null)
    {
      ProtoWriter.WriteFieldHeader(3, WireType.String, b);
      ProtoWriter.WriteString(nameCountry, b);
    }
    string nameRegion = a.name_region;
    if (nameRegion == null)
      return;
    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
    ProtoWriter.WriteString(nameRegion, b);
  }

  /// <summary>
  /// Fields 1 and 2 are merged into the country and region Leaderboard objects. Fields 3 and 4 set
  /// the two name strings when the string read is non-null.
  /// </summary>
  private static CAOGetLeaderboardLocal Read(CAOGetLeaderboardLocal a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null)
        {
          CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
          ProtoReader.NoteObject(leaderboardLocal, b);
          a = leaderboardLocal;
        }
        Leaderboard leaderboardCountry = a.leaderboard_country;
        SubItemToken token = ProtoReader.StartSubItem(b);
        Leaderboard leaderboard1 = Read(leaderboardCountry, b);
        ProtoReader.EndSubItem(token, b);
        Leaderboard leaderboard2 = leaderboard1;
        if (leaderboard2 != null)
          a.leaderboard_country = leaderboard2;
      }
      else if (num == 2)
      {
        if (a == null)
        {
          CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
          ProtoReader.NoteObject(leaderboardLocal, b);
          a = leaderboardLocal;
        }
        Leaderboard leaderboardRegion = a.leaderboard_region;
        SubItemToken token = ProtoReader.StartSubItem(b);
        Leaderboard leaderboard1 = Read(leaderboardRegion, b);
        ProtoReader.EndSubItem(token, b);
        Leaderboard leaderboard2 = leaderboard1;
        if (leaderboard2 != null)
          a.leaderboard_region = leaderboard2;
      }
      else if (num == 3)
      {
        if (a == null)
        {
          CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
          ProtoReader.NoteObject(leaderboardLocal, b);
          a = leaderboardLocal;
        }
        string str = b.ReadString();
        if (str != null)
          a.name_country = str;
      }
      else if (num == 4)
      {
        if (a == null)
        {
          CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
          ProtoReader.NoteObject(leaderboardLocal, b);
          a = leaderboardLocal;
        }
        string str = b.ReadString();
        if (str != null)
          a.name_region = str;
      }
      else
      {
        if ((object) a == null)
        {
          CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
          ProtoReader.NoteObject(leaderboardLocal, b);
          a = leaderboardLocal;
        }
        b.SkipField();
      }
    }
    if ((object) a == null)
    {
      CAOGetLeaderboardLocal leaderboardLocal = new CAOGetLeaderboardLocal();
      ProtoReader.NoteObject(leaderboardLocal, b);
      a = leaderboardLocal;
    }
    return a;
  }

  /// <summary>
  /// The type has no fields to write, so the output is always empty. The subtype check is the only
  /// work done.
  /// </summary>
  private static void Write(CAIGetLeaderboardGrade a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAIGetLeaderboardGrade))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAIGetLeaderboardGrade), ((object) a).GetType());
  }

  /// <summary>
  /// With no known fields, every header found is skipped. The result is always a fresh or unchanged
  /// instance.
  /// </summary>
  private static CAIGetLeaderboardGrade Read(CAIGetLeaderboardGrade a, ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if ((object) a == null)
      {
        CAIGetLeaderboardGrade caiGetLeaderboardGrade = new CAIGetLeaderboardGrade();
        ProtoReader.NoteObject(caiGetLeaderboardGrade, b);
        a = caiGetLeaderboardGrade;
      }
      b.SkipField();
    }
    if ((object) a == null)
    {
      CAIGetLeaderboardGrade caiGetLeaderboardGrade = new CAIGetLeaderboardGrade();
      ProtoReader.NoteObject(caiGetLeaderboardGrade, b);
      a = caiGetLeaderboardGrade;
    }
    return a;
  }

  /// <summary>
  /// grade_index is always written, leaderboard only when non-null, and cut_off_date only when
  /// non-zero.
  /// </summary>
  private static void Write(CAOGetLeaderboardGrade a, ProtoWriter b)
  {
    if (((object) a).GetType() != typeof (CAOGetLeaderboardGrade))
      TypeModel.ThrowUnexpectedSubtype(typeof (CAOGetLeaderboardGrade), ((object) a).GetType());
    int num1 = a.grade_index;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
    ProtoWriter.WriteInt32(num1, b);
    Leaderboard leaderboard = a.leaderboard;
    if (leaderboard != null)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, b);
      SubItemToken subItemToken = ProtoWriter.StartSubItem((object) leaderboard, b);
      Write(leaderboard, b);
      ProtoWriter.EndSubItem(subItemToken, b);
    }
    long num2 = a.cut_off_date;
    // A cut_off_date of 0 emits no field 3, so on the wire a zero date cannot be told apart from
    // an absent one.
    if (num2 == 0L)
      return;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
    ProtoWriter.WriteInt64(num2, b);
  }
}
