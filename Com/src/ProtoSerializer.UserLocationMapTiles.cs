/*
 * Serializes and deserializes the location and map-tile DTOs by hand against protobuf-net's
 * ProtoWriter and ProtoReader, with one Write and one Read overload per type. Write emits each
 * field as a header followed by its value; nested messages are wrapped between StartSubItem and
 * EndSubItem so they are length-prefixed, and the overload for the nested type writes their
 * contents. Read loops over field headers until ReadFieldHeader returns 0. It creates the target
 * object lazily on its first field, merges repeated fields into any existing list, and skips
 * unrecognized field numbers. Territory reaches PlayerGlobalTerritoryInfo, and MapTilesDb reaches
 * MapTileFile, through these nested calls.
 */
using Com.NordeVo.Calls.Dto;
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Writes a UserLocationData as fields 1 to 7, omitting each field that holds its default: null
	/// positions, false flags, a zero count and zero-valued enums. A UserLocationData whose fields
	/// are all default therefore writes zero bytes.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserLocationData a, global::ProtoBuf.ProtoWriter b)
	{
		// Only the exact type is handled; a derived class is rejected through
		// ThrowUnexpectedSubtype, because this writer knows only the members declared here.
		if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.UserLocationData))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserLocationData), a.GetType());
		}
		Com.NordeVo.Calls.Dto.GeoCoord geoCoord = a.last_known_position;
		if (geoCoord != null)
		{
			// StartSubItem and EndSubItem bracket the nested GeoCoord so that it is written as a
			// length-prefixed sub-message; each token must be passed to its matching EndSubItem.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(geoCoord, b);
			Write(geoCoord, b);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
		}
		Com.NordeVo.Calls.Dto.LocationState num = a.last_known_location_state;
		// Zero is omitted. The chain below writes values 1 to 6 as the same integers. For example,
		// a state of 4 writes tag 0x10 (field 2, varint) followed by 0x04, while a state of 7
		// reaches ThrowEnumException.
		if (num != default(Com.NordeVo.Calls.Dto.LocationState))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
			Com.NordeVo.Calls.Dto.LocationState num2 = num;
			if (num2 == (Com.NordeVo.Calls.Dto.LocationState)1)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
			}
			else if (num2 == (Com.NordeVo.Calls.Dto.LocationState)2)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
			}
			else if (num2 == (Com.NordeVo.Calls.Dto.LocationState)3)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
			}
			else if (num2 == (Com.NordeVo.Calls.Dto.LocationState)4)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(4, b);
			}
			else if (num2 == (Com.NordeVo.Calls.Dto.LocationState)5)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(5, b);
			}
			else if (num2 == (Com.NordeVo.Calls.Dto.LocationState)6)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(6, b);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(b, num);
			}
		}
		Com.NordeVo.Calls.Dto.LocationMode num3 = a.last_known_location_mode;
		// Same pattern for the mode: zero is omitted, and values 1 to 3 are written unchanged
		// after tag 0x18 (field 3, varint). Any other value is rejected.
		if (num3 != default(Com.NordeVo.Calls.Dto.LocationMode))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
			Com.NordeVo.Calls.Dto.LocationMode num4 = num3;
			if (num4 == (Com.NordeVo.Calls.Dto.LocationMode)1)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(1, b);
			}
			else if (num4 == (Com.NordeVo.Calls.Dto.LocationMode)2)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(2, b);
			}
			else if (num4 == (Com.NordeVo.Calls.Dto.LocationMode)3)
			{
				global::ProtoBuf.ProtoWriter.WriteInt32(3, b);
			}
			else
			{
				global::ProtoBuf.ProtoWriter.ThrowEnumException(b, num3);
			}
		}
		bool flag = a.need_auto_mode_on_enable;
		// Booleans are written only when true; a false value is left to the default of the
		// instance the reader creates.
		if (flag)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
			global::ProtoBuf.ProtoWriter.WriteBoolean(flag, b);
		}
		int num5 = a.geoloc_disable_count;
		// A zero count is omitted; a negative count is written as a plain varint and takes ten
		// bytes.
		if (num5 != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
			global::ProtoBuf.ProtoWriter.WriteInt32(num5, b);
		}
		bool flag2 = a.is_postion_locked;
		if (flag2)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
			global::ProtoBuf.ProtoWriter.WriteBoolean(flag2, b);
		}
		// The locked position is written as field 7 in the same way as field 1.
		Com.NordeVo.Calls.Dto.GeoCoord geoCoord2 = a.last_locked_postion;
		if (geoCoord2 != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, b);
			global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(geoCoord2, b);
			Write(geoCoord2, b);
			global::ProtoBuf.ProtoWriter.EndSubItem(token2, b);
		}
	}
	/// <summary>
	/// Rebuilds a UserLocationData from the reader, merging into a if it is non-null and otherwise
	/// creating an instance on the first field. It always returns a non-null instance, even for an
	/// empty message.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserLocationData Read(Com.NordeVo.Calls.Dto.UserLocationData a, global::ProtoBuf.ProtoReader b)
	{
		// These locals hold the decoded enum values. A wire value outside the listed range goes to
		// ThrowEnumException instead of being converted.
		Com.NordeVo.Calls.Dto.LocationState num = default(Com.NordeVo.Calls.Dto.LocationState);
		Com.NordeVo.Calls.Dto.LocationMode num2 = default(Com.NordeVo.Calls.Dto.LocationMode);
		int num3;
		// ReadFieldHeader returns the next field number, or 0 at the end of this message or
		// sub-message, which ends the loop. Fields may arrive in any order, and if a field appears
		// twice the later value wins.
		while ((num3 = b.ReadFieldHeader()) > 0)
		{
			if (1 == num3)
			{
				// The instance is created lazily and registered with the reader through NoteObject
				// before any property is set. Every branch below repeats this step.
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData, b);
					a = userLocationData;
				}
				// The current position is passed to the GeoCoord Read overload. Its result
				// replaces the property only when it is non-null, so a null result leaves the
				// existing value in place.
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord = a.last_known_position;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord2 = Read(geoCoord, b);
				global::ProtoBuf.ProtoReader.EndSubItem(token, b);
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord3 = geoCoord2;
				if (geoCoord3 != null)
				{
					a.last_known_position = geoCoord3;
				}
				continue;
			}
			if (2 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData2 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData2, b);
					a = userLocationData2;
				}
				int num4 = b.ReadInt32();
				// Wire values 1 to 6 map one-to-one onto LocationState; a 0 or any other number on
				// the wire goes to ThrowEnumException.
				if (1 == num4)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)1;
				}
				else if (num4 == 2)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)2;
				}
				else if (num4 == 3)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)3;
				}
				else if (num4 == 4)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)4;
				}
				else if (num4 == 5)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)5;
				}
				else if (num4 == 6)
				{
					num = (Com.NordeVo.Calls.Dto.LocationState)6;
				}
				else
				{
					b.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.LocationState), num4);
				}
				Com.NordeVo.Calls.Dto.LocationState num5 = num;
				a.last_known_location_state = num5;
				continue;
			}

			if (3 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData3 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData3, b);
					a = userLocationData3;
				}
				// Wire values 1 to 3 map onto LocationMode; everything else goes to
				// ThrowEnumException.
				int num6 = b.ReadInt32();
				if (1 == num6)
				{
					num2 = (Com.NordeVo.Calls.Dto.LocationMode)1;
				}
				else if (num6 == 2)
				{
					num2 = (Com.NordeVo.Calls.Dto.LocationMode)2;
				}
				else if (num6 == 3)
				{
					num2 = (Com.NordeVo.Calls.Dto.LocationMode)3;
				}
				else
				{
					b.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.LocationMode), num6);
				}
				Com.NordeVo.Calls.Dto.LocationMode num7 = num2;
				a.last_known_location_mode = num7;
				continue;
			}

			if (4 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData4 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData4, b);
					a = userLocationData4;
				}
				bool num8 = b.ReadBoolean();
				a.need_auto_mode_on_enable = num8;
				continue;
			}

			if (5 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData5 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData5, b);
					a = userLocationData5;
				}
				int num9 = b.ReadInt32();
				a.geoloc_disable_count = num9;
				continue;
			}

			if (6 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData6 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData6, b);
					a = userLocationData6;
				}
				bool num10 = b.ReadBoolean();
				a.is_postion_locked = num10;
				continue;
			}
			if (7 == num3)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.UserLocationData userLocationData7 = new Com.NordeVo.Calls.Dto.UserLocationData();
					global::ProtoBuf.ProtoReader.NoteObject(userLocationData7, b);
					a = userLocationData7;
				}
				// Merged like field 1: the existing locked position is passed in, and it is
				// replaced only by a non-null result.
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord4 = a.last_locked_postion;
				global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(b);
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord5 = Read(geoCoord4, b);
				global::ProtoBuf.ProtoReader.EndSubItem(token2, b);
				Com.NordeVo.Calls.Dto.GeoCoord geoCoord6 = geoCoord5;
				if (geoCoord6 != null)
				{
					a.last_locked_postion = geoCoord6;
				}
				continue;
			}
			// An unknown field number still forces the instance to exist. SkipField then discards
			// that field's payload so that the next ReadFieldHeader starts at a real header.
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserLocationData userLocationData8 = new Com.NordeVo.Calls.Dto.UserLocationData();
				global::ProtoBuf.ProtoReader.NoteObject(userLocationData8, b);
				a = userLocationData8;
			}
			b.SkipField();
		}
		// This is reached with a still null only when the message had no fields at all, such as a
		// zero-length sub-message; an empty instance is returned instead of null.
		if (a == null)
		{
			Com.NordeVo.Calls.Dto.UserLocationData userLocationData9 = new Com.NordeVo.Calls.Dto.UserLocationData();
			global::ProtoBuf.ProtoReader.NoteObject(userLocationData9, b);
			a = userLocationData9;
		}
		return a;
	}
	/// <summary>
	/// Writes a MapTilesDb: one field-1 sub-message per tile in list order, then size
	/// unconditionally, then version only when non-zero. For example, tiles [t1, t2] with size 0
	/// and version 0 write two field-1 entries and a field-2 varint 0, with no field 3.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.MapTilesDb a, global::ProtoBuf.ProtoWriter b)
	{
		if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.MapTilesDb))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.MapTilesDb), a.GetType());
		}
		List<Com.NordeVo.Calls.Dto.MapTileFile> tiles = a.tiles;
		// A null list and an empty list both write nothing for field 1.
		if (tiles != null)
		{
			List<Com.NordeVo.Calls.Dto.MapTileFile> list = tiles;
			using (List<Com.NordeVo.Calls.Dto.MapTileFile>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Com.NordeVo.Calls.Dto.MapTileFile current = enumerator.Current;
					// Each element becomes its own field-1 entry, so the reader sees field 1
					// repeated once per tile.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, b);
					Write(current, b);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
				}
			}
		}
		int size = a.size;
		// Size is written even when zero, unlike version below.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(size, b);
		int num = a.version;
		if (num != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
			global::ProtoBuf.ProtoWriter.WriteInt32(num, b);
		}
	}
	/// <summary>
	/// Rebuilds a MapTilesDb. Tiles read into an existing list are appended to it rather than
	/// replacing it.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.MapTilesDb Read(Com.NordeVo.Calls.Dto.MapTilesDb a, global::ProtoBuf.ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (1 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.MapTilesDb mapTilesDb = new Com.NordeVo.Calls.Dto.MapTilesDb();
					global::ProtoBuf.ProtoReader.NoteObject(mapTilesDb, b);
					a = mapTilesDb;
				}
				// item becomes the list to fill, and list keeps the original reference; if the
				// property already held a list, entries are added to it in place.
				List<Com.NordeVo.Calls.Dto.MapTileFile> item = a.tiles;
				List<Com.NordeVo.Calls.Dto.MapTileFile> list = item;
				if (item == null)
				{
					item = new List<Com.NordeVo.Calls.Dto.MapTileFile>();
				}
				// FieldNumber is the current field, 1. TryReadFieldHeader consumes the next header
				// only if it carries that same number, so a run of consecutive tile entries is
				// read in one pass. Tiles separated by other fields re-enter this branch and are
				// appended to the same list.
				int fieldNumber = b.FieldNumber;
				do
				{
					List<Com.NordeVo.Calls.Dto.MapTileFile> list2 = item;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					// Each element is read starting from default(MapTileFile), which is null, so
					// the MapTileFile overload creates a fresh instance.
					Com.NordeVo.Calls.Dto.MapTileFile item2 = Read(default(Com.NordeVo.Calls.Dto.MapTileFile), b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					list2.Add(item2);
				}
				while (b.TryReadFieldHeader(fieldNumber));
				// The property is assigned only when a new list was created; an existing list has
				// already been changed in place. With tiles null and three entries on the wire, a
				// new list of 3 is assigned; with tiles holding 2 entries, the same list ends up
				// holding 5.
				List<Com.NordeVo.Calls.Dto.MapTileFile> value = (list == item) ? null : item;
				if (value != null)
				{
					a.tiles = value;
				}
				continue;
			}
			
			if (2 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.MapTilesDb mapTilesDb2 = new Com.NordeVo.Calls.Dto.MapTilesDb();
					global::ProtoBuf.ProtoReader.NoteObject(mapTilesDb2, b);
					a = mapTilesDb2;
				}
				// Size and version are plain varint int32 values, and a later occurrence
				// overwrites an earlier one.
				int num2 = b.ReadInt32();
				a.size = num2;
				continue;
			}
			
			if (3 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.MapTilesDb mapTilesDb3 = new Com.NordeVo.Calls.Dto.MapTilesDb();
					global::ProtoBuf.ProtoReader.NoteObject(mapTilesDb3, b);
					a = mapTilesDb3;
				}
				int num3 = b.ReadInt32();
				a.version = num3;
				continue;
			}

			if (a == null)
			{
				Com.NordeVo.Calls.Dto.MapTilesDb mapTilesDb4 = new Com.NordeVo.Calls.Dto.MapTilesDb();
				global::ProtoBuf.ProtoReader.NoteObject(mapTilesDb4, b);
				a = mapTilesDb4;
			}
			// An unknown field is skipped after the instance exists, as in the other Read
			// overloads.
			b.SkipField();
		}
		// Guarantees a non-null result for an empty message.
		if (a == null)
		{
			Com.NordeVo.Calls.Dto.MapTilesDb mapTilesDb5 = new Com.NordeVo.Calls.Dto.MapTilesDb();
			global::ProtoBuf.ProtoReader.NoteObject(mapTilesDb5, b);
			a = mapTilesDb5;
		}
		return a;
	}
	/// <summary>
	/// Writes a MapTileFile: name as field 1 only when it is non-null (an empty string is still
	/// written), and size as field 2 every time, even when zero.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.MapTileFile a, global::ProtoBuf.ProtoWriter b)
	{
		if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.MapTileFile))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.MapTileFile), a.GetType());
		}
		string name = a.name;
		if (name != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
			global::ProtoBuf.ProtoWriter.WriteString(name, b);
		}
		int size = a.size;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(size, b);
	}
	/// <summary>
	/// Rebuilds a MapTileFile, creating it on the first field; a later name or size overwrites an
	/// earlier one.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.MapTileFile Read(Com.NordeVo.Calls.Dto.MapTileFile a, global::ProtoBuf.ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (1 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.MapTileFile mapTileFile = new Com.NordeVo.Calls.Dto.MapTileFile();
					global::ProtoBuf.ProtoReader.NoteObject(mapTileFile, b);
					a = mapTileFile;
				}
				string text = b.ReadString();
				// The name is replaced only when ReadString gives a non-null string.
				if (text != null)
				{
					a.name = text;
				}
				continue;
			}

			if (2 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.MapTileFile mapTileFile2 = new Com.NordeVo.Calls.Dto.MapTileFile();
					global::ProtoBuf.ProtoReader.NoteObject(mapTileFile2, b);
					a = mapTileFile2;
				}
				int num2 = b.ReadInt32();
				a.size = num2;
				continue;
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.MapTileFile mapTileFile3 = new Com.NordeVo.Calls.Dto.MapTileFile();
				global::ProtoBuf.ProtoReader.NoteObject(mapTileFile3, b);
				a = mapTileFile3;
			}
			b.SkipField();
		}
		// An entry with no fields still yields an instance with a null name and zero size, so
		// MapTilesDb's Read never adds null to its list from this overload.
		if (a == null)
		{
			Com.NordeVo.Calls.Dto.MapTileFile mapTileFile4 = new Com.NordeVo.Calls.Dto.MapTileFile();
			global::ProtoBuf.ProtoReader.NoteObject(mapTileFile4, b);
			a = mapTileFile4;
		}
		return a;
	}
	/// <summary>
	/// Writes a Territory: group_id and index every time, including zeros, then one field-3
	/// sub-message per player, each written by the PlayerGlobalTerritoryInfo overload.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.Territory a, global::ProtoBuf.ProtoWriter b)
	{
		if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.Territory))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.Territory), a.GetType());
		}
		int group_id = a.group_id;
		// For example, group_id 0 and index 5 still write tag 0x08 followed by 0x00, then tag 0x10
		// followed by 0x05.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(group_id, b);
		int index = a.index;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(index, b);
		List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> players_on_territory = a.players_on_territory;
		if (players_on_territory != null)
		{
			List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> list = players_on_territory;
			using (List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo current = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, b);
					Write(current, b);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds a Territory. Players read into an existing list are appended in place, using the
	/// same merge scheme as tiles in MapTilesDb.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.Territory Read(Com.NordeVo.Calls.Dto.Territory a, global::ProtoBuf.ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (1 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.Territory territory = new Com.NordeVo.Calls.Dto.Territory();
					global::ProtoBuf.ProtoReader.NoteObject(territory, b);
					a = territory;
				}
				int num2 = b.ReadInt32();
				a.group_id = num2;
				continue;
			}

			if (2 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.Territory territory2 = new Com.NordeVo.Calls.Dto.Territory();
					global::ProtoBuf.ProtoReader.NoteObject(territory2, b);
					a = territory2;
				}
				int num3 = b.ReadInt32();
				a.index = num3;
				continue;
			}
			if (3 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.Territory territory3 = new Com.NordeVo.Calls.Dto.Territory();
					global::ProtoBuf.ProtoReader.NoteObject(territory3, b);
					a = territory3;
				}
				// Consecutive field-3 entries are read in one do-while pass. A new list is
				// assigned only if the property was null at the start.
				List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> item = a.players_on_territory;
				List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> list = item;
				if (item == null)
				{
					item = new List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo>();
				}
				int fieldNumber = b.FieldNumber;
				do
				{
					List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> list2 = item;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					// Each player is read starting from null, so the nested Read creates a fresh
					// instance.
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo item2 = Read(default(Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo), b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					list2.Add(item2);
				}
				while (b.TryReadFieldHeader(fieldNumber));
				List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> value = (list == item) ? null : item;
				if (value != null)
				{
					a.players_on_territory = value;
				}
				continue;
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.Territory territory4 = new Com.NordeVo.Calls.Dto.Territory();
				global::ProtoBuf.ProtoReader.NoteObject(territory4, b);
				a = territory4;
			}
			b.SkipField();
		}
		// Returns a non-null result even for a message with no fields.
		if (a == null)
		{
			Com.NordeVo.Calls.Dto.Territory territory5 = new Com.NordeVo.Calls.Dto.Territory();
			global::ProtoBuf.ProtoReader.NoteObject(territory5, b);
			a = territory5;
		}
		return a;
	}
	/// <summary>
	/// Writes a PlayerGlobalTerritoryInfo in field order. Only mid and the two lists are
	/// conditional; level, influence_points, inactive and both timestamps are always written. As a
	/// result, an all-default instance still writes five fields of two bytes each, ten bytes in
	/// all.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo a, global::ProtoBuf.ProtoWriter b)
	{
		if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo), a.GetType());
		}
		string mid = a.mid;
		if (mid != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
			global::ProtoBuf.ProtoWriter.WriteString(mid, b);
		}
		int level = a.level;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(level, b);
		int influence_points = a.influence_points;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt32(influence_points, b);
		List<Com.NordeVo.Calls.Dto.TroopInfo> troops = a.troops;
		// Each troop becomes its own field-4 sub-message through the TroopInfo Write overload; a
		// null or empty list writes nothing.
		if (troops != null)
		{
			List<Com.NordeVo.Calls.Dto.TroopInfo> list = troops;
			using (List<Com.NordeVo.Calls.Dto.TroopInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Com.NordeVo.Calls.Dto.TroopInfo current = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(current, b);
					Write(current, b);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, b);
				}
			}
		}
		bool inactive = a.inactive;
		// Inactive is written even when false, as a 0 byte after its tag.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteBoolean(inactive, b);
		long last_action_timestamp = a.last_action_timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
		// Both timestamps are written with WriteInt64 under fields 6 and 7, even when they are
		// zero.
		global::ProtoBuf.ProtoWriter.WriteInt64(last_action_timestamp, b);
		long next_zombie_attack_timestamp = a.next_zombie_attack_timestamp;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b);
		global::ProtoBuf.ProtoWriter.WriteInt64(next_zombie_attack_timestamp, b);
		List<Com.NordeVo.Calls.Dto.ZombieAttackResult> zombie_attacks = a.zombie_attacks;
		if (zombie_attacks != null)
		{
			List<Com.NordeVo.Calls.Dto.ZombieAttackResult> list2 = zombie_attacks;
			using (List<Com.NordeVo.Calls.Dto.ZombieAttackResult>.Enumerator enumerator2 = list2.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					Com.NordeVo.Calls.Dto.ZombieAttackResult current2 = enumerator2.Current;
					// Zombie attacks follow as field 8, after the scalar fields, each written by
					// the ZombieAttackResult overload.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, b);
					global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(current2, b);
					Write(current2, b);
					global::ProtoBuf.ProtoWriter.EndSubItem(token2, b);
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds a PlayerGlobalTerritoryInfo. The two lists, fields 4 and 8, use the append-in-place
	/// merge, and each scalar takes the last value seen.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo Read(Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo a, global::ProtoBuf.ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			if (1 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo, b);
					a = playerGlobalTerritoryInfo;
				}
				string text = b.ReadString();
				if (text != null)
				{
					a.mid = text;
				}
				continue;
			}

			if (2 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo2 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo2, b);
					a = playerGlobalTerritoryInfo2;
				}
				int num2 = b.ReadInt32();
				a.level = num2;
				continue;
			}

			if (3 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo3 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo3, b);
					a = playerGlobalTerritoryInfo3;
				}
				int num3 = b.ReadInt32();
				a.influence_points = num3;
				continue;
			}

			if (4 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo4 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo4, b);
					a = playerGlobalTerritoryInfo4;
				}
				// Uses the same merge as tiles: an existing troop list is extended, and a new one
				// is assigned only when the property was null.
				List<Com.NordeVo.Calls.Dto.TroopInfo> item = a.troops;
				List<Com.NordeVo.Calls.Dto.TroopInfo> list = item;
				if (item == null)
				{
					item = new List<Com.NordeVo.Calls.Dto.TroopInfo>();
				}
				// A run of consecutive field-4 headers is consumed here. If field 4 reappears
				// after another field, this branch runs again and keeps appending.
				int fieldNumber = b.FieldNumber;
				do
				{
					List<Com.NordeVo.Calls.Dto.TroopInfo> list2 = item;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.TroopInfo item2 = Read(default(Com.NordeVo.Calls.Dto.TroopInfo), b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					list2.Add(item2);
				}
				while (b.TryReadFieldHeader(fieldNumber));
				List<Com.NordeVo.Calls.Dto.TroopInfo> value = (list == item) ? null : item;
				if (value != null)
				{
					a.troops = value;
				}
				continue;
			}

			if (5 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo5 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo5, b);
					a = playerGlobalTerritoryInfo5;
				}
				bool inactive = b.ReadBoolean();
				a.inactive = inactive;
				continue;
			}

			if (6 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo6 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo6, b);
					a = playerGlobalTerritoryInfo6;
				}
				// Read as 64-bit, matching the WriteInt64 calls on the write side.
				long last_action_timestamp = b.ReadInt64();
				a.last_action_timestamp = last_action_timestamp;
				continue;
			}

			if (7 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo7 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo7, b);
					a = playerGlobalTerritoryInfo7;
				}
				long next_zombie_attack_timestamp = b.ReadInt64();
				a.next_zombie_attack_timestamp = next_zombie_attack_timestamp;
				continue;
			}

			if (8 == num)
			{
				if (a == null)
				{
					Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo8 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo8, b);
					a = playerGlobalTerritoryInfo8;
				}
				// Field 8 uses the same scheme with its own locals, item3 and list3, so it never
				// touches the troop list.
				List<Com.NordeVo.Calls.Dto.ZombieAttackResult> item3 = a.zombie_attacks;
				List<Com.NordeVo.Calls.Dto.ZombieAttackResult> list3 = item3;
				if (item3 == null)
				{
					item3 = new List<Com.NordeVo.Calls.Dto.ZombieAttackResult>();
				}
				int fieldNumber = b.FieldNumber;
				do
				{
					List<Com.NordeVo.Calls.Dto.ZombieAttackResult> list4 = item3;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.ZombieAttackResult item4 = Read(default(Com.NordeVo.Calls.Dto.ZombieAttackResult), b);
					global::ProtoBuf.ProtoReader.EndSubItem(token, b);
					list4.Add(item4);
				}
				while (b.TryReadFieldHeader(fieldNumber));
				// Assigned only when a new list was built; otherwise the existing list was
				// extended in place.
				List<Com.NordeVo.Calls.Dto.ZombieAttackResult> value = (list3 == item3) ? null : item3;
				if (value != null)
				{
					a.zombie_attacks = value;
				}
				continue;
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo9 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
				global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo9, b);
				a = playerGlobalTerritoryInfo9;
			}
			b.SkipField();
		}
		// Returns a non-null result even for an empty sub-message, so Territory's Read never adds
		// a null player to its list.
		if (a == null)
		{
			Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo playerGlobalTerritoryInfo10 = new Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo();
			global::ProtoBuf.ProtoReader.NoteObject(playerGlobalTerritoryInfo10, b);
			a = playerGlobalTerritoryInfo10;
		}
		return a;
	}
}
