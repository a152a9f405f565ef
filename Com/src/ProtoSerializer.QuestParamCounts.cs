/*
 * Hand-written protobuf-net read and write routines for small quest-parameter messages, each
 * carrying an int32 `target` in field 1 and sometimes a second field. Each Read loops over field
 * headers until the reader reports the end of the message. It creates the instance only when
 * needed, stores known fields, discards unknown ones and returns a non-null object even for an
 * empty message. Each Write rejects subclasses, then emits every field as a varint with no
 * default-value skipping. Enum fields are range-checked in both directions, so out-of-range values
 * throw instead of round-tripping.
 */
using System.Runtime.Versioning;
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer: TypeModel {
    /// <summary>
    /// If `value` is non-null, fields in the stream overwrite its members and absent fields keep
    /// their earlier values. If a field number appears twice, the last occurrence wins.
    /// </summary>
    private static QuestParamCountScoutBoss Read(QuestParamCountScoutBoss value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            // The instance is built lazily inside the loop, so a caller-supplied object is reused
            // and a new one is made only on the first field when none was given.
            if (value == null) {
                value = new QuestParamCountScoutBoss();
                // Registers the new instance with the reader right after construction, before any
                // field is assigned.
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else {
                // Unknown field numbers are consumed and dropped, so they are not kept on the
                // object and are lost if it is written again.
                reader.SkipField();
            }
        }
        // Reached when the message had no fields at all; a fresh instance is still returned, so
        // callers never receive null.
        if (value == null) {
            value = new QuestParamCountScoutBoss();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    private static void Write(QuestParamCountRecruit value, ProtoWriter writer) {
        // The check demands the exact type, so a derived class throws here rather than being
        // written with only the base fields.
        if (value.GetType() != typeof(QuestParamCountRecruit)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountRecruit), value.GetType());
        }
        // The header for field 1 as a varint encodes as the single byte 0x08 ((1 << 3) | 0).
        // `target` is written unconditionally, so a value of 0 still costs two bytes. A negative
        // int32 is written as a 10-byte varint.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
        TroopType troopType = value.troop_type;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        int troopTypeValue = (int)troopType;
        // Only 1 through 14 are accepted. For example, troop_type 3 writes header byte 0x10 and
        // then 0x03, while 0 or 15 throws instead of being written.
        if (troopTypeValue >= 1 && troopTypeValue <= 14) {
            ProtoWriter.WriteInt32(troopTypeValue, writer);
        } else {
            ProtoWriter.ThrowEnumException(writer, troopType);
        }
    }

    /// <summary>
    /// Same lazy-creation and merge pattern as the other Read methods, with field 2 mapped back to
    /// the TroopType enum.
    /// </summary>
    private static QuestParamCountRecruit Read(QuestParamCountRecruit value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamCountRecruit();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else if (field == 2) {
                int troopTypeValue = reader.ReadInt32();
                // The range check mirrors the one in Write, so a stream value of 0 or 15 throws
                // rather than producing an undefined enum member.
                if (troopTypeValue < 1 || troopTypeValue > 14) {
                    reader.ThrowEnumException(typeof(TroopType), troopTypeValue);
                }
                // The cast happens only after the range check, so `troop_type` never holds a value
                // outside 1 to 14 from this path.
                value.troop_type = (TroopType)troopTypeValue;
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamCountRecruit();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Single-field message: only `target` is written, so the encoding is always the 0x08 header
    /// followed by the varint.
    /// </summary>
    private static void Write(QuestParamCountSecuredZone value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamCountSecuredZone)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountSecuredZone), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
    }

    private static QuestParamCountSecuredZone Read(QuestParamCountSecuredZone value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamCountSecuredZone();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamCountSecuredZone();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Encoded exactly like the other single-field messages; the type is distinguished only by
    /// which Read or Write overload is used.
    /// </summary>
    private static void Write(QuestParamTerritorySize value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamTerritorySize)) {
            ThrowUnexpectedSubtype(typeof(QuestParamTerritorySize), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
    }

    private static QuestParamTerritorySize Read(QuestParamTerritorySize value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamTerritorySize();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamTerritorySize();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// `zombie_type` is declared as TroopType and checked against the same 1 to 14 range that
    /// Recruit uses for `troop_type`.
    /// </summary>
    private static void Write(QuestParamCountZombieTypeKill value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamCountZombieTypeKill)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountZombieTypeKill), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
        TroopType zombieType = value.zombie_type;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        int zombieTypeValue = (int)zombieType;
        // A value of 0 is rejected here as well, so `zombie_type` has to hold a value from 1 to 14
        // before the object can be written.
        if (zombieTypeValue >= 1 && zombieTypeValue <= 14) {
            ProtoWriter.WriteInt32(zombieTypeValue, writer);
        } else {
            ProtoWriter.ThrowEnumException(writer, zombieType);
        }
    }

    private static QuestParamCountZombieTypeKill Read(QuestParamCountZombieTypeKill value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamCountZombieTypeKill();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else if (field == 2) {
                int zombieTypeValue = reader.ReadInt32();
                // Any value outside 1 to 14 throws with TroopType named as the enum, matching the
                // field's declared type.
                if (zombieTypeValue < 1 || zombieTypeValue > 14) {
                    reader.ThrowEnumException(typeof(TroopType), zombieTypeValue);
                }
                value.zombie_type = (TroopType)zombieTypeValue;
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamCountZombieTypeKill();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Same one-field layout as the other single-target messages.
    /// </summary>
    private static void Write(QuestParamCountZombieKill value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamCountZombieKill)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountZombieKill), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
    }

    private static QuestParamCountZombieKill Read(QuestParamCountZombieKill value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamCountZombieKill();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamCountZombieKill();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Same one-field layout as the other single-target messages.
    /// </summary>
    private static void Write(QuestParamCountNestKill value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamCountNestKill)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountNestKill), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
    }

    private static QuestParamCountNestKill Read(QuestParamCountNestKill value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamCountNestKill();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamCountNestKill();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Both fields are plain int32 with no range check, so any `boss_index`, including negative
    /// ones, is written as given.
    /// </summary>
    private static void Write(QuestParamKillBoss value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamKillBoss)) {
            ThrowUnexpectedSubtype(typeof(QuestParamKillBoss), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.boss_index, writer);
    }

    private static QuestParamKillBoss Read(QuestParamKillBoss value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (value == null) {
                value = new QuestParamKillBoss();
                ProtoReader.NoteObject(value, reader);
            }
            if (field == 1) {
                value.target = reader.ReadInt32();
            } else if (field == 2) {
                // `boss_index` is stored as read, with no validation, unlike the enum-typed second
                // fields in the other messages.
                value.boss_index = reader.ReadInt32();
            } else {
                reader.SkipField();
            }
        }
        if (value == null) {
            value = new QuestParamKillBoss();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Shares the exact-type check and the always-written `target` with the other Write methods,
    /// followed by an enum in field 2.
    /// </summary>
    private static void Write(QuestParamCountVehicleTypeBuild value, ProtoWriter writer) {
        if (value.GetType() != typeof(QuestParamCountVehicleTypeBuild)) {
            ThrowUnexpectedSubtype(typeof(QuestParamCountVehicleTypeBuild), value.GetType());
        }
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.target, writer);
        VehicleType vehicleType = value.vehicle_type;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        int vehicleTypeValue = (int)vehicleType;
        // VehicleType allows a wider range than TroopType, 1 through 17. A value of 17 writes 0x10
        // then 0x11, while 18 or 0 throws.
        if (vehicleTypeValue >= 1 && vehicleTypeValue <= 17) {
            ProtoWriter.WriteInt32(vehicleTypeValue, writer);
        } else {
            ProtoWriter.ThrowEnumException(writer, vehicleType);
        }
    }
}
