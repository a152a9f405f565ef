/*
 * Encodes and decodes a group of settings and progression objects in protocol buffer wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one static Write and one Read overload
 * per type. Each Write first rejects any runtime subtype, then emits fields in field-number order.
 * Nested messages and list items are framed between StartSubItem and EndSubItem through a token,
 * so their length is recorded. Each Read loops over field headers until the reader reports none,
 * creates its target on the first field and registers it with NoteObject, skips unknown field
 * numbers, and returns a new empty object when the message had no fields. XpDb, LeaderboardDb,
 * GradeDb and Grade call the overloads for their child types, so one top-level call writes or
 * reads a whole tree.
 */
using Com.NordeVo.Calls.Dto;
using System;
namespace Com.NordeVo.Calls.Dto;

/// <summary>
/// Protocol buffer serializer provides buffer encoding and decoding for Dto objects.
/// </summary>
public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
#pragma warning disable 675
	/// <summary>
	/// Writes only non-zero ints, as varints under field numbers 1 to 7, so a value of 0 produces
	/// no bytes and reads back as whatever the target already holds. Example:
	/// players_on_map_refresh_rate_seconds = 5 emits the tag byte 0x08 (field 1 shifted left by 3,
	/// wire type 0) followed by 0x05.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings obj, ProtoBuf.ProtoWriter dest)
	{
		// Compares the Type objects by reference, so only the exact class passes and a derived
		// instance goes to ThrowUnexpectedSubtype. A null obj throws NullReferenceException at
		// GetType, so callers must pass a non-null instance.
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings), obj.GetType());
		int num = obj.players_on_map_refresh_rate_seconds;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.players_on_map_refresh_minimal_distance;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.faction_members_seconds_before_inactivity;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.players_on_map_seconds_before_inactivity;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.faction_players_on_map_refresh_rate_seconds;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.faction_players_on_map_retry_on_error_secs;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
		num = obj.players_on_map_retry_on_error_secs;
		if (num != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest); }
	}
	/// <summary>
	/// When given an existing obj, this fills it in place and so merges: fields absent from the
	/// stream keep their current values. When given null, it builds the instance as soon as the
	/// first field is seen.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings Read(global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings obj, ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns the next field number. Zero or less means the end of the message
		// or sub-item, which ends the loop.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			int i32;
			switch (num)
			{
				case 1:
					// The object is created inside each case, not before the loop, so a null input
					// stays null until data arrives. NoteObject records the new instance with the
					// reader before any of its fields are set.
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.players_on_map_refresh_rate_seconds = i32;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.players_on_map_refresh_minimal_distance = i32;
					continue;
				case 3:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.faction_members_seconds_before_inactivity = i32;
					continue;
				case 4:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.players_on_map_seconds_before_inactivity = i32;
					continue;
				case 5:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.faction_players_on_map_refresh_rate_seconds = i32;
					continue;
				case 6:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.faction_players_on_map_retry_on_error_secs = i32;
					continue;
				case 7:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					i32 = source.ReadInt32();
					obj.players_on_map_retry_on_error_secs = i32;
					continue;
				// SkipField consumes field numbers this type does not know, so input with extra
				// fields can still be read. The skipped data is dropped, and a later Write does
				// not emit it.
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
					source.SkipField();
					continue;
			}
		}
		// A message with no fields still yields a new default instance, so this Read never returns
		// null.
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings(), source);
		return obj;
	}

	/// <summary>
	/// The three time values are doubles written as Fixed64, eight bytes each, and the two counts
	/// are varints. The != 0 test treats -0.0 as zero and skips it, while NaN compares unequal to
	/// zero and is written. Example: fps_check_session_time = 2.5 writes the tag byte 0x09 (field
	/// 1, wire type 1) followed by the eight little-endian bytes of the double.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.FpsSettings obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.FpsSettings)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FpsSettings), obj.GetType());
		double num = obj.fps_check_session_time;
		if (num != (double)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed64, dest); ProtoBuf.ProtoWriter.WriteDouble(num, dest); }
		num = obj.fps_check_start_stop_min_time;
		if (num != (double)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed64, dest); ProtoBuf.ProtoWriter.WriteDouble(num, dest); }
		num = obj.fps_check_median_check_time;
		if (num != (double)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed64, dest); ProtoBuf.ProtoWriter.WriteDouble(num, dest); }
		int i32 = obj.fps_check_median_check_fps_limit;
		if (i32 != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(i32, dest); }
		i32 = obj.fps_check_median_check_count;
		if (i32 != (int)(0)) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(i32, dest); }
	}
	/// <summary>
	/// Cases 1 to 3 share dbl. i32 is declared inside case 4 and reused by case 5, which C# allows
	/// because all switch sections share one scope. Removing or moving case 4 would leave case 5
	/// without a declaration.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.FpsSettings Read(global::Com.NordeVo.Calls.Dto.FpsSettings obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			double dbl;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					dbl = source.ReadDouble();
					obj.fps_check_session_time = dbl;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					dbl = source.ReadDouble();
					obj.fps_check_start_stop_min_time = dbl;
					continue;
				case 3:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					dbl = source.ReadDouble();
					obj.fps_check_median_check_time = dbl;
					continue;
				case 4:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					int i32 = source.ReadInt32();
					obj.fps_check_median_check_fps_limit = i32;
					continue;
				case 5:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					i32 = source.ReadInt32();
					obj.fps_check_median_check_count = i32;
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FpsSettings(), source);
		return obj;
	}

	/// <summary>
	/// Each string is written as a length-delimited field only when it is non-null. An empty string
	/// is still written, as a zero-length field.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.FactionLocation obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.FactionLocation)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionLocation), obj.GetType());
		string str = obj.country_code;
		if (str != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(str, dest); }
		str = obj.country_name;
		if (str != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(str, dest); }
	}
	private static global::Com.NordeVo.Calls.Dto.FactionLocation Read(global::Com.NordeVo.Calls.Dto.FactionLocation obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			string assignTo;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLocation(), source);
					assignTo = source.ReadString();
					// A null from ReadString leaves the current value in place; any other result
					// replaces it. If the same field number appears more than once, the last value
					// read wins.
					if (assignTo != null) obj.country_code = assignTo;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLocation(), source);
					assignTo = source.ReadString();
					if (assignTo != null) obj.country_name = assignTo;
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLocation(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.FactionLocation(), source);
		return obj;
	}

	/// <summary>
	/// Unlike the settings types above, all three ints are written even when they are 0, so a
	/// reader always receives version, range and multiplier explicitly. Example: version = 0 still
	/// emits 0x08 0x00.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.GameplaySettingsDb obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.GameplaySettingsDb)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.GameplaySettingsDb), obj.GetType());
		int num = obj.version;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		num = obj.secured_zone_visibility_range;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		num = obj.scout_invisible_zone_duration_multiplier;
		ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
	}
	private static global::Com.NordeVo.Calls.Dto.GameplaySettingsDb Read(global::Com.NordeVo.Calls.Dto.GameplaySettingsDb obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			int i32;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GameplaySettingsDb(), source);
					i32 = source.ReadInt32();
					obj.version = i32;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GameplaySettingsDb(), source);
					i32 = source.ReadInt32();
					obj.secured_zone_visibility_range = i32;
					continue;
				case 3:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GameplaySettingsDb(), source);
					i32 = source.ReadInt32();
					obj.scout_invisible_zone_duration_multiplier = i32;
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GameplaySettingsDb(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GameplaySettingsDb(), source);
		return obj;
	}

	/// <summary>
	/// version is always written. Each element of levels becomes its own field-2 entry, not one
	/// packed block. A null list writes nothing, so a null list and an empty list produce identical
	/// bytes. A null element fails at GetType in the XpLevel Write.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.XpDb obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.XpDb)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.XpDb), obj.GetType());
		int num = obj.version;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.XpLevel> list = obj.levels;
		if (list != null)
			foreach (var subItem in list)
			{
				// The tag byte for field 2 with the length-delimited wire type is 0x12.
				// StartSubItem and EndSubItem must pair through the token, so the writer can
				// record the child's length once Write(XpLevel) has finished.
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subItem, dest);
				Write(subItem, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
	}
	private static global::Com.NordeVo.Calls.Dto.XpDb Read(global::Com.NordeVo.Calls.Dto.XpDb obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			int i32;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpDb(), source);
					i32 = source.ReadInt32();
					obj.version = i32;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpDb(), source);
					// Reuses the existing levels list when there is one. list keeps the original
					// reference, so the code can later tell whether a new list had to be made.
					global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.XpLevel> _levels = obj.levels;
					global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.XpLevel> list = _levels;
					if (_levels == null)
					{
						_levels = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.XpLevel>();
					}
					i32 = source.FieldNumber;
					// Each pass reads one XpLevel, and the loop continues while the very next
					// header has the same field number, so consecutive entries are consumed
					// together. Entries separated by other fields re-enter case 2 and append to
					// the list that was already stored on obj.
					do {
						System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.XpLevel> listAddWhileReadingField_6 = _levels;
						ProtoBuf.SubItemToken subtoken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Passing null makes the XpLevel Read build a fresh element. That Read
						// always returns an instance, so no null is added.
						global::Com.NordeVo.Calls.Dto.XpLevel addWhileReadingField_6 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.XpLevel)null, source);
						ProtoBuf.ProtoReader.EndSubItem(subtoken, source); listAddWhileReadingField_6.Add(addWhileReadingField_6);
					} while (source.TryReadFieldHeader(i32));
					// If the original list was reused, it was filled in place and needs no
					// assignment; only a newly created list is stored on obj. Example: levels null
					// and three entries read gives a new three-item list assigned to obj. Levels
					// already holding two items gives the same list, now holding five.
					list = ((object)list == (object)_levels) ? null : _levels;
					if (list != null)
					{
					obj.levels = list;
					}
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpDb(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpDb(), source);
		return obj;
	}

	/// <summary>
	/// points is always written, even when it is 0, so every level costs at least two bytes inside
	/// its sub-item: 0x08 followed by the varint, for example 0x08 0x00 for zero.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.XpLevel obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.XpLevel)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.XpLevel), obj.GetType());
		int num = obj.points;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
	}
	/// <summary>
	/// Only field 1 is understood; any other field is skipped. A level with no fields comes back as
	/// a new XpLevel with its initial points value.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.XpLevel Read(global::Com.NordeVo.Calls.Dto.XpLevel obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			int i32;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpLevel(), source);
					i32 = source.ReadInt32();
					obj.points = i32;
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpLevel(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.XpLevel(), source);
		return obj;
	}

	/// <summary>
	/// version is always written. grade is nested as field 2 only when it is non-null, so a null
	/// grade and a missing one read back the same way.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.LeaderboardDb obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.LeaderboardDb)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.LeaderboardDb), obj.GetType());
		int num = obj.version;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		global::Com.NordeVo.Calls.Dto.GradeDb subObj = obj.grade;
		if (subObj != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subObj, dest);
			Write(subObj, dest);
			ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		}
	}
	private static global::Com.NordeVo.Calls.Dto.LeaderboardDb Read(global::Com.NordeVo.Calls.Dto.LeaderboardDb obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			int i32;
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LeaderboardDb(), source);
					i32 = source.ReadInt32();
					obj.version = i32;
					continue;
				case 2:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LeaderboardDb(), source);
					// The current grade is passed in, so the GradeDb Read merges into it rather
					// than replacing it. If obj.grade was null, that Read creates a new GradeDb.
					global::Com.NordeVo.Calls.Dto.GradeDb oldVal82 = obj.grade;
					ProtoBuf.SubItemToken sub83 = ProtoBuf.ProtoReader.StartSubItem(source);
					global::Com.NordeVo.Calls.Dto.GradeDb val82 = ProtoSerializer.Read(oldVal82, source);
					ProtoBuf.ProtoReader.EndSubItem(sub83, source);
					global::Com.NordeVo.Calls.Dto.GradeDb val81 = val82;
					// The GradeDb Read ends by creating an instance when none exists, so val81 is
					// non-null here. obj.grade ends up pointing at either the merged GradeDb or a
					// new one.
					if (val81 != null)
					{
					obj.grade = val81;
					}
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LeaderboardDb(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.LeaderboardDb(), source);
		return obj;
	}

	/// <summary>
	/// GradeDb holds only the repeated grades field. A null or empty list produces an empty
	/// message, and each Grade is written as a separate field-1 entry with tag byte 0x0A.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.GradeDb obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.GradeDb)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.GradeDb), obj.GetType());
		System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Grade> list = obj.grades;
		if (list != null)
			foreach (var subItem in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subItem, dest);
				Write(subItem, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
	}
	private static global::Com.NordeVo.Calls.Dto.GradeDb Read(global::Com.NordeVo.Calls.Dto.GradeDb obj, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GradeDb(), source);
					// Uses the same append-or-create scheme as XpDb.levels: an existing grades
					// list grows in place, and a new list is assigned only when obj had none.
					global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Grade> _grades = obj.grades;
					global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Grade> list = _grades;
					if (_grades == null)
					{
						_grades = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Grade>();
					}
					// The field number is saved so that TryReadFieldHeader continues only through
					// consecutive field-1 entries and leaves any other header for the outer loop.
					int fieldLeaderboard_DbGrade_108 = source.FieldNumber;
					do {
						System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.Grade> listAddWhileReadingField_6 = _grades;
						ProtoBuf.SubItemToken subtoken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Each element is read into a fresh Grade by the Grade overload of Read,
						// called with null so that it creates the instance.
						global::Com.NordeVo.Calls.Dto.Grade addWhileReadingField_6 = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.Grade)null, source);
						ProtoBuf.ProtoReader.EndSubItem(subtoken, source); listAddWhileReadingField_6.Add(addWhileReadingField_6);
					} while (source.TryReadFieldHeader(fieldLeaderboard_DbGrade_108));
					list = ((object)list == (object)_grades) ? null : _grades;
					if (list != null)
					{
					obj.grades = list;
					}
					continue;
				default:
					if(obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GradeDb(), source);
					source.SkipField();
					continue;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Com.NordeVo.Calls.Dto.GradeDb(), source);
		return obj;
	}

	/// <summary>
	/// desc is nested as field 1 only when it is present. Each subdivision then follows as its own
	/// field-2 entry with tag byte 0x12, encoded by the GradeSubdivision overload of Write, while
	/// desc goes through the Description overload.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.Grade obj, ProtoBuf.ProtoWriter dest)
	{
		if (((object)(obj.GetType())) != ((object)(typeof(global::Com.NordeVo.Calls.Dto.Grade)))) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.Grade), obj.GetType());
		global::Com.NordeVo.Calls.Dto.Description subObj = obj.desc;
		if (subObj != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subObj, dest);
			Write(subObj, dest);
			ProtoBuf.ProtoWriter.EndSubItem(token, dest);
		}
		System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.GradeSubdivision> list = obj.subdivisions;
		if (list != null)
			foreach (var subItem in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subItem, dest);
				Write(subItem, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
	}
#pragma warning restore 675
}
