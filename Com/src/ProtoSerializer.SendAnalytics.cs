/*
 * Hand-written protobuf-net read and write routines for the near-by-users reply, the
 * send-analytics request and reply, and the analytics event carried inside the request. Each Read
 * loops over field headers until the reader reports none left. It creates the message on the first
 * field, or at the end if there were no fields, and registers it with NoteObject. Repeated nested
 * messages are appended to any list already present, and unknown fields are skipped. Each Write
 * first hands any subtype to ThrowUnexpectedSubtype. It then emits field headers, wrapping nested
 * messages in StartSubItem/EndSubItem tokens. AnalyticsEvent reads and writes check the event type
 * against the same accepted set, IsKnownAnalyticsEventType.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    private static CAOGetNearByUsers Read(CAOGetNearByUsers message, ProtoReader reader)
    {
        int field;
        // A header of zero ends the loop, which happens at the end of the current message or
        // sub-item.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // The message is created lazily, so an instance passed in by the caller is filled in
            // rather than replaced.
            if (message == null)
            {
                message = new CAOGetNearByUsers();
                ProtoReader.NoteObject(message, reader);
            }
            if (field == 1)
            {
                List<UserInfo> existing = message.near_by_users;
                // An existing list is reused, so elements append rather than replace; a message
                // already holding 2 users that reads 3 more ends with 5.
                List<UserInfo> list = existing ?? new List<UserInfo>();
                int fieldNumber = reader.FieldNumber;
                // This consumes consecutive entries with the same field number in one pass;
                // TryReadFieldHeader stops at the first different field and leaves it for the
                // outer loop.
                do
                {
                    // Each element is length-delimited, and the token bounds the nested Read to
                    // that element's bytes.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    UserInfo item = Read((UserInfo)null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // The property is assigned only when a new list had to be created.
                if (existing != list)
                {
                    message.near_by_users = list;
                }
            }
            else
            {
                reader.SkipField();
            }
        }
        // Empty input still yields an empty message, never null.
        if (message == null)
        {
            message = new CAOGetNearByUsers();
            ProtoReader.NoteObject(message, reader);
        }
        return message;
    }

    private static void Write(CAISendAnalytics message, ProtoWriter writer)
    {
        if (message.GetType() != typeof(CAISendAnalytics))
        {
            ThrowUnexpectedSubtype(typeof(CAISendAnalytics), message.GetType());
        }
        List<AnalyticsEvent> events = message.events;
        // A null or empty list writes nothing, so a reader of that output leaves events unset.
        if (events != null)
        {
            foreach (AnalyticsEvent item in events)
            {
                // Each element gets its own field-1 header with the length-delimited wire type,
                // matching the reader's repeated-element loop.
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    private static CAISendAnalytics Read(CAISendAnalytics message, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (message == null)
            {
                message = new CAISendAnalytics();
                ProtoReader.NoteObject(message, reader);
            }
            if (field == 1)
            {
                List<AnalyticsEvent> existing = message.events;
                List<AnalyticsEvent> list = existing ?? new List<AnalyticsEvent>();
                int fieldNumber = reader.FieldNumber;
                do
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    AnalyticsEvent item = Read((AnalyticsEvent)null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    list.Add(item);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if (existing != list)
                {
                    message.events = list;
                }
            }
            else
            {
                reader.SkipField();
            }
        }
        if (message == null)
        {
            message = new CAISendAnalytics();
            ProtoReader.NoteObject(message, reader);
        }
        return message;
    }

    /// <summary>
    /// This message has no fields, so after the subtype check nothing is written.
    /// </summary>
    private static void Write(CAOSendAnalytics message, ProtoWriter writer)
    {
        if (message.GetType() != typeof(CAOSendAnalytics))
        {
            ThrowUnexpectedSubtype(typeof(CAOSendAnalytics), message.GetType());
        }
    }

    private static CAOSendAnalytics Read(CAOSendAnalytics message, ProtoReader reader)
    {
        // Every field is skipped because this type defines none, but a message object is still
        // produced.
        while (reader.ReadFieldHeader() > 0)
        {
            if (message == null)
            {
                message = new CAOSendAnalytics();
                ProtoReader.NoteObject(message, reader);
            }
            reader.SkipField();
        }
        if (message == null)
        {
            message = new CAOSendAnalytics();
            ProtoReader.NoteObject(message, reader);
        }
        return message;
    }

    /// <summary>
    /// The accepted values are 1–18, 20–27, 29 and 31–41. For example, 0, 19, 28, 30 and 42 all
    /// fail.
    /// </summary>
    private static bool IsKnownAnalyticsEventType(int value)
    {
        return (value >= 1 && value <= 18)
            || (value >= 20 && value <= 27)
            || value == 29
            || (value >= 31 && value <= 41);
    }

    private static void Write(AnalyticsEvent message, ProtoWriter writer)
    {
        if (message.GetType() != typeof(AnalyticsEvent))
        {
            ThrowUnexpectedSubtype(typeof(AnalyticsEvent), message.GetType());
        }
        AnalyticsEventType type = message.type;
        // Unlike the other fields, the type is written even when it is zero. The value must still
        // pass IsKnownAnalyticsEventType, so a default of 0 goes to ThrowEnumException.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        int typeValue = (int)type;
        if (IsKnownAnalyticsEventType(typeValue))
        {
            ProtoWriter.WriteInt32(typeValue, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, type);
        }
        long timestamp = message.date_timestamp;
        // A zero timestamp is omitted, and a reader then keeps the default value because the field
        // is absent.
        if (timestamp != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt64(timestamp, writer);
        }
        List<AnalyticsParam> parameters = message.event_parameters;
        if (parameters != null)
        {
            foreach (AnalyticsParam item in parameters)
            {
                // Parameters use the same one-header-per-element, length-delimited layout as the
                // events list.
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    private static AnalyticsEvent Read(AnalyticsEvent message, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (message == null)
            {
                message = new AnalyticsEvent();
                ProtoReader.NoteObject(message, reader);
            }
            switch (field)
            {
                case 1:
                {
                    // The raw integer is checked before the cast, so an unknown value such as 19
                    // is passed to ThrowEnumException instead of being stored.
                    int value = reader.ReadInt32();
                    if (!IsKnownAnalyticsEventType(value))
                    {
                        reader.ThrowEnumException(typeof(AnalyticsEventType), value);
                    }
                    message.type = (AnalyticsEventType)value;
                    break;
                }
                case 2:
                    // If field 2 appears more than once, the last value wins.
                    message.date_timestamp = reader.ReadInt64();
                    break;
                case 3:
                {
                    // This applies the same append-to-existing-list rule as the other repeated
                    // fields.
                    List<AnalyticsParam> existing = message.event_parameters;
                    List<AnalyticsParam> list = existing ?? new List<AnalyticsParam>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        AnalyticsParam item = Read((AnalyticsParam)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    if (existing != list)
                    {
                        message.event_parameters = list;
                    }
                    break;
                }
                default:
                    // Unknown fields are discarded, not kept on the message.
                    reader.SkipField();
                    break;
            }
        }
        if (message == null)
        {
            message = new AnalyticsEvent();
            ProtoReader.NoteObject(message, reader);
        }
        return message;
    }
}
