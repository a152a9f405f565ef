/*
 * Encodes and decodes protobuf messages for backup get/set, install activation and zombie night
 * and nest attacks, as overloads inside the partial TypeModel. Each Write first rejects any
 * runtime type other than the exact declared type. It then emits each field as a header followed
 * by its value, and wraps each nested message in a StartSubItem/EndSubItem pair. Each Read loops
 * over field headers until it gets 0, creates the object on first need, and registers it with
 * NoteObject. Unknown fields are skipped. Nested and repeated messages go to the Write/Read
 * overload chosen by the element's static type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
  private static void Write(CAIGetBackup obj, ProtoWriter writer) {
    // Any runtime type other than exactly CAIGetBackup goes to ThrowUnexpectedSubtype, so a
    // derived object is never written with only the fields listed here.
    if (((object) obj).GetType()!=typeof(CAIGetBackup)) ThrowUnexpectedSubtype(typeof(CAIGetBackup), ((object)obj).GetType());
    SocialId socialId = obj.socialId;
    // A null socialId writes nothing for field 1. On reading, the target's socialId is then left
    // untouched.
    if (socialId != null)
    {
      // Field 1 with WireType.String is length-delimited, so its tag byte is (1 << 3) | 2 = 0x0A.
      // The header, StartSubItem, nested Write and EndSubItem must come in this order so the
      // nested bytes get the length prefix that EndSubItem fills in.
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(socialId, writer);
      Write(socialId, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
  }
  /// <summary>
  /// A non-null obj is filled in place, and null means create one. The loop ends when
  /// ReadFieldHeader returns 0, either at the end of the stream or at the end of the enclosing
  /// sub-item.
  /// </summary>
  private static CAIGetBackup Read(CAIGetBackup obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      // The object is created lazily inside each case so that it exists before any field is
      // stored. NoteObject registers it with the reader before its contents are read.
      case 1: if (obj==null) {CAIGetBackup created=new CAIGetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
        // The existing SocialId is passed in so a repeated field 1 merges into the same object
        // instead of replacing it, which matches protobuf merge rules for message fields.
        SocialId current=obj.socialId;
        SubItemToken token=ProtoReader.StartSubItem(reader);
        SocialId socialId=Read(current, reader);
        ProtoReader.EndSubItem(token, reader);
        // The existing value is only overwritten when the nested Read returned an object.
        if (socialId!=null) obj.socialId=socialId;
        break;
      // Unknown field numbers are skipped, so messages carrying newer fields still decode. The
      // object is still created, so any field at all yields a non-null result.
      default: if (obj==null) {CAIGetBackup created=new CAIGetBackup();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    // Empty input still returns a fresh instance, so callers of this Read never get null.
    if (obj==null) {CAIGetBackup created=new CAIGetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAOGetBackup obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAOGetBackup)) ThrowUnexpectedSubtype(typeof(CAOGetBackup), ((object)obj).GetType());
    // Same length-delimited layout as CAIGetBackup, with backup as field 1 and a null backup
    // omitted.
    UserBackup backup = obj.backup;
    if (backup != null)
    {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(backup, writer);
      Write(backup, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
  }
  private static CAOGetBackup Read(CAOGetBackup obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAOGetBackup created=new CAOGetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
        UserBackup current=obj.backup;
        SubItemToken token=ProtoReader.StartSubItem(reader);
        // The current backup is passed in so that repeated occurrences merge into one UserBackup.
        UserBackup backup=Read(current, reader);
        ProtoReader.EndSubItem(token, reader);
        if (backup!=null) obj.backup=backup;
        break;
      default: if (obj==null) {CAOGetBackup created=new CAOGetBackup();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAOGetBackup created=new CAOGetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAISetBackup obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAISetBackup)) ThrowUnexpectedSubtype(typeof(CAISetBackup), ((object)obj).GetType());
    // CAISetBackup uses the same wire layout as CAOGetBackup: one optional length-delimited
    // UserBackup in field 1.
    UserBackup backup = obj.backup;
    if (backup != null)
    {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(backup, writer);
      Write(backup, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
  }
  private static CAISetBackup Read(CAISetBackup obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAISetBackup created=new CAISetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
        UserBackup current=obj.backup;
        SubItemToken token=ProtoReader.StartSubItem(reader);
        UserBackup backup=Read(current, reader);
        ProtoReader.EndSubItem(token, reader);
        if (backup!=null) obj.backup=backup;
        break;
      default: if (obj==null) {CAISetBackup created=new CAISetBackup();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAISetBackup created=new CAISetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  /// <summary>
  /// CAOSetBackup has no fields. Write only checks the type and emits zero bytes, and Read skips
  /// every field it sees.
  /// </summary>
  private static void Write(CAOSetBackup obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAOSetBackup)) ThrowUnexpectedSubtype(typeof(CAOSetBackup), ((object)obj).GetType());
  }
  private static CAOSetBackup Read(CAOSetBackup obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      // With no known fields, every header reaches this default and is skipped.
      default: if (obj==null) {CAOSetBackup created=new CAOSetBackup();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAOSetBackup created=new CAOSetBackup();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  /// <summary>
  /// CAIActivateInstall carries no fields, and its Write emits nothing after the type check.
  /// </summary>
  private static void Write(CAIActivateInstall obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAIActivateInstall)) ThrowUnexpectedSubtype(typeof(CAIActivateInstall), ((object)obj).GetType());
  }
  private static CAIActivateInstall Read(CAIActivateInstall obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      default: if (obj==null) {CAIActivateInstall created=new CAIActivateInstall();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAIActivateInstall created=new CAIActivateInstall();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  /// <summary>
  /// CAOActivateInstall is likewise empty on the wire, and its Read always returns a fresh or
  /// passed-in object after skipping all fields.
  /// </summary>
  private static void Write(CAOActivateInstall obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAOActivateInstall)) ThrowUnexpectedSubtype(typeof(CAOActivateInstall), ((object)obj).GetType());
  }
  private static CAOActivateInstall Read(CAOActivateInstall obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      default: if (obj==null) {CAOActivateInstall created=new CAOActivateInstall();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAOActivateInstall created=new CAOActivateInstall();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAIGetZombieNightAttacks obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAIGetZombieNightAttacks)) ThrowUnexpectedSubtype(typeof(CAIGetZombieNightAttacks), ((object)obj).GetType());
    // from_time is written even when it is 0, unlike the zero-suppressed time fields in
    // CAOGetZombieNightAttacks. As an example, 5 encodes as tag 0x08 then byte 0x05.
    long fromTime = obj.from_time;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(fromTime, writer);
  }
  private static CAIGetZombieNightAttacks Read(CAIGetZombieNightAttacks obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAIGetZombieNightAttacks created=new CAIGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        // A varint field repeated in the stream overwrites the earlier value, so the last
        // occurrence wins.
        long fromTime=reader.ReadInt64();
        obj.from_time=fromTime;
        break;
      default: if (obj==null) {CAIGetZombieNightAttacks created=new CAIGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAIGetZombieNightAttacks created=new CAIGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAOGetZombieNightAttacks obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAOGetZombieNightAttacks)) ThrowUnexpectedSubtype(typeof(CAOGetZombieNightAttacks), ((object)obj).GetType());
    // has_next_attack is always written, so false still costs two bytes (0x08, 0x00).
    bool hasNextAttack = obj.has_next_attack;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteBoolean(hasNextAttack, writer);
    List<ZombieAttack> attacks = obj.attacks;
    // Each attack becomes its own field-2 entry rather than one packed block, so three attacks
    // produce three tagged sub-messages. A null list writes none.
    if (attacks != null) { foreach (ZombieAttack attack in attacks) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(attack, writer); Write(attack, writer); ProtoWriter.EndSubItem(token, writer); }
    }
    long nextAttackTime = obj.next_attack_time;
    // A value of 0 is not written, so on reading next_attack_time keeps whatever the object
    // already holds.
    if (nextAttackTime != 0L) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt64(nextAttackTime, writer);
    }
    long nextImminentTime = obj.next_imminent_time;
    // next_imminent_time follows the same zero-suppression as field 3.
    if (nextImminentTime != 0L) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt64(nextImminentTime, writer);
    }
  }
  private static CAOGetZombieNightAttacks Read(CAOGetZombieNightAttacks obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        bool hasNextAttack=reader.ReadBoolean();
        obj.has_next_attack=hasNextAttack;
        break;
      case 2: if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        // An existing list is reused so new elements are appended to it. The field number is
        // captured so that, after the first element whose header is already consumed,
        // TryReadFieldHeader keeps taking consecutive field-2 headers. For example, wire fields
        // 2,2,2,3 add three attacks in one pass. A later field-2 entry after field 3 re-enters
        // this case and appends to the same list.
        List<ZombieAttack> attacks = obj.attacks, original=attacks; if (attacks==null) attacks=new List<ZombieAttack>(); int fieldNumber=reader.FieldNumber; do {
        // Each element is read from null, so every entry is a new ZombieAttack, never merged into
        // an existing one.
        SubItemToken token=ProtoReader.StartSubItem(reader); ZombieAttack attack=Read((ZombieAttack)null, reader); ProtoReader.EndSubItem(token, reader);
        attacks.Add(attack); }while (reader.TryReadFieldHeader(fieldNumber));
        // The list is assigned back only when it was newly created. When the object already had a
        // list, the elements were appended to it directly.
        if (!object.ReferenceEquals(original, attacks)) obj.attacks=attacks;
        break;
      case 3: if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        long nextAttackTime=reader.ReadInt64();
        obj.next_attack_time=nextAttackTime;
        break;
      case 4: if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        long nextImminentTime=reader.ReadInt64();
        obj.next_imminent_time=nextImminentTime;
        break;
      default: if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAOGetZombieNightAttacks created=new CAOGetZombieNightAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAIGetZombieNestsAttacks obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAIGetZombieNestsAttacks)) ThrowUnexpectedSubtype(typeof(CAIGetZombieNestsAttacks), ((object)obj).GetType());
    List<ZombieNestIn> nests = obj.nests;
    // Each nest is written as its own length-delimited field-1 entry, in list order.
    if (nests != null) { foreach (ZombieNestIn nest in nests) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(nest, writer); Write(nest, writer); ProtoWriter.EndSubItem(token, writer); }
    }
  }
  private static CAIGetZombieNestsAttacks Read(CAIGetZombieNestsAttacks obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAIGetZombieNestsAttacks created=new CAIGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        // Uses the same drain-consecutive-headers loop as attacks above, with each ZombieNestIn
        // read fresh and appended.
        List<ZombieNestIn> nests = obj.nests, original=nests; if (nests==null) nests=new List<ZombieNestIn>(); int fieldNumber=reader.FieldNumber; do {
        SubItemToken token=ProtoReader.StartSubItem(reader); ZombieNestIn nest=Read((ZombieNestIn)null, reader); ProtoReader.EndSubItem(token, reader);
        nests.Add(nest); }while (reader.TryReadFieldHeader(fieldNumber));
        if (!object.ReferenceEquals(original, nests)) obj.nests=nests;
        break;
      default: if (obj==null) {CAIGetZombieNestsAttacks created=new CAIGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAIGetZombieNestsAttacks created=new CAIGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(CAOGetZombieNestsAttacks obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(CAOGetZombieNestsAttacks)) ThrowUnexpectedSubtype(typeof(CAOGetZombieNestsAttacks), ((object)obj).GetType());
    // Two independent repeated message fields follow: attacks as field 1 and update as field 2.
    // Either may be null and is then omitted.
    List<ZombieAttack> attacks = obj.attacks;
    if (attacks != null) { foreach (ZombieAttack attack in attacks) {
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(attack, writer); Write(attack, writer); ProtoWriter.EndSubItem(token, writer); }
    }
    List<ZombieNestOut> update = obj.update;
    if (update != null) { foreach (ZombieNestOut nest in update) {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(nest, writer); Write(nest, writer); ProtoWriter.EndSubItem(token, writer); }
    }
  }
  private static CAOGetZombieNestsAttacks Read(CAOGetZombieNestsAttacks obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {CAOGetZombieNestsAttacks created=new CAOGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        // attacks and update each keep their own original reference, so each list is assigned back
        // only if that list was created here.
        List<ZombieAttack> attacks = obj.attacks, originalAttacks=attacks; if (attacks==null) attacks=new List<ZombieAttack>(); int attacksField=reader.FieldNumber; do {
        SubItemToken token=ProtoReader.StartSubItem(reader); ZombieAttack attack=Read((ZombieAttack)null, reader); ProtoReader.EndSubItem(token, reader);
        attacks.Add(attack); }while (reader.TryReadFieldHeader(attacksField));
        if (!object.ReferenceEquals(originalAttacks, attacks)) obj.attacks=attacks;
        break;
      case 2: if (obj==null) {CAOGetZombieNestsAttacks created=new CAOGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
        // Update entries are decoded through the ZombieNestOut overload, a different type from the
        // ZombieNestIn used in the request.
        List<ZombieNestOut> update = obj.update, originalUpdate=update; if (update==null) update=new List<ZombieNestOut>(); int updateField=reader.FieldNumber; do {
        SubItemToken token=ProtoReader.StartSubItem(reader); ZombieNestOut nest=Read((ZombieNestOut)null, reader); ProtoReader.EndSubItem(token, reader);
        update.Add(nest); }while (reader.TryReadFieldHeader(updateField));
        if (!object.ReferenceEquals(originalUpdate, update)) obj.update=update;
        break;
      default: if (obj==null) {CAOGetZombieNestsAttacks created=new CAOGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {CAOGetZombieNestsAttacks created=new CAOGetZombieNestsAttacks();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
  private static void Write(ZombieNestIn obj, ProtoWriter writer) {
    if (((object) obj).GetType()!=typeof(ZombieNestIn)) ThrowUnexpectedSubtype(typeof(ZombieNestIn), ((object)obj).GetType());
    // territory_id and attack_range are always written, even when 0.
    long territoryId = obj.territory_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt64(territoryId, writer);
    int attackRange = obj.attack_range;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    // attack_range is a plain varint. For example, 3 encodes as tag (2 << 3) | 0 = 0x10 followed
    // by 0x03.
    ProtoWriter.WriteInt32(attackRange, writer);
    long endTimerDate = obj.end_timer_date;
    // end_timer_date is omitted when 0, so a reader sees no field 3 and leaves the existing value
    // in place.
    if (endTimerDate != 0L) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt64(endTimerDate, writer);
    }
  }
  /// <summary>
  /// Fields may arrive in any order. For each scalar, the last occurrence in the stream is the
  /// value kept.
  /// </summary>
  private static ZombieNestIn Read(ZombieNestIn obj, ProtoReader reader) {
    int field=reader.ReadFieldHeader();
    while (field > 0) { switch (field) {
      case 1: if (obj==null) {ZombieNestIn created=new ZombieNestIn();ProtoReader.NoteObject(created, reader);obj=created;}
        long territoryId=reader.ReadInt64();
        obj.territory_id=territoryId;
        break;
      case 2: if (obj==null) {ZombieNestIn created=new ZombieNestIn();ProtoReader.NoteObject(created, reader);obj=created;}
        int attackRange=reader.ReadInt32();
        obj.attack_range=attackRange;
        break;
      case 3: if (obj==null) {ZombieNestIn created=new ZombieNestIn();ProtoReader.NoteObject(created, reader);obj=created;}
        long endTimerDate=reader.ReadInt64();
        obj.end_timer_date=endTimerDate;
        break;
      default: if (obj==null) {ZombieNestIn created=new ZombieNestIn();ProtoReader.NoteObject(created, reader);obj=created;} reader.SkipField(); break;
    } field=reader.ReadFieldHeader();}
    if (obj==null) {ZombieNestIn created=new ZombieNestIn();ProtoReader.NoteObject(created, reader);obj=created;}
    return obj;
  }
}
