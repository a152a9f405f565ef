/*
 * Converts the user settings, contextual-hint, quest and influence DTOs to and from the protobuf
 * wire format through protobuf-net's ProtoReader and ProtoWriter, as overloads on a TypeModel.
 * Each Write method rejects derived types, then emits fields in ascending number order, nesting
 * child messages as length-prefixed sub-items by calling the matching Write overload. Each Read
 * method loops over field headers and creates its instance on the first field, or at the end if no
 * field arrives. It fills the instance and recurses into the child type's Read between
 * StartSubItem and EndSubItem. Repeated fields are appended to any list already on the instance,
 * and unknown field numbers are skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Fills instance, or a new UserSettingData when instance is null, from the current message.
    /// Fields 1 to 3 are booleans and field 4 is a repeated UserNotificationSetting sub-message;
    /// any other number is skipped. The returned object is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserSettingData Read(global::Com.NordeVo.Calls.Dto.UserSettingData instance, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
        // ends the loop. Each case ends in continue so that the next header is read.
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    // The object is created lazily on the first field seen, and NoteObject
                    // registers it with the reader before any of its fields are set. The same
                    // block repeats in every case, so whichever field arrives first creates it.
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    bool b;
                    b = source.ReadBoolean();
                    // A later occurrence of field 1 overwrites an earlier one, so the last value
                    // on the wire wins.
                    instance.music_on = b;
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    bool b;
                    b = source.ReadBoolean();
                    instance.sound_fx_on = b;
                    continue;
                }
                case 3: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    bool b;
                    b = source.ReadBoolean();
                    instance.notifs_on = b;
                    continue;
                }
                case 4: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<global::Com.NordeVo.Calls.Dto.UserNotificationSetting> list;
                    list = instance.notification_settings;
                    // Repeated entries are appended to the list already on the instance rather
                    // than replacing it. oldVal keeps the original reference so the code can
                    // decide afterwards whether the list must be stored back.
                    global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.UserNotificationSetting> oldVal = list;
                    if (list == null) {
                        list = new List<global::Com.NordeVo.Calls.Dto.UserNotificationSetting>();
                    }
                    // The number is saved so that TryReadFieldHeader below only consumes
                    // consecutive entries with this same number. If other fields are interleaved,
                    // this case runs again later and appends to the same list, which by then is
                    // set on the instance.
                    int fieldNumber = source.FieldNumber;
                    do {
                        List<global::Com.NordeVo.Calls.Dto.UserNotificationSetting> subVal = list;
                        // Each entry is a length-delimited sub-message. StartSubItem limits the
                        // reader to its bytes, so the nested Read sees its own headers end at 0,
                        // and EndSubItem returns to the outer message. Passing null makes every
                        // entry a new object.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.UserNotificationSetting subVal2 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.UserNotificationSetting)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subVal.Add(subVal2);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // A list that was already on the instance has been filled in place, so oldVal
                    // becomes null and nothing is assigned; only a freshly created list is stored.
                    // Example: a null notification_settings followed by three consecutive field-4
                    // entries gives a new three-item list that is assigned here, while an existing
                    // two-item list would instead grow to five.
                    oldVal = ((object) oldVal == (object) list) ? (List<global::Com.NordeVo.Calls.Dto.UserNotificationSetting>) null : list;
                    
                    if(oldVal != null) {
                        instance.notification_settings = oldVal;
                    }
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    // Unknown numbers are skipped but still create the instance, so a message
                    // holding only unknown fields yields a default object.
                    source.SkipField();
                    continue;
                }
            }
        }
        // Reached when the message carries no fields at all, such as an empty sub-item, so the
        // caller still gets a new default object rather than null.
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserSettingData typed = new global::Com.NordeVo.Calls.Dto.UserSettingData();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes a HasSeenData as field 1, the id string, and field 2, the val boolean as a varint.
    /// The enclosing sub-item is opened and closed by the caller.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.HasSeenData instance, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. An instance of a derived type makes
        // ThrowUnexpectedSubtype throw before anything is written, because this method only knows
        // this type's own fields.
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.HasSeenData)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.HasSeenData), ((object) instance).GetType());
        }
        
        // A null id is left off the wire entirely, and the matching Read then leaves id untouched
        // on its target object.
        string val_id = instance.id;
        if(val_id != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(val_id, dest);
        }
        bool val_val = instance.val;
        // val is written even when false, so field 2 is present in every HasSeenData this method
        // writes.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteBoolean(val_val, dest);
    }

    /// <summary>
    /// Fills instance, or a new HasSeenData when null, with field 1 as id and field 2 as val,
    /// skipping other numbers. The returned object is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.HasSeenData Read(global::Com.NordeVo.Calls.Dto.HasSeenData instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.HasSeenData typed = new global::Com.NordeVo.Calls.Dto.HasSeenData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    string str;
                    str = source.ReadString();
                    // A null result does not overwrite an id that is already on the instance.
                    if(str != null) {
                        instance.id = str;
                    }
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.HasSeenData typed = new global::Com.NordeVo.Calls.Dto.HasSeenData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    bool b;
                    b = source.ReadBoolean();
                    // As with the other scalar fields, a repeated field 2 overwrites the earlier
                    // value.
                    instance.val = b;
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.HasSeenData typed = new global::Com.NordeVo.Calls.Dto.HasSeenData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    // Skipping keeps the reader aligned on the next header, so unknown fields do
                    // not break the rest of the message.
                    source.SkipField();
                    continue;
                }
            }
        }
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.HasSeenData typed = new global::Com.NordeVo.Calls.Dto.HasSeenData();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes each has_seen entry as its own field-1 sub-message. A null list and an empty list
    /// both write nothing, so the reader cannot tell the two apart.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserContextualHintsData instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserContextualHintsData)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserContextualHintsData), ((object) instance).GetType());
        }
        
        List<global::Com.NordeVo.Calls.Dto.HasSeenData> val_has_seen = instance.has_seen;
        if(val_has_seen != null) {
            List<global::Com.NordeVo.Calls.Dto.HasSeenData> list = val_has_seen;
            foreach(var item in list) {
                // Every item gets its own header because lists of messages are not packed. The
                // String wire type together with StartSubItem makes each item length-prefixed
                // around what the nested Write emits.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                ProtoSerializer.Write(item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Fills instance, or a new UserContextualHintsData, by appending every field-1 HasSeenData
    /// sub-message to has_seen. Other numbers are skipped, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserContextualHintsData Read(global::Com.NordeVo.Calls.Dto.UserContextualHintsData instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserContextualHintsData typed = new global::Com.NordeVo.Calls.Dto.UserContextualHintsData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<global::Com.NordeVo.Calls.Dto.HasSeenData> list;
                    list = instance.has_seen;
                    global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.HasSeenData> oldVal = list;
                    if (list == null) {
                        list = new List<global::Com.NordeVo.Calls.Dto.HasSeenData>();
                    }
                    int fieldNumber = source.FieldNumber;
                    do {
                        List<global::Com.NordeVo.Calls.Dto.HasSeenData> subVal = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each entry is read into a new HasSeenData, so entries never share
                        // objects with ones already in the list.
                        global::Com.NordeVo.Calls.Dto.HasSeenData subVal2 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.HasSeenData)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subVal.Add(subVal2);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // Example: an existing has_seen with one entry plus two incoming entries ends
                    // with three entries in that same list object, and no assignment happens.
                    oldVal = ((object) oldVal == (object) list) ? (List<global::Com.NordeVo.Calls.Dto.HasSeenData>) null : list;
                    
                    if(oldVal != null) {
                        instance.has_seen = oldVal;
                    }
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserContextualHintsData typed = new global::Com.NordeVo.Calls.Dto.UserContextualHintsData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    source.SkipField();
                    continue;
                }
            }
        }
        // An empty sub-message still produces a default UserContextualHintsData here, so a
        // has_seen list entry or a parent field never receives null from this method.
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserContextualHintsData typed = new global::Com.NordeVo.Calls.Dto.UserContextualHintsData();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes the daily child as field 1 and the survival child as field 2. Each is a
    /// length-prefixed sub-message built by the matching Write, and a null child is omitted.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserQuestsData instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserQuestsData)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserQuestsData), ((object) instance).GetType());
        }
        
        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily val_daily = instance.daily;
        if(val_daily != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val_daily, dest);
            ProtoSerializer.Write(val_daily, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival val_survival = instance.survival;
        if(val_survival != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val_survival, dest);
            ProtoSerializer.Write(val_survival, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Fills instance, or a new UserQuestsData, from the daily (1) and survival (2) sub-messages.
    /// Other numbers are skipped, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserQuestsData Read(global::Com.NordeVo.Calls.Dto.UserQuestsData instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsData typed = new global::Com.NordeVo.Calls.Dto.UserQuestsData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily val_daily;
                    // The existing daily object, if any, is handed to the nested Read, so incoming
                    // fields are merged into it rather than replacing it. A repeated field 1 also
                    // merges into that same object.
                    val_daily = instance.daily;
                    ProtoBuf.SubItemToken token;
                    token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily newVal_val_daily = ProtoSerializer.Read(val_daily, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily newVal = newVal_val_daily;
                    // The nested Read always returns an object, so this stores either the object
                    // that was passed in or the one it created when daily was null.
                    if(newVal != null) {
                        instance.daily = newVal;
                    }
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsData typed = new global::Com.NordeVo.Calls.Dto.UserQuestsData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival val_survival;
                    val_survival = instance.survival;
                    ProtoBuf.SubItemToken token;
                    token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Same merge rule as daily: an existing survival object is updated in place,
                    // and its lists keep their earlier entries and gain the new ones.
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival newVal_val_survival = ProtoSerializer.Read(val_survival, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival newVal = newVal_val_survival;
                    if(newVal != null) {
                        instance.survival = newVal;
                    }
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsData typed = new global::Com.NordeVo.Calls.Dto.UserQuestsData();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    source.SkipField();
                    continue;
                }
            }
        }
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserQuestsData typed = new global::Com.NordeVo.Calls.Dto.UserQuestsData();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes current_day as field 1 (int64 varint), running_quests as field 2 (repeated
    /// sub-messages), rv_level as field 3 (int32 varint) and collected_quests_ids as field 4
    /// (repeated int32). The two scalars are written even when zero, and a null list is omitted.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily), ((object) instance).GetType());
        }
        
        // Written as a plain varint without zigzag, so a negative day takes ten bytes on the wire
        // under the standard protobuf encoding.
        long val_current_day = instance.current_day;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(val_current_day, dest);
        List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> val_running_quests = instance.running_quests;
        if(val_running_quests != null) {
            List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> list = val_running_quests;
            foreach(var item in list) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                ProtoSerializer.Write(item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        int val_rv_level = instance.rv_level;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val_rv_level, dest);
        List<int> val_collected_quests_ids = instance.collected_quests_ids;
        if(val_collected_quests_ids != null) {
            List<int> list = val_collected_quests_ids;
            foreach(int item in list) {
                // Each id is written with its own varint header in the unpacked form. The Read
                // side accepts both this form and the packed form.
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(item, dest);
            }
        }
    }

    /// <summary>
    /// Fills instance, or a new UserQuestsDataDaily, from fields 1 to 4. Lists are appended to,
    /// scalars are overwritten, other numbers are skipped, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily Read(global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    long i64;
                    // Read as a signed 64-bit varint to match WriteInt64 on the writing side.
                    i64 = source.ReadInt64();
                    instance.current_day = i64;
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> list;
                    list = instance.running_quests;
                    global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> oldVal = list;
                    if (list == null) {
                        list = new List<global::Com.NordeVo.Calls.Dto.UserQuestProgression>();
                    }
                    int fieldNumber = source.FieldNumber;
                    do {
                        List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> subVal = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each running quest is read into a new UserQuestProgression, limited to
                        // its own sub-item bytes.
                        global::Com.NordeVo.Calls.Dto.UserQuestProgression subVal2 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.UserQuestProgression)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subVal.Add(subVal2);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    oldVal = ((object) oldVal == (object) list) ? (List<global::Com.NordeVo.Calls.Dto.UserQuestProgression>) null : list;
                    
                    if(oldVal != null) {
                        instance.running_quests = oldVal;
                    }
                    continue;
                }
                case 3: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    int i32;
                    i32 = source.ReadInt32();
                    instance.rv_level = i32;
                    continue;
                }
                case 4: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<int> list;
                    list = instance.collected_quests_ids;
                    global::System.Collections.Generic.List<int> oldVal = list;
                    if (list == null) {
                        list = new List<int>();
                    }
                    // A length-delimited wire type on this field means the ids are packed into one
                    // block; any other wire type means one varint per header. Example: ids 5 and 7
                    // packed arrive as a single field-4 header of length 2 holding 05 07 and are
                    // read by the HasSubValue loop, while unpacked they arrive as two separate
                    // field-4 headers read by the do/while.
                    if(source.WireType != ProtoBuf.WireType.String) {
                        int fieldNumber = source.FieldNumber;
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(fieldNumber));
                    } else {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // HasSubValue reports whether bytes remain inside the packed block, so the
                        // loop stops exactly at its end before EndSubItem.
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
                            list.Add(source.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // With either encoding, ids are appended in wire order after any already in
                    // collected_quests_ids.
                    oldVal = ((object) oldVal == (object) list) ? (List<int>) null : list;
                    
                    if(oldVal != null) {
                        instance.collected_quests_ids = oldVal;
                    }
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    source.SkipField();
                    continue;
                }
            }
        }
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes running_quests as field 1 (sub-messages), collected_quests_ids as field 2 (unpacked
    /// int32 varints), and the two string lists as fields 3 and 4, with one header per item. A null
    /// list writes nothing.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival), ((object) instance).GetType());
        }
        
        List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> val_running_quests = instance.running_quests;
        if(val_running_quests != null) {
            List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> list = val_running_quests;
            foreach(var item in list) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                ProtoSerializer.Write(item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        List<int> val_collected_quests_ids = instance.collected_quests_ids;
        if(val_collected_quests_ids != null) {
            List<int> list = val_collected_quests_ids;
            foreach(int item in list) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(item, dest);
            }
        }
        // Strings are written one per field-3 header in list order, and that order is what the
        // reader rebuilds.
        List<string> val_sent_achievement_ids_gc = instance.sent_achievement_ids_gc;
        if(val_sent_achievement_ids_gc != null) {
            List<string> list = val_sent_achievement_ids_gc;
            foreach(string item in list) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(item, dest);
            }
        }
        List<string> val_sent_achievement_ids_gpgs = instance.sent_achievement_ids_gpgs;
        if(val_sent_achievement_ids_gpgs != null) {
            List<string> list = val_sent_achievement_ids_gpgs;
            foreach(string item in list) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(item, dest);
            }
        }
    }

    /// <summary>
    /// Fills instance, or a new UserQuestsDataSurvival, from fields 1 to 4, appending to whichever
    /// lists already exist. Other numbers are skipped, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival Read(global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> list;
                    list = instance.running_quests;
                    global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> oldVal = list;
                    if (list == null) {
                        list = new List<global::Com.NordeVo.Calls.Dto.UserQuestProgression>();
                    }
                    int fieldNumber = source.FieldNumber;
                    do {
                        List<global::Com.NordeVo.Calls.Dto.UserQuestProgression> subVal = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Com.NordeVo.Calls.Dto.UserQuestProgression subVal2 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.UserQuestProgression)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        subVal.Add(subVal2);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // Example: no running_quests list yet plus two field-1 entries gives a new
                    // two-item list assigned on the next line.
                    oldVal = ((object) oldVal == (object) list) ? (List<global::Com.NordeVo.Calls.Dto.UserQuestProgression>) null : list;
                    
                    if(oldVal != null) {
                        instance.running_quests = oldVal;
                    }
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<int> list;
                    list = instance.collected_quests_ids;
                    global::System.Collections.Generic.List<int> oldVal = list;
                    if (list == null) {
                        list = new List<int>();
                    }
                    // Accepts both packed and unpacked ids, in the same way as field 4 of the
                    // daily data.
                    if(source.WireType != ProtoBuf.WireType.String) {
                        int fieldNumber = source.FieldNumber;
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(fieldNumber));
                    } else {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
                            list.Add(source.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    oldVal = ((object) oldVal == (object) list) ? (List<int>) null : list;
                    
                    if(oldVal != null) {
                        instance.collected_quests_ids = oldVal;
                    }
                    continue;
                }
                case 3: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<string> list;
                    list = instance.sent_achievement_ids_gc;
                    global::System.Collections.Generic.List<string> oldVal = list;
                    if (list == null) {
                        list = new List<string>();
                    }
                    // Repeated strings are never packed in protobuf, so only the header loop is
                    // needed. Each string is appended in wire order.
                    int fieldNumber = source.FieldNumber;
                    do {
                        list.Add(source.ReadString());
                    } while (source.TryReadFieldHeader(fieldNumber));
                    oldVal = ((object) oldVal == (object) list) ? (List<string>) null : list;
                    
                    if(oldVal != null) {
                        instance.sent_achievement_ids_gc = oldVal;
                    }
                    continue;
                }
                case 4: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    List<string> list;
                    list = instance.sent_achievement_ids_gpgs;
                    global::System.Collections.Generic.List<string> oldVal = list;
                    if (list == null) {
                        list = new List<string>();
                    }
                    // Field 4 reads the same way as field 3 but goes into its own list, so the two
                    // id lists never mix.
                    int fieldNumber = source.FieldNumber;
                    do {
                        list.Add(source.ReadString());
                    } while (source.TryReadFieldHeader(fieldNumber));
                    oldVal = ((object) oldVal == (object) list) ? (List<string>) null : list;
                    
                    if(oldVal != null) {
                        instance.sent_achievement_ids_gpgs = oldVal;
                    }
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    source.SkipField();
                    continue;
                }
            }
        }
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival typed = new global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes quest_id as field 1 and current_progression_value as field 2, both as int32 varints
    /// that are present even at zero. A negative value takes ten bytes under the standard protobuf
    /// int32 encoding.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserQuestProgression instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserQuestProgression)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserQuestProgression), ((object) instance).GetType());
        }
        
        int val_quest_id = instance.quest_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val_quest_id, dest);
        int val_current_progression_value = instance.current_progression_value;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val_current_progression_value, dest);
    }

    /// <summary>
    /// Fills instance, or a new UserQuestProgression, from fields 1 and 2, skipping other numbers.
    /// A repeated field keeps the last value, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserQuestProgression Read(global::Com.NordeVo.Calls.Dto.UserQuestProgression instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestProgression typed = new global::Com.NordeVo.Calls.Dto.UserQuestProgression();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    int i32;
                    i32 = source.ReadInt32();
                    instance.quest_id = i32;
                    continue;
                }
                case 2: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestProgression typed = new global::Com.NordeVo.Calls.Dto.UserQuestProgression();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    int i32;
                    i32 = source.ReadInt32();
                    instance.current_progression_value = i32;
                    continue;
                }
                default: {
                    if((object)instance == null) {
                        global::Com.NordeVo.Calls.Dto.UserQuestProgression typed = new global::Com.NordeVo.Calls.Dto.UserQuestProgression();
                        ProtoBuf.ProtoReader.NoteObject(typed, source);
                        instance = typed;
                    }
                    source.SkipField();
                    continue;
                }
            }
        }
        if((object)instance == null) {
            global::Com.NordeVo.Calls.Dto.UserQuestProgression typed = new global::Com.NordeVo.Calls.Dto.UserQuestProgression();
            ProtoBuf.ProtoReader.NoteObject(typed, source);
            instance = typed;
        }
        return instance;
    }

    /// <summary>
    /// Writes daily_ip_count as field 1 and daily_ip_end_date as field 3, then daily_ip_start_date
    /// as field 4. Field number 2 is not used by this method.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserInfluenceData instance, ProtoBuf.ProtoWriter dest)
    {
        if (((object) instance).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserInfluenceData)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserInfluenceData), ((object) instance).GetType());
        }
        
        int val_daily_ip_count = instance.daily_ip_count;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(val_daily_ip_count, dest);
        // The end date is written even when zero, so field 3 is present in every output of this
        // method.
        long val_daily_ip_end_date = instance.daily_ip_end_date;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(val_daily_ip_end_date, dest);
        long val_daily_ip_start_date = instance.daily_ip_start_date;
        // Unlike the other numeric values written in this file, the start date is omitted at its
        // default. A value of 0 writes no field-4 header, so a reader keeps whatever start date
        // its target object already had. Example: start 0 and end 0 produce only fields 1 and 3.
        if(val_daily_ip_start_date != ((long) 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(val_daily_ip_start_date, dest);
        }
    }

}
