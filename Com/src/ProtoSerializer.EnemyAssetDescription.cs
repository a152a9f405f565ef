/*
 * Converts several game data objects to and from the protocol buffers wire format through
 * protobuf-net's low-level ProtoWriter and ProtoReader, with one static Write and Read overload
 * per type. Each Write first rejects subclasses, then emits fields in ascending field-number
 * order, and calls the matching overload for nested messages inside a StartSubItem/EndSubItem
 * pair. Each Read loops over field headers until the current message ends and creates its target
 * object only once it is needed. It merges into an object the caller passes in, so nested objects
 * already present are updated rather than replaced, and null results never overwrite existing
 * values. Unknown field numbers are skipped, so extra fields from another writer do not break
 * reading.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Writes one Enemy as fields 1 and 4 to 10; field numbers 2 and 3 are never emitted, and every
    /// scalar except the type is omitted when it is zero.
    /// </summary>
    private static void Write (Enemy value, ProtoWriter writer) {
        // The exact-type check makes an instance of a subclass fail instead of being silently
        // written with only the Enemy fields.
        if (value.GetType () != typeof (Enemy))
            ThrowUnexpectedSubtype (typeof (Enemy), value.GetType ());
        {
            // The type field is written for every Enemy that passes the type check, even though
            // the other numeric fields are skipped at zero.
            global::Com.NordeVo.Calls.Dto.EnemyType enemyType = value.type;
            ProtoWriter.WriteFieldHeader (1, WireType.Variant, writer);
            // Only the values 1, 2 and 3 are accepted; any other value, including 0 (the enum
            // default for a fresh Enemy), throws, so type must be set before an Enemy is written.
            switch (enemyType) {
            case (global::Com.NordeVo.Calls.Dto.EnemyType)1:
                ProtoWriter.WriteInt32 (1, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.EnemyType)2:
                ProtoWriter.WriteInt32 (2, writer);
                break;
            case (global::Com.NordeVo.Calls.Dto.EnemyType)3:
                ProtoWriter.WriteInt32 (3, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException (writer, enemyType);
                break;
            }
        }
        // The army goes out as a length-delimited nested message under field 4, and a null army
        // writes nothing at all.
        global::Com.NordeVo.Calls.Dto.TroopArmy army = value.army;
        if (army != null) {
            ProtoWriter.WriteFieldHeader (4, WireType.String, writer);
            // The token returned here must reach the matching EndSubItem, which closes the nested
            // message and fixes its length; writing other fields before that call would put them
            // inside the army.
            SubItemToken token = ProtoWriter.StartSubItem (army, writer);
            Write (army, writer);
            ProtoWriter.EndSubItem (token, writer);
        }
        // Zero values are left out, so a reader that gets no field 5 keeps whatever life_time_sec
        // it already held; on the wire, zero and "not sent" look the same.
        int lifeTimeSec = value.life_time_sec;
        if (lifeTimeSec != 0) {
            ProtoWriter.WriteFieldHeader (5, WireType.Variant, writer);
            // Int32 is written as a varint, so a negative value takes ten bytes while small
            // positive values take one.
            ProtoWriter.WriteInt32 (lifeTimeSec, writer);
        }
        int attackRange = value.attack_range;
        if (attackRange != 0) {
            ProtoWriter.WriteFieldHeader (6, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (attackRange, writer);
        }
        int bossIndex = value.boss_index;
        if (bossIndex != 0) {
            ProtoWriter.WriteFieldHeader (7, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (bossIndex, writer);
        }
        // The timestamp is a 64-bit field written with WriteInt64, so values beyond the int range
        // survive the round trip.
        long lifeEndTimestamp = value.enemy_life_end_timestamp;
        if (lifeEndTimestamp != 0L) {
            ProtoWriter.WriteFieldHeader (8, WireType.Variant, writer);
            ProtoWriter.WriteInt64 (lifeEndTimestamp, writer);
        }
        int initialAttackRange = value.enemy_initial_attack_range;
        if (initialAttackRange != 0) {
            ProtoWriter.WriteFieldHeader (9, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (initialAttackRange, writer);
        }
        int initialLifePoints = value.enemy_initial_life_points;
        if (initialLifePoints != 0) {
            ProtoWriter.WriteFieldHeader (10, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (initialLifePoints, writer);
        }
    }

    /// <summary>
    /// Reads an Enemy into value, or into a new Enemy when value is null, and returns the object
    /// that received the fields. Merge semantics apply: fields not present in the payload keep
    /// their current values.
    /// </summary>
    private static Enemy Read (Enemy value, ProtoReader reader) {
        int num;
        // The enum is decoded into this local and then stored, so if field 1 appears twice the
        // last occurrence wins.
        global::Com.NordeVo.Calls.Dto.EnemyType enemyType = default(global::Com.NordeVo.Calls.Dto.EnemyType);
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((num = reader.ReadFieldHeader ()) > 0)
            switch (num) {
            case 1:
                // Each case creates the Enemy only on first use and registers it with the reader
                // via NoteObject before any field is stored in it.
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                {
                    int rawType = reader.ReadInt32 ();
                    // Only 1, 2 and 3 map to enum values. A 0 or any unknown number throws here
                    // rather than being skipped, so one unexpected enemy type makes the whole read
                    // fail.
                    switch (rawType) {
                    case 1:
                        enemyType = (global::Com.NordeVo.Calls.Dto.EnemyType)1;
                        break;
                    case 2:
                        enemyType = (global::Com.NordeVo.Calls.Dto.EnemyType)2;
                        break;
                    case 3:
                        enemyType = (global::Com.NordeVo.Calls.Dto.EnemyType)3;
                        break;
                    default:
                        reader.ThrowEnumException (typeof (global::Com.NordeVo.Calls.Dto.EnemyType), rawType);
                        break;
                    }
                    value.type = enemyType;
                }
                break;
            case 4:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                {
                    // The existing army is handed to the TroopArmy reader so incoming fields merge
                    // into it; for example, an army already holding troops keeps the fields this
                    // payload does not mention.
                    global::Com.NordeVo.Calls.Dto.TroopArmy existingArmy = value.army;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.TroopArmy army = Read (existingArmy, reader);
                    ProtoReader.EndSubItem (token, reader);
                    // A null result leaves the current army in place instead of clearing it.
                    if (army != null) {
                        value.army = army;
                    }
                }
                break;
            case 5:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                // num is reused to hold the value; this is harmless because the loop condition
                // assigns the next field header to num before the switch runs again.
                num = reader.ReadInt32 ();
                value.life_time_sec = num;
                break;
            case 6:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                num = reader.ReadInt32 ();
                value.attack_range = num;
                break;
            case 7:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                num = reader.ReadInt32 ();
                value.boss_index = num;
                break;
            case 8:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                {
                    // Field 8 is read as a 64-bit varint to match WriteInt64 on the writing side.
                    long lifeEndTimestamp = reader.ReadInt64 ();
                    value.enemy_life_end_timestamp = lifeEndTimestamp;
                }
                break;
            case 9:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                num = reader.ReadInt32 ();
                value.enemy_initial_attack_range = num;
                break;
            case 10:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                num = reader.ReadInt32 ();
                value.enemy_initial_life_points = num;
                break;
            // Any other field number, including 2 and 3, which Write never emits, is skipped. The
            // object is still created first, so a payload with only unknown fields yields an
            // Enemy, not null.
            default:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
                }
                reader.SkipField ();
                break;
            }
        // An empty payload never enters the loop; this creates and returns a default Enemy, so the
        // method returns null only if construction itself fails.
        if (value == null) {
            ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Enemy (), reader);
        }
        return value;
    }

    /// <summary>
    /// Writes an Asset as two optional strings, atlas as field 1 and id as field 2; a null string
    /// is simply omitted.
    /// </summary>
    private static void Write (Asset value, ProtoWriter writer) {
        if (value.GetType () != typeof (Asset))
            ThrowUnexpectedSubtype (typeof (Asset), value.GetType ());
        {
            string atlas = value.atlas;
            if (atlas != null) {
                ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                ProtoWriter.WriteString (atlas, writer);
            }
        }
        {
            string id = value.id;
            if (id != null) {
                ProtoWriter.WriteFieldHeader (2, WireType.String, writer);
                ProtoWriter.WriteString (id, writer);
            }
        }
    }

    /// <summary>
    /// Reads an Asset by merging: each string replaces the current one only when the reader returns
    /// non-null, and a repeated field keeps its last value.
    /// </summary>
    private static Asset Read (Asset value, ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader ()) > 0)
            switch (num) {
            case 1:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Asset (), reader);
                }
                {
                    string atlas = reader.ReadString ();
                    if (atlas != null) {
                        value.atlas = atlas;
                    }
                }
                break;
            case 2:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Asset (), reader);
                }
                {
                    string id = reader.ReadString ();
                    if (id != null) {
                        value.id = id;
                    }
                }
                break;
            // Unknown fields are skipped, and the Asset is created first so that an unknown-only
            // payload still produces an object.
            default:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Asset (), reader);
                }
                reader.SkipField ();
                break;
            }
        // A zero-length Asset sub-item reaches this point without fields and becomes an empty
        // Asset instead of null.
        if (value == null) {
            ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Asset (), reader);
        }
        return value;
    }

    /// <summary>
    /// Writes a LocalizationSet: an optional id as field 1, version as field 2, and each element of
    /// items as its own field 3 record.
    /// </summary>
    private static void Write (LocalizationSet value, ProtoWriter writer) {
        if (value.GetType () != typeof (LocalizationSet))
            ThrowUnexpectedSubtype (typeof (LocalizationSet), value.GetType ());
        {
            string id = value.id;
            if (id != null) {
                ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                ProtoWriter.WriteString (id, writer);
            }
        }
        {
            // Unlike the Enemy integers, version is written even when it is 0, so a reader always
            // receives an explicit version.
            int version = value.version;
            ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (version, writer);
        }
        {
            // A null list writes nothing, and an empty list also writes nothing, so the two cannot
            // be told apart after a round trip.
            List<global::Com.NordeVo.Calls.Dto.LocalizedLabels> items = value.items;
            if (items != null) {
                List<global::Com.NordeVo.Calls.Dto.LocalizedLabels> list = items;
                // Every element gets its own field-3 header and nested message rather than a
                // packed block; changing the list during this loop makes the List enumerator
                // throw.
                foreach (global::Com.NordeVo.Calls.Dto.LocalizedLabels labels in list) {
                    ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem (labels, writer);
                    Write (labels, writer);
                    ProtoWriter.EndSubItem (token, writer);
                }
            }
        }
    }

    /// <summary>
    /// Reads a LocalizationSet with merge semantics; repeated items are appended to any list the
    /// object already holds.
    /// </summary>
    private static LocalizationSet Read (LocalizationSet value, ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader ()) > 0)
            switch (num) {
            case 1:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.LocalizationSet (), reader);
                }
                {
                    string id = reader.ReadString ();
                    if (id != null) {
                        value.id = id;
                    }
                }
                break;
            case 2:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.LocalizationSet (), reader);
                }
                num = reader.ReadInt32 ();
                value.version = num;
                break;
            case 3:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.LocalizationSet (), reader);
                }
                {
                    // Reusing the existing list means items accumulate; for example, a set already
                    // holding 2 labels that reads 3 more ends up with 5.
                    List<global::Com.NordeVo.Calls.Dto.LocalizedLabels> existingItems = value.items;
                    List<global::Com.NordeVo.Calls.Dto.LocalizedLabels> list = existingItems ??
                         new List<global::Com.NordeVo.Calls.Dto.LocalizedLabels>();
                    // The current field number is remembered so that TryReadFieldHeader only takes
                    // further headers with that same number. With fields 3, 3, 2, the loop reads
                    // two labels and stops, and field 2 is left for the outer loop. If the records
                    // arrive as 3, 2, 3, this block runs twice and the second run appends to the
                    // list stored the first time.
                    num = reader.FieldNumber;
                    do {
                        List<global::Com.NordeVo.Calls.Dto.LocalizedLabels> target = list;
                        SubItemToken token = ProtoReader.StartSubItem (reader);
                        // Each element is read from null, so every label is a new object and never
                        // merges with an existing one.
                        global::Com.NordeVo.Calls.Dto.LocalizedLabels labels = Read ((global::Com.NordeVo.Calls.Dto.LocalizedLabels) null, reader);
                        ProtoReader.EndSubItem (token, reader);
                        target.Add (labels);
                    } while (reader.TryReadFieldHeader (num));
                    // When the existing list was reused, it already holds the new items, so the
                    // assignment is skipped; only a freshly created list is stored on the object.
                    if (list == existingItems)
                        list = null;
                    if (list != null) {
                        value.items = list;
                    }
                }
                break;
            default:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.LocalizationSet (), reader);
                }
                reader.SkipField ();
                break;
            }
        // An empty payload still produces a LocalizationSet whose items stay at their default.
        if (value == null) {
            ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.LocalizationSet (), reader);
        }
        return value;
    }

    /// <summary>
    /// Writes a Description as up to six nested Asset messages, fields 1 to 6, each omitted when
    /// null; all six follow the same StartSubItem, Write, EndSubItem pattern.
    /// </summary>
    private static void Write (Description value, ProtoWriter writer) {
        if (value.GetType () != typeof (Description))
            ThrowUnexpectedSubtype (typeof (Description), value.GetType ());
        {
            global::Com.NordeVo.Calls.Dto.Asset asset = value.asset;
            if (asset != null) {
                ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (asset, writer);
                Write (asset, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
        {
            global::Com.NordeVo.Calls.Dto.Asset title = value.title;
            if (title != null) {
                ProtoWriter.WriteFieldHeader (2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (title, writer);
                Write (title, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
        {
            global::Com.NordeVo.Calls.Dto.Asset subtitle = value.subtitle;
            if (subtitle != null) {
                ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (subtitle, writer);
                Write (subtitle, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
        {
            global::Com.NordeVo.Calls.Dto.Asset desc = value.desc;
            if (desc != null) {
                ProtoWriter.WriteFieldHeader (4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (desc, writer);
                Write (desc, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
        {
            global::Com.NordeVo.Calls.Dto.Asset secondaryAsset = value.secondary_asset;
            if (secondaryAsset != null) {
                ProtoWriter.WriteFieldHeader (5, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (secondaryAsset, writer);
                Write (secondaryAsset, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
        {
            global::Com.NordeVo.Calls.Dto.Asset thirdAsset = value.third_asset;
            if (thirdAsset != null) {
                ProtoWriter.WriteFieldHeader (6, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem (thirdAsset, writer);
                Write (thirdAsset, writer);
                ProtoWriter.EndSubItem (token, writer);
            }
        }
    }

    /// <summary>
    /// Reads a Description; each of the six Asset fields is merged into the Asset the object
    /// already holds at that slot, or a new Asset is made when the slot is empty.
    /// </summary>
    private static Description Read (Description value, ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader ()) > 0)
            switch (num) {
            case 1:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    global::Com.NordeVo.Calls.Dto.Asset existingAsset = value.asset;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset asset = Read (existingAsset, reader);
                    ProtoReader.EndSubItem (token, reader);
                    if (asset != null) {
                        value.asset = asset;
                    }
                }
                break;
            case 2:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    // Passing the current title merges into it; for example, a title with atlas
                    // set that receives a payload carrying only id keeps its atlas and gets the
                    // new id.
                    global::Com.NordeVo.Calls.Dto.Asset existingTitle = value.title;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset title = Read (existingTitle, reader);
                    ProtoReader.EndSubItem (token, reader);
                    // A null result keeps the previous title rather than clearing it; the same
                    // rule holds for the other five slots.
                    if (title != null) {
                        value.title = title;
                    }
                }
                break;
            case 3:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    global::Com.NordeVo.Calls.Dto.Asset existingSubtitle = value.subtitle;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset subtitle = Read (existingSubtitle, reader);
                    ProtoReader.EndSubItem (token, reader);
                    if (subtitle != null) {
                        value.subtitle = subtitle;
                    }
                }
                break;
            case 4:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    global::Com.NordeVo.Calls.Dto.Asset existingDesc = value.desc;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset desc = Read (existingDesc, reader);
                    ProtoReader.EndSubItem (token, reader);
                    if (desc != null) {
                        value.desc = desc;
                    }
                }
                break;
            case 5:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    global::Com.NordeVo.Calls.Dto.Asset existingSecondary = value.secondary_asset;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset secondaryAsset = Read (existingSecondary, reader);
                    ProtoReader.EndSubItem (token, reader);
                    if (secondaryAsset != null) {
                        value.secondary_asset = secondaryAsset;
                    }
                }
                break;
            case 6:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                {
                    global::Com.NordeVo.Calls.Dto.Asset existingThird = value.third_asset;
                    SubItemToken token = ProtoReader.StartSubItem (reader);
                    global::Com.NordeVo.Calls.Dto.Asset thirdAsset = Read (existingThird, reader);
                    ProtoReader.EndSubItem (token, reader);
                    if (thirdAsset != null) {
                        value.third_asset = thirdAsset;
                    }
                }
                break;
            // Unknown fields are skipped so that Descriptions with extra fields still read, and
            // the object is created before skipping.
            default:
                if (value == null) {
                    ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
                }
                reader.SkipField ();
                break;
            }
        // An empty Description payload returns a new Description with all six slots at their
        // defaults.
        if (value == null) {
            ProtoReader.NoteObject (value = new global::Com.NordeVo.Calls.Dto.Description (), reader);
        }
        return value;
    }

    /// <summary>
    /// Writes a TroopDb in ascending field order. The output has two Troop lists, fields 1 and 3, a
    /// version that is written even when zero, three refund coefficients as 64-bit doubles, and a
    /// ZombieBoss list under field 7.
    /// </summary>
    private static void Write (TroopDb value, ProtoWriter writer) {
        if (value.GetType () != typeof (TroopDb))
            ThrowUnexpectedSubtype (typeof (TroopDb), value.GetType ());
        {
            // Each troop gets its own field-1 record; a null list emits nothing.
            List<global::Com.NordeVo.Calls.Dto.Troop> troops = value.troops;
            if (troops != null) {
                List<global::Com.NordeVo.Calls.Dto.Troop> troopList = troops;
                foreach (global::Com.NordeVo.Calls.Dto.Troop troop in troopList) {
                    ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem (troop, writer);
                    Write (troop, writer);
                    ProtoWriter.EndSubItem (token, writer);
                }
            }
        }
        {
            // version is written even when zero, and a negative value costs ten bytes as a varint.
            int version = value.version;
            ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
            ProtoWriter.WriteInt32 (version, writer);
        }
        {
            // zombies uses the same Troop type and writer as troops, and only the field number (3
            // rather than 1) tells a reader which list an element belongs to.
            List<global::Com.NordeVo.Calls.Dto.Troop> zombies = value.zombies;
            if (zombies != null) {
                List<global::Com.NordeVo.Calls.Dto.Troop> zombieList = zombies;
                foreach (global::Com.NordeVo.Calls.Dto.Troop zombie in zombieList) {
                    ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem (zombie, writer);
                    Write (zombie, writer);
                    ProtoWriter.EndSubItem (token, writer);
                }
            }
        }
        {
            // The coefficients are written even when they are 0.0, each as a Fixed64 value. Every
            // one costs 9 bytes: a one-byte tag, (4 << 3) | 1 = 33 for field 4, followed by the
            // 8-byte IEEE 754 double.
            double recruitedRefundCoeff = value.recruited_refund_coeff;
            ProtoWriter.WriteFieldHeader (4, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble (recruitedRefundCoeff, writer);
        }
        {
            double travelingRefundCoeff = value.traveling_refund_coeff;
            ProtoWriter.WriteFieldHeader (5, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble (travelingRefundCoeff, writer);
        }
        {
            double upgradeRefundCoeff = value.upgrade_refund_coeff;
            ProtoWriter.WriteFieldHeader (6, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble (upgradeRefundCoeff, writer);
        }
        {
            // Bosses are written last under field 7, one nested ZombieBoss message per element,
            // and nothing is written for a null list.
            List<global::Com.NordeVo.Calls.Dto.ZombieBoss> bosses = value.bosses;
            if (bosses != null) {
                List<global::Com.NordeVo.Calls.Dto.ZombieBoss> bossList = bosses;
                foreach (global::Com.NordeVo.Calls.Dto.ZombieBoss boss in bossList) {
                    ProtoWriter.WriteFieldHeader (7, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem (boss, writer);
                    Write (boss, writer);
                    ProtoWriter.EndSubItem (token, writer);
                }
            }
        }
    }
}
