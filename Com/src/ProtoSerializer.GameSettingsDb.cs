/*
 * Converts a GameSettingsDb to and from protobuf wire format through protobuf-net's low-level
 * ProtoWriter and ProtoReader, inside the partial ProtoSerializer type model. Write emits fields
 * in ascending number order (1 to 24, then 29 to 44). Fields 1 to 3 are always written; every
 * later field is omitted when it is null, false or zero. Nested messages (FactionLocation,
 * FpsSettings, PlayersOnMapSettings) go out and come back as length-delimited sub-items through
 * the Write and Read overloads for those types, each bracketed by a StartSubItem/EndSubItem token
 * pair. Read merges into a given instance or creates one, and skips field numbers it does not
 * know, so both methods must agree on every number for a round trip to work.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes every field of settings straight to writer with no outer header; the caller owns the
    /// enclosing field header or sub-item. A null settings throws NullReferenceException at the
    /// first GetType call.
    /// </summary>
    private static void Write(GameSettingsDb settings, ProtoWriter writer) {
        // The type check is exact, so an instance of any subclass goes to ThrowUnexpectedSubtype
        // instead of being written as a plain GameSettingsDb.
        if (settings.GetType() != typeof(GameSettingsDb)) {
            ThrowUnexpectedSubtype(typeof(GameSettingsDb), settings.GetType());
        }
        // One token is reused for every nested message; each StartSubItem must be closed by its
        // EndSubItem before the next sub-item starts, or the length prefixes will not nest
        // correctly.
        SubItemToken token;

        // Fields 1 to 3 have no default check, so a version of 0 or console_on of false still
        // costs bytes on the wire, unlike every field after them.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(settings.version, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(settings.console_on, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(settings.daily_ip_start_hour, writer);

        // Only null strings are skipped; an empty string is still written as field 4 with length
        // 0, so Read sees it and stores "" rather than leaving the old value.
        if (settings.eula_url != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(settings.eula_url, writer);
        }
        if (settings.url_app_store != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(settings.url_app_store, writer);
        }
        if (settings.url_google_store != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(settings.url_google_store, writer);
        }
        // Countries are written as an unpacked repeated field: each element gets its own field-7
        // header and length-delimited body. A null list and an empty list both write nothing, so
        // Read leaves countries as the instance already had it.
        List<FactionLocation> countries = settings.countries;
        if (countries != null) {
            foreach (FactionLocation location in countries) {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                token = ProtoWriter.StartSubItem(location, writer);
                Write(location, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Booleans from field 8 on are written only when true. Because Read assigns only the
        // fields it finds, merging into an instance that holds true cannot reset it to false
        // through this format.
        if (settings.sync_inventory_on) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        if (settings.soldera_analytics_off) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        // Zero is treated as absent, but negative values are written; as a protobuf varint a
        // negative Int32 takes ten bytes.
        if (settings.soldera_analytics_min_delay_seconds_between_calls != 0) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.soldera_analytics_min_delay_seconds_between_calls, writer);
        }
        if (settings.soldera_analytics_max_delay_seconds_between_calls != 0) {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.soldera_analytics_max_delay_seconds_between_calls, writer);
        }
        if (settings.soldera_analytics_delay_seconds_retry_when_error != 0) {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.soldera_analytics_delay_seconds_retry_when_error, writer);
        }
        if (settings.soldera_analytics_max_cached_events_count != 0) {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.soldera_analytics_max_cached_events_count, writer);
        }
        if (settings.rta_victory_min_first_time != 0) {
            ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.rta_victory_min_first_time, writer);
        }
        if (settings.rta_victory_min_on_later != 0) {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.rta_victory_min_on_later, writer);
        }
        // Each key becomes its own field-16 record, in list order, which Read restores by
        // appending in the same order.
        List<string> textKeys = settings.rta_text_keys;
        if (textKeys != null) {
            foreach (string textKey in textKeys) {
                ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
                ProtoWriter.WriteString(textKey, writer);
            }
        }
        // Same null-only omission as field 4: an empty key is still sent.
        if (settings.rta_basic_text_key != null) {
            ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
            ProtoWriter.WriteString(settings.rta_basic_text_key, writer);
        }
        if (settings.leaderboard_id_gc != null) {
            ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
            ProtoWriter.WriteString(settings.leaderboard_id_gc, writer);
        }
        if (settings.leaderboard_id_gpgs != null) {
            ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
            ProtoWriter.WriteString(settings.leaderboard_id_gpgs, writer);
        }
        // A tiles_version of 0 is indistinguishable on the wire from an unset one.
        if (settings.tiles_version != 0) {
            ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.tiles_version, writer);
        }
        if (settings.tiles_main_server != null) {
            ProtoWriter.WriteFieldHeader(21, WireType.String, writer);
            ProtoWriter.WriteString(settings.tiles_main_server, writer);
        }
        if (settings.tiles_generator_server != null) {
            ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
            ProtoWriter.WriteString(settings.tiles_generator_server, writer);
        }
        if (settings.calls_signing_on) {
            ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        if (settings.calls_url != null) {
            ProtoWriter.WriteFieldHeader(24, WireType.String, writer);
            ProtoWriter.WriteString(settings.calls_url, writer);
        }
        // Field numbers jump from 24 to 29 here; 25 to 28 are never written by this method, and
        // Read sends them to SkipField.
        FpsSettings fpsSettings = settings.fps_settings;
        if (fpsSettings != null) {
            ProtoWriter.WriteFieldHeader(29, WireType.String, writer);
            // StartSubItem reserves the length prefix for field 29, and EndSubItem fills it in
            // once the nested Write has finished.
            token = ProtoWriter.StartSubItem(fpsSettings, writer);
            Write(fpsSettings, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        PlayersOnMapSettings playersOnMapSettings = settings.players_on_map_settings;
        if (playersOnMapSettings != null) {
            ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            token = ProtoWriter.StartSubItem(playersOnMapSettings, writer);
            Write(playersOnMapSettings, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Fields 31 to 44 follow the same rule as 10 to 15: strings are skipped only when null,
        // ints when zero, and booleans when false.
        if (settings.iap_receipt_validation_retry_delay != 0) {
            ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.iap_receipt_validation_retry_delay, writer);
        }
        if (settings.events_web_view_url != null) {
            ProtoWriter.WriteFieldHeader(32, WireType.String, writer);
            ProtoWriter.WriteString(settings.events_web_view_url, writer);
        }
        if (settings.events_delay_seconds_between_calls != 0) {
            ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.events_delay_seconds_between_calls, writer);
        }
        if (settings.events_delay_seconds_between_calls_when_error != 0) {
            ProtoWriter.WriteFieldHeader(34, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.events_delay_seconds_between_calls_when_error, writer);
        }
        if (settings.local_chat_banishment_duration_hours != 0) {
            ProtoWriter.WriteFieldHeader(35, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.local_chat_banishment_duration_hours, writer);
        }
        if (settings.dont_show_event_button_without_events) {
            ProtoWriter.WriteFieldHeader(36, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        if (settings.crittercism_app_id_prod_ios != null) {
            ProtoWriter.WriteFieldHeader(37, WireType.String, writer);
            ProtoWriter.WriteString(settings.crittercism_app_id_prod_ios, writer);
        }
        if (settings.crittercism_app_id_prod_andr != null) {
            ProtoWriter.WriteFieldHeader(38, WireType.String, writer);
            ProtoWriter.WriteString(settings.crittercism_app_id_prod_andr, writer);
        }
        if (settings.forced_min_territories_to_access_leaderboard_on_sector != 0) {
            ProtoWriter.WriteFieldHeader(39, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.forced_min_territories_to_access_leaderboard_on_sector, writer);
        }
        if (settings.local_chat_max_normal_messages_count != 0) {
            ProtoWriter.WriteFieldHeader(40, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.local_chat_max_normal_messages_count, writer);
        }
        if (settings.do_not_use_low_rating_gc) {
            ProtoWriter.WriteFieldHeader(41, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        if (settings.do_not_use_low_rating_gpgs) {
            ProtoWriter.WriteFieldHeader(42, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(true, writer);
        }
        if (settings.range_low_rating_gc != 0) {
            ProtoWriter.WriteFieldHeader(43, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.range_low_rating_gc, writer);
        }
        if (settings.range_low_rating_gpgs != 0) {
            ProtoWriter.WriteFieldHeader(44, WireType.Variant, writer);
            ProtoWriter.WriteInt32(settings.range_low_rating_gpgs, writer);
        }
    }

    /// <summary>
    /// Fills settings from the current message or sub-item until ReadFieldHeader returns 0, which
    /// marks its end. A non-null settings is merged into and returned; a null one is replaced by a
    /// new instance. Field order on the wire does not matter, and a repeated scalar field simply
    /// overwrites, so the last occurrence wins.
    /// </summary>
    private static GameSettingsDb Read(GameSettingsDb settings, ProtoReader reader) {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            // The instance is created on the first field rather than before the loop; NoteObject
            // registers it with the reader straight after creation, before any nested Read call
            // runs.
            if (settings == null) {
                settings = new GameSettingsDb();
                ProtoReader.NoteObject(settings, reader);
            }
            string text;
            SubItemToken token;
            // Each case reads the value in the wire type Write used for that field number; Read
            // does not check that the incoming wire type matches.
            switch (fieldNumber) {
                case 1:
                    settings.version = reader.ReadInt32();
                    break;
                case 2:
                    settings.console_on = reader.ReadBoolean();
                    break;
                case 3:
                    settings.daily_ip_start_hour = reader.ReadInt32();
                    break;
                case 4:
                    text = reader.ReadString();
                    // A null result leaves the current value in place; any non-null string,
                    // including "", replaces it.
                    if (text != null) {
                        settings.eula_url = text;
                    }
                    break;
                case 5:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.url_app_store = text;
                    }
                    break;
                case 6:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.url_google_store = text;
                    }
                    break;
                // Countries are appended to, not replaced: merging into an instance that already
                // holds two locations and reading three more gives five. The do/while loop drains
                // a run of consecutive field-7 records in one pass, because TryReadFieldHeader
                // only consumes the next header when its number equals listField. Non-adjacent
                // records re-enter this case and append to the same list; for example, the wire
                // order 7, 7, 8, 7 adds two locations, sets field 8, then adds the third.
                case 7: {
                    List<FactionLocation> existingCountries = settings.countries;
                    List<FactionLocation> countries = existingCountries ?? new List<FactionLocation>();
                    int listField = reader.FieldNumber;
                    do {
                        token = ProtoReader.StartSubItem(reader);
                        // Every element is read from scratch, with default(FactionLocation) as the
                        // starting value, instead of being merged into an existing list entry.
                        FactionLocation location = Read(default(FactionLocation), reader);
                        ProtoReader.EndSubItem(token, reader);
                        countries.Add(location);
                    } while (reader.TryReadFieldHeader(listField));
                    // The property is assigned only when a new list had to be created; an existing
                    // list has already been changed in place.
                    if (!ReferenceEquals(existingCountries, countries)) {
                        settings.countries = countries;
                    }
                    break;
                }
                case 8:
                    settings.sync_inventory_on = reader.ReadBoolean();
                    break;
                case 9:
                    settings.soldera_analytics_off = reader.ReadBoolean();
                    break;
                case 10:
                    settings.soldera_analytics_min_delay_seconds_between_calls = reader.ReadInt32();
                    break;
                case 11:
                    settings.soldera_analytics_max_delay_seconds_between_calls = reader.ReadInt32();
                    break;
                case 12:
                    settings.soldera_analytics_delay_seconds_retry_when_error = reader.ReadInt32();
                    break;
                case 13:
                    settings.soldera_analytics_max_cached_events_count = reader.ReadInt32();
                    break;
                case 14:
                    settings.rta_victory_min_first_time = reader.ReadInt32();
                    break;
                case 15:
                    settings.rta_victory_min_on_later = reader.ReadInt32();
                    break;
                // Same append-and-drain pattern as countries, reading each record as a plain
                // string; each key is added to the list, null or not.
                case 16: {
                    List<string> existingKeys = settings.rta_text_keys;
                    List<string> textKeys = existingKeys ?? new List<string>();
                    int listField = reader.FieldNumber;
                    do {
                        textKeys.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(listField));
                    if (!ReferenceEquals(existingKeys, textKeys)) {
                        settings.rta_text_keys = textKeys;
                    }
                    break;
                }
                case 17:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.rta_basic_text_key = text;
                    }
                    break;
                case 18:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.leaderboard_id_gc = text;
                    }
                    break;
                case 19:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.leaderboard_id_gpgs = text;
                    }
                    break;
                case 20:
                    settings.tiles_version = reader.ReadInt32();
                    break;
                case 21:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.tiles_main_server = text;
                    }
                    break;
                case 22:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.tiles_generator_server = text;
                    }
                    break;
                case 23:
                    settings.calls_signing_on = reader.ReadBoolean();
                    break;
                case 24:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.calls_url = text;
                    }
                    break;
                // Passing the current FpsSettings to Read lets the nested fields merge into it, so
                // values absent from this message keep their earlier settings.
                case 29: {
                    FpsSettings existingFps = settings.fps_settings;
                    token = ProtoReader.StartSubItem(reader);
                    FpsSettings fpsSettings = Read(existingFps, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // The property is assigned only when the nested Read returned an instance.
                    if (fpsSettings != null) {
                        settings.fps_settings = fpsSettings;
                    }
                    break;
                }
                // Same merge-in-place handling as field 29, applied to PlayersOnMapSettings.
                case 30: {
                    PlayersOnMapSettings existingPlayers = settings.players_on_map_settings;
                    token = ProtoReader.StartSubItem(reader);
                    PlayersOnMapSettings playersOnMapSettings = Read(existingPlayers, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (playersOnMapSettings != null) {
                        settings.players_on_map_settings = playersOnMapSettings;
                    }
                    break;
                }
                case 31:
                    settings.iap_receipt_validation_retry_delay = reader.ReadInt32();
                    break;
                case 32:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.events_web_view_url = text;
                    }
                    break;
                case 33:
                    settings.events_delay_seconds_between_calls = reader.ReadInt32();
                    break;
                case 34:
                    settings.events_delay_seconds_between_calls_when_error = reader.ReadInt32();
                    break;
                case 35:
                    settings.local_chat_banishment_duration_hours = reader.ReadInt32();
                    break;
                case 36:
                    settings.dont_show_event_button_without_events = reader.ReadBoolean();
                    break;
                case 37:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.crittercism_app_id_prod_ios = text;
                    }
                    break;
                case 38:
                    text = reader.ReadString();
                    if (text != null) {
                        settings.crittercism_app_id_prod_andr = text;
                    }
                    break;
                case 39:
                    settings.forced_min_territories_to_access_leaderboard_on_sector = reader.ReadInt32();
                    break;
                case 40:
                    settings.local_chat_max_normal_messages_count = reader.ReadInt32();
                    break;
                case 41:
                    settings.do_not_use_low_rating_gc = reader.ReadBoolean();
                    break;
                case 42:
                    settings.do_not_use_low_rating_gpgs = reader.ReadBoolean();
                    break;
                case 43:
                    settings.range_low_rating_gc = reader.ReadInt32();
                    break;
                case 44:
                    settings.range_low_rating_gpgs = reader.ReadInt32();
                    break;
                // Any other number, including 25 to 28, is consumed by SkipField according to its
                // wire type, so data from a larger schema reads without failing and is dropped.
                default:
                    reader.SkipField();
                    break;
            }
        }
        // An empty message never enters the loop, so the instance is created here; as a result,
        // Read never returns null.
        if (settings == null) {
            settings = new GameSettingsDb();
            ProtoReader.NoteObject(settings, reader);
        }
        return settings;
    }
}
