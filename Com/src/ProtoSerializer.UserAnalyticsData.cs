/*
 * Serializes and deserializes UserAnalyticsData, the AnalyticsClientTutoLinEventType enum and
 * UserNotificationSetting with protobuf-net's ProtoWriter and ProtoReader. Each Write emits only
 * fields that differ from their default, tagging each with its field number and wire type. Each
 * Read loops over field headers until the reader reports none are left. It creates the target
 * object the first time it needs one and registers it with NoteObject, then assigns fields by
 * number and skips unknown ones. Events are nested as length-delimited sub-items handled by the
 * AnalyticsEvent overloads of Write and Read.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

#pragma warning disable CS1591, CS0612

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Default values are not written: a null list, zero dates and a zero count produce no bytes,
    /// so a reader sees those fields as absent and leaves the target's current values in place.
    /// </summary>
    private static void Write(UserAnalyticsData @this, ProtoWriter dest)
    {
        // The exact-type check makes a derived instance throw through ThrowUnexpectedSubtype
        // instead of being written as the base type.
        if (((object)@this).GetType() != typeof(UserAnalyticsData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserAnalyticsData), ((object)@this).GetType());
        }
        List<AnalyticsEvent> events = @this.events;
        if (events == null)
        {
        }
        else
        {
            List<AnalyticsEvent> obj = events;
            // Each event becomes its own field-1 entry of wire type String. StartSubItem and
            // EndSubItem bracket the nested message so its length prefix is written around the
            // bytes that Write(current, dest) produces.
            using (List<AnalyticsEvent>.Enumerator enumerator = obj.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    AnalyticsEvent current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem((object)current, dest);
                    Write(current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        long last_call_date = @this.last_call_date;
        // For example, a last_call_date of 0 writes nothing, while 5 writes the field-2 header
        // followed by the varint 5.
        if (last_call_date != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(last_call_date, dest);
        }
        else
        {
        }
        long last_building_or_vehicle_upgrade_or_construction_date = @this.last_building_or_vehicle_upgrade_or_construction_date;
        if (last_building_or_vehicle_upgrade_or_construction_date != 0L)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(last_building_or_vehicle_upgrade_or_construction_date, dest);
        }
        else
        {
        }
        long last_rv_upgrade_date = @this.last_rv_upgrade_date;
        if (last_rv_upgrade_date != 0L)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt64(last_rv_upgrade_date, dest);
        }
        else
        {
        }
        int vehicles_upgrades_count = @this.vehicles_upgrades_count;
        if (vehicles_upgrades_count != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(vehicles_upgrades_count, dest);
        }
        else
        {
        }
    }

    private static UserAnalyticsData Read(UserAnalyticsData @this, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            List<AnalyticsEvent> val2;
            List<AnalyticsEvent> val;
            int num2;
            SubItemToken val3;
            if (num != 1)
            {
            }
            else
            {
                // Every branch repeats this creation so the object exists before any assignment.
                // NoteObject registers it with the reader for reference tracking.
                if (@this == null)
                {
                    UserAnalyticsData val4 = new UserAnalyticsData();
                    ProtoReader.NoteObject((object)val4, source);
                    @this = val4;
                }
                // val2 keeps the list the object already had. If the object has a list, new events
                // are appended to it, so reading merges into existing events rather than replacing
                // them.
                val = (val2 = @this.events);
                if (val == null)
                {
                    val = new List<AnalyticsEvent>();
                }
                // The field number is saved so TryReadFieldHeader can consume a run of consecutive
                // field-1 headers in this inner loop. A later, non-adjacent field 1 re-enters
                // through the outer loop and appends to the list assigned below.
                num2 = source.FieldNumber;
                do
                {
                    List<AnalyticsEvent> obj = val;
                    val3 = ProtoReader.StartSubItem(source);
                    // Passing null makes the AnalyticsEvent reader create a fresh event for each
                    // item.
                    AnalyticsEvent item = Read((AnalyticsEvent)null, source);
                    ProtoReader.EndSubItem(val3, source);
                    obj.Add(item);
                }
                while (source.TryReadFieldHeader(num2));
                // If the list was the original one, the items were added in place and no
                // assignment is needed. Only a newly created list is stored back on the object.
                val2 = ((val2 == val) ? null : val);
                if (val2 != null)
                {
                    @this.events = val2;
                }
                continue;
            }
            long last_call_date;
            if (num != 2)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserAnalyticsData val5 = new UserAnalyticsData();
                    ProtoReader.NoteObject((object)val5, source);
                    @this = val5;
                }
                last_call_date = source.ReadInt64();
                @this.last_call_date = last_call_date;
                continue;
            }
            if (num != 3)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserAnalyticsData val6 = new UserAnalyticsData();
                    ProtoReader.NoteObject((object)val6, source);
                    @this = val6;
                }
                // last_call_date is reused here only as a temporary. The value read goes to the
                // construction-date field, and the same holds for field 4 below.
                last_call_date = source.ReadInt64();
                @this.last_building_or_vehicle_upgrade_or_construction_date = last_call_date;
                continue;
            }
            if (num != 4)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserAnalyticsData val7 = new UserAnalyticsData();
                    ProtoReader.NoteObject((object)val7, source);
                    @this = val7;
                }
                last_call_date = source.ReadInt64();
                @this.last_rv_upgrade_date = last_call_date;
                continue;
            }
            if (num != 5)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserAnalyticsData val8 = new UserAnalyticsData();
                    ProtoReader.NoteObject((object)val8, source);
                    @this = val8;
                }
                // num2 is reused as a temporary for the field-5 count.
                num2 = source.ReadInt32();
                @this.vehicles_upgrades_count = num2;
                continue;
            }
            // An unknown field number still causes the object to be created, then SkipField
            // discards that field's value according to its wire type.
            if (@this == null)
            {
                UserAnalyticsData val9 = new UserAnalyticsData();
                ProtoReader.NoteObject((object)val9, source);
                @this = val9;
            }
            source.SkipField();
        }
        // Empty input returns a new default instance rather than null.
        if (@this == null)
        {
            UserAnalyticsData val10 = new UserAnalyticsData();
            ProtoReader.NoteObject((object)val10, source);
            @this = val10;
        }
        return @this;
    }

    /// <summary>
    /// The enum is written as field 1, wire type Variant. Only values 1 through 41 are accepted, so
    /// 0 (the enum default) or 42 goes to ThrowEnumException instead of being written.
    /// </summary>
    private static void Write(AnalyticsClientTutoLinEventType @this, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        int value = (int)@this;
        if (value >= 1 && value <= 41)
        {
            ProtoWriter.WriteInt32(value, dest);
        }
        else
        {
            ProtoWriter.ThrowEnumException(dest, (object)@this);
        }
    }

    private static AnalyticsClientTutoLinEventType Read(AnalyticsClientTutoLinEventType @this, ProtoReader source)
    {
        AnalyticsClientTutoLinEventType result = default(AnalyticsClientTutoLinEventType);
        int num = source.ReadInt32();
        if (num >= 1 && num <= 41)
        {
            result = (AnalyticsClientTutoLinEventType)num;
        }
        else
        {
            source.ThrowEnumException(typeof(AnalyticsClientTutoLinEventType), num);
        }
        return result;
    }

    /// <summary>
    /// Only a null instal_id is omitted, so an empty string is still written.
    /// has_enabled_notifications is written only when true.
    /// </summary>
    private static void Write(UserNotificationSetting @this, ProtoWriter dest)
    {
        if (((object)@this).GetType() != typeof(UserNotificationSetting))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserNotificationSetting), ((object)@this).GetType());
        }
        string instal_id = @this.instal_id;
        if (instal_id == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(instal_id, dest);
        }
        bool has_enabled_notifications = @this.has_enabled_notifications;
        if (has_enabled_notifications)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(has_enabled_notifications, dest);
        }
        else
        {
        }
    }

    /// <summary>
    /// Follows the same lazy-creation and skip pattern as the UserAnalyticsData reader, for fields
    /// 1 and 2.
    /// </summary>
    private static UserNotificationSetting Read(UserNotificationSetting @this, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserNotificationSetting val = new UserNotificationSetting();
                    ProtoReader.NoteObject((object)val, source);
                    @this = val;
                }
                string instal_id = source.ReadString();
                // Only a non-null string overwrites the current instal_id.
                if (instal_id != null)
                {
                    @this.instal_id = instal_id;
                }
                continue;
            }
            if (num != 2)
            {
            }
            else
            {
                if (@this == null)
                {
                    UserNotificationSetting val2 = new UserNotificationSetting();
                    ProtoReader.NoteObject((object)val2, source);
                    @this = val2;
                }
                // A false value found on the wire is stored, even though Write never emits false.
                bool has_enabled_notifications = source.ReadBoolean();
                @this.has_enabled_notifications = has_enabled_notifications;
                continue;
            }
            if (@this == null)
            {
                UserNotificationSetting val3 = new UserNotificationSetting();
                ProtoReader.NoteObject((object)val3, source);
                @this = val3;
            }
            source.SkipField();
        }
        if (@this == null)
        {
            UserNotificationSetting val4 = new UserNotificationSetting();
            ProtoReader.NoteObject((object)val4, source);
            @this = val4;
        }
        return @this;
    }
}
