/*
 * Serializes and deserializes a set of quest-parameter message objects using protobuf-net's
 * low-level reader and writer, with one static Write and one static Read overload per message type
 * on this partial serializer. Each Write first requires the object to be exactly the declared
 * type, then emits its int fields in ascending field-number order as varints, writing zeros as
 * well. Each Read loops over field headers until the reader reports none left and assigns
 * recognized fields, skipping any other field number. A Read creates and registers the object
 * lazily, when the first field arrives or at the end of an empty message. The vehicle_type field 2
 * is restricted to the values 1 through 17 in both directions, and other values go to an enum
 * exception.
 */
using ProtoBuf.Meta;
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Builds or fills a QuestParamCountVehicleTypeBuild from the reader: field 1 goes to target,
    /// field 2 to vehicle_type, and any other field number is skipped. A non-null instance from the
    /// caller is filled in place, and fields absent from the stream keep their prior values. A null
    /// instance leads to a new object. A field repeated in the stream is assigned again, so its
    /// last occurrence wins.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild Read(global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild instance, ProtoReader source)
    {
        // Holds the decoded enum between the range check and the assignment. It starts at the enum
        // default, but every path that reaches the assignment has first set it through a matching
        // case.
        global::Com.NordeVo.Calls.Dto.VehicleType vehicleType = default (global::Com.NordeVo.Calls.Dto.VehicleType);
        int num;
        // ReadFieldHeader yields the next field number, or zero or less when the message has no
        // more fields, which ends the loop. An empty message never enters the loop body.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    // The object is created only when a field is actually seen, and NoteObject
                    // registers the new object with the reader before any of its fields are
                    // filled.
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild(), source);
                    }

                    // Decodes a varint int32. For example, the bytes 0x08 0x0A are field 1 with
                    // value 10, so target becomes 10.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild(), source);
                    }

                    // The raw wire integer goes through a case-by-case check rather than a direct
                    // cast, so a number outside the accepted set never becomes a VehicleType value
                    // here.
                    int rawValue = source.ReadInt32();
                    // Each accepted number maps to the enum value with the same number, so raw 5
                    // becomes (VehicleType)5. The accepted set is exactly 1 to 17; 0, negatives
                    // and 18 or more all fall to the default branch.
                    switch (rawValue)
                    {
                        case 1:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)1;
                            break;
                        }

                        case 2:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)2;
                            break;
                        }

                        case 3:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)3;
                            break;
                        }

                        case 4:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)4;
                            break;
                        }

                        case 5:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)5;
                            break;
                        }

                        case 6:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)6;
                            break;
                        }

                        case 7:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)7;
                            break;
                        }

                        case 8:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)8;
                            break;
                        }

                        case 9:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)9;
                            break;
                        }

                        case 10:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)10;
                            break;
                        }

                        case 11:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)11;
                            break;
                        }

                        case 12:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)12;
                            break;
                        }

                        case 13:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)13;
                            break;
                        }

                        case 14:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)14;
                            break;
                        }

                        case 15:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)15;
                            break;
                        }

                        case 16:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)16;
                            break;
                        }

                        case 17:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)17;
                            break;
                        }

                        // Rejected values, including 0, are passed to ThrowEnumException together
                        // with the enum type and the raw number.
                        default:
                        {
                            source.ThrowEnumException(typeof (global::Com.NordeVo.Calls.Dto.VehicleType), rawValue);
                            break;
                        }
                    }

                    // Reached after a matching case, so vehicle_type receives one of the 17
                    // accepted values.
                    instance.vehicle_type = vehicleType;
                    continue;
                }
                // Unknown field numbers still cause the object to be created, so a message made
                // only of unrecognized fields still yields an instance. SkipField then consumes
                // that field's payload according to its wire type, which keeps the next header
                // read aligned.
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild(), source);
                    }

                    source.SkipField();
                    continue;
                }
            }
        }

        // Covers an empty message, where the loop body never ran: the caller receives a
        // registered, default-constructed instance instead of null.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild(), source);
        }

        // Returns the caller's object updated in place, or the object created above.
        return instance;
    }

    /// <summary>
    /// Writes a QuestParamCountBuildingBuild, whose only encoded field is target as field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild instance, ProtoWriter dest)
    {
        // This is an exact type comparison, so an instance of a subclass is rejected through
        // ThrowUnexpectedSubtype instead of being written as the base type.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild), instance.GetType());
        }

        // Target is written unconditionally, zero included. The key byte is (1 << 3) | 0 = 0x08,
        // and a target of 300 follows as the varint bytes 0xAC 0x02. Under the int32 varint rule,
        // a negative target is sign-extended and takes ten bytes.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Counterpart of the Write above: field 1 fills target, any other field is skipped, and the
    /// result is the passed-in object or a fresh one.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild Read(global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild instance, ProtoReader source)
    {
        int num;
        // For the input bytes 0x08 0x05, the single pass sets target to 5, and the following
        // header read returns zero and ends the loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    // Lazy creation on the first recognized field, registered with the reader as
                    // soon as it exists.
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild(), source);
                    }

                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                // Field numbers other than 1 still force creation of the object, and their payload
                // is skipped rather than stored.
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild(), source);
                    }

                    source.SkipField();
                    continue;
                }
            }
        }

        // With no fields at all, the method still returns a registered default instance.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes target as field 1, then vehicle_type as field 2, both as varints and in that order.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType instance, ProtoWriter dest)
    {
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType), instance.GetType());
        }

        // Target goes out unconditionally under key 0x08, the same as in the single-field writers.
        int target = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(target, dest);
        var vehicleType = instance.vehicle_type;
        // Field 2 uses key byte (2 << 3) | 0 = 0x10. The switch below writes the enum's number
        // unchanged, so (VehicleType)7 goes out as 0x10 0x07.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        var value = vehicleType;
        // Only the values 1 to 17 have a case. The enum default 0 and any other number cast into
        // VehicleType fall to the default branch, which is the same set the Read methods accept.
        switch (value)
        {
            case (global::Com.NordeVo.Calls.Dto.VehicleType)1:
            {
                ProtoWriter.WriteInt32(1, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)2:
            {
                ProtoWriter.WriteInt32(2, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)3:
            {
                ProtoWriter.WriteInt32(3, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)4:
            {
                ProtoWriter.WriteInt32(4, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)5:
            {
                ProtoWriter.WriteInt32(5, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)6:
            {
                ProtoWriter.WriteInt32(6, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)7:
            {
                ProtoWriter.WriteInt32(7, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)8:
            {
                ProtoWriter.WriteInt32(8, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)9:
            {
                ProtoWriter.WriteInt32(9, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)10:
            {
                ProtoWriter.WriteInt32(10, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)11:
            {
                ProtoWriter.WriteInt32(11, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)12:
            {
                ProtoWriter.WriteInt32(12, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)13:
            {
                ProtoWriter.WriteInt32(13, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)14:
            {
                ProtoWriter.WriteInt32(14, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)15:
            {
                ProtoWriter.WriteInt32(15, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)16:
            {
                ProtoWriter.WriteInt32(16, dest);
                break;
            }

            case (global::Com.NordeVo.Calls.Dto.VehicleType)17:
            {
                ProtoWriter.WriteInt32(17, dest);
                break;
            }

            // An unlisted enum value is reported through ProtoWriter.ThrowEnumException with the
            // writer and the offending value.
            default:
            {
                ProtoWriter.ThrowEnumException(dest, value);
                break;
            }
        }
    }

    /// <summary>
    /// Decodes QuestParamUpgradeVehicleType with the same layout the Write above produces: field 1
    /// to target and field 2 range-checked into vehicle_type. Because both directions use the
    /// numbers 1 to 17 directly, a round trip keeps target and vehicle_type unchanged.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType Read(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType instance, ProtoReader source)
    {
        // Temporary for the checked enum value; each field-2 pass overwrites it before it is
        // stored.
        global::Com.NordeVo.Calls.Dto.VehicleType vehicleType = default (global::Com.NordeVo.Calls.Dto.VehicleType);
        int num;
        // Fields may arrive in any order; each pass handles one header independently of the
        // others.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        // Creates and registers the object on the first field-1 occurrence when
                        // the caller passed null.
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType(), source);
                    }

                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType(), source);
                    }

                    // The raw int from the wire is matched case by case before it is cast to
                    // VehicleType.
                    int rawValue = source.ReadInt32();
                    // For example, raw 17 is accepted as (VehicleType)17, and raw 18 reaches the
                    // default branch.
                    switch (rawValue)
                    {
                        case 1:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)1;
                            break;
                        }

                        case 2:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)2;
                            break;
                        }

                        case 3:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)3;
                            break;
                        }

                        case 4:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)4;
                            break;
                        }

                        case 5:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)5;
                            break;
                        }

                        case 6:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)6;
                            break;
                        }

                        case 7:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)7;
                            break;
                        }

                        case 8:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)8;
                            break;
                        }

                        case 9:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)9;
                            break;
                        }

                        case 10:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)10;
                            break;
                        }

                        case 11:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)11;
                            break;
                        }

                        case 12:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)12;
                            break;
                        }

                        case 13:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)13;
                            break;
                        }

                        case 14:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)14;
                            break;
                        }

                        case 15:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)15;
                            break;
                        }

                        case 16:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)16;
                            break;
                        }

                        case 17:
                        {
                            vehicleType = (global::Com.NordeVo.Calls.Dto.VehicleType)17;
                            break;
                        }

                        // Numbers outside 1 to 17 are reported with the enum type and the raw
                        // value.
                        default:
                        {
                            source.ThrowEnumException(typeof (global::Com.NordeVo.Calls.Dto.VehicleType), rawValue);
                            break;
                        }
                    }

                    // Overwrites any earlier vehicle_type, so a repeated field 2 leaves the last
                    // accepted value.
                    instance.vehicle_type = vehicleType;
                    continue;
                }
                // Other field numbers are skipped by wire type after ensuring the object exists.
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType(), source);
                    }

                    source.SkipField();
                    continue;
                }
            }
        }

        // An empty message produces a fresh registered instance.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamUpgradeBuilding, which has only target as field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding instance, ProtoWriter dest)
    {
        // Rejects any runtime type other than QuestParamUpgradeBuilding itself.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding), instance.GetType());
        }

        // Target is written even when it is 0, as the two bytes 0x08 0x00.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads field 1 into target and skips everything else. A caller's existing object keeps its
    /// target if field 1 is absent.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding Read(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        // Creates the object only when the caller supplied none.
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding(), source);
                    }

                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                // Unrecognized fields are consumed without effect on the object apart from
                // creating it.
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding(), source);
                    }

                    source.SkipField();
                    continue;
                }
            }
        }

        // Guarantees a non-null result for an empty message when the caller passed null.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamUpgradePlayer, whose single encoded field is target under key 0x08.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer instance, ProtoWriter dest)
    {
        // A derived type is refused here, so only exact QuestParamUpgradePlayer instances are
        // encoded.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer), instance.GetType());
        }

        // A target of 1 encodes as 0x08 0x01; values up to 127 need one payload byte, and 128
        // needs two (0x80 0x01).
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Mirror of the writer above: target from field 1, other fields skipped, and lazy creation
    /// when the caller passes null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer Read(global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer(), source);
                    }

                    // If field 1 appears twice, for example 0x08 0x02 0x08 0x04, target ends as 4.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer(), source);
                    }

                    // Skipping keeps the reader positioned at the next header even for
                    // length-delimited or fixed-width fields.
                    source.SkipField();
                    continue;
                }
            }
        }

        // Returns a registered default object if the stream held no fields.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamUpgradeRank as target in field 1 only.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank instance, ProtoWriter dest)
    {
        // Exact-type guard; a subclass instance goes to ThrowUnexpectedSubtype.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank), instance.GetType());
        }

        // Target is emitted unconditionally, so the output is never empty for this type.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads target from field 1; any other field is skipped, and the passed object, if any, is
    /// updated in place.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank Read(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank(), source);
                    }

                    // Varint int32 read. The bytes 0x08 0x96 0x01 give target 150.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank(), source);
                    }

                    // Unknown fields are dropped after their payload is consumed.
                    source.SkipField();
                    continue;
                }
            }
        }

        // Empty input still returns an instance.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamUpgradeGrade with three int fields in order: target, grade_index and
    /// division_index.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade instance, ProtoWriter dest)
    {
        // Only the exact QuestParamUpgradeGrade type passes; subclasses are rejected before
        // anything is written.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade), instance.GetType());
        }

        // For target 3, grade_index 1 and division_index 2, the full output is 08 03 10 01 18 02,
        // because the keys are (n << 3) | 0 for fields 1, 2 and 3.
        int target = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(target, dest);
        int gradeIndex = instance.grade_index;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(gradeIndex, dest);
        // Division_index is written even when zero, as 0x18 0x00, so all three fields are always
        // present in this writer's output.
        int divisionIndex = instance.division_index;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(divisionIndex, dest);
    }

    /// <summary>
    /// Reads up to three int fields: 1 to target, 2 to grade_index, 3 to division_index. They may
    /// arrive in any order, and a missing one leaves the existing value, or the new object's
    /// default, untouched.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade Read(global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade(), source);
                    }

                    int target = source.ReadInt32();
                    instance.target = target;
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade(), source);
                    }

                    // Field 2 is stored in grade_index, independently of the other two fields.
                    int gradeIndex = source.ReadInt32();
                    instance.grade_index = gradeIndex;
                    continue;
                }
                case 3:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade(), source);
                    }

                    // Field 3 is stored in division_index. A repeated field 3 overwrites the
                    // earlier value.
                    int divisionIndex = source.ReadInt32();
                    instance.division_index = divisionIndex;
                    continue;
                }
                // Any field number other than 1, 2 or 3 is skipped after the object is ensured to
                // exist.
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade(), source);
                    }

                    source.SkipField();
                    continue;
                }
            }
        }

        // With no fields read, a registered default instance is returned.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamCountIP as target in field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamCountIP instance, ProtoWriter dest)
    {
        // Exact runtime type check against QuestParamCountIP.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountIP))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountIP), instance.GetType());
        }

        // Target is written with key 0x08, zero included.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads target from field 1 and skips any other field. The caller's instance, if given, is
    /// reused and returned.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCountIP Read(global::Com.NordeVo.Calls.Dto.QuestParamCountIP instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIP(), source);
                    }

                    // Each field-1 occurrence replaces target.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIP(), source);
                    }

                    // Unrecognized payloads are consumed by wire type so the next header is read
                    // correctly.
                    source.SkipField();
                    continue;
                }
            }
        }

        // Produces a default object when the message was empty and no instance was passed in.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIP(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamCountIPDaily as target in field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily instance, ProtoWriter dest)
    {
        // A subclass of QuestParamCountIPDaily is refused rather than encoded.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily), instance.GetType());
        }

        // Target is emitted unconditionally as a varint under key 0x08.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads target from field 1; any other field number is skipped.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily Read(global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily(), source);
                    }

                    // For bytes 0x08 0x07, target becomes 7.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily(), source);
                    }

                    // Skipped fields leave the object unchanged apart from its creation.
                    source.SkipField();
                    continue;
                }
            }
        }

        // Guarantees a non-null return for an empty message.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamCompleteAllDailyQuests as target in field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests instance, ProtoWriter dest)
    {
        // Only the exact type is accepted; anything derived goes to ThrowUnexpectedSubtype.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests), instance.GetType());
        }

        // Target is written even at zero, giving at least the two bytes 0x08 0x00.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads target from field 1 and skips any other field, creating and registering the object
    /// lazily when null is passed.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests Read(global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests(), source);
                    }

                    // The last field-1 value in the stream is the one kept.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests(), source);
                    }

                    // Consumes an unknown field so that decoding continues with the next header.
                    source.SkipField();
                    continue;
                }
            }
        }

        // An empty message still yields a registered default instance.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests(), source);
        }

        return instance;
    }

    /// <summary>
    /// Writes a QuestParamCountInstantTask as target in field 1.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask instance, ProtoWriter dest)
    {
        // Exact-type guard before any bytes are written.
        if (instance.GetType() != typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask), instance.GetType());
        }

        // Target always goes out, under key 0x08, as a varint.
        int value = instance.target;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// Reads target from field 1; other fields are skipped, and an existing instance is filled in
    /// place.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask Read(global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask instance, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask(), source);
                    }

                    // For example, bytes 0x08 0x0C set target to 12.
                    int value = source.ReadInt32();
                    instance.target = value;
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask(), source);
                    }

                    // Unknown fields are skipped by wire type without being stored.
                    source.SkipField();
                    continue;
                }
            }
        }

        // Creates a default instance when nothing was read and no instance was supplied.
        if (instance == null)
        {
            ProtoReader.NoteObject(instance = new global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask(), source);
        }

        // Returns the filled caller object or the newly created one.
        return instance;
    }
}
