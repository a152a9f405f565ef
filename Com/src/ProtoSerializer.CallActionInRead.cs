/*
 * Decodes one CallActionIn message from a protobuf-net ProtoReader by reading field headers in a
 * loop and sending each field number to its own branch. Field 1 is a varint accepted only for a
 * fixed set of ActionType numbers, field 2 is a string, and field numbers 500 to 564 are nested
 * messages. Each nested message is read between StartSubItem and EndSubItem by the Read overload
 * of this partial ProtoSerializer that matches its type. The result object is created lazily and
 * registered with NoteObject, either on the first field or after the loop, so a completed call
 * returns a non-null instance. Passing an existing instance merges the stream into it rather than
 * replacing it.
 */
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
    /// <summary>
    /// Merges fields from source into value, or into a new CallActionIn when value is null, and
    /// returns that object. A repeated scalar field overwrites the earlier value. A repeated nested
    /// field merges into the same member, because each nested branch hands the current member back
    /// to its reader. For example, two field 504 records in one stream both feed a single init_game
    /// object rather than the second replacing the first.
    /// </summary>
    private static global::Com.NordeVo.Calls.Dto.CallActionIn Read(global::Com.NordeVo.Calls.Dto.CallActionIn value, global::ProtoBuf.ProtoReader source)
	{
		// Holds the field number of the header just read; 0 or below ends the loop.
		int num;
		// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
		// stops the loop. Each iteration must consume exactly one field payload, either through a
		// typed read or through SkipField; otherwise the next header read starts in the middle of
		// data and the whole message is misread.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// Field 1 carries action_type as a raw varint.
			if (num == 1)
			{
				// This lazy creation is repeated in every branch because each branch assigns a
				// member right after it. Creating the object on the first field, rather than up
				// front, keeps a caller-supplied instance when one is passed in.
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					// Registers the fresh object with the reader straight after construction and
					// before any member is set, as protobuf-net needs for its object tracking.
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				// Reads the varint as a 32-bit signed integer; zero, negative numbers and numbers
				// above 65 all fall through to the default branch below.
				int num2 = source.ReadInt32();
				// Acts as a whitelist: each accepted number is cast to the ActionType with the
				// same numeric value. The accepted values are 1 to 9, 11, 12 and 15 to 65. For
				// example, a raw 7 stores (ActionType)7, while 10, 13 or 14 throw.
				switch (num2)
				{
				case 1:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)1;
					break;
				case 2:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)2;
					break;
				case 3:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)3;
					break;
				case 4:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)4;
					break;
				case 5:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)5;
					break;
				case 6:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)6;
					break;
				case 7:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)7;
					break;
				case 8:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)8;
					break;
				case 9:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)9;
					break;
				// The sequence jumps from 9 to 11, so a raw 10 has no case and reaches the
				// exception path.
				case 11:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)11;
					break;
				case 12:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)12;
					break;
				// The sequence jumps from 12 to 15, so raw 13 and 14 are rejected as well.
				case 15:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)15;
					break;
				case 16:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)16;
					break;
				case 17:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)17;
					break;
				case 18:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)18;
					break;
				case 19:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)19;
					break;
				case 20:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)20;
					break;
				case 21:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)21;
					break;
				case 22:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)22;
					break;
				case 23:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)23;
					break;
				case 24:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)24;
					break;
				case 25:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)25;
					break;
				case 26:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)26;
					break;
				case 27:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)27;
					break;
				case 28:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)28;
					break;
				case 29:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)29;
					break;
				case 30:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)30;
					break;
				case 31:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)31;
					break;
				case 32:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)32;
					break;
				case 33:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)33;
					break;
				case 34:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)34;
					break;
				case 35:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)35;
					break;
				case 36:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)36;
					break;
				case 37:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)37;
					break;
				case 38:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)38;
					break;
				case 39:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)39;
					break;
				case 40:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)40;
					break;
				case 41:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)41;
					break;
				case 42:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)42;
					break;
				case 43:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)43;
					break;
				case 44:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)44;
					break;
				case 45:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)45;
					break;
				case 46:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)46;
					break;
				case 47:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)47;
					break;
				case 48:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)48;
					break;
				case 49:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)49;
					break;
				case 50:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)50;
					break;
				case 51:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)51;
					break;
				case 52:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)52;
					break;
				case 53:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)53;
					break;
				case 54:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)54;
					break;
				case 55:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)55;
					break;
				case 56:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)56;
					break;
				case 57:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)57;
					break;
				case 58:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)58;
					break;
				case 59:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)59;
					break;
				case 60:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)60;
					break;
				case 61:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)61;
					break;
				case 62:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)62;
					break;
				case 63:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)63;
					break;
				case 64:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)64;
					break;
				// 65 is the highest accepted number; 66 or more throws.
				case 65:
					value.action_type = (global::Com.NordeVo.Calls.Dto.ActionType)65;
					break;
				default:
					// Throws an exception naming ActionType and the rejected number. action_type
					// is left untouched and decoding of this message stops at this field.
					source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.ActionType), num2);
					break;
				}
				// Returns to the header loop. Without this, control would reach the SkipField at
				// the bottom and try to skip a payload that has already been read, desynchronising
				// the stream.
				continue;
			}
			// Field 2 carries action_id as a length-prefixed string.
			if (num == 2)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				// Consumes the length prefix and the UTF-8 bytes of the string in one call.
				string actionId = source.ReadString();
				// A null result leaves any earlier action_id in place. A later field 2 that yields
				// a non-null string replaces the earlier one, so the last occurrence wins.
				if (actionId != null)
				{
					value.action_id = actionId;
				}
				continue;
			}
			// Field 500 is the first nested-message field and fills get_token. No field numbers
			// between 3 and 499 have a branch, so they are skipped.
			if (num == 500)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				// The current member is fetched first so that the nested Read can merge into it.
				// It may be null, and the member only changes when the overload returns a non-null
				// object.
				global::Com.NordeVo.Calls.Dto.CAIGetToken current = value.get_token;
				// Reads the length prefix of the nested message and limits the reader to those
				// bytes. It returns a token that must be passed to EndSubItem.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				// The compiler picks the overload from the static type CAIGetToken; each nested
				// branch below depends on a matching overload elsewhere in ProtoSerializer.
				global::Com.NordeVo.Calls.Dto.CAIGetToken result = ProtoSerializer.Read(current, source);
				// Restores the outer message limit using the same token. The order StartSubItem,
				// Read, EndSubItem is required: without it, the outer loop would either see the
				// nested fields as its own or end early.
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				// A null result keeps the existing get_token rather than clearing it.
				if (result != null)
				{
					value.get_token = result;
				}
				continue;
			}
			// Field 502 fills get_territories. Field 501 has no branch, so a 501 record goes to
			// SkipField at the bottom of the loop.
			if (num == 502)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetTerritories current = value.get_territories;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetTerritories result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_territories = result;
				}
				continue;
			}
			// Field 503 fills get_dbs using the CAIGetDbs overload, in the same merge-into-current
			// pattern as field 500.
			if (num == 503)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetDbs current = value.get_dbs;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetDbs result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_dbs = result;
				}
				continue;
			}
			// Field 504 fills init_game; repeated 504 records accumulate into the same CAIInitGame
			// instance.
			if (num == 504)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIInitGame current = value.init_game;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIInitGame result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.init_game = result;
				}
				continue;
			}
			// Field 505 fills get_zombie_night_attacks. It is separate from
			// get_zombie_nests_attacks at field 527, and both can be set in one message.
			if (num == 505)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetZombieNightAttacks current = value.get_zombie_night_attacks;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetZombieNightAttacks result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_zombie_night_attacks = result;
				}
				continue;
			}
			// Field 506 fills get_scouted_territory_result. The tutorial form at field 528 uses
			// its own type and member, so the two never share an instance.
			if (num == 506)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult current = value.get_scouted_territory_result;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_scouted_territory_result = result;
				}
				continue;
			}
			// Field 507 fills attack_hostile_territory; its tutorial counterpart is field 529.
			if (num == 507)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory current = value.attack_hostile_territory;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.attack_hostile_territory = result;
				}
				continue;
			}
			// Field 508 fills set_troop_army. The sector form, set_troop_army_on_sector, is a
			// different member at field 552.
			if (num == 508)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetTroopArmy current = value.set_troop_army;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetTroopArmy result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_troop_army = result;
				}
				continue;
			}
			// Field 510 fills set_troop_level; field 509 has no branch and is skipped.
			if (num == 510)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetTroopLevel current = value.set_troop_level;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetTroopLevel result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_troop_level = result;
				}
				continue;
			}
			// Field 511 fills set_building_level via the CAISetBuildingLevel overload.
			if (num == 511)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel current = value.set_building_level;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_building_level = result;
				}
				continue;
			}
			// Field 514 fills set_xp_level; fields 512 and 513 have no branch and are skipped.
			if (num == 514)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetXPLevel current = value.set_xp_level;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetXPLevel result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_xp_level = result;
				}
				continue;
			}
			// Field 515 fills set_rv_level. Like every level setter here, it only replaces the
			// member when the nested read returns non-null.
			if (num == 515)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetRVLevel current = value.set_rv_level;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetRVLevel result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_rv_level = result;
				}
				continue;
			}
			// Field 516 fills attack_zombie_task via the CAIAttackZombieTask overload.
			if (num == 516)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIAttackZombieTask current = value.attack_zombie_task;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIAttackZombieTask result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.attack_zombie_task = result;
				}
				continue;
			}
			// Field 517 fills get_daily_rewards.
			if (num == 517)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetDailyRewards current = value.get_daily_rewards;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetDailyRewards result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_daily_rewards = result;
				}
				continue;
			}
			// Field 518 fills link_social_id.
			if (num == 518)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAILinkSocialId current = value.link_social_id;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAILinkSocialId result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.link_social_id = result;
				}
				continue;
			}
			// Field 519 fills get_backup. Nothing in this method clears other nested members, so a
			// stream carrying both 519 and 531 leaves get_backup and set_backup both set.
			if (num == 519)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetBackup current = value.get_backup;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetBackup result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_backup = result;
				}
				continue;
			}
			// Field 520 fills get_new_tasks.
			if (num == 520)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetNewTasks current = value.get_new_tasks;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetNewTasks result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_new_tasks = result;
				}
				continue;
			}
			// Field 521 fills verify_iap via the CAIVerifyIap overload.
			if (num == 521)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIVerifyIap current = value.verify_iap;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIVerifyIap result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.verify_iap = result;
				}
				continue;
			}
			// Field 522 fills get_leaderboard_local, the first of three leaderboard members; 523
			// and 524 follow with their own types.
			if (num == 522)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardLocal current = value.get_leaderboard_local;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardLocal result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_leaderboard_local = result;
				}
				continue;
			}
			// Field 523 fills get_leaderboard_grade.
			if (num == 523)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardGrade current = value.get_leaderboard_grade;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardGrade result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_leaderboard_grade = result;
				}
				continue;
			}
			// Field 524 fills get_leaderboard_world.
			if (num == 524)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld current = value.get_leaderboard_world;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_leaderboard_world = result;
				}
				continue;
			}
			// Field 525 fills init_rv_location.
			if (num == 525)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIInitRvLocation current = value.init_rv_location;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIInitRvLocation result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.init_rv_location = result;
				}
				continue;
			}
			// Field 526 fills start_enemy_timer.
			if (num == 526)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer current = value.start_enemy_timer;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.start_enemy_timer = result;
				}
				continue;
			}
			// Field 527 fills get_zombie_nests_attacks.
			if (num == 527)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetZombieNestsAttacks current = value.get_zombie_nests_attacks;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetZombieNestsAttacks result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_zombie_nests_attacks = result;
				}
				continue;
			}
			// Field 528 fills get_scouted_territory_result_tutorial, separate from the field 506
			// member.
			if (num == 528)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial current = value.get_scouted_territory_result_tutorial;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_scouted_territory_result_tutorial = result;
				}
				continue;
			}
			// Field 529 fills attack_hostile_territory_tutorial, separate from the field 507
			// member.
			if (num == 529)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial current = value.attack_hostile_territory_tutorial;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.attack_hostile_territory_tutorial = result;
				}
				continue;
			}
			// Field 530 fills set_username via the CAISetUsername overload.
			if (num == 530)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetUsername current = value.set_username;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetUsername result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_username = result;
				}
				continue;
			}
			// Field 531 fills set_backup, the write-side partner of get_backup at 519.
			if (num == 531)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetBackup current = value.set_backup;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetBackup result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_backup = result;
				}
				continue;
			}
			// Field 532 fills activate_install.
			if (num == 532)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIActivateInstall current = value.activate_install;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIActivateInstall result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.activate_install = result;
				}
				continue;
			}
			// Field 533 fills get_faction_chat. Fields 533 to 547 all map to faction-named
			// members, each with its own type.
			if (num == 533)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetFactionChat current = value.get_faction_chat;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetFactionChat result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_faction_chat = result;
				}
				continue;
			}
			// Field 534 fills put_faction_message.
			if (num == 534)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIPutFactionMessage current = value.put_faction_message;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIPutFactionMessage result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.put_faction_message = result;
				}
				continue;
			}
			// Field 535 fills get_sectors. get_my_sectors at 548 and get_sector_details at 549 are
			// distinct members.
			if (num == 535)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetSectors current = value.get_sectors;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetSectors result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_sectors = result;
				}
				continue;
			}
			// Field 536 fills get_factions; search_factions at 547 is a separate member.
			if (num == 536)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetFactions current = value.get_factions;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetFactions result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_factions = result;
				}
				continue;
			}
			// Field 537 fills quit_faction.
			if (num == 537)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIQuitFaction current = value.quit_faction;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIQuitFaction result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.quit_faction = result;
				}
				continue;
			}
			// Field 538 fills exclude_faction_member.
			if (num == 538)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember current = value.exclude_faction_member;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.exclude_faction_member = result;
				}
				continue;
			}
			// Field 539 fills edit_faction.
			if (num == 539)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIEditFaction current = value.edit_faction;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIEditFaction result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.edit_faction = result;
				}
				continue;
			}
			// Field 540 fills player_send_faction_candidature.
			if (num == 540)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature current = value.player_send_faction_candidature;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.player_send_faction_candidature = result;
				}
				continue;
			}
			// Field 542 fills set_faction_member_role; field 541 has no branch and is skipped.
			if (num == 542)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole current = value.set_faction_member_role;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_faction_member_role = result;
				}
				continue;
			}
			// Field 543 fills answer_to_faction_invitation.
			if (num == 543)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation current = value.answer_to_faction_invitation;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.answer_to_faction_invitation = result;
				}
				continue;
			}
			// Field 544 fills answer_to_faction_application, a different member and type from
			// field 543.
			if (num == 544)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication current = value.answer_to_faction_application;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.answer_to_faction_application = result;
				}
				continue;
			}
			// Field 545 fills faction_send_player_invitation.
			if (num == 545)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation current = value.faction_send_player_invitation;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.faction_send_player_invitation = result;
				}
				continue;
			}
			// Field 546 fills set_faction_vehicle.
			if (num == 546)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle current = value.set_faction_vehicle;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_faction_vehicle = result;
				}
				continue;
			}
			// Field 547 fills search_factions.
			if (num == 547)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISearchFactions current = value.search_factions;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISearchFactions result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.search_factions = result;
				}
				continue;
			}
			// Field 548 fills get_my_sectors.
			if (num == 548)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetMySectors current = value.get_my_sectors;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetMySectors result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_my_sectors = result;
				}
				continue;
			}
			// Field 549 fills get_sector_details.
			if (num == 549)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails current = value.get_sector_details;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_sector_details = result;
				}
				continue;
			}
			// Field 550 fills sync_inventory via the CAISyncInventory overload.
			if (num == 550)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISyncInventory current = value.sync_inventory;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				// Repeated 550 records merge into the same CAISyncInventory, because current is
				// the member already filled by an earlier record.
				global::Com.NordeVo.Calls.Dto.CAISyncInventory result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.sync_inventory = result;
				}
				continue;
			}
			// Field 551 fills start_faction_sector_war.
			if (num == 551)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar current = value.start_faction_sector_war;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.start_faction_sector_war = result;
				}
				continue;
			}
			// Field 552 fills set_troop_army_on_sector.
			if (num == 552)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector current = value.set_troop_army_on_sector;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_troop_army_on_sector = result;
				}
				continue;
			}
			// Field 553 fills get_faction_fights_history; the single result at field 556 is its
			// own member.
			if (num == 553)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory current = value.get_faction_fights_history;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_faction_fights_history = result;
				}
				continue;
			}
			// Field 554 fills set_linear_tuto_complete.
			if (num == 554)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete current = value.set_linear_tuto_complete;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.set_linear_tuto_complete = result;
				}
				continue;
			}
			// Field 555 fills the member get_factions_world_leaderboard with an object of type
			// CAIGetFactionsWorldLearderboard; the member and type names are spelled differently.
			if (num == 555)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard current = value.get_factions_world_leaderboard;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_factions_world_leaderboard = result;
				}
				continue;
			}
			// Field 556 fills get_faction_fight_result.
			if (num == 556)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult current = value.get_faction_fight_result;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_faction_fight_result = result;
				}
				continue;
			}
			// Field 557 fills send_analytics.
			if (num == 557)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISendAnalytics current = value.send_analytics;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISendAnalytics result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.send_analytics = result;
				}
				continue;
			}
			// Field 558 fills send_single_reward_message.
			if (num == 558)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage current = value.send_single_reward_message;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.send_single_reward_message = result;
				}
				continue;
			}
			// Field 559 fills get_my_faction_members.
			if (num == 559)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers current = value.get_my_faction_members;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_my_faction_members = result;
				}
				continue;
			}
			// Field 560 fills get_near_by_users.
			if (num == 560)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers current = value.get_near_by_users;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_near_by_users = result;
				}
				continue;
			}
			// Field 561 fills get_local_chat. It is separate from get_faction_chat at 533.
			if (num == 561)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetLocalChat current = value.get_local_chat;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetLocalChat result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_local_chat = result;
				}
				continue;
			}
			// Field 562 fills put_local_chat_message.
			if (num == 562)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage current = value.put_local_chat_message;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.put_local_chat_message = result;
				}
				continue;
			}
			// Field 563 fills report_local_chat_message.
			if (num == 563)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage current = value.report_local_chat_message;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.report_local_chat_message = result;
				}
				continue;
			}
			// Field 564 fills get_events and is the highest field number with a branch; 565 and
			// above are skipped.
			if (num == 564)
			{
				if (value == null)
				{
					value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
					global::ProtoBuf.ProtoReader.NoteObject(value, source);
				}
				global::Com.NordeVo.Calls.Dto.CAIGetEvents current = value.get_events;
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
				global::Com.NordeVo.Calls.Dto.CAIGetEvents result = ProtoSerializer.Read(current, source);
				global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				if (result != null)
				{
					value.get_events = result;
				}
				continue;
			}
			// Reached for any positive field number without a branch, such as 3, 501 or 565. The
			// object is still created first, so a message made only of unknown fields yields an
			// empty instance rather than null.
			if (value == null)
			{
				value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
				global::ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			// Consumes the unknown field's payload according to its wire type so the next header
			// read stays aligned.
			source.SkipField();
		}
		// Reached with value still null only when the stream held no fields at all and no instance
		// was passed in. An empty message therefore produces a new, registered, empty object.
		if (value == null)
		{
			value = new global::Com.NordeVo.Calls.Dto.CallActionIn();
			global::ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		// Returns the passed-in instance when one was given, otherwise the object created above;
		// callers may rely on it being non-null.
		return value;
	}
}
