/*
 * Hand-written protobuf-net read and write logic for call and device DTOs, as part of a
 * ProtoSerializer type model. Each message Read pulls field headers from a ProtoReader until it
 * gets 0, creates the target object on first use, registers it with NoteObject, dispatches on the
 * field number and skips unknown fields, so an empty message still yields an instance. The message
 * Write methods check the exact runtime type, then emit fields in ascending number order. They
 * leave out null strings, false flags and a zero timestamp, but always write enum fields and
 * build_number. Nested messages sit between StartSubItem/EndSubItem pairs, and enum values outside
 * the mapped cases fail in both directions.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
   public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
    {
    /// <summary>
    /// Rebuilds a KinesisCallWrapper: fields 1 and 2 are nested messages, 3 is a 64-bit timestamp,
    /// 4 is a string, and any other field is skipped. A field that appears twice is applied twice,
    /// so for the scalar fields the last value wins.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.KinesisCallWrapper Read(global::Com.NordeVo.Calls.Dto.KinesisCallWrapper? obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader gives 0 at the end of the current message or sub-item, which ends the
        // loop; positive values are field numbers.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            
			if (num == 1)
			{
				// The instance is created only when the first field arrives, and NoteObject
				// registers it with the reader right after construction, before any nested content
				// is read.
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
					ProtoReader.NoteObject(obj,source);
				}
				// The current value is passed into the nested Read and replaced only if that call
				// returns non-null, so a null result keeps what was already there.
				var val = obj.callQuery;
				// StartSubItem opens the length-delimited nested message and returns a token that
				// EndSubItem needs to close it; the nested Read must run between the two so its
				// header loop stops at the sub-item's end.
				var prop = ProtoReader.StartSubItem(source);
				var callq = Read(val,source);
				ProtoReader.EndSubItem(prop,source);
				
				if (callq is not null)
                    obj.callQuery = callq!;
                // Returning to the header loop here keeps known fields out of the skip block
                // below.
                continue;
			}
			if (num == 2)
            {
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
					ProtoReader.NoteObject(obj,source);
				}
				var val = obj.callResponse;
				var prop = ProtoReader.StartSubItem(source);
				var callr = Read(val,source);
				ProtoReader.EndSubItem(prop,source);
				
				if (callr is not null)
                    obj.callResponse = callr!;
                continue;
            }
            if (num == 3)
            {
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
					ProtoReader.NoteObject(obj,source);
				}
				// A repeated field 3 simply overwrites the earlier timestamp.
				var val = source.ReadInt64();
				obj.callTimestamp=val;
				continue;
            }
			if(num==4)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				// A null string leaves any earlier env value in place.
				if (val is not null)
                    obj.env = val!;
				continue;
			}
			{
				// Fallthrough for unrecognised field numbers: the object is still created so the
				// result is never null, and SkipField consumes the field's payload so the next
				// header read stays aligned.
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
					ProtoReader.NoteObject(obj,source);
				}
				source.SkipField();
			}
        }

        // Reached when the caller passed null and no field arrived, for example a zero-length
        // sub-item; the caller still gets a new instance.
        if (obj is null)
        {
            obj = new global::Com.NordeVo.Calls.Dto.KinesisCallWrapper();
            ProtoReader.NoteObject(obj,source);
        }
				
				return obj;
    }
/// <summary>
/// Serializes an Inject as fields 1 to 15 in ascending order, which is the numbering the Inject
/// Read below expects.
/// </summary>
private static void Write(global::Com.NordeVo.Calls.Dto.Inject obj,ProtoBuf.ProtoWriter dest)
    {
        // Only the exact Inject type is accepted; a derived instance is rejected through
        // ThrowUnexpectedSubtype rather than written as its base.
        if (((object)(obj)).GetType()!=typeof(global::Com.NordeVo.Calls.Dto.Inject))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Inject), ((object)(obj)).GetType());
		}
		
		// All members are copied into locals once, before any output is produced.
		string installId = obj.install_id;

		string appVersion = obj.app_version;

		string deviceModel = obj.device_model;

		string lang = obj.lang;

		global::Com.NordeVo.Calls.Dto.Platform platform=obj.platform;

		string country = obj.country;

		string signature = obj.signature;

		int buildNumber = obj.build_number;

		global::Com.NordeVo.Calls.Dto.GeoCoord geoloc = obj.geoloc;

		long timestamp = obj.timestamp;

		bool hasEnabledNotifs = obj.has_enabled_notifs;

		string deviceToken = obj.device_token;

		bool showMeToOthersPlayers = obj.show_me_to_others_players;

		string osVersion = obj.os_version;

		string bundleId = obj.bundle_id;

		
		// Strings are emitted only when non-null, so a null install_id produces no field 1 and the
		// reader leaves that property as the new object has it.
		if (installId!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(installId,dest);
		}

		if (appVersion!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(appVersion,dest);
		}

		if (deviceModel!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(deviceModel,dest);
		}

		if (lang!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(lang,dest);
		}

		// The platform header is always written, so every Inject must carry a mapped Platform
		// value. Platform 3 writes field 5 with varint 3, while the enum's zero value or 6 reaches
		// ThrowEnumException after the header is already in the output.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5,global::ProtoBuf.WireType.Variant, dest);
		switch(platform)
		{
			case (global::Com.NordeVo.Calls.Dto.Platform)1:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.Platform)2:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.Platform)3:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.Platform)4:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.Platform)5:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			default:
				{
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, platform);
					break;
				}
		}

		
		if (country!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(country,dest);
		}

		if (signature!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(signature,dest);
		}

		// build_number has no default check, so 0 is still written as field 8.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(8,global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(buildNumber, dest);

		// geoloc is framed as a nested message only when it differs from its default; the token
		// from StartSubItem must be handed to EndSubItem after the nested Write finishes.
		if (geoloc!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9,global::ProtoBuf.WireType.String, dest);
			var valueToken= global::ProtoBuf.ProtoWriter.StartSubItem(geoloc, dest);
			Write(geoloc,dest);
			ProtoBuf.ProtoWriter.EndSubItem(valueToken,dest);
		}

		
		// A zero timestamp is omitted, so field 10 does not appear on the wire at all.
		if (timestamp!=0L)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10,global::ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(timestamp,dest);
		}

		// Flags are written only when true; false leaves field 11 out, and the same rule applies
		// to field 13 below.
		if (hasEnabledNotifs!=default)
		{
			
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11,global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(hasEnabledNotifs, dest);
		}

		if (deviceToken!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(12,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(deviceToken,dest);
		}

		if (showMeToOthersPlayers!=default)
		{
			
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(13,global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(showMeToOthersPlayers, dest);
		}

		if (osVersion!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(14,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(osVersion,dest);
		}

		if (bundleId!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(15,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(bundleId,dest);
		}
    }private static global::Com.NordeVo.Calls.Dto.Inject Read(global::Com.NordeVo.Calls.Dto.Inject? obj, ProtoBuf.ProtoReader source)
    {
        // Reads an Inject with the same field numbers the Write above uses: string fields ignore
        // null reads, scalar fields overwrite, and field 9 delegates to the nested overload.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            
			if (num == 1)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.install_id = val!;
				continue;
			}
			if (num == 2)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.app_version = val!;
				continue;
			}
			if (num == 3)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.device_model = val!;
				continue;
			}
			if (num == 4)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.lang = val!;
				continue;
			}

			if (num == 5)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
					// The wire value is mapped back to Platform only for 1 to 5; any other number,
					// including 0, goes to ThrowEnumException instead of being cast.
					var val = source.ReadInt32();
					switch(val)
					{
						case 1:
							obj.platform=(global::Com.NordeVo.Calls.Dto.Platform)1;
							break;
						case 2:
							obj.platform=(global::Com.NordeVo.Calls.Dto.Platform)2;
							break;
						case 3:
							obj.platform=(global::Com.NordeVo.Calls.Dto.Platform)3;
							break;
						case 4:
							obj.platform=(global::Com.NordeVo.Calls.Dto.Platform)4;
							break;
						case 5:
							obj.platform=(global::Com.NordeVo.Calls.Dto.Platform)5;
							break;
						default:
							{
								source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.Platform), val);
								break;
							}
					}
				continue;
			}
			if(num==6)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.country = val!;
				continue;
			}
			if (num == 7)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.signature = val!;
				continue;
			}

			if(num==8)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadInt32();
                obj.build_number=val;
				continue;
			}

			if (num == 9)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				// Same rule as the wrapper's nested fields: the existing geoloc goes in and is
				// replaced only by a non-null result.
				var val = obj.geoloc;
				var prop3 = ProtoReader.StartSubItem(source);
				var geol = Read(val,source);
				ProtoReader.EndSubItem(prop3,source);
				
				if (geol is not null)
                    obj.geoloc = geol!;
				continue;
			}

			if (num == 10)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadInt64();
				obj.timestamp=val;
				continue;
			}

			if (num == 11)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
					// Booleans are assigned directly; since the Write above drops false, a missing
					// field 11 is how false normally arrives.
					var val = source.ReadBoolean();
                    obj.has_enabled_notifs = val;
				continue;
			}

			if (num == 12)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.device_token = val!;
				continue;
			}

			if (num == 13)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadBoolean();
					
                    obj.show_me_to_others_players = val;
				continue;
			}

			if (num == 14)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.os_version = val!;
				continue;
			}

			if (num == 15)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.bundle_id = val!;
				continue;
			}
			{
				// Unknown fields are skipped after making sure the instance exists, so extra
				// fields from a newer sender do not break the read.
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Inject();
					ProtoReader.NoteObject(obj,source);
				}
				source.SkipField();
			}
        }

        // An empty Inject message still comes back as a new instance rather than null.
        if (obj is null)
        {
            obj = new global::Com.NordeVo.Calls.Dto.Inject();
            ProtoReader.NoteObject(obj,source);
        }
				
				return obj;
    }
/// <summary>
/// Writes a bare SocialIdType as its own field 1 varint; a value other than 1, 2 or 3 fails after
/// the header has been written.
/// </summary>
private static void Write(global::Com.NordeVo.Calls.Dto.SocialIdType obj, ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1,global::ProtoBuf.WireType.Variant, dest);
		switch(obj)
		{
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)1:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)2:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)3:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			default:
				{
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
					break;
				}
		}

    }

    /// <summary>
    /// Reads one Int32 with no header loop, so the reader must already be positioned on the value.
    /// 2 maps to SocialIdType 2, while 4 or 0 goes to ThrowEnumException.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.SocialIdType Read(global::Com.NordeVo.Calls.Dto.SocialIdType obj, ProtoBuf.ProtoReader source)
    {
        var token=
			 source.ReadInt32();
			switch(token)
			{
				case 1:
					return (global::Com.NordeVo.Calls.Dto.SocialIdType)1;
				case 2:
					return (global::Com.NordeVo.Calls.Dto.SocialIdType)2;
				case 3:
					return (global::Com.NordeVo.Calls.Dto.SocialIdType)3;
				default:
					{
						source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.SocialIdType), token);
						return default;
					}
			}
    }private static void Write(global::Com.NordeVo.Calls.Dto.SocialId obj,ProtoBuf.ProtoWriter dest)
    {
        // Same exact-type check as for Inject.
        if (((object)(obj)).GetType()!=typeof(global::Com.NordeVo.Calls.Dto.SocialId))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SocialId), ((object)(obj)).GetType());
		}
		
		string socialValue = obj.value;

		global::Com.NordeVo.Calls.Dto.SocialIdType socialIdType=obj.type;

		
		// value is optional on the wire, but type (field 2) is always written, so a SocialId whose
		// type is not 1, 2 or 3 cannot be serialized.
		if (socialValue!=default)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1,global::ProtoBuf.WireType.String, dest);
			ProtoBuf.ProtoWriter.WriteString(socialValue,dest);
		}

		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2,global::ProtoBuf.WireType.Variant, dest);
		switch(socialIdType)
		{
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)1:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)2:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case (global::Com.NordeVo.Calls.Dto.SocialIdType)3:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			default:
				{
					global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, socialIdType);
					break;
				}
		}
    }private static global::Com.NordeVo.Calls.Dto.SocialId Read(global::Com.NordeVo.Calls.Dto.SocialId? obj, ProtoBuf.ProtoReader source)
    {
        // Field 1 becomes the value string and field 2 the type, mapped only for 1 to 3; other
        // fields are skipped.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            
			if (num == 1)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.SocialId();
					ProtoReader.NoteObject(obj,source);
				}
				var val = source.ReadString();
				if (val is not null)
                    obj.value = val!;
				continue;
			}

			if (num == 2)
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.SocialId();
					ProtoReader.NoteObject(obj,source);
				}
					var val = source.ReadInt32();
					switch(val)
					{
						case 1:
							obj.type=(global::Com.NordeVo.Calls.Dto.SocialIdType)1;
							break;
						case 2:
							obj.type=(global::Com.NordeVo.Calls.Dto.SocialIdType)2;
							break;
						case 3:
							obj.type=(global::Com.NordeVo.Calls.Dto.SocialIdType)3;
							break;
						default:
							{
								source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.SocialIdType), val);
								break;
							}
					}
				continue;
			}
			{
				if (obj is null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.SocialId();
					ProtoReader.NoteObject(obj,source);
				}
				source.SkipField();
			}
        }

        // Empty input with no instance passed in still yields a new SocialId.
        if (obj is null)
        {
            obj = new global::Com.NordeVo.Calls.Dto.SocialId();
            ProtoReader.NoteObject(obj,source);
        }
				
				return obj;
    }
    }

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
