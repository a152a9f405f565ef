/*
 * Converts a set of call DTOs to and from the protobuf wire format through pairs of static Write
 * and Read overloads on ProtoSerializer, picked by parameter type. Each Read loops over field
 * headers until the reader reports none left, creates the target on the first header if the caller
 * passed null, notes it with the reader, dispatches on the field number and skips numbers it does
 * not handle. Nested messages are bracketed by StartSubItem and EndSubItem and handled by a
 * recursive call to the overload for the nested type, so each type's Read must use the same field
 * numbers as its Write. Each Write first rejects subclasses, then emits fields in ascending number
 * order, leaving out null references and, for some integers, zero. Several request and response
 * types carry no fields: their Write emits nothing and their Read skips whatever it meets.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
	/// <summary>
	/// Fills obj, or a new UserOnSector when obj is null, from fields 1, 2, 4, 5, 6, 7, 8, 9 and
	/// 12; any other number, including 3, 10 and 11, is skipped. A field absent from the stream
	/// leaves the existing value untouched, so passing a filled instance merges the stream into it
	/// rather than resetting it. The return value is never null.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.UserOnSector Read(global::Com.NordeVo.Calls.Dto.UserOnSector obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		SubItemToken token;
		// ReadFieldHeader yields zero or less at the end of the message or of the enclosing
		// sub-item, which ends the loop.
		while ((field = reader.ReadFieldHeader()) > 0) {
			global::Com.NordeVo.Calls.Dto.Role role;
			switch (field) {
				// Unknown fields still force creation of obj, so a message holding only unknown
				// fields yields an empty instance rather than null; SkipField consumes the payload
				// so the next header lines up.
				default:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					reader.SkipField();
					break;
				case 1:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text = reader.ReadString();
						// A null string is not assigned, so an earlier value of user_id survives.
						if (text != null) {
							obj.user_id = text;
						}
					}
					break;
				case 2:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.territories_count = reader.ReadInt32();
					break;
				case 4:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text2 = reader.ReadString();
						if (text2 != null) {
							obj.user_name = text2;
						}
					}
					break;
				case 5:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.user_xp_level = reader.ReadInt32();
					break;
				case 6: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					// The current geo_coord is handed to the nested Read so present fields are
					// merged into it; StartSubItem must come first and EndSubItem after, or the
					// remaining UserOnSector fields would be consumed as part of the GeoCoord.
					global::Com.NordeVo.Calls.Dto.GeoCoord geo_coord = obj.geo_coord;
					SubItemToken token3 = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.GeoCoord geoCoord = ProtoSerializer.Read(geo_coord, reader);
					ProtoReader.EndSubItem(token3, reader);
					global::Com.NordeVo.Calls.Dto.GeoCoord geoCoord2 = geoCoord;
					// The nested Read only returns null if it does, and then the existing
					// geo_coord is kept.
					if (geoCoord2 != null) {
						obj.geo_coord = geoCoord2;
					}
					break;
				}
				case 7:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.last_connexion = reader.ReadInt64();
					break;
				case 8: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					// Wire values 1 through 4 map to the Role with the same number; any other
					// value, for example 0 or 5, is passed to ThrowEnumException.
					int roleValue = reader.ReadInt32();
					switch (roleValue) {
						case 1:
							role = (global::Com.NordeVo.Calls.Dto.Role)1;
							break;
						case 2:
							role = (global::Com.NordeVo.Calls.Dto.Role)2;
							break;
						case 3:
							role = (global::Com.NordeVo.Calls.Dto.Role)3;
							break;
						case 4:
							role = (global::Com.NordeVo.Calls.Dto.Role)4;
							break;
						default:
							reader.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.Role), roleValue);
							role = (global::Com.NordeVo.Calls.Dto.Role)roleValue;
							break;
					}
					obj.role = role;
					break;
				}
				case 9:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.grade_index = reader.ReadInt32();
					break;
				case 12: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					// Same merge pattern as geo_coord: the existing troops instance is filled in
					// place, and the token declared before the loop is reused.
					global::Com.NordeVo.Calls.Dto.TroopUnit troopUnit = obj.troops;
					token = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.TroopUnit troopUnit2 = ProtoSerializer.Read(troopUnit, reader);
					ProtoReader.EndSubItem(token, reader);
					global::Com.NordeVo.Calls.Dto.TroopUnit troopUnit3 = troopUnit2;
					if (troopUnit3 != null) {
						obj.troops = troopUnit3;
					}
					break;
				}
			}
		}
		// An empty message, with no headers at all, still produces a new instance when the caller
		// passed null.
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.UserOnSector();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Refuses any subclass of CAISetTroopArmyOnSector, then writes each list element as its own
	/// field 1 entry. A null list and an empty list both produce no bytes; a list of three elements
	/// produces three consecutive field 1 sub-messages in list order.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector), ((object)obj).GetType());
		}
		List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> troop_armies_on_sectors = obj.troop_armies_on_sectors;
		if (troop_armies_on_sectors == null) {
			return;
		}
		List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> list = troop_armies_on_sectors;
		using (List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector>.Enumerator enumerator = list.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector userTroopArmyOnSector = enumerator.Current;
				// WireType.String means length-delimited; StartSubItem and EndSubItem around the
				// nested Write let the writer emit the length of the element's bytes.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem((object)userTroopArmyOnSector, writer);
				ProtoSerializer.Write(userTroopArmyOnSector, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
	/// <summary>
	/// Reads the repeated field 1 into troop_armies_on_sectors, appending to an existing list
	/// instead of replacing it.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector Read(global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					reader.SkipField();
					break;
				case 1: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> list = obj.troop_armies_on_sectors;
					// list2 remembers the original reference so the code can later tell whether a
					// new list had to be created.
					List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> list2 = list;
					if (list == null) {
						list = new List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector>();
					}
					// Capturing the field number lets TryReadFieldHeader take only further headers
					// with that same number; a different header is left for the outer loop, and a
					// later field 1 re-enters this case and appends to the same list.
					int fieldNumber = reader.FieldNumber;
					do {
						List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Each element is read from null, so every entry is a new
						// UserTroopArmyOnSector, never a merge into a previous one.
						global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector userTroopArmyOnSector = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector)null, reader);
						ProtoReader.EndSubItem(token, reader);
						list3.Add(userTroopArmyOnSector);
					} while (reader.TryReadFieldHeader(fieldNumber));
					// The list is assigned only when it was newly created: with a null list and
					// two incoming entries a new two-item list is stored, while an existing
					// one-item list simply grows to three in place.
					List<global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector> list4 = ((list2 != list) ? list : null);
					if (list4 != null) {
						obj.troop_armies_on_sectors = list4;
					}
					break;
				}
			}
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// The type carries no fields, so after the subtype check nothing is written.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector), ((object)obj).GetType());
		}
	}
	/// <summary>
	/// Every header is skipped, so the result is the passed instance unchanged or a new empty one.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector Read(global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector();
				ProtoReader.NoteObject((object)obj, reader);
			}
			reader.SkipField();
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// sector_id is always written as field 1, even when zero; the two soldier counts are written
	/// only when non-zero and the tags and armies only when non-null. With both counts at 0, fields
	/// 5 and 7 are absent, and Read then leaves those members at whatever the target already holds.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector), ((object)obj).GetType());
		}
		long sector_id = obj.sector_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(sector_id, writer);
		// troop_army_new goes out as field 2 and troop_army_old as field 3, each as a
		// length-delimited sub-message sharing one token variable.
		global::Com.NordeVo.Calls.Dto.TroopArmy troop_army_new = obj.troop_army_new;
		SubItemToken token;
		if (troop_army_new != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			token = ProtoWriter.StartSubItem((object)troop_army_new, writer);
			ProtoSerializer.Write(troop_army_new, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		global::Com.NordeVo.Calls.Dto.TroopArmy troop_army_old = obj.troop_army_old;
		if (troop_army_old != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			token = ProtoWriter.StartSubItem((object)troop_army_old, writer);
			ProtoSerializer.Write(troop_army_old, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		string above_faction_tag = obj.above_faction_tag;
		if (above_faction_tag != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(above_faction_tag, writer);
		}
		int above_faction_soldiers_count = obj.above_faction_soldiers_count;
		if (above_faction_soldiers_count != 0) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(above_faction_soldiers_count, writer);
		}
		string under_faction_tag = obj.under_faction_tag;
		if (under_faction_tag != null) {
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(under_faction_tag, writer);
		}
		int under_faction_soldiers_count = obj.under_faction_soldiers_count;
		if (under_faction_soldiers_count != 0) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(under_faction_soldiers_count, writer);
		}
	}
	/// <summary>
	/// Mirrors the Write above field for field; numbers other than 1 to 7 are skipped and absent
	/// fields keep their current values.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector Read(global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		SubItemToken token;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					reader.SkipField();
					break;
				case 1:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.sector_id = reader.ReadInt64();
					break;
				case 2: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					// The existing troop_army_new is passed in so its nested fields are merged,
					// and a null result leaves it as it was.
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy = obj.troop_army_new;
					token = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy2 = ProtoSerializer.Read(troopArmy, reader);
					ProtoReader.EndSubItem(token, reader);
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy3 = troopArmy2;
					if (troopArmy3 != null) {
						obj.troop_army_new = troopArmy3;
					}
					break;
				}
				case 3: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					// Same merge for troop_army_old under field 3, reusing the token from field 2.
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy4 = obj.troop_army_old;
					token = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy5 = ProtoSerializer.Read(troopArmy4, reader);
					ProtoReader.EndSubItem(token, reader);
					global::Com.NordeVo.Calls.Dto.TroopArmy troopArmy6 = troopArmy5;
					if (troopArmy6 != null) {
						obj.troop_army_old = troopArmy6;
					}
					break;
				}
				case 4:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text = reader.ReadString();
						if (text != null) {
							obj.above_faction_tag = text;
						}
					}
					break;
				case 5:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.above_faction_soldiers_count = reader.ReadInt32();
					break;
				case 6:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text2 = reader.ReadString();
						if (text2 != null) {
							obj.under_faction_tag = text2;
						}
					}
					break;
				case 7:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.under_faction_soldiers_count = reader.ReadInt32();
					break;
			}
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// fuel_amount is always written as field 2, even when zero, while user_id and inject_message
	/// are left out when null.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage), ((object)obj).GetType());
		}
		string user_id = obj.user_id;
		if (user_id != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(user_id, writer);
		}
		int fuel_amount = obj.fuel_amount;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(fuel_amount, writer);
		string inject_message = obj.inject_message;
		if (inject_message != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(inject_message, writer);
		}
	}
	/// <summary>
	/// Reads user_id, fuel_amount and inject_message from fields 1 to 3; null strings are not
	/// assigned and other numbers are skipped.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage Read(global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage();
						ProtoReader.NoteObject((object)obj, reader);
					}
					reader.SkipField();
					break;
				case 1:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text = reader.ReadString();
						if (text != null) {
							obj.user_id = text;
						}
					}
					break;
				case 2:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage();
						ProtoReader.NoteObject((object)obj, reader);
					}
					obj.fuel_amount = reader.ReadInt32();
					break;
				case 3:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage();
						ProtoReader.NoteObject((object)obj, reader);
					}
					{
						string text2 = reader.ReadString();
						if (text2 != null) {
							obj.inject_message = text2;
						}
					}
					break;
			}
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Field-less response type; only the subtype check runs.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage), ((object)obj).GetType());
		}
	}
	/// <summary>
	/// Consumes and discards any fields, returning the given instance or a new empty one.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage Read(global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage();
				ProtoReader.NoteObject((object)obj, reader);
			}
			reader.SkipField();
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Field-less request type; nothing follows the subtype check.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers), ((object)obj).GetType());
		}
	}
	/// <summary>
	/// Same skip-all pattern as the other field-less types.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers Read(global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers();
				ProtoReader.NoteObject((object)obj, reader);
			}
			reader.SkipField();
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Writes each member as a field 1 UserInfo sub-message; a null or empty list writes nothing,
	/// which Read cannot tell apart from a missing list.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers), ((object)obj).GetType());
		}
		List<global::Com.NordeVo.Calls.Dto.UserInfo> members = obj.members;
		if (members == null) {
			return;
		}
		List<global::Com.NordeVo.Calls.Dto.UserInfo> list = members;
		using (List<global::Com.NordeVo.Calls.Dto.UserInfo>.Enumerator enumerator = list.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				global::Com.NordeVo.Calls.Dto.UserInfo userInfo = enumerator.Current;
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem((object)userInfo, writer);
				ProtoSerializer.Write(userInfo, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
	/// <summary>
	/// Appends incoming field 1 UserInfo entries to members, creating the list only when none
	/// exists.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers Read(global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers();
						ProtoReader.NoteObject((object)obj, reader);
					}
					reader.SkipField();
					break;
				case 1: {
					if (obj == null) {
						obj = new global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers();
						ProtoReader.NoteObject((object)obj, reader);
					}
					List<global::Com.NordeVo.Calls.Dto.UserInfo> list = obj.members;
					List<global::Com.NordeVo.Calls.Dto.UserInfo> list2 = list;
					if (list == null) {
						list = new List<global::Com.NordeVo.Calls.Dto.UserInfo>();
					}
					// Only consecutive headers with this number are taken inside the do loop;
					// others go back to the outer switch.
					int fieldNumber = reader.FieldNumber;
					do {
						List<global::Com.NordeVo.Calls.Dto.UserInfo> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Each UserInfo is read from null, so entries never merge into one
						// another.
						global::Com.NordeVo.Calls.Dto.UserInfo userInfo = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.UserInfo)null, reader);
						ProtoReader.EndSubItem(token, reader);
						list3.Add(userInfo);
					} while (reader.TryReadFieldHeader(fieldNumber));
					// Reassigns members only when a new list was made; an existing list was
					// already filled in place.
					List<global::Com.NordeVo.Calls.Dto.UserInfo> list4 = ((list2 != list) ? list : null);
					if (list4 != null) {
						obj.members = list4;
					}
					break;
				}
			}
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Field-less request type; only the subtype check runs.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers), ((object)obj).GetType());
		}
	}
	/// <summary>
	/// Skips every field, so the returned instance carries no data from the stream.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers Read(global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers obj, global::ProtoBuf.ProtoReader reader) {
		int field;
		while ((field = reader.ReadFieldHeader()) > 0) {
			if (obj == null) {
				obj = new global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers();
				ProtoReader.NoteObject((object)obj, reader);
			}
			reader.SkipField();
		}
		if (obj == null) {
			obj = new global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers();
			ProtoReader.NoteObject((object)obj, reader);
		}
		return obj;
	}
	/// <summary>
	/// Same layout as the faction member list: each near_by_users entry becomes a field 1 UserInfo
	/// sub-message, and a null list writes nothing.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOGetNearByUsers obj, global::ProtoBuf.ProtoWriter writer) {
		if (((object)obj).GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOGetNearByUsers)) {
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOGetNearByUsers), ((object)obj).GetType());
		}
		List<global::Com.NordeVo.Calls.Dto.UserInfo> near_by_users = obj.near_by_users;
		if (near_by_users == null) {
			return;
		}
		List<global::Com.NordeVo.Calls.Dto.UserInfo> list = near_by_users;
		using (List<global::Com.NordeVo.Calls.Dto.UserInfo>.Enumerator enumerator = list.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				global::Com.NordeVo.Calls.Dto.UserInfo userInfo = enumerator.Current;
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem((object)userInfo, writer);
				ProtoSerializer.Write(userInfo, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
}
