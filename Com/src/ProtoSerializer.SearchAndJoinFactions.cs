/*
 * Converts a set of faction messages (search requests and results, invitation and application
 * answers, member role, vehicle settings) to and from the protobuf wire format through static
 * Write and Read overloads on the shared ProtoSerializer model. Each Write first checks the exact
 * runtime type, then emits its fields in ascending field-number order. Nested messages are written
 * inside length-prefixed sub-items. Each Read loops over field headers until the reader reports
 * the end of the message. It creates its target lazily, registers it with NoteObject, and merges
 * into an existing instance when one is passed in. Nested messages such as SearchFactionsResult
 * and Faction go through the matching Read or Write overload between StartSubItem and EndSubItem,
 * and every start must be paired with its end on the same reader or writer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Every incoming field is treated as unknown and skipped, so nothing from the stream lands in
	/// the result. It still always returns a non-null instance: the one passed in if there was one,
	/// otherwise a new one.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole Read(global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole value, global::ProtoBuf.ProtoReader source) {
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which is what
		// ends this loop.
		while ((num = source.ReadFieldHeader()) > 0) {
			// The instance is built only once a field actually arrives. NoteObject registers it
			// with the reader right after construction, before any of its content is consumed.
			if (value == null) {
				value = new global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			source.SkipField();
		}
		// An empty message produces no headers at all, so this fallback is what guarantees a fresh
		// object is still returned for zero-length input.
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// The search text goes out as field 1 only when it is non-null. Each player sector is then
	/// written unpacked, as its own field-2 varint with its own header; for example, sectors [7, 9]
	/// become two separate field-2 entries.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAISearchFactions value, global::ProtoBuf.ProtoWriter dest) {
		// Only the exact type is accepted. A derived instance makes ThrowUnexpectedSubtype raise
		// an error before any field of this message is written to dest.
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISearchFactions)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISearchFactions), value.GetType());
		}
		if (((global::Com.NordeVo.Calls.Dto.CAISearchFactions)value).input != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAISearchFactions)value).input, dest);
		}
		// A null list and an empty list both write nothing, so the reader cannot tell them apart
		// and leaves the field at whatever it already holds.
		if (((global::Com.NordeVo.Calls.Dto.CAISearchFactions)value).player_sectors != null) {
			List<long> player_sectors = ((global::Com.NordeVo.Calls.Dto.CAISearchFactions)value).player_sectors;
			foreach (long player_sector in player_sectors) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(player_sector, dest);
			}
		}
	}
	/// <summary>
	/// Reads a search request, merging into value when it is non-null. Unknown field numbers are
	/// skipped, and the instance is created on the first field of any kind.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAISearchFactions Read(global::Com.NordeVo.Calls.Dto.CAISearchFactions value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			default:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAISearchFactions();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
				{
					if (value == null) {
						value = new global::Com.NordeVo.Calls.Dto.CAISearchFactions();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// A present field 1 always replaces the current text. The null check only
					// keeps a null result from overwriting it.
					string input = source.ReadString();
					if (input != null) {
						value.input = input;
					}
					break;
				}
			case 2:
				{
					if (value == null) {
						value = new global::Com.NordeVo.Calls.Dto.CAISearchFactions();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// player_sectors starts as the existing list, so values read during a merge
					// are appended to what is already there. list2 keeps the original reference so
					// the code can tell whether a new list had to be created.
					List<long> player_sectors = value.player_sectors;
					List<long> list2 = player_sectors;
					if (player_sectors == null) {
						player_sectors = new List<long>();
					}
					// Both encodings of a repeated int64 are accepted. Unpacked data gives each
					// value its own varint header. Packed data arrives as a single
					// length-delimited field 2 (WireType.String) holding consecutive varints.
					if (source.WireType != global::ProtoBuf.WireType.String) {
						// TryReadFieldHeader consumes the next header only when it carries this
						// same field number. Consecutive unpacked entries are therefore gathered
						// in one pass, and any other field is left for the outer switch.
						int fieldNumber = source.FieldNumber;
						do {
							player_sectors.Add(source.ReadInt64());
						}
						while (source.TryReadFieldHeader(fieldNumber));
					} else {
						// The packed block is read as a sub-item. HasSubValue reports whether more
						// varints remain within its length, and EndSubItem must follow so the
						// reader returns to the outer message.
						global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
							player_sectors.Add(source.ReadInt64());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
					// Only a newly created list needs storing. If the existing list was reused,
					// list2 equals player_sectors and becomes null, so the assignment is skipped.
					// For example, if value.player_sectors was null and 7 and 9 are read, the new
					// list [7, 9] is assigned.
					list2 = ((list2 != player_sectors) ? player_sectors : null);
					if (list2 != null) {
						value.player_sectors = list2;
					}
					break;
				}
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAISearchFactions();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// Each result is written as its own field-1 entry. The SearchFactionsResult overload of Write
	/// fills the body between StartSubItem and EndSubItem, and EndSubItem completes the length
	/// prefix.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOSearchFactions value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOSearchFactions)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOSearchFactions), value.GetType());
		}
		if (((global::Com.NordeVo.Calls.Dto.CAOSearchFactions)value).factions != null) {
			List<global::Com.NordeVo.Calls.Dto.SearchFactionsResult> factions = ((global::Com.NordeVo.Calls.Dto.CAOSearchFactions)value).factions;
			foreach (global::Com.NordeVo.Calls.Dto.SearchFactionsResult faction in factions) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken value2 = global::ProtoBuf.ProtoWriter.StartSubItem(faction, dest);
				Write(faction, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
			}
		}
	}
	/// <summary>
	/// Reads a search response. Field 1 builds up the list of results, and anything else is
	/// skipped.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOSearchFactions Read(global::Com.NordeVo.Calls.Dto.CAOSearchFactions value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			default:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOSearchFactions();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOSearchFactions();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				List<global::Com.NordeVo.Calls.Dto.SearchFactionsResult> factions = value.factions;
				List<global::Com.NordeVo.Calls.Dto.SearchFactionsResult> list2 = factions;
				if (factions == null) {
					factions = new List<global::Com.NordeVo.Calls.Dto.SearchFactionsResult>();
				}
				// Field 1 is read as a run. Each iteration opens one length-prefixed entry,
				// decodes one SearchFactionsResult and appends it, and the loop continues while
				// the next header is also field 1. Entries separated by other fields are still
				// appended by later passes of the outer loop.
				int fieldNumber = source.FieldNumber;
				do {
					List<global::Com.NordeVo.Calls.Dto.SearchFactionsResult> obj = factions;
					global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing null makes every element a new object instead of merging into an
					// earlier one, so each wire entry yields exactly one list item.
					global::Com.NordeVo.Calls.Dto.SearchFactionsResult item = Read((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					obj.Add(item);
				}
				while (source.TryReadFieldHeader(fieldNumber));
				// The list is assigned back only when it was created here; a reused existing list
				// already holds the appended items.
				list2 = ((list2 != factions) ? factions : null);
				if (list2 != null) {
					value.factions = list2;
				}
				break;
			}
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAOSearchFactions();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// Reference and string members are skipped when null. max_members_count, prestige_points,
	/// members_count and matching_territories are always written, so zero and false still appear on
	/// the wire.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.SearchFactionsResult value, global::ProtoBuf.ProtoWriter dest) {
		global::ProtoBuf.SubItemToken value2;
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.SearchFactionsResult)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.SearchFactionsResult), value.GetType());
		}
		if (((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).light_data != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			// light_data is nested as a length-prefixed sub-message under field 1 and written by
			// the FactionLightData overload of Write.
			value2 = global::ProtoBuf.ProtoWriter.StartSubItem(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).light_data, dest);
			Write(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).light_data, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
		}
		if (((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).name != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).name, dest);
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).max_members_count, dest);
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		global::Com.NordeVo.Calls.Dto.RecruitmentType recruitment_type = ((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).recruitment_type;
		// recruitment_type is mapped explicitly and only 1, 2 and 3 are written. Any other value,
		// including 0 (the default of an enum field that was never set), reaches
		// ThrowEnumException, which raises an error after the field 4 header has already gone to
		// dest.
		switch (recruitment_type) {
		default:
			global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, recruitment_type);
			break;
		case (global::Com.NordeVo.Calls.Dto.RecruitmentType)1:
			global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			break;
		case (global::Com.NordeVo.Calls.Dto.RecruitmentType)2:
			global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			break;
		case (global::Com.NordeVo.Calls.Dto.RecruitmentType)3:
			global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			break;
		}
		if (((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).origin_code != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).origin_code, dest);
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).prestige_points, dest);
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).members_count, dest);
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value).matching_territories, dest);
	}
	/// <summary>
	/// Reads one search result, merging into value when it is non-null. Each known field number has
	/// its own case, and a repeated scalar or string field keeps the last value seen.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.SearchFactionsResult Read(global::Com.NordeVo.Calls.Dto.SearchFactionsResult value, global::ProtoBuf.ProtoReader source) {
		// Holds the decoded recruitment type for field 4. Every accepted case overwrites it before
		// it is stored, so a value from an earlier field 4 entry is never carried over.
		global::Com.NordeVo.Calls.Dto.RecruitmentType recruitmentType = default(global::Com.NordeVo.Calls.Dto.RecruitmentType);
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			default:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.FactionLightData light_data = value.light_data;
				// light_data is merged: the existing object, or null, is handed to the
				// FactionLightData Read inside its own sub-item.
				global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.FactionLightData factionLightData = Read(light_data, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				// The result is assigned back only when Read returned a different instance, which
				// happens when it had to create one because light_data was null.
				factionLightData = ((light_data != factionLightData) ? factionLightData : null);
				if (factionLightData != null) {
					value.light_data = factionLightData;
				}
				break;
			}
			case 2:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string name = source.ReadString();
				if (name != null) {
					value.name = name;
				}
				break;
			}
			case 3:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				// Numeric fields are overwritten directly with no check, so a later duplicate of
				// field 3 replaces the earlier value.
				value.max_members_count = source.ReadInt32();
				break;
			case 4:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				int num2 = source.ReadInt32();
				// Only 1, 2 and 3 are accepted on input. Any other number, including 0, makes
				// ThrowEnumException raise an error before the assignment, so recruitment_type
				// never receives a value outside those three from this method.
				switch (num2) {
				default:
					source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.RecruitmentType), num2);
					break;
				case 1:
					recruitmentType = (global::Com.NordeVo.Calls.Dto.RecruitmentType)1;
					break;
				case 2:
					recruitmentType = (global::Com.NordeVo.Calls.Dto.RecruitmentType)2;
					break;
				case 3:
					recruitmentType = (global::Com.NordeVo.Calls.Dto.RecruitmentType)3;
					break;
				}
				value.recruitment_type = recruitmentType;
				break;
			}
			case 5:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string origin_code = source.ReadString();
				if (origin_code != null) {
					value.origin_code = origin_code;
				}
				break;
			}
			case 6:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.prestige_points = source.ReadInt32();
				break;
			case 7:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.members_count = source.ReadInt32();
				break;
			case 8:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.matching_territories = source.ReadBoolean();
				break;
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.SearchFactionsResult();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// accept and uuid are always written, so false and 0 appear on the wire. The faction tag and
	/// the three user strings are written only when non-null. Field numbers stay in ascending order
	/// from 1 to 6 whichever strings are present.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation), value.GetType());
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).accept, dest);
		if (((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_tag != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_tag, dest);
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).uuid, dest);
		if (((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_id != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_id, dest);
		}
		if (((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_name != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_name, dest);
		}
		if (((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_grade != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value).faction_user_grade, dest);
		}
	}
	/// <summary>
	/// Fields are matched by number only, and unknown numbers are skipped. Strings are assigned
	/// only when ReadString returns non-null; otherwise the previous value stays in place.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation Read(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			default:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.accept = source.ReadBoolean();
				break;
			case 2:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string faction_tag = source.ReadString();
				if (faction_tag != null) {
					value.faction_tag = faction_tag;
				}
				break;
			}
			case 3:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				// uuid is read as a signed 64-bit varint, matching WriteInt64 on the write side.
				value.uuid = source.ReadInt64();
				break;
			case 4:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string faction_user_id = source.ReadString();
				if (faction_user_id != null) {
					value.faction_user_id = faction_user_id;
				}
				break;
			}
			case 5:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string faction_user_name = source.ReadString();
				if (faction_user_name != null) {
					value.faction_user_name = faction_user_name;
				}
				break;
			}
			case 6:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string faction_user_grade = source.ReadString();
				if (faction_user_grade != null) {
					value.faction_user_grade = faction_user_grade;
				}
				break;
			}
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// my_faction is the only field. When it is null the message body is empty, and a reader gets
	/// an instance whose my_faction is left at its default.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation), value.GetType());
		}
		if (((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)value).my_faction != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.SubItemToken value2 = global::ProtoBuf.ProtoWriter.StartSubItem(((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)value).my_faction, dest);
			Write(((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)value).my_faction, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
		}
	}
	/// <summary>
	/// Field 1 is the only known field, so an if/else separates it from everything else, which is
	/// skipped. The Faction sub-message is merged into any existing my_faction.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation Read(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num == 1) {
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.Faction my_faction = value.my_faction;
				global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.Faction factionLightData = Read(my_faction, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				// A new Faction from Read is assigned back only when it differs from the existing
				// one. When Read merged into the existing one, the reference is already in place.
				factionLightData = ((my_faction != factionLightData) ? factionLightData : null);
				if (factionLightData != null) {
					value.my_faction = factionLightData;
				}
			} else {
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// accept and uuid are always written, even when false or 0. user_id is written only when it is
	/// non-null.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication), value.GetType());
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)value).accept, dest);
		if (((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)value).user_id != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)value).user_id, dest);
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)value).uuid, dest);
	}
	/// <summary>
	/// Reads an application answer field by field. A repeated field keeps its last value, and
	/// unknown numbers are skipped without affecting the known ones.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication Read(global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			default:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
				break;
			case 1:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.accept = source.ReadBoolean();
				break;
			case 2:
			{
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				string user_id = source.ReadString();
				if (user_id != null) {
					value.user_id = user_id;
				}
				break;
			}
			case 3:
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				value.uuid = source.ReadInt64();
				break;
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// Uses the same layout as the invitation answer: my_faction is nested under field 1 and is
	/// omitted entirely when null.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication), value.GetType());
		}
		if (((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)value).my_faction != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.SubItemToken value2 = global::ProtoBuf.ProtoWriter.StartSubItem(((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)value).my_faction, dest);
			Write(((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)value).my_faction, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
		}
	}
	/// <summary>
	/// Mirrors the invitation-answer reader. The Faction sub-message is merged into the existing
	/// my_faction and stored back only when Read created a new one.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication Read(global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication value, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (num == 1) {
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.Faction my_faction = value.my_faction;
				global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.Faction factionLightData = Read(my_faction, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				factionLightData = ((my_faction != factionLightData) ? factionLightData : null);
				if (factionLightData != null) {
					value.my_faction = factionLightData;
				}
			} else {
				if (value == null) {
					value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication();
					ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				source.SkipField();
			}
		}
		if (value == null) {
			value = new global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// All three numeric fields are written unconditionally, even when zero. delayed_timestamp is a
	/// 64-bit varint in field 1, and the two level indexes are 32-bit varints in fields 2 and 3. A
	/// negative index passed to WriteInt32 is sign-extended and takes ten bytes on the wire.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle value, global::ProtoBuf.ProtoWriter dest) {
		if (value.GetType() != typeof(global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle), value.GetType());
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt64(((global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle)value).delayed_timestamp, dest);
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(((global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle)value).current_level_index, dest);
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(((global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle)value).delayed_level_index, dest);
	}
}
