/*
 * Converts a set of leaderboard, location, enemy-timer, username and inventory-sync messages to
 * and from the protocol buffers wire format with protobuf-net's ProtoReader and ProtoWriter. Each
 * message type gets a Write overload and a Read overload, and overload resolution on the static
 * argument type routes nested messages to their own pair. Write emits fields in ascending
 * field-number order and brackets each nested message with StartSubItem and EndSubItem. Read loops
 * over field headers until the current message or sub-item ends, creating the object lazily. It
 * skips unknown fields and returns a non-null object even for empty input.
 */
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Decodes field 1 as grade_index (int32), field 2 as a nested leaderboard and field 3 as
    /// cut_off_date (int64). Fields are handled in whatever order they arrive. If the caller passes
    /// an existing object, values are merged into it rather than into a fresh one.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade Read(global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade instance, ProtoBuf.ProtoReader source) {
        int num;
        // ReadFieldHeader returns 0 once the reader reaches the end of the stream or the limit set
        // by an enclosing StartSubItem. That is what stops this loop at the boundary of a nested
        // message.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    // The object is created only when the first field arrives. NoteObject hands it
                    // to the reader before any field is stored on it. The same guard is repeated
                    // in every case so whichever field comes first does the creation.
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // If field 1 appears twice, the later value overwrites the earlier one, so the
                    // last occurrence wins.
                    instance.grade_index = source.ReadInt32();
                    continue;
                }
                case 2: {
                    bool flag2 = instance == null;
                    if (flag2) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The current leaderboard is passed into Read, so a repeated field 2 fills in
                    // the existing nested object rather than discarding it.
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard = instance.leaderboard;
                    // StartSubItem reads the length prefix and limits the reader to that many
                    // bytes. EndSubItem must be called with the same token afterwards, or the
                    // outer loop would resume at the wrong position.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard2 = ProtoSerializer.Read(leaderboard, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard3 = leaderboard2;
                    // The result is stored only when non-null, leaving the current value in place
                    // otherwise.
                    bool flag3 = leaderboard3 != null;
                    if (flag3) {
                        instance.leaderboard = leaderboard3;
                    }
                    continue;
                }
                case 3: {
                    bool flag4 = instance == null;
                    if (flag4) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The value is read as a varint int64, matching a Variant wire type on the
                    // writing side.
                    instance.cut_off_date = source.ReadInt64();
                    continue;
                }
            }
            // Field numbers not handled by the switch reach this point. The object is still
            // created, so a message holding only unknown fields yields an instance. SkipField then
            // consumes the payload according to its wire type.
            bool flag5 = instance == null;
            if (flag5) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        // A zero-length message never enters the loop, so this creates the object here. For
        // example, an empty sub-item decodes to a new object with grade_index 0, cut_off_date 0
        // and the leaderboard the constructor leaves.
        bool flag6 = instance == null;
        if (flag6) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// This message has no fields, so after the type check nothing is written. Inside a parent
    /// message it appears as a sub-item of length zero.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld obj, ProtoBuf.ProtoWriter dest) {
        // The exact-type comparison rejects derived classes, because this writer knows only the
        // base type's fields. Anything extra on a subclass would otherwise be dropped without
        // notice.
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld), obj.GetType());
        }
    }
    /// <summary>
    /// The message has no known fields, so every incoming field is skipped. The object is still
    /// created on the first header, or after the loop when there are none.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld Read(global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            bool flag = instance == null;
            if (flag) {
                instance = new global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag2 = instance == null;
        if (flag2) {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// The leaderboard is emitted as field 1, length-delimited, with header byte 0x0A ((1 &lt;&lt;
    /// 3) | 2). When it is null, nothing is written, and the reader leaves the field at its
    /// constructed value.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld), obj.GetType());
        }
        global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard = obj.leaderboard;
        bool flag2 = leaderboard == null;
        if (!flag2) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            // The sequence is fixed: write the header, then StartSubItem, then the nested Write,
            // then EndSubItem. EndSubItem fills in the length that StartSubItem reserved, so none
            // of these steps can be reordered or dropped.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(leaderboard, dest);
            ProtoSerializer.Write(leaderboard, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Mirrors the writer above: field 1 is merged into the existing leaderboard and any other
    /// field is skipped.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld Read(global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard = instance.leaderboard;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard2 = ProtoSerializer.Read(leaderboard, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.Leaderboard leaderboard3 = leaderboard2;
                    bool flag2 = leaderboard3 != null;
                    if (flag2) {
                        instance.leaderboard = leaderboard3;
                    }
                    continue;
                }
            }
            bool flag3 = instance == null;
            if (flag3) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag4 = instance == null;
        if (flag4) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// Like the other fieldless request above, this writes nothing beyond passing the exact-type
    /// check.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard), obj.GetType());
        }
    }
    /// <summary>
    /// Consumes and discards every field, returning a new object if none was supplied.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard Read(global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            bool flag = instance == null;
            if (flag) {
                instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag2 = instance == null;
        if (flag2) {
            instance = new global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// The list is written as a repeated field 1 with a separate header and length-delimited body
    /// per element, not as a packed block. Three factions produce three consecutive field-1
    /// records. A null list and an empty list both produce no bytes, so a reader cannot tell them
    /// apart.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard), obj.GetType());
        }
        System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> leaderboardFactions = obj.leaderboardFactions;
        bool flag2 = leaderboardFactions == null;
        if (!flag2) {
            System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> list = leaderboardFactions;
            using (System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector>.Enumerator enumerator = list.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    global::Com.NordeVo.Calls.Dto.FactionOnSector factionOnSector = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(factionOnSector, dest);
                    ProtoSerializer.Write(factionOnSector, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Reads repeated field 1 into leaderboardFactions, appending each decoded FactionOnSector. If
    /// the entries are split into separate runs with other fields between them, the outer loop
    /// returns to case 1 and the later run is appended to the same list.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard Read(global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // list2 keeps a reference to whatever list the object already had, so the code
                    // can later tell whether a new list was created.
                    System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> list = instance.leaderboardFactions;
                    System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> list2 = list;
                    bool flag2 = list == null;
                    if (flag2) {
                        list = new System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector>();
                    }
                    // The field number is captured so the inner loop can keep consuming
                    // back-to-back entries with that same number.
                    int field = source.FieldNumber;
                    do {
                        System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> list3 = list;
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each element is read with a null instance, so every entry becomes a new
                        // object; existing elements are not merged into.
                        global::Com.NordeVo.Calls.Dto.FactionOnSector item = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.FactionOnSector)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list3.Add(item);
                    } while (source.TryReadFieldHeader(field));
                    // Example: if leaderboardFactions was null and two entries arrive, a new
                    // two-item list is built. list2 differs from it, so it is assigned. If the
                    // object already held one item, the two entries are appended in place to make
                    // three. list2 then equals list, becomes null, and no assignment is needed.
                    list2 = (list2 == list) ? null : list;
                    System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionOnSector> list4 = list2;
                    bool flag3 = list4 != null;
                    if (flag3) {
                        instance.leaderboardFactions = list4;
                    }
                    continue;
                }
            }
            bool flag4 = instance == null;
            if (flag4) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag5 = instance == null;
        if (flag5) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// territory_id is written as field 1, Variant, with no zero check, so it is emitted even when
    /// 0. For 300 the bytes are 08 AC 02: the header (1 &lt;&lt; 3) | 0, then the varint with the
    /// low seven bits 0x2C flagged by 0x80, followed by 0x02.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIInitRvLocation obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIInitRvLocation);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIInitRvLocation), obj.GetType());
        }
        long territory_id = obj.territory_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(territory_id, dest);
    }
    /// <summary>
    /// Reads field 1 into territory_id. Any other field number is skipped, and an empty message
    /// leaves territory_id at 0.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIInitRvLocation Read(global::Com.NordeVo.Calls.Dto.CAIInitRvLocation instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAIInitRvLocation();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.territory_id = source.ReadInt64();
                    continue;
                }
            }
            bool flag2 = instance == null;
            if (flag2) {
                instance = new global::Com.NordeVo.Calls.Dto.CAIInitRvLocation();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag3 = instance == null;
        if (flag3) {
            instance = new global::Com.NordeVo.Calls.Dto.CAIInitRvLocation();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// jetlag is emitted as field 1 in varint form, unconditionally, so a value of 0 still costs
    /// two bytes (08 00). As with int64, a negative int32 encoded as a Variant takes ten bytes.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOInitRvLocation obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOInitRvLocation);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOInitRvLocation), obj.GetType());
        }
        int jetlag = obj.jetlag;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(jetlag, dest);
    }
    /// <summary>
    /// Reads field 1 into jetlag, with the last occurrence winning. Unknown fields are skipped.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOInitRvLocation Read(global::Com.NordeVo.Calls.Dto.CAOInitRvLocation instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOInitRvLocation();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.jetlag = source.ReadInt32();
                    continue;
                }
            }
            bool flag2 = instance == null;
            if (flag2) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOInitRvLocation();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag3 = instance == null;
        if (flag3) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOInitRvLocation();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// territory_id goes out first as field 1 (header 0x08) in every case. The enemy follows as
    /// field 2 (header 0x12) only when it is non-null.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer), obj.GetType());
        }
        long territory_id = obj.territory_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(territory_id, dest);
        global::Com.NordeVo.Calls.Dto.Enemy enemy = obj.enemy;
        bool flag2 = enemy == null;
        if (!flag2) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(enemy, dest);
            ProtoSerializer.Write(enemy, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// The cases are independent, so the enemy may arrive before territory_id. A repeated field 2
    /// merges into the enemy already on the object.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAIStartEnemyTimer Read(global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.territory_id = source.ReadInt64();
                    continue;
                }
                case 2: {
                    bool flag2 = instance == null;
                    if (flag2) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.Enemy enemy = instance.enemy;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Com.NordeVo.Calls.Dto.Enemy enemy2 = ProtoSerializer.Read(enemy, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.Enemy enemy3 = enemy2;
                    bool flag3 = enemy3 != null;
                    if (flag3) {
                        instance.enemy = enemy3;
                    }
                    continue;
                }
            }
            bool flag4 = instance == null;
            if (flag4) {
                instance = new global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag5 = instance == null;
        if (flag5) {
            instance = new global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// Both int64 fields are written with no default check: territory_id under header 0x08 and
    /// end_timer_date under header 0x10 ((2 &lt;&lt; 3) | 0).
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer), obj.GetType());
        }
        long territory_id = obj.territory_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(territory_id, dest);
        long end_timer_date = obj.end_timer_date;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(end_timer_date, dest);
    }
    /// <summary>
    /// Reads territory_id from field 1 and end_timer_date from field 2. A missing field keeps
    /// whatever the object already had, which is 0 for a freshly created instance.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOStartEnemyTimer Read(global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.territory_id = source.ReadInt64();
                    continue;
                }
                case 2: {
                    bool flag2 = instance == null;
                    if (flag2) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.end_timer_date = source.ReadInt64();
                    continue;
                }
            }
            bool flag3 = instance == null;
            if (flag3) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag4 = instance == null;
        if (flag4) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// username (field 1, header 0x0A) and email (field 2, header 0x12) are each skipped when null.
    /// An empty string is still written, as a zero-length record.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISetUsername obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetUsername);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetUsername), obj.GetType());
        }
        string username = obj.username;
        bool flag2 = username == null;
        if (!flag2) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(username, dest);
        }
        string email = obj.email;
        bool flag3 = email == null;
        if (!flag3) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(email, dest);
        }
    }
    /// <summary>
    /// Decodes username and email. A field absent from the input leaves the member as the
    /// constructor or the supplied instance set it.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAISetUsername Read(global::Com.NordeVo.Calls.Dto.CAISetUsername instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISetUsername();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The string is stored only when non-null. A zero-length record arrives as an
                    // empty string and is assigned.
                    string text = source.ReadString();
                    bool flag2 = text != null;
                    if (flag2) {
                        instance.username = text;
                    }
                    continue;
                }
                case 2: {
                    bool flag3 = instance == null;
                    if (flag3) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISetUsername();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string text2 = source.ReadString();
                    bool flag4 = text2 != null;
                    if (flag4) {
                        instance.email = text2;
                    }
                    continue;
                }
            }
            bool flag5 = instance == null;
            if (flag5) {
                instance = new global::Com.NordeVo.Calls.Dto.CAISetUsername();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag6 = instance == null;
        if (flag6) {
            instance = new global::Com.NordeVo.Calls.Dto.CAISetUsername();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// The response carries no fields, so the method only checks the exact type.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetUsername obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSetUsername);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetUsername), obj.GetType());
        }
    }
    /// <summary>
    /// Skips every field and returns the supplied object, or a new one when none was given.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAOSetUsername Read(global::Com.NordeVo.Calls.Dto.CAOSetUsername instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            bool flag = instance == null;
            if (flag) {
                instance = new global::Com.NordeVo.Calls.Dto.CAOSetUsername();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag2 = instance == null;
        if (flag2) {
            instance = new global::Com.NordeVo.Calls.Dto.CAOSetUsername();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// Up to four optional fields are written in order: sync_id as field 1 (0x0A), then
    /// troops_levels (0x12), territories (0x1A) and rv (0x22) as nested messages. Each nested
    /// message goes through the Write overload for its own type. Null members are omitted.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAISyncInventory obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISyncInventory);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISyncInventory), obj.GetType());
        }
        string sync_id = obj.sync_id;
        bool flag2 = sync_id == null;
        if (!flag2) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(sync_id, dest);
        }
        global::Com.NordeVo.Calls.Dto.CAISetTroopLevel troops_levels = obj.troops_levels;
        bool flag3 = troops_levels == null;
        if (!flag3) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(troops_levels, dest);
            ProtoSerializer.Write(troops_levels, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel territories = obj.territories;
        bool flag4 = territories == null;
        if (!flag4) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(territories, dest);
            ProtoSerializer.Write(territories, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
        }
        global::Com.NordeVo.Calls.Dto.CAISetRVLevel rv = obj.rv;
        bool flag5 = rv == null;
        if (!flag5) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoWriter.StartSubItem(rv, dest);
            ProtoSerializer.Write(rv, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
        }
    }
    /// <summary>
    /// Field 1 is the sync_id string. Fields 2 to 4 are nested messages, each read through the Read
    /// overload for its type and merged into the member already present.
    /// </summary>
    private static Com.NordeVo.Calls.Dto.CAISyncInventory Read(global::Com.NordeVo.Calls.Dto.CAISyncInventory instance, ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    bool flag = instance == null;
                    if (flag) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string text = source.ReadString();
                    bool flag2 = text != null;
                    if (flag2) {
                        instance.sync_id = text;
                    }
                    continue;
                }
                case 2: {
                    bool flag3 = instance == null;
                    if (flag3) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.CAISetTroopLevel troops_levels = instance.troops_levels;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // The existing troops_levels value is the merge target, so a second field-2
                    // record updates it rather than replacing it.
                    global::Com.NordeVo.Calls.Dto.CAISetTroopLevel caisetTroopLevel = ProtoSerializer.Read(troops_levels, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::Com.NordeVo.Calls.Dto.CAISetTroopLevel caisetTroopLevel2 = caisetTroopLevel;
                    bool flag4 = caisetTroopLevel2 != null;
                    if (flag4) {
                        instance.troops_levels = caisetTroopLevel2;
                    }
                    continue;
                }
                case 3: {
                    bool flag5 = instance == null;
                    if (flag5) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel territories = instance.territories;
                    ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                    // The same merge rule applies to territories: the decoded object is stored
                    // only when Read returns a non-null value.
                    global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel caisetBuildingLevel = ProtoSerializer.Read(territories, source);
                    ProtoBuf.ProtoReader.EndSubItem(token2, source);
                    global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel caisetBuildingLevel2 = caisetBuildingLevel;
                    bool flag6 = caisetBuildingLevel2 != null;
                    if (flag6) {
                        instance.territories = caisetBuildingLevel2;
                    }
                    continue;
                }
                case 4: {
                    bool flag7 = instance == null;
                    if (flag7) {
                        instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    global::Com.NordeVo.Calls.Dto.CAISetRVLevel rv = instance.rv;
                    ProtoBuf.SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(source);
                    // rv follows the same pattern; without the matching EndSubItem, the outer loop
                    // would misread the following header.
                    global::Com.NordeVo.Calls.Dto.CAISetRVLevel caisetRVLevel = ProtoSerializer.Read(rv, source);
                    ProtoBuf.ProtoReader.EndSubItem(token3, source);
                    global::Com.NordeVo.Calls.Dto.CAISetRVLevel caisetRVLevel2 = caisetRVLevel;
                    bool flag8 = caisetRVLevel2 != null;
                    if (flag8) {
                        instance.rv = caisetRVLevel2;
                    }
                    continue;
                }
            }
            bool flag9 = instance == null;
            if (flag9) {
                instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        bool flag10 = instance == null;
        if (flag10) {
            instance = new global::Com.NordeVo.Calls.Dto.CAISyncInventory();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// This response has no fields to emit, so apart from the type check the output is empty.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.CAOSyncInventory obj, ProtoBuf.ProtoWriter dest) {
        bool flag = obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSyncInventory);
        if (flag) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSyncInventory), obj.GetType());
        }
    }
}
