/*
 * Converts chat, event-query and faction-membership request and response objects to and from the
 * protocol buffer wire format, inside a partial TypeModel class. Each Write first rejects any
 * runtime subtype, then emits a tagged header and a value for each serialized member. Each Read
 * loops over field headers until the reader reports zero, dispatches on the field number, and
 * skips numbers it does not recognize. Read creates its result lazily, either when the first
 * header arrives or after the loop if there were no fields, so it returns a non-null object and
 * fills a caller-supplied instance in place. Nested Faction values are written and read through
 * the Faction overloads, inside a length-prefixed sub-item. The Role enum is converted through
 * explicit tables that accept only the values 1 to 4.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Com.NordeVo.Calls.Dto
{
    public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges fields 1 to 4 into value, or into a new instance when value is null. Fields 1 and
        /// 2 are strings and fields 3 and 4 are 64-bit integers. If a field number appears twice,
        /// the second occurrence overwrites the first, so the last value in the stream wins.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage Read(global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns the next field number, and returns 0 once the message or the
            // enclosing sub-item has no more data, which ends the loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The instance is created only when a field actually arrives, and
                        // NoteObject registers it with the reader before any member is assigned.
                        // Every case repeats this check because any field number may come first on
                        // the wire.
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            // A null string leaves any message already held by a caller-supplied
                            // instance untouched rather than clearing it.
                            if (s != null) value.message = s;
                        }
                        // continue goes back to the header loop. Only unknown field numbers fall
                        // out of the switch into the skip path below.
                        continue;
                    case 2:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            if (s != null) value.target_backup_id = s;
                        }
                        continue;
                    case 3:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            // The varint is stored with no presence check. For example, a field 3
                            // holding 7 sets target_sector_id to 7, and an explicit 0 on the wire
                            // overwrites any earlier value.
                            long i = source.ReadInt64();
                            value.target_sector_id = i;
                        }
                        continue;
                    case 4:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            long i = source.ReadInt64();
                            // Same shape as field 3. chat_id takes whatever int64 is decoded,
                            // including negative values.
                            value.chat_id = i;
                        }
                        continue;
                }
                // Field numbers outside 1 to 4 land here. The instance is still created so the
                // result stays non-null. SkipField consumes the payload according to its wire
                // type, so the next header is read from the correct position.
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            // A message with no headers at all still yields a fresh instance instead of null.
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This response type has no serialized members. Write only verifies the runtime type, so
        /// an instance encodes to zero bytes.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            // The exact-type comparison rejects derived classes. A subclass instance throws here
            // instead of being written as if it were the base type.
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage), actual);
        }
        /// <summary>
        /// Because the type declares no fields, every header is unknown. Each one is skipped, and
        /// the call still returns an instance.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage Read(global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // The instance is created on the first unknown field so that skipped data still
                // produces a registered object.
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes uuid as field 1 unconditionally, even when it is 0. chat_id is written as field 4
        /// only when it is non-zero. Field numbers 2 and 3 are not used by this type.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage), actual);
            {
                long v = value.uuid;
                // Variant is the varint wire type. The header carries the field number and wire
                // type, and the value follows it.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(v, dest);
            }
            {
                long v = value.chat_id;
                // For example, chat_id 0 produces no bytes for field 4, and Read then leaves
                // chat_id as the instance already holds it.
                if (v != 0L)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt64(v, dest);
                }
            }
        }
        /// <summary>
        /// Mirrors the Write above and handles only cases 1 and 4. Any other number, including 2 or
        /// 3, goes to the skip path.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage Read(global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            long i = source.ReadInt64();
                            // uuid is assigned directly, so a 0 written by the unconditional Write
                            // is read back as an explicit 0.
                            value.uuid = i;
                        }
                        continue;
                    case 4:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            long i = source.ReadInt64();
                            value.chat_id = i;
                        }
                        continue;
                }
                // Unrecognized numbers still cause the instance to be created before the payload
                // is discarded.
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This is an empty response. Only the exact-type check runs, and nothing reaches dest.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage), actual);
        }
        /// <summary>
        /// Every field in the stream is skipped. The returned object carries no data from the wire.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage Read(global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// The events request has no serialized members, so the encoded request is empty.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetEvents value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIGetEvents)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetEvents), actual);
        }
        /// <summary>
        /// Any fields present are discarded, but an instance is still produced for the caller.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIGetEvents Read(global::Com.NordeVo.Calls.Dto.CAIGetEvents value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIGetEvents();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIGetEvents();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// events_count is written as field 1 every time, including 0. event_end_date_timestamp is
        /// omitted as field 2 when it equals 0L.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetEvents value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOGetEvents)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetEvents), actual);
            {
                int v = value.events_count;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                // Under protobuf int32 varint rules, a non-negative count takes one to five bytes,
                // and a negative count is sign-extended to ten bytes.
                global::ProtoBuf.ProtoWriter.WriteInt32(v, dest);
            }
            {
                long v = value.event_end_date_timestamp;
                // Skipping 0L keeps the message shorter. On Read, a missing field 2 leaves the
                // timestamp at whatever the target instance already held.
                if (v != 0L)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt64(v, dest);
                }
            }
        }
        /// <summary>
        /// Reads field 1 as int32 into events_count and field 2 as int64 into
        /// event_end_date_timestamp. Any other number is skipped.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOGetEvents Read(global::Com.NordeVo.Calls.Dto.CAOGetEvents value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAOGetEvents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            int i = source.ReadInt32();
                            // There is no range check, so a negative count decoded from the wire
                            // is stored as is.
                            value.events_count = i;
                        }
                        continue;
                    case 2:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAOGetEvents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            long i = source.ReadInt64();
                            value.event_end_date_timestamp = i;
                        }
                        continue;
                }
                // The fallback creates the instance even when only unknown fields arrive, which
                // keeps the return value non-null.
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOGetEvents();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOGetEvents();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// delete_faction is always written as field 1, so false is sent as an explicit varint 0
        /// rather than being omitted.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIQuitFaction value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIQuitFaction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIQuitFaction), actual);
            {
                bool v = value.delete_faction;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(v, dest);
            }
        }
        /// <summary>
        /// The only recognized field is 1, a boolean. A repeated field 1 overwrites the earlier
        /// value.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIQuitFaction Read(global::Com.NordeVo.Calls.Dto.CAIQuitFaction value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIQuitFaction();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            bool i = source.ReadBoolean();
                            value.delete_faction = i;
                        }
                        continue;
                }
                // Unknown numbers are skipped by wire type, so trailing fields from another sender
                // do not break parsing.
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIQuitFaction();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIQuitFaction();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This is an empty response. Only the exact-type check runs.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOQuitFaction value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOQuitFaction)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOQuitFaction), actual);
        }
        /// <summary>
        /// Same empty-response pattern: every header is skipped, and a non-null instance is
        /// returned.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOQuitFaction Read(global::Com.NordeVo.Calls.Dto.CAOQuitFaction value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOQuitFaction();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOQuitFaction();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// user_id is written as length-delimited field 1 only when it is non-null. An empty string
        /// is still written, as a zero-length payload.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember), actual);
            {
                string v = value.user_id;
                // A null user_id produces no field, and Read then leaves user_id unchanged on the
                // target instance.
                if (v != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(v, dest);
                }
            }
        }
        /// <summary>
        /// Reads field 1 as a string into user_id. Any other number is skipped after the instance
        /// is ensured.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember Read(global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            // An empty string read from the wire is non-null, so it replaces any
                            // earlier user_id.
                            if (s != null) value.user_id = s;
                        }
                        continue;
                }
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This is an empty response. A matching exact type writes nothing.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember), actual);
        }
        /// <summary>
        /// All incoming fields are discarded. The result exists only to signal a decoded reply.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember Read(global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// faction_tag is written as field 1 only when it is non-null, using the length-prefixed
        /// string wire type.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature), actual);
            {
                string v = value.faction_tag;
                if (v != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(v, dest);
                }
            }
        }
        /// <summary>
        /// Reads field 1 into faction_tag. Other field numbers are skipped.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature Read(global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            if (s != null) value.faction_tag = s;
                        }
                        continue;
                }
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// my_faction is written as field 1 with WireType.String, which is the length-delimited
        /// wire type and is also used for nested messages.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature), actual);
            {
                global::Com.NordeVo.Calls.Dto.Faction v = value.my_faction;
                // A null my_faction omits field 1 entirely instead of writing an empty
                // sub-message.
                if (v != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem returns a token that EndSubItem needs to close the nested
                    // message and settle its length prefix. The Faction overload of Write must run
                    // between the two calls, in that order.
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(v, dest);
                    Write(v, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
        /// <summary>
        /// Field 1 is decoded as a nested Faction message. Everything else is skipped.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature Read(global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            // The current my_faction, possibly null, is passed to the Faction
                            // overload of Read so that incoming fields merge into it. The result
                            // is stored back only when it is non-null.
                            var tmp0 = value.my_faction;
                            // The sub-item token limits the reader to the nested message's length,
                            // so the Faction loop stops at the end of the sub-item rather than the
                            // end of the outer message. EndSubItem then restores the outer limit.
                            var tok0 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var tmp2 = Read(tmp0, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok0, source);
                            var s = tmp2;
                            if (s != null) value.my_faction = s;
                        }
                        continue;
                }
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// user_id is written as field 1 only when it is non-null. Nothing else is serialized for
        /// this request.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation), actual);
            {
                string v = value.user_id;
                if (v != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(v, dest);
                }
            }
        }
        /// <summary>
        /// Decodes field 1 as a string into user_id and skips any other field.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation Read(global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            if (s != null) value.user_id = s;
                        }
                        continue;
                }
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This is an empty response. The exact-type check is its only work.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation), actual);
        }
        /// <summary>
        /// All fields are skipped, and a fresh or supplied instance is returned.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation Read(global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// user_id is optional on the wire, but new_role is written as field 2 every time and must
        /// be one of the values 1 to 4.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole), actual);
            {
                string v = value.user_id;
                if (v != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(v, dest);
                }
            }
            {
                global::Com.NordeVo.Calls.Dto.Role v = value.new_role;
                // The header for field 2 is written before the value switch, so when the switch
                // throws, dest has already received that header.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                // Each accepted enum value is written as the same integer. Anything else reaches
                // ThrowEnumException, including default(Role), which is 0. For example, a role
                // left unset fails here rather than being sent as 0.
                switch (v)
                {
                    case (global::Com.NordeVo.Calls.Dto.Role)1: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                    case (global::Com.NordeVo.Calls.Dto.Role)2: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                    case (global::Com.NordeVo.Calls.Dto.Role)3: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                    case (global::Com.NordeVo.Calls.Dto.Role)4: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                    default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, v); break;
                }
            }
        }
        /// <summary>
        /// Field 1 fills user_id. Field 2 is mapped back through the same 1 to 4 table used by
        /// Write. Other numbers are skipped.
        /// </summary>
        private static global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole Read(global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            string s = source.ReadString();
                            if (s != null) value.user_id = s;
                        }
                        continue;
                    case 2:
                        if (value is null)
                        {
                            value = new global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        {
                            // i starts at default, but every accepted wire value from 1 to 4
                            // replaces it. Any other integer, such as 0 or 5, goes to
                            // ThrowEnumException instead of being stored.
                            global::Com.NordeVo.Calls.Dto.Role i = default;
                            int o = source.ReadInt32();
                            switch (o)
                            {
                                case 1: i = (global::Com.NordeVo.Calls.Dto.Role)1; break;
                                case 2: i = (global::Com.NordeVo.Calls.Dto.Role)2; break;
                                case 3: i = (global::Com.NordeVo.Calls.Dto.Role)3; break;
                                case 4: i = (global::Com.NordeVo.Calls.Dto.Role)4; break;
                                default: source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.Role), o); break;
                            }
                            // new_role is assigned only after the switch has accepted the decoded
                            // value.
                            value.new_role = i;
                        }
                        continue;
                }
                if (value is null)
                {
                    value = new global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole();
                    global::ProtoBuf.ProtoReader.NoteObject(value, source);
                }
                // Unknown fields are skipped by wire type after the instance is ensured, so a role
                // message carrying extra fields still decodes.
                source.SkipField();
            }
            if (value is null)
            {
                value = new global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// This is an empty response for the role change. Only the exact-type check runs, so
        /// nothing is encoded.
        /// </summary>
        private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole value, global::ProtoBuf.ProtoWriter dest)
        {
            var actual = value.GetType();
            if (actual != typeof(global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole), actual);
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
