/*
 * Converts UserInfo, Sector and FactionLightData objects, and the Role, RecruitmentType and
 * MessageType enums, to and from the protobuf wire format through protobuf-net's ProtoWriter and
 * ProtoReader. Each message type has a Write that emits numbered fields in ascending order and a
 * Read that loops over field headers until the reader reports none remain. Nested messages are
 * framed with StartSubItem/EndSubItem and handled by calling the matching Write or Read overload
 * for the nested type. Enums are checked against a fixed list of accepted numbers, and any other
 * value throws instead of being written or stored.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

/// <summary>
/// Generated Serializer
/// </summary>
public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes the UserInfo fields 1 to 19 in order. Fields 2 and 3 are always written, even when
    /// zero. Strings and geo_coord are written only when non-null. The remaining numbers, bools and
    /// role are written only when they differ from 0, false or the enum default. A reader that sees
    /// no field therefore keeps the default value.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.UserInfo getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        // Only an exact UserInfo is accepted. A derived instance throws here rather than being
        // written as its base type, because its extra members would have no field numbers and
        // would be silently lost.
        if (((global::System.Object)(getFrom)).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserInfo)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserInfo), ((global::System.Object)(getFrom)).GetType());
        }
        // A string field's header is (field << 3) | 2. For user_id this is (1 << 3) | 2 = 10,
        // followed by the UTF-8 length and the bytes. A null string writes nothing at all, which
        // is different from an empty string.
        string local1 = getFrom.user_id;
        if((local1 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local1, writeTo);
        } else {
        }
        // territories_count and influence_points are written unconditionally, so a value of 0
        // still costs a header byte and a value byte. If the value is negative, the protobuf
        // varint encoding of an int32 takes ten bytes.
        int local2 = getFrom.territories_count;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local2, writeTo);
        int local3 = getFrom.influence_points;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local3, writeTo);
        string local7 = getFrom.user_name;
        if((local7 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local7, writeTo);
        } else {
        }
        // From here on a zero int is left off the wire. Read never assigns a missing field, so 0
        // survives a round trip only because the receiving object starts at 0.
        int local8 = getFrom.user_xp_level;
        if((local8 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local8, writeTo);
        } else {
        }
        // geo_coord is length-delimited (wire type String), so its header is (6 << 3) | 2 = 50.
        // StartSubItem and EndSubItem must stay paired around the nested Write so that the writer
        // can record the length prefix of the sub-message.
        global::Com.NordeVo.Calls.Dto.GeoCoord local13 = getFrom.geo_coord;
        if((local13 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writeTo);
        // The token returned here ties this nested write to the matching EndSubItem. Writing
        // another field between the two calls would place that field inside the GeoCoord message.
        global::ProtoBuf.SubItemToken ctoken = global::ProtoBuf.ProtoWriter.StartSubItem(local13, writeTo);
        Write(local13, writeTo);
        global::ProtoBuf.ProtoWriter.EndSubItem(ctoken, writeTo);
        } else {
        }
        long local16 = getFrom.last_connexion;
        if((local16 != 0L)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt64(local16, writeTo);
        } else {
        }
        // The enum default is skipped entirely. Every non-default value must be one of 1 to 4, so
        // the wire never carries a Role number outside that set.
        global::Com.NordeVo.Calls.Dto.Role local21 = getFrom.role;
        if((local21 != default(global::Com.NordeVo.Calls.Dto.Role))) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writeTo);
        switch (local21)
        {
        // An unrecognised Role value, for example (Role)7, throws through ThrowEnumException
        // rather than writing a number that Read would reject.
        default:
        	global::ProtoBuf.ProtoWriter.ThrowEnumException(writeTo, local21);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)1:
        	global::ProtoBuf.ProtoWriter.WriteInt32(1, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)2:
        	global::ProtoBuf.ProtoWriter.WriteInt32(2, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)3:
        	global::ProtoBuf.ProtoWriter.WriteInt32(3, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)4:
        	global::ProtoBuf.ProtoWriter.WriteInt32(4, writeTo);
        	break;
        }
        } else {
        }
        int local26 = getFrom.grade_index;
        if((local26 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local26, writeTo);
        } else {
        }
        // A bool is sent as a varint 1 and only when true, so false and absent mean the same thing
        // to a reader.
        bool local28 = getFrom.has_faction_vehicle;
        if((local28 != false)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteBoolean(local28, writeTo);
        } else {
        }
        string local30 = getFrom.faction_tag;
        if((local30 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local30, writeTo);
        } else {
        }
        int local31 = getFrom.rv_level;
        if((local31 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local31, writeTo);
        } else {
        }
        long local32 = getFrom.next_rv_level_timestamp;
        if((local32 != 0L)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt64(local32, writeTo);
        } else {
        }
        int local33 = getFrom.next_rv_level;
        if((local33 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local33, writeTo);
        } else {
        }
        int local34 = getFrom.blason_id;
        if((local34 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local34, writeTo);
        } else {
        }
        // Field numbers 16 and above need a two-byte varint tag. lang's header is (16 << 3) | 2 =
        // 130, which encodes as the bytes 0x82 0x01.
        string local38 = getFrom.lang;
        if((local38 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local38, writeTo);
        } else {
        }
        string local39 = getFrom.arn;
        if((local39 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local39, writeTo);
        } else {
        }
        string local49 = getFrom.faction_name;
        if((local49 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local49, writeTo);
        } else {
        }
        // The header for has_enabled_notif is (19 << 3) | 0 = 152, which also takes two bytes. The
        // field is written only when true.
        bool local50 = getFrom.has_enabled_notif;
        if((local50 != false)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteBoolean(local50, writeTo);
        } else {
        }
    }
    
    /// <summary>
    /// Fills the obj that is passed in, or a new UserInfo if obj is null, from fields read until
    /// ReadFieldHeader returns 0 or less. If a field number repeats, the last scalar or string
    /// value wins, and geo_coord is merged into the instance it already holds. The method never
    /// returns null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.UserInfo Read(global::Com.NordeVo.Calls.Dto.UserInfo obj, global::ProtoBuf.ProtoReader readFrom)
    {
        // Holds the decoded Role across loop iterations. Each case 8 overwrites it before it is
        // copied into obj.role.
        global::Com.NordeVo.Calls.Dto.Role local3 = default(global::Com.NordeVo.Calls.Dto.Role);
        int num;
        // The loop ends when ReadFieldHeader returns a non-positive value, which marks the end of
        // the current message or sub-item.
        while ((num = readFrom.ReadFieldHeader()) > 0) {
        	switch (num) {
        	// Unknown field numbers are skipped with SkipField, so an extra field does not break
        	// this reader. The object is still created first, so a message holding only unknown
        	// fields yields an empty UserInfo rather than null.
        	default:
        		// The object is created lazily on the first field and registered with NoteObject
        		// before any value is stored. Each case repeats this check because any field can
        		// arrive first.
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		readFrom.SkipField();
        		break;
        	case 1:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			// A null string from the reader leaves the current user_id unchanged instead
        			// of clearing it.
        			string val = readFrom.ReadString(); if((val != null)) {obj.user_id = val;}
        		}
        		break;
        	case 2:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.territories_count = val;
        		}
        		break;
        	case 3:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.influence_points = val;
        		}
        		break;
        	case 4:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.user_name = val;}
        		}
        		break;
        	case 5:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.user_xp_level = val;
        		}
        		break;
        	case 6:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			// The current geo_coord is passed into the nested Read, so a repeated field 6
        			// adds to the existing GeoCoord rather than replacing it. When it is null, the
        			// nested Read creates a new instance.
        			global::Com.NordeVo.Calls.Dto.GeoCoord val0 = obj.geo_coord;
        			global::ProtoBuf.SubItemToken stoken = global::ProtoBuf.ProtoReader.StartSubItem(readFrom);
        			global::Com.NordeVo.Calls.Dto.GeoCoord val = Read(val0, readFrom);
        			global::ProtoBuf.ProtoReader.EndSubItem(stoken, readFrom);
        			// The value is assigned only when the nested Read returns non-null, so an
        			// earlier geo_coord is never cleared here.
        			if((val != null)) {obj.geo_coord = val;}
        		}
        		break;
        	case 7:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			long val = readFrom.ReadInt64(); obj.last_connexion = val;
        		}
        		break;
        	case 8:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			// The raw int is range-checked, not cast directly. Only 1 to 4 become Role
        			// values. Any other number, including 0, throws through ThrowEnumException,
        			// which matches Write never emitting 0.
        			int num0 = readFrom.ReadInt32();
        			switch (num0)
        			{
        			default:
        				readFrom.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.Role), num0);
        				break;
        			case 1:
        				local3 = (global::Com.NordeVo.Calls.Dto.Role)1;
        				break;
        			case 2:
        				local3 = (global::Com.NordeVo.Calls.Dto.Role)2;
        				break;
        			case 3:
        				local3 = (global::Com.NordeVo.Calls.Dto.Role)3;
        				break;
        			case 4:
        				local3 = (global::Com.NordeVo.Calls.Dto.Role)4;
        				break;
        			}
        			// When the switch above has not thrown, local3 holds the Role decoded in this
        			// same case 8.
        			global::Com.NordeVo.Calls.Dto.Role val = local3;
        			obj.role = val;
        		}
        		break;
        	case 9:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.grade_index = val;
        		}
        		break;
        	case 10:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			bool val = readFrom.ReadBoolean(); obj.has_faction_vehicle = val;
        		}
        		break;
        	case 11:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.faction_tag = val;}
        		}
        		break;
        	case 12:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.rv_level = val;
        		}
        		break;
        	case 13:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			long val = readFrom.ReadInt64(); obj.next_rv_level_timestamp = val;
        		}
        		break;
        	case 14:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.next_rv_level = val;
        		}
        		break;
        	case 15:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.blason_id = val;
        		}
        		break;
        	case 16:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.lang = val;}
        		}
        		break;
        	case 17:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.arn = val;}
        		}
        		break;
        	case 18:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.faction_name = val;}
        		}
        		break;
        	case 19:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        		{
        			bool val = readFrom.ReadBoolean(); obj.has_enabled_notif = val;
        		}
        		break;
        	}
        }
        // An empty message with no fields still produces a new, registered UserInfo with every
        // member at its default value.
        if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.UserInfo(), readFrom); }
        return obj;
    }
    
    /// <summary>
    /// Writes a standalone Role as field 1, a varint. Unlike the UserInfo path, the default value
    /// is not skipped: (Role)0 reaches the default case and throws. For example, Role 3 produces
    /// the header byte 8 followed by 3.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.Role getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        global::Com.NordeVo.Calls.Dto.Role local2 = getFrom;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writeTo);
        switch (local2)
        {
        default:
        	global::ProtoBuf.ProtoWriter.ThrowEnumException(writeTo, local2);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)1:
        	global::ProtoBuf.ProtoWriter.WriteInt32(1, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)2:
        	global::ProtoBuf.ProtoWriter.WriteInt32(2, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)3:
        	global::ProtoBuf.ProtoWriter.WriteInt32(3, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.Role)4:
        	global::ProtoBuf.ProtoWriter.WriteInt32(4, writeTo);
        	break;
        }
    }
    
    /// <summary>
    /// Reads a bare varint with no field-header loop and maps it to a Role. The obj argument is
    /// ignored, and the result depends only on the number read.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.Role Read(global::Com.NordeVo.Calls.Dto.Role obj, global::ProtoBuf.ProtoReader readFrom)
    {
        // The result starts at the default value, but it is returned only after one of the four
        // cases has set it. Every other number throws before the return.
        global::Com.NordeVo.Calls.Dto.Role result = default(global::Com.NordeVo.Calls.Dto.Role);
        int num = readFrom.ReadInt32();
        switch (num)
        {
        default:
        	readFrom.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.Role), num);
        	break;
        case 1:
        	result = (global::Com.NordeVo.Calls.Dto.Role)1;
        	break;
        case 2:
        	result = (global::Com.NordeVo.Calls.Dto.Role)2;
        	break;
        case 3:
        	result = (global::Com.NordeVo.Calls.Dto.Role)3;
        	break;
        case 4:
        	result = (global::Com.NordeVo.Calls.Dto.Role)4;
        	break;
        }
        return result;
    }
    
    /// <summary>
    /// Writes a RecruitmentType as field 1. Only the values 1 to 3 are accepted, and any other
    /// value, including 0, throws.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.RecruitmentType getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        global::Com.NordeVo.Calls.Dto.RecruitmentType local2 = getFrom;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writeTo);
        switch (local2)
        {
        default:
        	global::ProtoBuf.ProtoWriter.ThrowEnumException(writeTo, local2);
        	break;
        case (global::Com.NordeVo.Calls.Dto.RecruitmentType)1:
        	global::ProtoBuf.ProtoWriter.WriteInt32(1, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.RecruitmentType)2:
        	global::ProtoBuf.ProtoWriter.WriteInt32(2, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.RecruitmentType)3:
        	global::ProtoBuf.ProtoWriter.WriteInt32(3, writeTo);
        	break;
        }
    }
    
    /// <summary>
    /// Mirrors the Role reader for RecruitmentType: it reads one int, accepts 1 to 3, ignores obj
    /// and throws on any other number.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.RecruitmentType Read(global::Com.NordeVo.Calls.Dto.RecruitmentType obj, global::ProtoBuf.ProtoReader readFrom)
    {
        global::Com.NordeVo.Calls.Dto.RecruitmentType result = default(global::Com.NordeVo.Calls.Dto.RecruitmentType);
        int num = readFrom.ReadInt32();
        switch (num)
        {
        default:
        	readFrom.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.RecruitmentType), num);
        	break;
        case 1:
        	result = (global::Com.NordeVo.Calls.Dto.RecruitmentType)1;
        	break;
        case 2:
        	result = (global::Com.NordeVo.Calls.Dto.RecruitmentType)2;
        	break;
        case 3:
        	result = (global::Com.NordeVo.Calls.Dto.RecruitmentType)3;
        	break;
        }
        return result;
    }
    
    /// <summary>
    /// Writes Sector fields 1 to 4. sector_id and prestige_points are always written. faction_data
    /// is written only when non-null, and upcoming_prestige_points only when non-zero. The
    /// exact-type check rejects derived instances.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.Sector getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        if (((global::System.Object)(getFrom)).GetType() != typeof(global::Com.NordeVo.Calls.Dto.Sector)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Sector), ((global::System.Object)(getFrom)).GetType());
        }
        // sector_id is a long written as a varint even when 0, so every serialized Sector carries
        // field 1.
        long local1 = getFrom.sector_id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt64(local1, writeTo);
        // faction_data is nested the same way as geo_coord, with header (2 << 3) | 2 = 18 and a
        // length-prefixed body produced by the FactionLightData Write below.
        global::Com.NordeVo.Calls.Dto.FactionLightData local5 = getFrom.faction_data;
        if((local5 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.SubItemToken ctoken = global::ProtoBuf.ProtoWriter.StartSubItem(local5, writeTo);
        Write(local5, writeTo);
        global::ProtoBuf.ProtoWriter.EndSubItem(ctoken, writeTo);
        } else {
        }
        int local8 = getFrom.prestige_points;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local8, writeTo);
        // upcoming_prestige_points is omitted at 0, while prestige_points just above is always
        // sent. A reader cannot tell an absent upcoming_prestige_points from a zero one.
        int local11 = getFrom.upcoming_prestige_points;
        if((local11 != 0)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local11, writeTo);
        } else {
        }
    }
    
    /// <summary>
    /// Follows the UserInfo reading pattern: the object is created lazily, unknown fields are
    /// skipped, the last scalar value wins, and the result is never null.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.Sector Read(global::Com.NordeVo.Calls.Dto.Sector obj, global::ProtoBuf.ProtoReader readFrom)
    {
        int num;
        while ((num = readFrom.ReadFieldHeader()) > 0) {
        	switch (num) {
        	default:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        		readFrom.SkipField();
        		break;
        	case 1:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        		{
        			long val = readFrom.ReadInt64(); obj.sector_id = val;
        		}
        		break;
        	case 2:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        		{
        			// The existing faction_data is handed to the nested Read, so a repeated field
        			// 2 merges into it. The result replaces the field only when it is non-null.
        			global::Com.NordeVo.Calls.Dto.FactionLightData val0 = obj.faction_data;
        			global::ProtoBuf.SubItemToken stoken = global::ProtoBuf.ProtoReader.StartSubItem(readFrom);
        			global::Com.NordeVo.Calls.Dto.FactionLightData val = Read(val0, readFrom);
        			global::ProtoBuf.ProtoReader.EndSubItem(stoken, readFrom);
        			if((val != null)) {obj.faction_data = val;}
        		}
        		break;
        	case 3:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.prestige_points = val;
        		}
        		break;
        	case 4:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.upcoming_prestige_points = val;
        		}
        		break;
        	}
        }
        if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.Sector(), readFrom); }
        return obj;
    }
    
    /// <summary>
    /// Writes FactionLightData as field 1, faction_tag, only when it is non-null, and field 2,
    /// blazon_id, always, including when it is 0.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.FactionLightData getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        if (((global::System.Object)(getFrom)).GetType() != typeof(global::Com.NordeVo.Calls.Dto.FactionLightData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionLightData), ((global::System.Object)(getFrom)).GetType());
        }
        string local1 = getFrom.faction_tag;
        if((local1 != null)) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writeTo);
        global::ProtoBuf.ProtoWriter.WriteString(local1, writeTo);
        } else {
        }
        // Because blazon_id is always written, even an empty FactionLightData has a body of at
        // least two bytes: the header 16 and the value 0.
        int local4 = getFrom.blazon_id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writeTo);
        global::ProtoBuf.ProtoWriter.WriteInt32(local4, writeTo);
    }
    
    /// <summary>
    /// Reads faction_tag and blazon_id with the same lazy-create, skip-unknown loop as the other
    /// message readers. A null string does not overwrite an existing tag.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.FactionLightData Read(global::Com.NordeVo.Calls.Dto.FactionLightData obj, global::ProtoBuf.ProtoReader readFrom)
    {
        int num;
        while ((num = readFrom.ReadFieldHeader()) > 0) {
        	switch (num) {
        	default:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLightData(), readFrom); }
        		readFrom.SkipField();
        		break;
        	case 1:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLightData(), readFrom); }
        		{
        			string val = readFrom.ReadString(); if((val != null)) {obj.faction_tag = val;}
        		}
        		break;
        	case 2:
        		if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLightData(), readFrom); }
        		{
        			int val = readFrom.ReadInt32(); obj.blazon_id = val;
        		}
        		break;
        	}
        }
        if ((object)obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLightData(), readFrom); }
        return obj;
    }
    
    /// <summary>
    /// Writes a MessageType as field 1, a varint. The accepted numbers are not contiguous: 1 to 2,
    /// 101 to 113, 201 to 208, 301 to 303, 401 to 404, 800 to 803 and 901.
    /// </summary>
    private static void Write(global::Com.NordeVo.Calls.Dto.MessageType getFrom, global::ProtoBuf.ProtoWriter writeTo)
    {
        global::Com.NordeVo.Calls.Dto.MessageType local2 = getFrom;
        // Values above 127 take two varint bytes. For example, 901 encodes as 0x85 0x07 after the
        // header byte 8.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writeTo);
        switch (local2)
        {
        // Any number outside the accepted list, including 0 or a gap such as 114, throws instead
        // of being written.
        default:
        	global::ProtoBuf.ProtoWriter.ThrowEnumException(writeTo, local2);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)1:
        	global::ProtoBuf.ProtoWriter.WriteInt32(1, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)2:
        	global::ProtoBuf.ProtoWriter.WriteInt32(2, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)101:
        	global::ProtoBuf.ProtoWriter.WriteInt32(101, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)102:
        	global::ProtoBuf.ProtoWriter.WriteInt32(102, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)103:
        	global::ProtoBuf.ProtoWriter.WriteInt32(103, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)104:
        	global::ProtoBuf.ProtoWriter.WriteInt32(104, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)105:
        	global::ProtoBuf.ProtoWriter.WriteInt32(105, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)106:
        	global::ProtoBuf.ProtoWriter.WriteInt32(106, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)107:
        	global::ProtoBuf.ProtoWriter.WriteInt32(107, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)108:
        	global::ProtoBuf.ProtoWriter.WriteInt32(108, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)109:
        	global::ProtoBuf.ProtoWriter.WriteInt32(109, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)110:
        	global::ProtoBuf.ProtoWriter.WriteInt32(110, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)111:
        	global::ProtoBuf.ProtoWriter.WriteInt32(111, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)112:
        	global::ProtoBuf.ProtoWriter.WriteInt32(112, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)113:
        	global::ProtoBuf.ProtoWriter.WriteInt32(113, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)201:
        	global::ProtoBuf.ProtoWriter.WriteInt32(201, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)202:
        	global::ProtoBuf.ProtoWriter.WriteInt32(202, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)203:
        	global::ProtoBuf.ProtoWriter.WriteInt32(203, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)204:
        	global::ProtoBuf.ProtoWriter.WriteInt32(204, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)205:
        	global::ProtoBuf.ProtoWriter.WriteInt32(205, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)206:
        	global::ProtoBuf.ProtoWriter.WriteInt32(206, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)207:
        	global::ProtoBuf.ProtoWriter.WriteInt32(207, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)208:
        	global::ProtoBuf.ProtoWriter.WriteInt32(208, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)301:
        	global::ProtoBuf.ProtoWriter.WriteInt32(301, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)302:
        	global::ProtoBuf.ProtoWriter.WriteInt32(302, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)303:
        	global::ProtoBuf.ProtoWriter.WriteInt32(303, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)401:
        	global::ProtoBuf.ProtoWriter.WriteInt32(401, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)402:
        	global::ProtoBuf.ProtoWriter.WriteInt32(402, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)403:
        	global::ProtoBuf.ProtoWriter.WriteInt32(403, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)404:
        	global::ProtoBuf.ProtoWriter.WriteInt32(404, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)800:
        	global::ProtoBuf.ProtoWriter.WriteInt32(800, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)801:
        	global::ProtoBuf.ProtoWriter.WriteInt32(801, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)802:
        	global::ProtoBuf.ProtoWriter.WriteInt32(802, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)803:
        	global::ProtoBuf.ProtoWriter.WriteInt32(803, writeTo);
        	break;
        case (global::Com.NordeVo.Calls.Dto.MessageType)901:
        	global::ProtoBuf.ProtoWriter.WriteInt32(901, writeTo);
        	break;
        }
    }
}
