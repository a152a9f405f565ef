/*
 * Converts five sector and fight message types to and from the protobuf wire format through paired
 * static Write and Read overloads on the ProtoSerializer type model. Write emits each set field as
 * a numbered header followed by its value. It nests child messages as length-delimited sub-items
 * by calling the Write overload for the child's static type, so writing a
 * SectorFullDetailsAndFightsFull descends through SectorFullDetails into SectorMidDetails. Read
 * walks field headers until the current message ends, dispatches on the field number and recurses
 * into child Read overloads between StartSubItem and EndSubItem. Every Read here merges into the
 * object it is handed when that object is non-null, and otherwise creates one lazily and registers
 * it with the reader through NoteObject.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
		/// <summary>
		/// Writes the sector as field 1 and each fight as its own field 2 entry. A null sector or
		/// null list writes nothing, and an empty list also leaves field 2 out, so a reader cannot
		/// tell a null list from an empty one.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight obj, ProtoBuf.ProtoWriter dest) {
			// Only the exact type is accepted. An instance of a derived type makes
			// ThrowUnexpectedSubtype throw before any byte is written, because the field layout
			// below covers only this type's members.
			if(obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight), obj.GetType());
			}
			{
				global::Com.NordeVo.Calls.Dto.SectorMidDetails sector = obj.sector;
				if(sector != null)
				{
					// WireType.String marks a length-delimited payload. StartSubItem opens the
					// nested message and EndSubItem closes it after the nested Write has finished,
					// so the three calls must stay paired and in this order.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(sector, dest);
					Write(sector, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				List<global::Com.NordeVo.Calls.Dto.FactionFightLight> fights_history = obj.fights_history;
				if(fights_history != null)
				{
					// Repeated values are written unpacked: each element gets its own header with
					// field number 2. A list of three fights therefore produces three field-2
					// entries, which Read gathers back into one list.
					foreach(var item in fights_history)
					{
						ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
		}
		/// <summary>
		/// Reads fields until ReadFieldHeader returns zero at the end of the current message or
		/// sub-item. When obj is non-null the call merges into it: fields present in the stream
		/// overwrite its values, lists are appended to, and absent fields keep their values.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight Read(global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight obj, ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) {
				switch(num) {
					case 1:
						// The target is created on the first field that arrives, and NoteObject
						// registers it with the reader right away, before any child message is
						// read.
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.SectorMidDetails val;
							// The current sector is handed to the nested Read, so a field 1 that
							// appears more than once merges into the same child instead of
							// replacing it.
							global::Com.NordeVo.Calls.Dto.SectorMidDetails value = obj.sector;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.SectorMidDetails sector = val;
								// Only a non-null result replaces the existing child.
								if(sector != null)
									obj.sector = sector;
							}
						}
						break;
					case 2:
					{
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
							// value is the list to fill and ol keeps the original reference for
							// the check after the loop. A missing list is replaced by a new one
							// here.
							List<global::Com.NordeVo.Calls.Dto.FactionFightLight> value = obj.fights_history, ol = value;
							if(value == null)
								value = new List<global::Com.NordeVo.Calls.Dto.FactionFightLight>();
							// field holds the header just read (2). The do-while consumes the
							// first element unconditionally, then TryReadFieldHeader accepts
							// further headers only while they carry the same number, leaving any
							// other header for the outer loop.
							int field = source.FieldNumber;
							do
							{
								List<global::Com.NordeVo.Calls.Dto.FactionFightLight> fights_history = value;
								global::Com.NordeVo.Calls.Dto.FactionFightLight item;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
								// Each element is read into a fresh object by passing a null
								// target, so items never merge with one another.
								item = Read((global::Com.NordeVo.Calls.Dto.FactionFightLight)null, source);
								ProtoBuf.ProtoReader.EndSubItem(token, source);
								fights_history.Add(item);
							} while(source.TryReadFieldHeader(field));
							// If value is still the original list, the elements were added in
							// place, ol becomes null and the assignment is skipped; only a newly
							// created list is stored. Example: with fights_history null and two
							// consecutive field-2 entries, a new two-item list is assigned to obj,
							// while an existing three-item list grows to five. Field-2 entries
							// separated by other fields reach this case again and keep appending
							// to the stored list.
							ol = value == ol ? null : value;
							if(ol != null)
								obj.fights_history = ol;
						}
						break;
					default:
						// An unknown field number still creates the object, then SkipField
						// discards the value according to its wire type, so fields this code does
						// not know are tolerated rather than rejected.
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						source.SkipField();
						break;
				}
			}
			// A message with no fields at all still yields a new, registered instance, so this
			// method never returns null.
			if(obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight();
				ProtoBuf.ProtoReader.NoteObject(obj, source);
			}
			return obj;
		}
		/// <summary>
		/// Uses the same layout as the light variant, but with SectorFullDetails in field 1 and
		/// FactionFightFull entries in field 2. Each element goes to the FactionFightFull Write
		/// overload.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull obj, ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull), obj.GetType());
			}
			{
				global::Com.NordeVo.Calls.Dto.SectorFullDetails sector = obj.sector;
				if(sector != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(sector, dest);
					Write(sector, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				// A null or empty fights_history leaves field 2 out entirely.
				List<global::Com.NordeVo.Calls.Dto.FactionFightFull> fights_history = obj.fights_history;
				if(fights_history != null)
				{
					foreach(var item in fights_history)
					{
						ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
		}
		/// <summary>
		/// Mirrors the light Read: field 1 merges into the existing SectorFullDetails, field 2
		/// appends FactionFightFull items to fights_history, other fields are skipped, and an empty
		/// message still returns a new instance.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull Read(global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull obj, ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) {
				switch(num) {
					case 1:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.SectorFullDetails val;
							global::Com.NordeVo.Calls.Dto.SectorFullDetails value = obj.sector;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.SectorFullDetails sector = val;
								if(sector != null)
									obj.sector = sector;
							}
						}
						break;
					case 2:
					{
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
							List<global::Com.NordeVo.Calls.Dto.FactionFightFull> value = obj.fights_history, ol = value;
							if(value == null)
								value = new List<global::Com.NordeVo.Calls.Dto.FactionFightFull>();
							int field = source.FieldNumber;
							do
							{
								List<global::Com.NordeVo.Calls.Dto.FactionFightFull> fights_history = value;
								global::Com.NordeVo.Calls.Dto.FactionFightFull item;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
								// Elements are read into fresh objects with a null target, so
								// nothing from a previous element carries over.
								item = Read((global::Com.NordeVo.Calls.Dto.FactionFightFull)null, source);
								ProtoBuf.ProtoReader.EndSubItem(token, source);
								fights_history.Add(item);
							} while(source.TryReadFieldHeader(field));
							// The list is stored only when it was created above; an existing list
							// already holds the appended items.
							ol = value == ol ? null : value;
							if(ol != null)
								obj.fights_history = ol;
						}
						break;
					default:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						source.SkipField();
						break;
				}
			}
			if(obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull();
				ProtoBuf.ProtoReader.NoteObject(obj, source);
			}
			return obj;
		}
		/// <summary>
		/// Writes up to seven fields. Sub-messages 1 (light_data), 3 (my_faction) and 6 (my_troops)
		/// are written when non-null, and varint numbers 2, 4, 5 and 7 only when non-zero.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.SectorMidDetails obj, ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SectorMidDetails)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SectorMidDetails), obj.GetType());
			}
			{
				global::Com.NordeVo.Calls.Dto.Sector light_data = obj.light_data;
				if(light_data != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(light_data, dest);
					Write(light_data, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				int sector_id_for_my_faction = obj.sector_id_for_my_faction;
				// Zero is the default and is left out. On read, a zero value and a missing field
				// therefore look the same: the field keeps whatever the target already held, which
				// is zero for a new object.
				if(sector_id_for_my_faction != default(int))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
					// WriteInt32 with WireType.Variant encodes a negative value as a ten-byte
					// varint, so negative values round-trip but take more space on the wire.
					ProtoBuf.ProtoWriter.WriteInt32(sector_id_for_my_faction, dest);
				}
			}
			{
				global::Com.NordeVo.Calls.Dto.FactionOnSector my_faction = obj.my_faction;
				if(my_faction != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(my_faction, dest);
					Write(my_faction, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				long shield_end_timestamp = obj.shield_end_timestamp;
				if(shield_end_timestamp != default(long))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
					// The int64 is written as a plain varint without zigzag encoding, and Read
					// stores the decoded value back unchanged.
					ProtoBuf.ProtoWriter.WriteInt64(shield_end_timestamp, dest);
				}
			}
			{
				long attack_date_timestamp = obj.attack_date_timestamp;
				if(attack_date_timestamp != default(long))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt64(attack_date_timestamp, dest);
				}
			}
			{
				global::Com.NordeVo.Calls.Dto.TroopUnit my_troops = obj.my_troops;
				if(my_troops != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(my_troops, dest);
					Write(my_troops, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				int my_territories_count = obj.my_territories_count;
				if(my_territories_count != default(int))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt32(my_territories_count, dest);
				}
			}
		}
		/// <summary>
		/// Scalar fields 2, 4, 5 and 7 overwrite the target each time they appear, so if a number
		/// repeats in the stream the last value wins. Sub-message fields 1, 3 and 6 merge into the
		/// existing child through that child's own Read overload.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.SectorMidDetails Read(global::Com.NordeVo.Calls.Dto.SectorMidDetails obj, ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) {
				switch(num) {
					case 1:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.Sector val;
							global::Com.NordeVo.Calls.Dto.Sector value = obj.light_data;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.Sector light_data = val;
								if(light_data != null)
									obj.light_data = light_data;
							}
						}
						break;
					case 2:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							int val = source.ReadInt32();
							// The value is assigned even when it is zero, because a zero that
							// actually arrives on the wire is stored as read.
							obj.sector_id_for_my_faction = val;
						}
						break;
					case 3:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.FactionOnSector val;
							global::Com.NordeVo.Calls.Dto.FactionOnSector value = obj.my_faction;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// my_faction is passed to the FactionOnSector Read overload so its
							// existing data is merged rather than discarded.
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.FactionOnSector my_faction = val;
								if(my_faction != null)
									obj.my_faction = my_faction;
							}
						}
						break;
					case 4:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							long val = source.ReadInt64();
							obj.shield_end_timestamp = val;
						}
						break;
					case 5:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							long val = source.ReadInt64();
							obj.attack_date_timestamp = val;
						}
						break;
					case 6:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.TroopUnit val;
							global::Com.NordeVo.Calls.Dto.TroopUnit value = obj.my_troops;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// my_troops follows the same merge rule through the TroopUnit Read
							// overload.
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.TroopUnit my_troops = val;
								if(my_troops != null)
									obj.my_troops = my_troops;
							}
						}
						break;
					case 7:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							int val = source.ReadInt32();
							obj.my_territories_count = val;
						}
						break;
					default:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						// Unrecognised fields are skipped by wire type rather than rejected.
						source.SkipField();
						break;
				}
			}
			// With no fields read, a default instance is returned.
			if(obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.SectorMidDetails();
				ProtoBuf.ProtoReader.NoteObject(obj, source);
			}
			return obj;
		}
		/// <summary>
		/// Writes fight_timestamp_ms and fight_uuid as fields 1 and 2 even when they are zero.
		/// my_tc_reward (3) and sector_id (4) are left out when zero.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.FactionFightLight obj, ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.FactionFightLight)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.FactionFightLight), obj.GetType());
			}
			{
				long fight_timestamp_ms = obj.fight_timestamp_ms;
					// There is no default check here, so field 1 is emitted for every fight; a
					// zero timestamp still costs a header plus one varint byte.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt64(fight_timestamp_ms, dest);
			}
			{
				long fight_uuid = obj.fight_uuid;
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt64(fight_uuid, dest);
			}
			{
				int my_tc_reward = obj.my_tc_reward;
				// my_tc_reward follows the zero-omission rule, so a zero value is absent from the
				// output and Read leaves the property untouched.
				if(my_tc_reward != default(int))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt32(my_tc_reward, dest);
				}
			}
			{
				long sector_id = obj.sector_id;
				if(sector_id != default(long))
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt64(sector_id, dest);
				}
			}
		}
		/// <summary>
		/// Each of the four numeric fields is copied as read, with the last occurrence winning. The
		/// list readers above pass a null target, so a new FactionFightLight is created on the
		/// first field.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.FactionFightLight Read(global::Com.NordeVo.Calls.Dto.FactionFightLight obj, ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) {
				switch(num) {
					case 1:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							long val = source.ReadInt64();
							obj.fight_timestamp_ms = val;
						}
						break;
					case 2:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							long val = source.ReadInt64();
							obj.fight_uuid = val;
						}
						break;
					case 3:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							int val = source.ReadInt32();
							obj.my_tc_reward = val;
						}
						break;
					case 4:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							long val = source.ReadInt64();
							obj.sector_id = val;
						}
						break;
					default:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						source.SkipField();
						break;
				}
			}
			if(obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.FactionFightLight();
				ProtoBuf.ProtoReader.NoteObject(obj, source);
			}
			return obj;
		}
		/// <summary>
		/// Writes mid_data, faction_above and faction_under as single sub-messages 1 to 3, then
		/// faction_members as repeated field 4 and leaderboard as repeated field 5, one header per
		/// element in list order.
		/// </summary>
		private static void Write(global::Com.NordeVo.Calls.Dto.SectorFullDetails obj, ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SectorFullDetails)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SectorFullDetails), obj.GetType());
			}
			{
				global::Com.NordeVo.Calls.Dto.SectorMidDetails mid_data = obj.mid_data;
				if(mid_data != null)
				{
					// mid_data nests a whole SectorMidDetails, so that type's Write, including its
					// exact-type check, runs inside this sub-item.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(mid_data, dest);
					Write(mid_data, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				global::Com.NordeVo.Calls.Dto.FactionOnSector faction_above = obj.faction_above;
				if(faction_above != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(faction_above, dest);
					Write(faction_above, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				global::Com.NordeVo.Calls.Dto.FactionOnSector faction_under = obj.faction_under;
				if(faction_under != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken subToken = ProtoBuf.ProtoWriter.StartSubItem(faction_under, dest);
					Write(faction_under, dest);
					ProtoBuf.ProtoWriter.EndSubItem(subToken, dest);
				}
			}
			{
				List<global::Com.NordeVo.Calls.Dto.UserOnSector> faction_members = obj.faction_members;
				if(faction_members != null)
				{
					foreach(var item in faction_members)
					{
						ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
			{
				// Elements are written in list order, and Read appends them in the order they
				// arrive, so order survives a round trip into an empty list.
				List<global::Com.NordeVo.Calls.Dto.FactionOnSector> leaderboard = obj.leaderboard;
				if(leaderboard != null)
				{
					foreach(var item in leaderboard)
					{
						ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
						Write(item, dest);
						ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
			}
		}
		/// <summary>
		/// Fields 1 to 3 merge into existing children, fields 4 and 5 append to their lists, and
		/// unknown fields are skipped.
		/// </summary>
		private static global::Com.NordeVo.Calls.Dto.SectorFullDetails Read(global::Com.NordeVo.Calls.Dto.SectorFullDetails obj, ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) {
				switch(num) {
					case 1:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.SectorMidDetails val;
							global::Com.NordeVo.Calls.Dto.SectorMidDetails value = obj.mid_data;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.SectorMidDetails mid_data = val;
								if(mid_data != null)
									obj.mid_data = mid_data;
							}
						}
						break;
					case 2:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.FactionOnSector val;
							// faction_above and faction_under are read with the same
							// FactionOnSector overload but into separate targets, so data from
							// field 2 and field 3 never mix.
							global::Com.NordeVo.Calls.Dto.FactionOnSector value = obj.faction_above;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.FactionOnSector faction_above = val;
								if(faction_above != null)
									obj.faction_above = faction_above;
							}
						}
						break;
					case 3:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						{
							global::Com.NordeVo.Calls.Dto.FactionOnSector val;
							global::Com.NordeVo.Calls.Dto.FactionOnSector value = obj.faction_under;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							val = Read(value, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							{
								global::Com.NordeVo.Calls.Dto.FactionOnSector faction_under = val;
								if(faction_under != null)
									obj.faction_under = faction_under;
							}
						}
						break;
					case 4:
					{
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
							// As with fights_history, an existing faction_members list is appended
							// to rather than replaced, so members already in it stay ahead of the
							// ones read here.
							List<global::Com.NordeVo.Calls.Dto.UserOnSector> value = obj.faction_members, ol = value;
							if(value == null)
								value = new List<global::Com.NordeVo.Calls.Dto.UserOnSector>();
							int field = source.FieldNumber;
							do
							{
								List<global::Com.NordeVo.Calls.Dto.UserOnSector> faction_members = value;
								global::Com.NordeVo.Calls.Dto.UserOnSector item;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
								item = Read((global::Com.NordeVo.Calls.Dto.UserOnSector)null, source);
								ProtoBuf.ProtoReader.EndSubItem(token, source);
								faction_members.Add(item);
							} while(source.TryReadFieldHeader(field));
							ol = value == ol ? null : value;
							if(ol != null)
								obj.faction_members = ol;
						}
						break;
					case 5:
					{
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
							// leaderboard uses the same pattern with field 5: a new list is
							// created only when one is missing and is assigned back only when it
							// was created here.
							List<global::Com.NordeVo.Calls.Dto.FactionOnSector> value = obj.leaderboard, ol = value;
							if(value == null)
								value = new List<global::Com.NordeVo.Calls.Dto.FactionOnSector>();
							int field = source.FieldNumber;
							do
							{
								List<global::Com.NordeVo.Calls.Dto.FactionOnSector> leaderboard = value;
								global::Com.NordeVo.Calls.Dto.FactionOnSector item;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
								item = Read((global::Com.NordeVo.Calls.Dto.FactionOnSector)null, source);
								ProtoBuf.ProtoReader.EndSubItem(token, source);
								leaderboard.Add(item);
							} while(source.TryReadFieldHeader(field));
							ol = value == ol ? null : value;
							if(ol != null)
								obj.leaderboard = ol;
						}
						break;
					default:
						if(obj == null) {
							obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
							ProtoBuf.ProtoReader.NoteObject(obj, source);
						}
						source.SkipField();
						break;
				}
			}
			// An empty message still returns a fresh, registered instance.
			if(obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.SectorFullDetails();
				ProtoBuf.ProtoReader.NoteObject(obj, source);
			}
			return obj;
		}
}
