/*
 * Serializes chat messages to and from the protobuf wire format on a protobuf-net TypeModel, along
 * with their MessageType enum and a key/value LabelValue pair. Each Write method emits fields in
 * ascending field-number order through a ProtoWriter. Most fields are omitted when null, zero or
 * false, but timestamp and message_type are always written. Each Read method loops over field
 * headers until the reader reports none left, creates the target object on demand, and skips
 * unrecognised fields. Nested Wallet and GeoCoord values go through the matching Write/Read
 * overloads inside a StartSubItem/EndSubItem pair, which frames them as length-delimited fields.
 */
using System;
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Converts a raw varint into a MessageType by whitelisting each accepted number; the
		/// incoming obj value plays no part in the result. Zero is not in the list, so a message
		/// whose type field was encoded as 0 is rejected rather than mapped to the enum default.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.MessageType Read(global::Com.NordeVo.Calls.Dto.MessageType obj, global::ProtoBuf.ProtoReader source)
		{
			global::Com.NordeVo.Calls.Dto.MessageType newObj = default(global::Com.NordeVo.Calls.Dto.MessageType);
			// The wire value is read as a signed 32-bit varint, matching the WriteInt32 calls used
			// when writing this enum.
			int value = source.ReadInt32();
			switch (value)
			{
				case 1:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)1;
					break;
				case 2:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)2;
					break;
				case 101:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)101;
					break;
				case 102:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)102;
					break;
				case 103:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)103;
					break;
				case 104:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)104;
					break;
				case 105:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)105;
					break;
				case 106:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)106;
					break;
				case 107:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)107;
					break;
				case 108:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)108;
					break;
				case 109:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)109;
					break;
				case 110:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)110;
					break;
				case 111:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)111;
					break;
				case 112:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)112;
					break;
				case 113:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)113;
					break;
				case 201:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)201;
					break;
				case 202:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)202;
					break;
				case 203:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)203;
					break;
				case 204:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)204;
					break;
				case 205:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)205;
					break;
				case 206:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)206;
					break;
				case 207:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)207;
					break;
				case 208:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)208;
					break;
				case 301:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)301;
					break;
				case 302:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)302;
					break;
				case 303:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)303;
					break;
				case 401:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)401;
					break;
				case 402:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)402;
					break;
				case 403:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)403;
					break;
				case 404:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)404;
					break;
				case 800:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)800;
					break;
				case 801:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)801;
					break;
				case 802:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)802;
					break;
				case 803:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)803;
					break;
				case 901:
					newObj = (global::Com.NordeVo.Calls.Dto.MessageType)901;
					break;
				// Any number outside the list, for example 3 or 500, is handed to
				// ThrowEnumException with the enum type and the raw value. Adding a new
				// MessageType member therefore requires a case here and a matching case in the
				// ChatMessage writer.
				default:
					source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.MessageType), value);
					break;
			}
			return newObj;
		}
		/// <summary>
		/// Writes one ChatMessage body without its own length prefix; the caller supplies the outer
		/// framing. Field numbers 7 and 8 are never emitted.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.ChatMessage obj, ProtoWriter dest)
		{
			// Only the exact ChatMessage type is accepted, because this writer knows only
			// ChatMessage's own fields; a derived instance would silently lose its extra data, so
			// it is rejected instead.
			if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.ChatMessage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.ChatMessage), obj.GetType());
			// Field 1 has no default check, so the timestamp is always on the wire, even when it
			// is 0.
			global::System.Int64 val_timestamp = obj.timestamp;
			ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt64(val_timestamp, dest);
			global::Com.NordeVo.Calls.Dto.MessageType val_message_type = obj.message_type;
			// The header for field 2 is written before the switch, so message_type is always
			// present. A value that reaches the default case fails after the header is already in
			// the output.
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			// Each case writes back the same number the reader accepts, so the write and read
			// lists must stay identical for a round trip to succeed.
			switch (val_message_type)
			{
				case (global::Com.NordeVo.Calls.Dto.MessageType)1:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)2:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)101:
					ProtoWriter.WriteInt32(101, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)102:
					ProtoWriter.WriteInt32(102, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)103:
					ProtoWriter.WriteInt32(103, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)104:
					ProtoWriter.WriteInt32(104, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)105:
					ProtoWriter.WriteInt32(105, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)106:
					ProtoWriter.WriteInt32(106, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)107:
					ProtoWriter.WriteInt32(107, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)108:
					ProtoWriter.WriteInt32(108, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)109:
					ProtoWriter.WriteInt32(109, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)110:
					ProtoWriter.WriteInt32(110, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)111:
					ProtoWriter.WriteInt32(111, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)112:
					ProtoWriter.WriteInt32(112, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)113:
					ProtoWriter.WriteInt32(113, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)201:
					ProtoWriter.WriteInt32(201, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)202:
					ProtoWriter.WriteInt32(202, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)203:
					ProtoWriter.WriteInt32(203, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)204:
					ProtoWriter.WriteInt32(204, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)205:
					ProtoWriter.WriteInt32(205, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)206:
					ProtoWriter.WriteInt32(206, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)207:
					ProtoWriter.WriteInt32(207, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)208:
					ProtoWriter.WriteInt32(208, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)301:
					ProtoWriter.WriteInt32(301, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)302:
					ProtoWriter.WriteInt32(302, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)303:
					ProtoWriter.WriteInt32(303, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)401:
					ProtoWriter.WriteInt32(401, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)402:
					ProtoWriter.WriteInt32(402, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)403:
					ProtoWriter.WriteInt32(403, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)404:
					ProtoWriter.WriteInt32(404, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)800:
					ProtoWriter.WriteInt32(800, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)801:
					ProtoWriter.WriteInt32(801, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)802:
					ProtoWriter.WriteInt32(802, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)803:
					ProtoWriter.WriteInt32(803, dest);
					break;
				case (global::Com.NordeVo.Calls.Dto.MessageType)901:
					ProtoWriter.WriteInt32(901, dest);
					break;
				// An unlisted value, including the enum default 0 on a freshly constructed
				// ChatMessage, throws here. A message_type must therefore be set before writing.
				default:
					ProtoWriter.ThrowEnumException(dest, val_message_type);
					break;
			}
			// Strings are skipped only when null. An empty string is still written as a
			// zero-length field and reads back as empty, not null.
			global::System.String val_author_name = obj.author_name;
			if (val_author_name != null)
			{
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_author_name, dest);
			}
			global::System.String val_author_id = obj.author_id;
			if (val_author_id != null)
			{
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_author_id, dest);
			}
			global::System.String val_message = obj.message;
			if (val_message != null)
			{
				ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_message, dest);
			}
			// Numeric fields equal to 0 are left out. The reader then keeps whatever the target
			// object already holds, which is 0 for a new object.
			global::System.Int64 val_sector_id = obj.sector_id;
			if (val_sector_id != default(global::System.Int64))
			{
				ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt64(val_sector_id, dest);
			}
			// The field number jumps from 6 to 9 here. Any peer sending 7 or 8 lands in the
			// reader's SkipField branch.
			global::System.String val_faction_tag = obj.faction_tag;
			if (val_faction_tag != null)
			{
				ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_faction_tag, dest);
			}
			global::System.Int32 val_grade_index = obj.grade_index;
			if (val_grade_index != default(global::System.Int32))
			{
				ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(val_grade_index, dest);
			}
			global::System.String val_invited_user_id = obj.invited_user_id;
			if (val_invited_user_id != null)
			{
				ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_invited_user_id, dest);
			}
			global::System.Int64 val_uuid = obj.uuid;
			if (val_uuid != default(global::System.Int64))
			{
				ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt64(val_uuid, dest);
			}
			// A nested Wallet is written as a length-delimited field (WireType.String).
			// StartSubItem opens the frame, the Wallet overload writes its body, and EndSubItem
			// closes it with the body's length. These three calls must stay in this order and be
			// paired.
			global::Com.NordeVo.Calls.Dto.Wallet val_reward = obj.reward;
			if (val_reward != null)
			{
				ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken writeToken = ProtoWriter.StartSubItem(val_reward, dest);
				Write(val_reward, dest);
				ProtoWriter.EndSubItem(writeToken, dest);
			}
			global::System.Int64 val_fight_uuid = obj.fight_uuid;
			if (val_fight_uuid != default(global::System.Int64))
			{
				ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt64(val_fight_uuid, dest);
			}
			// Booleans are written only when true, so false and absent decode to the same value.
			global::System.Boolean val_is_not_reportable = obj.is_not_reportable;
			if (val_is_not_reportable == true)
			{
				ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteBoolean(val_is_not_reportable, dest);
			}
			global::System.Int32 val_faction_blazon_id = obj.faction_blazon_id;
			if (val_faction_blazon_id != default(global::System.Int32))
			{
				ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(val_faction_blazon_id, dest);
			}
			// The GeoCoord sub-message uses the same StartSubItem/Write/EndSubItem framing as the
			// reward field, here under field 17.
			global::Com.NordeVo.Calls.Dto.GeoCoord val_geo_coord = obj.geo_coord;
			if (val_geo_coord != null)
			{
				ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken writeToken = ProtoWriter.StartSubItem(val_geo_coord, dest);
				Write(val_geo_coord, dest);
				ProtoWriter.EndSubItem(writeToken, dest);
			}
			global::System.Boolean val_has_faction_vehicle = obj.has_faction_vehicle;
			if (val_has_faction_vehicle == true)
			{
				ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteBoolean(val_has_faction_vehicle, dest);
			}
		}
		/// <summary>
		/// Reads ChatMessage fields until ReadFieldHeader returns 0 at the end of the message or
		/// sub-item. A non-null obj is merged into rather than replaced. Each scalar field simply
		/// overwrites the previous value, so if field 5 arrives twice, for example "a" then "b",
		/// message ends as "b".
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.ChatMessage Read(global::Com.NordeVo.Calls.Dto.ChatMessage obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					// The object is created lazily on the first field seen and registered with the
					// reader through NoteObject. Every branch repeats this check because any field
					// can arrive first.
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.timestamp = source.ReadInt64();
					continue;
				case 2:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					// The nested enum Read parses the varint itself and rejects unknown numbers;
					// the current message_type value passed in does not affect the outcome.
					obj.message_type = Read(obj.message_type, source);
					continue;
				case 3:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					global::System.String val_author_name = source.ReadString();
					// The field is assigned only when the reader returns a non-null string, so an
					// existing value is otherwise kept.
					if (val_author_name != null) obj.author_name = val_author_name;
					continue;
				case 4:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					global::System.String val_author_id = source.ReadString();
					if (val_author_id != null) obj.author_id = val_author_id;
					continue;
				case 5:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					global::System.String val_message = source.ReadString();
					if (val_message != null) obj.message = val_message;
					continue;
				case 6:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.sector_id = source.ReadInt64();
					continue;
				case 9:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					global::System.String val_faction_tag = source.ReadString();
					if (val_faction_tag != null) obj.faction_tag = val_faction_tag;
					continue;
				case 10:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.grade_index = source.ReadInt32();
					continue;
				case 11:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					global::System.String val_invited_user_id = source.ReadString();
					if (val_invited_user_id != null) obj.invited_user_id = val_invited_user_id;
					continue;
				case 12:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.uuid = source.ReadInt64();
					continue;
				case 13:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					// StartSubItem reads the length prefix and limits the reader to the nested
					// bytes. Read then fills the existing reward, or a new Wallet, from those
					// bytes, and EndSubItem moves back to the enclosing message. Calling
					// EndSubItem with the token from its own StartSubItem keeps the outer position
					// correct.
					var sub = ProtoReader.StartSubItem(source);
					var readObj = Read(obj.reward, source);
					ProtoReader.EndSubItem(sub, source);
					// The existing reward is replaced only when the nested read returns an object.
					if (readObj != null) obj.reward = readObj;
					continue;
				case 14:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.fight_uuid = source.ReadInt64();
					continue;
				case 15:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.is_not_reportable = source.ReadBoolean();
					continue;
				case 16:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.faction_blazon_id = source.ReadInt32();
					continue;
				case 17:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					// The geo_coord field is read with the same sub-item bracket as reward, with
					// its own token so the two frames never mix.
					var geoSub = ProtoReader.StartSubItem(source);
					var readGeo = Read(obj.geo_coord, source);
					ProtoReader.EndSubItem(geoSub, source);
					if (readGeo != null) obj.geo_coord = readGeo;
					continue;
				case 18:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					obj.has_faction_vehicle = source.ReadBoolean();
					continue;
				// Unknown field numbers, such as 7, 8 or anything above 18, still create the
				// object and are then skipped according to their wire type, so newer senders do
				// not break this reader.
				default:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
					source.SkipField();
					continue;
			}
			// Input with no fields at all still yields a new ChatMessage instead of null. Its
			// timestamp is 0 and its message_type is the enum default 0.
			if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.ChatMessage(), source);
			return obj;
		}
		/// <summary>
		/// Writes a LabelValue as two optional string fields; a null key or value simply omits that
		/// field.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.LabelValue obj, ProtoWriter dest)
		{
			// As with ChatMessage, only the exact LabelValue type is accepted so that no subclass
			// data is dropped without notice.
			if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.LabelValue)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LabelValue), obj.GetType());
			global::System.String val_key = obj.key;
			if (val_key != null)
			{
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_key, dest);
			}
			global::System.String val_value = obj.value;
			if (val_value != null)
			{
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(val_value, dest);
			}
		}
		/// <summary>
		/// Reads LabelValue fields with the same loop as the ChatMessage reader. A repeated key or
		/// value keeps the last non-null string, and unknown fields are skipped.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.LabelValue Read(global::Com.NordeVo.Calls.Dto.LabelValue obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LabelValue(), source);
					global::System.String val_key = source.ReadString();
					if (val_key != null) obj.key = val_key;
					continue;
				case 2:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LabelValue(), source);
					global::System.String val_value = source.ReadString();
					if (val_value != null) obj.value = val_value;
					continue;
				default:
					if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LabelValue(), source);
					source.SkipField();
					continue;
			}
			// An empty LabelValue payload still produces an instance whose key and value stay
			// null, unless an existing obj was passed in.
			if (obj == null) ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LabelValue(), source);
			return obj;
		}
}
