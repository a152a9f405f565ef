/*
 * Decodes a protobuf-encoded CallActionOut message into an object by walking its fields one header
 * at a time with protobuf-net's ProtoReader. The Read method either fills an instance passed in by
 * the caller or creates one when it meets the first field, and it registers each new instance with
 * the reader through NoteObject. Three scalar fields are read directly: an enum-typed action kind,
 * a success flag and an identifier string. Field 3 and the payload fields numbered from 500 up are
 * length-delimited sub-messages. Each is decoded by a recursive call to the Read overload for its
 * type, bracketed by StartSubItem and EndSubItem. Field numbers with no case are skipped, so the
 * rest of the message still decodes.
 */
using ProtoBuf.Meta;
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Merges the fields of the current message in source into obj and returns the result; passing
	/// null asks for a new object. The reader must sit at the start of a CallActionOut body, either
	/// the top-level stream or the inside of a sub-item the caller has opened, because the loop
	/// runs until ReadFieldHeader reports no further field. Fields may arrive in any order and may
	/// repeat. A repeated scalar overwrites the earlier value, and a repeated sub-message is passed
	/// back into the nested Read together with the object built from its earlier occurrence.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CallActionOut Read(Com.NordeVo.Calls.Dto.CallActionOut obj, ProtoReader source) {
		// Starts at the enum's default value and receives the mapped action kind from the inner
		// switch before it is copied into action_type.
		Com.NordeVo.Calls.Dto.ActionType res = default(Com.NordeVo.Calls.Dto.ActionType);
		int field;
		// ReadFieldHeader returns the next field number, or zero once the current message or
		// sub-item has no bytes left, and zero ends the loop. The wire type that came with the
		// header stays inside the reader and is used by the ReadInt32, ReadBoolean, ReadString,
		// StartSubItem or SkipField call that follows.
		while ((field = source.ReadFieldHeader()) > 0) {
			// Each case handles one field number. Every case, default included, first makes sure
			// obj exists, so an instance is created as soon as any field is seen, even one that is
			// then skipped.
			switch (field) {
			// Field 1 carries the action kind, stored in action_type only after it passes the
			// explicit value check below.
			case 1:
				// Lazy creation: when the caller passed null, the first field read allocates the
				// object, and NoteObject registers it with the reader before any of its members
				// are set. Later cases find obj non-null and pass over this block. The same block
				// is repeated in every case of the switch.
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				// The enum arrives as a varint read as a signed 32-bit integer. The switch below
				// accepts only listed numbers rather than casting any integer to ActionType.
				int enumValue = source.ReadInt32();
				// Accepted values are 1 through 9, 11 and 12, and 15 through 65. For example, 12
				// becomes (ActionType)12, while 0, 10, 13, 14, negative numbers and anything above
				// 65 fall through to default.
				switch (enumValue) {
				case 1:
					res = (Com.NordeVo.Calls.Dto.ActionType)1;
					break;
				case 2:
					res = (Com.NordeVo.Calls.Dto.ActionType)2;
					break;
				case 3:
					res = (Com.NordeVo.Calls.Dto.ActionType)3;
					break;
				case 4:
					res = (Com.NordeVo.Calls.Dto.ActionType)4;
					break;
				case 5:
					res = (Com.NordeVo.Calls.Dto.ActionType)5;
					break;
				case 6:
					res = (Com.NordeVo.Calls.Dto.ActionType)6;
					break;
				case 7:
					res = (Com.NordeVo.Calls.Dto.ActionType)7;
					break;
				case 8:
					res = (Com.NordeVo.Calls.Dto.ActionType)8;
					break;
				case 9:
					res = (Com.NordeVo.Calls.Dto.ActionType)9;
					break;
				// There is no case for 10, so a wire value of 10 is handled by default instead of
				// being mapped.
				case 11:
					res = (Com.NordeVo.Calls.Dto.ActionType)11;
					break;
				case 12:
					res = (Com.NordeVo.Calls.Dto.ActionType)12;
					break;
				// Values 13 and 14 also have no case and reach default; from 15 up to 65 every
				// integer is listed.
				case 15:
					res = (Com.NordeVo.Calls.Dto.ActionType)15;
					break;
				case 16:
					res = (Com.NordeVo.Calls.Dto.ActionType)16;
					break;
				case 17:
					res = (Com.NordeVo.Calls.Dto.ActionType)17;
					break;
				case 18:
					res = (Com.NordeVo.Calls.Dto.ActionType)18;
					break;
				case 19:
					res = (Com.NordeVo.Calls.Dto.ActionType)19;
					break;
				case 20:
					res = (Com.NordeVo.Calls.Dto.ActionType)20;
					break;
				case 21:
					res = (Com.NordeVo.Calls.Dto.ActionType)21;
					break;
				case 22:
					res = (Com.NordeVo.Calls.Dto.ActionType)22;
					break;
				case 23:
					res = (Com.NordeVo.Calls.Dto.ActionType)23;
					break;
				case 24:
					res = (Com.NordeVo.Calls.Dto.ActionType)24;
					break;
				case 25:
					res = (Com.NordeVo.Calls.Dto.ActionType)25;
					break;
				case 26:
					res = (Com.NordeVo.Calls.Dto.ActionType)26;
					break;
				case 27:
					res = (Com.NordeVo.Calls.Dto.ActionType)27;
					break;
				case 28:
					res = (Com.NordeVo.Calls.Dto.ActionType)28;
					break;
				case 29:
					res = (Com.NordeVo.Calls.Dto.ActionType)29;
					break;
				case 30:
					res = (Com.NordeVo.Calls.Dto.ActionType)30;
					break;
				case 31:
					res = (Com.NordeVo.Calls.Dto.ActionType)31;
					break;
				case 32:
					res = (Com.NordeVo.Calls.Dto.ActionType)32;
					break;
				case 33:
					res = (Com.NordeVo.Calls.Dto.ActionType)33;
					break;
				case 34:
					res = (Com.NordeVo.Calls.Dto.ActionType)34;
					break;
				case 35:
					res = (Com.NordeVo.Calls.Dto.ActionType)35;
					break;
				case 36:
					res = (Com.NordeVo.Calls.Dto.ActionType)36;
					break;
				case 37:
					res = (Com.NordeVo.Calls.Dto.ActionType)37;
					break;
				case 38:
					res = (Com.NordeVo.Calls.Dto.ActionType)38;
					break;
				case 39:
					res = (Com.NordeVo.Calls.Dto.ActionType)39;
					break;
				case 40:
					res = (Com.NordeVo.Calls.Dto.ActionType)40;
					break;
				case 41:
					res = (Com.NordeVo.Calls.Dto.ActionType)41;
					break;
				case 42:
					res = (Com.NordeVo.Calls.Dto.ActionType)42;
					break;
				case 43:
					res = (Com.NordeVo.Calls.Dto.ActionType)43;
					break;
				case 44:
					res = (Com.NordeVo.Calls.Dto.ActionType)44;
					break;
				case 45:
					res = (Com.NordeVo.Calls.Dto.ActionType)45;
					break;
				case 46:
					res = (Com.NordeVo.Calls.Dto.ActionType)46;
					break;
				case 47:
					res = (Com.NordeVo.Calls.Dto.ActionType)47;
					break;
				case 48:
					res = (Com.NordeVo.Calls.Dto.ActionType)48;
					break;
				case 49:
					res = (Com.NordeVo.Calls.Dto.ActionType)49;
					break;
				case 50:
					res = (Com.NordeVo.Calls.Dto.ActionType)50;
					break;
				case 51:
					res = (Com.NordeVo.Calls.Dto.ActionType)51;
					break;
				case 52:
					res = (Com.NordeVo.Calls.Dto.ActionType)52;
					break;
				case 53:
					res = (Com.NordeVo.Calls.Dto.ActionType)53;
					break;
				case 54:
					res = (Com.NordeVo.Calls.Dto.ActionType)54;
					break;
				case 55:
					res = (Com.NordeVo.Calls.Dto.ActionType)55;
					break;
				case 56:
					res = (Com.NordeVo.Calls.Dto.ActionType)56;
					break;
				case 57:
					res = (Com.NordeVo.Calls.Dto.ActionType)57;
					break;
				case 58:
					res = (Com.NordeVo.Calls.Dto.ActionType)58;
					break;
				case 59:
					res = (Com.NordeVo.Calls.Dto.ActionType)59;
					break;
				case 60:
					res = (Com.NordeVo.Calls.Dto.ActionType)60;
					break;
				case 61:
					res = (Com.NordeVo.Calls.Dto.ActionType)61;
					break;
				case 62:
					res = (Com.NordeVo.Calls.Dto.ActionType)62;
					break;
				case 63:
					res = (Com.NordeVo.Calls.Dto.ActionType)63;
					break;
				case 64:
					res = (Com.NordeVo.Calls.Dto.ActionType)64;
					break;
				// 65 is the highest accepted value; 66 or more goes to default.
				case 65:
					res = (Com.NordeVo.Calls.Dto.ActionType)65;
					break;
				default:
					// An unlisted number is handed to the reader's ThrowEnumException together
					// with the enum type, so a message with an action kind this switch does not
					// list is reported as a deserialization error instead of being stored.
					source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.ActionType), enumValue);
					break;
				}
				// Copies the checked value into the object; the cast does nothing here because res
				// is already an ActionType.
				obj.action_type = (Com.NordeVo.Calls.Dto.ActionType)res;
				break;
			// Field 2 is a varint-encoded boolean copied into success. If the field appears more
			// than once, the value read last is the one kept.
			case 2:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				bool tmp0 = source.ReadBoolean();
				obj.success = (bool)tmp0;
				break;
			// Field 3 holds the error sub-message, decoded as a nested CallError.
			case 3:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				// Passing the current error into the nested Read lets a repeated field 3 continue
				// from the CallError built by the earlier occurrence. On the first occurrence old1
				// is whatever obj already held, which is null for an object that was just created.
				Com.NordeVo.Calls.Dto.CallError old1 = obj.error;
				// StartSubItem reads the length prefix and limits the reader to that many bytes.
				// The nested loop's ReadFieldHeader therefore returns zero at the end of the
				// CallError body instead of running on into this message's remaining fields. The
				// returned token must be handed back to EndSubItem.
				SubItemToken token1 = ProtoReader.StartSubItem(source);
				// Overload resolution on the static type of old1 binds this call to the Read that
				// takes a CallError, not to this method. The same holds for every payload case
				// below.
				Com.NordeVo.Calls.Dto.CallError tmp1 = Read(old1, source);
				// EndSubItem closes the region opened by StartSubItem and restores the outer
				// limit. It has to run after the nested Read and before the next ReadFieldHeader,
				// or the outer loop would stay confined to the sub-item's bounds.
				ProtoReader.EndSubItem(token1, source);
				Com.NordeVo.Calls.Dto.CallError value1 = (Com.NordeVo.Calls.Dto.CallError) tmp1;
				// The member is assigned only when the nested Read returns an object. A null
				// result leaves whatever error obj already held unchanged.
				if (((object)(value1)) != null) {
					obj.error = (Com.NordeVo.Calls.Dto.CallError)value1;
				}
				break;
			// Field 4 is a length-delimited string for action_id. Only a non-null string from
			// ReadString overwrites the current value.
			case 4:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				string tmp2 = source.ReadString();
				if (((object)(tmp2)) != null) {
					obj.action_id = tmp2;
				}
				break;
			// Field 500 and the fields after it each carry one nested payload stored in its own
			// member of obj. Each follows the same steps as field 3: fetch the current value, open
			// a sub-item, call the matching Read overload, close the sub-item, and store the
			// result if it is non-null. Which members end up filled depends only on the field
			// numbers present in the stream; nothing here compares them with action_type.
			case 500:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				// old3 hands the current get_token value to the nested Read as its first argument,
				// the same role obj plays for this method.
				Com.NordeVo.Calls.Dto.CAOGetToken old3 = obj.get_token;
				SubItemToken token3 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetToken tmp3 = Read(old3, source);
				ProtoReader.EndSubItem(token3, source);
				Com.NordeVo.Calls.Dto.CAOGetToken value3 = (Com.NordeVo.Calls.Dto.CAOGetToken) tmp3;
				if (((object)(value3)) != null) {
					obj.get_token = (Com.NordeVo.Calls.Dto.CAOGetToken)value3;
				}
				break;
			// Field 502 fills get_territories. Number 501 has no case, so a field with that number
			// is passed to SkipField by default.
			case 502:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetTerritories old5 = obj.get_territories;
				SubItemToken token5 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetTerritories tmp5 = Read(old5, source);
				ProtoReader.EndSubItem(token5, source);
				Com.NordeVo.Calls.Dto.CAOGetTerritories value5 = (Com.NordeVo.Calls.Dto.CAOGetTerritories) tmp5;
				if (((object)(value5)) != null) {
					obj.get_territories = (Com.NordeVo.Calls.Dto.CAOGetTerritories)value5;
				}
				break;
			// Field 503 decodes into get_dbs, starting from whatever value obj already holds
			// there.
			case 503:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetDbs old6 = obj.get_dbs;
				SubItemToken token6 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetDbs tmp6 = Read(old6, source);
				ProtoReader.EndSubItem(token6, source);
				Com.NordeVo.Calls.Dto.CAOGetDbs value6 = (Com.NordeVo.Calls.Dto.CAOGetDbs) tmp6;
				if (((object)(value6)) != null) {
					obj.get_dbs = (Com.NordeVo.Calls.Dto.CAOGetDbs)value6;
				}
				break;
			// Field 504 decodes into init_game, with the same sub-item bracketing as the earlier
			// payload fields.
			case 504:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOInitGame old7 = obj.init_game;
				SubItemToken token7 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOInitGame tmp7 = Read(old7, source);
				ProtoReader.EndSubItem(token7, source);
				Com.NordeVo.Calls.Dto.CAOInitGame value7 = (Com.NordeVo.Calls.Dto.CAOInitGame) tmp7;
				if (((object)(value7)) != null) {
					obj.init_game = (Com.NordeVo.Calls.Dto.CAOInitGame)value7;
				}
				break;
			// Field 505 fills get_zombie_night_attacks. Field 527 is a separate number with its
			// own type, so the two members are never written from the same field.
			case 505:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks old8 = obj.get_zombie_night_attacks;
				SubItemToken token8 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks tmp8 = Read(old8, source);
				ProtoReader.EndSubItem(token8, source);
				Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks value8 = (Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks) tmp8;
				if (((object)(value8)) != null) {
					obj.get_zombie_night_attacks = (Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks)value8;
				}
				break;
			// Field 506 fills get_scouted_territory_result. The type with the Tutorial suffix
			// arrives separately as field 528 and lands in a different member.
			case 506:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult old9 = obj.get_scouted_territory_result;
				SubItemToken token9 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult tmp9 = Read(old9, source);
				ProtoReader.EndSubItem(token9, source);
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult value9 = (Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult) tmp9;
				if (((object)(value9)) != null) {
					obj.get_scouted_territory_result = (Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult)value9;
				}
				break;
			// Field 507 fills attack_hostile_territory. Its Tutorial counterpart is field 529.
			case 507:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory old10 = obj.attack_hostile_territory;
				SubItemToken token10 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory tmp10 = Read(old10, source);
				ProtoReader.EndSubItem(token10, source);
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory value10 = (Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory) tmp10;
				if (((object)(value10)) != null) {
					obj.attack_hostile_territory = (Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory)value10;
				}
				break;
			// Field 508 fills set_troop_army. The on-sector variant is the separate field 552.
			case 508:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetTroopArmy old11 = obj.set_troop_army;
				SubItemToken token11 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetTroopArmy tmp11 = Read(old11, source);
				ProtoReader.EndSubItem(token11, source);
				Com.NordeVo.Calls.Dto.CAOSetTroopArmy value11 = (Com.NordeVo.Calls.Dto.CAOSetTroopArmy) tmp11;
				if (((object)(value11)) != null) {
					obj.set_troop_army = (Com.NordeVo.Calls.Dto.CAOSetTroopArmy)value11;
				}
				break;
			// Field 510 fills set_troop_level. Number 509 has no case and is skipped by default.
			case 510:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetTroopLevel old12 = obj.set_troop_level;
				SubItemToken token12 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetTroopLevel tmp12 = Read(old12, source);
				ProtoReader.EndSubItem(token12, source);
				Com.NordeVo.Calls.Dto.CAOSetTroopLevel value12 = (Com.NordeVo.Calls.Dto.CAOSetTroopLevel) tmp12;
				if (((object)(value12)) != null) {
					obj.set_troop_level = (Com.NordeVo.Calls.Dto.CAOSetTroopLevel)value12;
				}
				break;
			// Field 511 fills set_building_level through the CAOSetBuildingLevel overload of Read.
			case 511:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetBuildingLevel old13 = obj.set_building_level;
				SubItemToken token13 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetBuildingLevel tmp13 = Read(old13, source);
				ProtoReader.EndSubItem(token13, source);
				Com.NordeVo.Calls.Dto.CAOSetBuildingLevel value13 = (Com.NordeVo.Calls.Dto.CAOSetBuildingLevel) tmp13;
				if (((object)(value13)) != null) {
					obj.set_building_level = (Com.NordeVo.Calls.Dto.CAOSetBuildingLevel)value13;
				}
				break;
			// Field 514 fills set_xp_level. Numbers 512 and 513 have no cases, so fields with
			// those numbers are skipped.
			case 514:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetXPLevel old14 = obj.set_xp_level;
				SubItemToken token14 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetXPLevel tmp14 = Read(old14, source);
				ProtoReader.EndSubItem(token14, source);
				Com.NordeVo.Calls.Dto.CAOSetXPLevel value14 = (Com.NordeVo.Calls.Dto.CAOSetXPLevel) tmp14;
				if (((object)(value14)) != null) {
					obj.set_xp_level = (Com.NordeVo.Calls.Dto.CAOSetXPLevel)value14;
				}
				break;
			// Field 515 fills set_rv_level. Field 525 is the separate init_rv_location payload.
			case 515:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetRVLevel old15 = obj.set_rv_level;
				SubItemToken token15 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetRVLevel tmp15 = Read(old15, source);
				ProtoReader.EndSubItem(token15, source);
				Com.NordeVo.Calls.Dto.CAOSetRVLevel value15 = (Com.NordeVo.Calls.Dto.CAOSetRVLevel) tmp15;
				if (((object)(value15)) != null) {
					obj.set_rv_level = (Com.NordeVo.Calls.Dto.CAOSetRVLevel)value15;
				}
				break;
			// Field 516 fills attack_zombie_task from its length-delimited body.
			case 516:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOAttackZombieTask old16 = obj.attack_zombie_task;
				SubItemToken token16 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOAttackZombieTask tmp16 = Read(old16, source);
				ProtoReader.EndSubItem(token16, source);
				Com.NordeVo.Calls.Dto.CAOAttackZombieTask value16 = (Com.NordeVo.Calls.Dto.CAOAttackZombieTask) tmp16;
				if (((object)(value16)) != null) {
					obj.attack_zombie_task = (Com.NordeVo.Calls.Dto.CAOAttackZombieTask)value16;
				}
				break;
			// Field 517 fills get_daily_rewards. A null result from the nested Read leaves the
			// previous member value in place.
			case 517:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetDailyRewards old17 = obj.get_daily_rewards;
				SubItemToken token17 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetDailyRewards tmp17 = Read(old17, source);
				ProtoReader.EndSubItem(token17, source);
				Com.NordeVo.Calls.Dto.CAOGetDailyRewards value17 = (Com.NordeVo.Calls.Dto.CAOGetDailyRewards) tmp17;
				if (((object)(value17)) != null) {
					obj.get_daily_rewards = (Com.NordeVo.Calls.Dto.CAOGetDailyRewards)value17;
				}
				break;
			// Field 518 fills link_social_id through the CAOLinkSocialId overload.
			case 518:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOLinkSocialId old18 = obj.link_social_id;
				SubItemToken token18 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOLinkSocialId tmp18 = Read(old18, source);
				ProtoReader.EndSubItem(token18, source);
				Com.NordeVo.Calls.Dto.CAOLinkSocialId value18 = (Com.NordeVo.Calls.Dto.CAOLinkSocialId) tmp18;
				if (((object)(value18)) != null) {
					obj.link_social_id = (Com.NordeVo.Calls.Dto.CAOLinkSocialId)value18;
				}
				break;
			// Field 519 fills get_backup. Field 531 writes the separate set_backup member, so both
			// can be present in one message.
			case 519:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetBackup old19 = obj.get_backup;
				SubItemToken token19 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetBackup tmp19 = Read(old19, source);
				ProtoReader.EndSubItem(token19, source);
				Com.NordeVo.Calls.Dto.CAOGetBackup value19 = (Com.NordeVo.Calls.Dto.CAOGetBackup) tmp19;
				if (((object)(value19)) != null) {
					obj.get_backup = (Com.NordeVo.Calls.Dto.CAOGetBackup)value19;
				}
				break;
			// Field 520 fills get_new_tasks with the same open, read, close and assign sequence.
			case 520:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetNewTasks old20 = obj.get_new_tasks;
				SubItemToken token20 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetNewTasks tmp20 = Read(old20, source);
				ProtoReader.EndSubItem(token20, source);
				Com.NordeVo.Calls.Dto.CAOGetNewTasks value20 = (Com.NordeVo.Calls.Dto.CAOGetNewTasks) tmp20;
				if (((object)(value20)) != null) {
					obj.get_new_tasks = (Com.NordeVo.Calls.Dto.CAOGetNewTasks)value20;
				}
				break;
			// Field 521 fills verify_iap from a nested CAOVerifyIap body.
			case 521:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOVerifyIap old21 = obj.verify_iap;
				SubItemToken token21 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOVerifyIap tmp21 = Read(old21, source);
				ProtoReader.EndSubItem(token21, source);
				Com.NordeVo.Calls.Dto.CAOVerifyIap value21 = (Com.NordeVo.Calls.Dto.CAOVerifyIap) tmp21;
				if (((object)(value21)) != null) {
					obj.verify_iap = (Com.NordeVo.Calls.Dto.CAOVerifyIap)value21;
				}
				break;
			// Field 522 fills get_leaderboard_local. Fields 523 and 524 carry the grade and world
			// leaderboard types in their own members.
			case 522:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal old22 = obj.get_leaderboard_local;
				SubItemToken token22 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal tmp22 = Read(old22, source);
				ProtoReader.EndSubItem(token22, source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal value22 = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal) tmp22;
				if (((object)(value22)) != null) {
					obj.get_leaderboard_local = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal)value22;
				}
				break;
			// Field 523 fills get_leaderboard_grade.
			case 523:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade old23 = obj.get_leaderboard_grade;
				SubItemToken token23 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade tmp23 = Read(old23, source);
				ProtoReader.EndSubItem(token23, source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade value23 = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade) tmp23;
				if (((object)(value23)) != null) {
					obj.get_leaderboard_grade = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade)value23;
				}
				break;
			// Field 524 fills get_leaderboard_world.
			case 524:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld old24 = obj.get_leaderboard_world;
				SubItemToken token24 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld tmp24 = Read(old24, source);
				ProtoReader.EndSubItem(token24, source);
				Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld value24 = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld) tmp24;
				if (((object)(value24)) != null) {
					obj.get_leaderboard_world = (Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld)value24;
				}
				break;
			// Field 525 fills init_rv_location.
			case 525:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOInitRvLocation old25 = obj.init_rv_location;
				SubItemToken token25 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOInitRvLocation tmp25 = Read(old25, source);
				ProtoReader.EndSubItem(token25, source);
				Com.NordeVo.Calls.Dto.CAOInitRvLocation value25 = (Com.NordeVo.Calls.Dto.CAOInitRvLocation) tmp25;
				if (((object)(value25)) != null) {
					obj.init_rv_location = (Com.NordeVo.Calls.Dto.CAOInitRvLocation)value25;
				}
				break;
			// Field 526 fills start_enemy_timer.
			case 526:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOStartEnemyTimer old26 = obj.start_enemy_timer;
				SubItemToken token26 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOStartEnemyTimer tmp26 = Read(old26, source);
				ProtoReader.EndSubItem(token26, source);
				Com.NordeVo.Calls.Dto.CAOStartEnemyTimer value26 = (Com.NordeVo.Calls.Dto.CAOStartEnemyTimer) tmp26;
				if (((object)(value26)) != null) {
					obj.start_enemy_timer = (Com.NordeVo.Calls.Dto.CAOStartEnemyTimer)value26;
				}
				break;
			// Field 527 fills get_zombie_nests_attacks, a different type from the one read for
			// field 505.
			case 527:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks old27 = obj.get_zombie_nests_attacks;
				SubItemToken token27 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks tmp27 = Read(old27, source);
				ProtoReader.EndSubItem(token27, source);
				Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks value27 = (Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks) tmp27;
				if (((object)(value27)) != null) {
					obj.get_zombie_nests_attacks = (Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks)value27;
				}
				break;
			// Field 528 fills get_scouted_territory_result_tutorial and leaves the non-tutorial
			// member from field 506 untouched.
			case 528:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial old28 = obj.get_scouted_territory_result_tutorial;
				SubItemToken token28 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial tmp28 = Read(old28, source);
				ProtoReader.EndSubItem(token28, source);
				Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial value28 = (Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial) tmp28;
				if (((object)(value28)) != null) {
					obj.get_scouted_territory_result_tutorial = (Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial)value28;
				}
				break;
			// Field 529 fills attack_hostile_territory_tutorial, separate from field 507's member.
			case 529:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial old29 = obj.attack_hostile_territory_tutorial;
				SubItemToken token29 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial tmp29 = Read(old29, source);
				ProtoReader.EndSubItem(token29, source);
				Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial value29 = (Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial) tmp29;
				if (((object)(value29)) != null) {
					obj.attack_hostile_territory_tutorial = (Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial)value29;
				}
				break;
			// Field 530 fills set_username through the CAOSetUsername overload.
			case 530:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetUsername old30 = obj.set_username;
				SubItemToken token30 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetUsername tmp30 = Read(old30, source);
				ProtoReader.EndSubItem(token30, source);
				Com.NordeVo.Calls.Dto.CAOSetUsername value30 = (Com.NordeVo.Calls.Dto.CAOSetUsername) tmp30;
				if (((object)(value30)) != null) {
					obj.set_username = (Com.NordeVo.Calls.Dto.CAOSetUsername)value30;
				}
				break;
			// Field 531 fills set_backup.
			case 531:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetBackup old31 = obj.set_backup;
				SubItemToken token31 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetBackup tmp31 = Read(old31, source);
				ProtoReader.EndSubItem(token31, source);
				Com.NordeVo.Calls.Dto.CAOSetBackup value31 = (Com.NordeVo.Calls.Dto.CAOSetBackup) tmp31;
				if (((object)(value31)) != null) {
					obj.set_backup = (Com.NordeVo.Calls.Dto.CAOSetBackup)value31;
				}
				break;
			// Field 532 fills activate_install.
			case 532:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOActivateInstall old32 = obj.activate_install;
				SubItemToken token32 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOActivateInstall tmp32 = Read(old32, source);
				ProtoReader.EndSubItem(token32, source);
				Com.NordeVo.Calls.Dto.CAOActivateInstall value32 = (Com.NordeVo.Calls.Dto.CAOActivateInstall) tmp32;
				if (((object)(value32)) != null) {
					obj.activate_install = (Com.NordeVo.Calls.Dto.CAOActivateInstall)value32;
				}
				break;
			// Field 533 fills get_faction_chat. Posting a message is the separate field 534.
			case 533:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetFactionChat old33 = obj.get_faction_chat;
				SubItemToken token33 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetFactionChat tmp33 = Read(old33, source);
				ProtoReader.EndSubItem(token33, source);
				Com.NordeVo.Calls.Dto.CAOGetFactionChat value33 = (Com.NordeVo.Calls.Dto.CAOGetFactionChat) tmp33;
				if (((object)(value33)) != null) {
					obj.get_faction_chat = (Com.NordeVo.Calls.Dto.CAOGetFactionChat)value33;
				}
				break;
			// Field 534 fills put_faction_message.
			case 534:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOPutFactionMessage old34 = obj.put_faction_message;
				SubItemToken token34 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOPutFactionMessage tmp34 = Read(old34, source);
				ProtoReader.EndSubItem(token34, source);
				Com.NordeVo.Calls.Dto.CAOPutFactionMessage value34 = (Com.NordeVo.Calls.Dto.CAOPutFactionMessage) tmp34;
				if (((object)(value34)) != null) {
					obj.put_faction_message = (Com.NordeVo.Calls.Dto.CAOPutFactionMessage)value34;
				}
				break;
			// Field 535 fills get_sectors. The member-specific sector fields are 548 and 549.
			case 535:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetSectors old35 = obj.get_sectors;
				SubItemToken token35 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetSectors tmp35 = Read(old35, source);
				ProtoReader.EndSubItem(token35, source);
				Com.NordeVo.Calls.Dto.CAOGetSectors value35 = (Com.NordeVo.Calls.Dto.CAOGetSectors) tmp35;
				if (((object)(value35)) != null) {
					obj.get_sectors = (Com.NordeVo.Calls.Dto.CAOGetSectors)value35;
				}
				break;
			// Field 536 fills get_factions. Searching is the separate field 547.
			case 536:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetFactions old36 = obj.get_factions;
				SubItemToken token36 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetFactions tmp36 = Read(old36, source);
				ProtoReader.EndSubItem(token36, source);
				Com.NordeVo.Calls.Dto.CAOGetFactions value36 = (Com.NordeVo.Calls.Dto.CAOGetFactions) tmp36;
				if (((object)(value36)) != null) {
					obj.get_factions = (Com.NordeVo.Calls.Dto.CAOGetFactions)value36;
				}
				break;
			// Field 537 fills quit_faction.
			case 537:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOQuitFaction old37 = obj.quit_faction;
				SubItemToken token37 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOQuitFaction tmp37 = Read(old37, source);
				ProtoReader.EndSubItem(token37, source);
				Com.NordeVo.Calls.Dto.CAOQuitFaction value37 = (Com.NordeVo.Calls.Dto.CAOQuitFaction) tmp37;
				if (((object)(value37)) != null) {
					obj.quit_faction = (Com.NordeVo.Calls.Dto.CAOQuitFaction)value37;
				}
				break;
			// Field 538 fills exclude_faction_member.
			case 538:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOExcludeFactionMember old38 = obj.exclude_faction_member;
				SubItemToken token38 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOExcludeFactionMember tmp38 = Read(old38, source);
				ProtoReader.EndSubItem(token38, source);
				Com.NordeVo.Calls.Dto.CAOExcludeFactionMember value38 = (Com.NordeVo.Calls.Dto.CAOExcludeFactionMember) tmp38;
				if (((object)(value38)) != null) {
					obj.exclude_faction_member = (Com.NordeVo.Calls.Dto.CAOExcludeFactionMember)value38;
				}
				break;
			// Field 539 fills edit_faction.
			case 539:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOEditFaction old39 = obj.edit_faction;
				SubItemToken token39 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOEditFaction tmp39 = Read(old39, source);
				ProtoReader.EndSubItem(token39, source);
				Com.NordeVo.Calls.Dto.CAOEditFaction value39 = (Com.NordeVo.Calls.Dto.CAOEditFaction) tmp39;
				if (((object)(value39)) != null) {
					obj.edit_faction = (Com.NordeVo.Calls.Dto.CAOEditFaction)value39;
				}
				break;
			// Field 541 fills player_send_faction_candidature. Number 540 has no case and is
			// skipped.
			case 541:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature old40 = obj.player_send_faction_candidature;
				SubItemToken token40 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature tmp40 = Read(old40, source);
				ProtoReader.EndSubItem(token40, source);
				Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature value40 = (Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature) tmp40;
				if (((object)(value40)) != null) {
					obj.player_send_faction_candidature = (Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature)value40;
				}
				break;
			// Field 542 fills set_faction_member_role.
			case 542:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole old41 = obj.set_faction_member_role;
				SubItemToken token41 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole tmp41 = Read(old41, source);
				ProtoReader.EndSubItem(token41, source);
				Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole value41 = (Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole) tmp41;
				if (((object)(value41)) != null) {
					obj.set_faction_member_role = (Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole)value41;
				}
				break;
			// Field 543 fills answer_to_faction_invitation. The application answer is field 544.
			case 543:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation old42 = obj.answer_to_faction_invitation;
				SubItemToken token42 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation tmp42 = Read(old42, source);
				ProtoReader.EndSubItem(token42, source);
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation value42 = (Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation) tmp42;
				if (((object)(value42)) != null) {
					obj.answer_to_faction_invitation = (Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)value42;
				}
				break;
			// Field 544 fills answer_to_faction_application.
			case 544:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication old43 = obj.answer_to_faction_application;
				SubItemToken token43 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication tmp43 = Read(old43, source);
				ProtoReader.EndSubItem(token43, source);
				Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication value43 = (Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication) tmp43;
				if (((object)(value43)) != null) {
					obj.answer_to_faction_application = (Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)value43;
				}
				break;
			// Field 545 fills faction_send_player_invitation.
			case 545:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation old44 = obj.faction_send_player_invitation;
				SubItemToken token44 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation tmp44 = Read(old44, source);
				ProtoReader.EndSubItem(token44, source);
				Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation value44 = (Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation) tmp44;
				if (((object)(value44)) != null) {
					obj.faction_send_player_invitation = (Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation)value44;
				}
				break;
			// Field 546 fills set_faction_vehicle.
			case 546:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetFactionVehicle old45 = obj.set_faction_vehicle;
				SubItemToken token45 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetFactionVehicle tmp45 = Read(old45, source);
				ProtoReader.EndSubItem(token45, source);
				Com.NordeVo.Calls.Dto.CAOSetFactionVehicle value45 = (Com.NordeVo.Calls.Dto.CAOSetFactionVehicle) tmp45;
				if (((object)(value45)) != null) {
					obj.set_faction_vehicle = (Com.NordeVo.Calls.Dto.CAOSetFactionVehicle)value45;
				}
				break;
			// Field 547 fills search_factions.
			case 547:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSearchFactions old46 = obj.search_factions;
				SubItemToken token46 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSearchFactions tmp46 = Read(old46, source);
				ProtoReader.EndSubItem(token46, source);
				Com.NordeVo.Calls.Dto.CAOSearchFactions value46 = (Com.NordeVo.Calls.Dto.CAOSearchFactions) tmp46;
				if (((object)(value46)) != null) {
					obj.search_factions = (Com.NordeVo.Calls.Dto.CAOSearchFactions)value46;
				}
				break;
			// Field 548 fills get_my_sectors.
			case 548:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetMySectors old47 = obj.get_my_sectors;
				SubItemToken token47 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetMySectors tmp47 = Read(old47, source);
				ProtoReader.EndSubItem(token47, source);
				Com.NordeVo.Calls.Dto.CAOGetMySectors value47 = (Com.NordeVo.Calls.Dto.CAOGetMySectors) tmp47;
				if (((object)(value47)) != null) {
					obj.get_my_sectors = (Com.NordeVo.Calls.Dto.CAOGetMySectors)value47;
				}
				break;
			// Field 549 fills get_sector_details.
			case 549:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetSectorDetails old48 = obj.get_sector_details;
				SubItemToken token48 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetSectorDetails tmp48 = Read(old48, source);
				ProtoReader.EndSubItem(token48, source);
				Com.NordeVo.Calls.Dto.CAOGetSectorDetails value48 = (Com.NordeVo.Calls.Dto.CAOGetSectorDetails) tmp48;
				if (((object)(value48)) != null) {
					obj.get_sector_details = (Com.NordeVo.Calls.Dto.CAOGetSectorDetails)value48;
				}
				break;
			// Field 550 fills sync_inventory.
			case 550:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSyncInventory old49 = obj.sync_inventory;
				SubItemToken token49 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSyncInventory tmp49 = Read(old49, source);
				ProtoReader.EndSubItem(token49, source);
				Com.NordeVo.Calls.Dto.CAOSyncInventory value49 = (Com.NordeVo.Calls.Dto.CAOSyncInventory) tmp49;
				if (((object)(value49)) != null) {
					obj.sync_inventory = (Com.NordeVo.Calls.Dto.CAOSyncInventory)value49;
				}
				break;
			// Field 551 fills start_faction_sector_war.
			case 551:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar old50 = obj.start_faction_sector_war;
				SubItemToken token50 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar tmp50 = Read(old50, source);
				ProtoReader.EndSubItem(token50, source);
				Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar value50 = (Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar) tmp50;
				if (((object)(value50)) != null) {
					obj.start_faction_sector_war = (Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar)value50;
				}
				break;
			// Field 552 fills set_troop_army_on_sector, distinct from the set_troop_army member
			// read for field 508.
			case 552:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector old51 = obj.set_troop_army_on_sector;
				SubItemToken token51 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector tmp51 = Read(old51, source);
				ProtoReader.EndSubItem(token51, source);
				Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector value51 = (Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector) tmp51;
				if (((object)(value51)) != null) {
					obj.set_troop_army_on_sector = (Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector)value51;
				}
				break;
			// Field 553 fills get_faction_fights_history. A single fight's result is the separate
			// field 556.
			case 553:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory old52 = obj.get_faction_fights_history;
				SubItemToken token52 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory tmp52 = Read(old52, source);
				ProtoReader.EndSubItem(token52, source);
				Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory value52 = (Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory) tmp52;
				if (((object)(value52)) != null) {
					obj.get_faction_fights_history = (Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory)value52;
				}
				break;
			// Field 554 fills set_linear_tuto_complete.
			case 554:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete old53 = obj.set_linear_tuto_complete;
				SubItemToken token53 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete tmp53 = Read(old53, source);
				ProtoReader.EndSubItem(token53, source);
				Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete value53 = (Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete) tmp53;
				if (((object)(value53)) != null) {
					obj.set_linear_tuto_complete = (Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete)value53;
				}
				break;
			// Field 555 reads a CAOGetFactionsWorldLearderboard and stores it in
			// get_factions_world_leaderboard.
			case 555:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard old54 = obj.get_factions_world_leaderboard;
				SubItemToken token54 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard tmp54 = Read(old54, source);
				ProtoReader.EndSubItem(token54, source);
				Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard value54 = (Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard) tmp54;
				if (((object)(value54)) != null) {
					obj.get_factions_world_leaderboard = (Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard)value54;
				}
				break;
			// Field 556 fills get_faction_fight_result.
			case 556:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetFactionFightResult old55 = obj.get_faction_fight_result;
				SubItemToken token55 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetFactionFightResult tmp55 = Read(old55, source);
				ProtoReader.EndSubItem(token55, source);
				Com.NordeVo.Calls.Dto.CAOGetFactionFightResult value55 = (Com.NordeVo.Calls.Dto.CAOGetFactionFightResult) tmp55;
				if (((object)(value55)) != null) {
					obj.get_faction_fight_result = (Com.NordeVo.Calls.Dto.CAOGetFactionFightResult)value55;
				}
				break;
			// Field 557 fills send_analytics.
			case 557:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSendAnalytics old56 = obj.send_analytics;
				SubItemToken token56 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSendAnalytics tmp56 = Read(old56, source);
				ProtoReader.EndSubItem(token56, source);
				Com.NordeVo.Calls.Dto.CAOSendAnalytics value56 = (Com.NordeVo.Calls.Dto.CAOSendAnalytics) tmp56;
				if (((object)(value56)) != null) {
					obj.send_analytics = (Com.NordeVo.Calls.Dto.CAOSendAnalytics)value56;
				}
				break;
			// Field 558 fills send_single_reward_message.
			case 558:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage old57 = obj.send_single_reward_message;
				SubItemToken token57 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage tmp57 = Read(old57, source);
				ProtoReader.EndSubItem(token57, source);
				Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage value57 = (Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage) tmp57;
				if (((object)(value57)) != null) {
					obj.send_single_reward_message = (Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage)value57;
				}
				break;
			// Field 559 fills get_my_faction_members.
			case 559:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers old58 = obj.get_my_faction_members;
				SubItemToken token58 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers tmp58 = Read(old58, source);
				ProtoReader.EndSubItem(token58, source);
				Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers value58 = (Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers) tmp58;
				if (((object)(value58)) != null) {
					obj.get_my_faction_members = (Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers)value58;
				}
				break;
			// Field 560 fills get_near_by_users.
			case 560:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetNearByUsers old59 = obj.get_near_by_users;
				SubItemToken token59 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetNearByUsers tmp59 = Read(old59, source);
				ProtoReader.EndSubItem(token59, source);
				Com.NordeVo.Calls.Dto.CAOGetNearByUsers value59 = (Com.NordeVo.Calls.Dto.CAOGetNearByUsers) tmp59;
				if (((object)(value59)) != null) {
					obj.get_near_by_users = (Com.NordeVo.Calls.Dto.CAOGetNearByUsers)value59;
				}
				break;
			// Field 561 fills get_local_chat. Posting and reporting local chat messages are fields
			// 562 and 563.
			case 561:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetLocalChat old60 = obj.get_local_chat;
				SubItemToken token60 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetLocalChat tmp60 = Read(old60, source);
				ProtoReader.EndSubItem(token60, source);
				Com.NordeVo.Calls.Dto.CAOGetLocalChat value60 = (Com.NordeVo.Calls.Dto.CAOGetLocalChat) tmp60;
				if (((object)(value60)) != null) {
					obj.get_local_chat = (Com.NordeVo.Calls.Dto.CAOGetLocalChat)value60;
				}
				break;
			// Field 562 fills put_local_chat_message.
			case 562:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage old61 = obj.put_local_chat_message;
				SubItemToken token61 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage tmp61 = Read(old61, source);
				ProtoReader.EndSubItem(token61, source);
				Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage value61 = (Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage) tmp61;
				if (((object)(value61)) != null) {
					obj.put_local_chat_message = (Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage)value61;
				}
				break;
			// Field 563 fills report_local_chat_message.
			case 563:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage old62 = obj.report_local_chat_message;
				SubItemToken token62 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage tmp62 = Read(old62, source);
				ProtoReader.EndSubItem(token62, source);
				Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage value62 = (Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage) tmp62;
				if (((object)(value62)) != null) {
					obj.report_local_chat_message = (Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage)value62;
				}
				break;
			// Field 564 is the highest number with a case and fills get_events. Any larger field
			// number goes to default.
			case 564:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				Com.NordeVo.Calls.Dto.CAOGetEvents old63 = obj.get_events;
				SubItemToken token63 = ProtoReader.StartSubItem(source);
				Com.NordeVo.Calls.Dto.CAOGetEvents tmp63 = Read(old63, source);
				ProtoReader.EndSubItem(token63, source);
				Com.NordeVo.Calls.Dto.CAOGetEvents value63 = (Com.NordeVo.Calls.Dto.CAOGetEvents) tmp63;
				if (((object)(value63)) != null) {
					obj.get_events = (Com.NordeVo.Calls.Dto.CAOGetEvents)value63;
				}
				break;
			// Every other field number lands here: 5 to 499, the gaps 501, 509, 512, 513 and 540,
			// and anything above 564. The object is still created first, so a message made only of
			// unknown fields yields an empty instance.
			default:
				if (((object)(obj)) == null) {
					Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
					ProtoReader.NoteObject(tmp, source);
					obj = tmp;
				}
				// SkipField consumes the value according to the header's wire type. Without it,
				// the next ReadFieldHeader would read payload bytes as if they were a header.
				source.SkipField();
				break;
			}
		}
		// Reached when the loop ends before any field was read, as with an empty body. A caller's
		// null is replaced by a new, registered instance, so a normal return does not yield null.
		if (((object)(obj)) == null) {
			Com.NordeVo.Calls.Dto.CallActionOut tmp = new Com.NordeVo.Calls.Dto.CallActionOut();
			ProtoReader.NoteObject(tmp, source);
			obj = tmp;
		}
		// Returns either the caller's obj, filled in place, or the instance created along the way.
		// Callers that passed null must use the return value to see the decoded data.
		return obj;
	}
}
