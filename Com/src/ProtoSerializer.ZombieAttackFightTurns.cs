/*
 * Encodes and decodes game data objects in the protobuf wire format on top of protobuf-net's
 * ProtoReader and ProtoWriter, with one Read and mostly one Write overload per type, picked by the
 * static type of the argument. Each Write emits fields in ascending field-number order, and each
 * nested object sits between a StartSubItem/EndSubItem pair around a recursive call. Each Read
 * loops over field headers until the current message or sub-item ends and dispatches on the field
 * number. When it is given null, it creates the result the moment the first field arrives. Lists
 * are written as one length-delimited entry per element, not packed.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
	/// <summary>
	/// Merges the fields of one Task message into result, or into a new Task when result is null;
	/// fields never seen keep their prior values. Field numbers with no case, such as 3, are
	/// skipped.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.Task Read(Com.NordeVo.Calls.Dto.Task result, ProtoReader source) {
		// Declared outside the loop, so after an invalid enum value throws, nothing is assigned;
		// only the values 1 and 2 ever reach result.type.
		Com.NordeVo.Calls.Dto.TaskType type = default(Com.NordeVo.Calls.Dto.TaskType);
		int field;
		// ReadFieldHeader returns zero at the end of the stream or of the enclosing sub-item,
		// which is what stops this loop for nested messages.
		while ((field = source.ReadFieldHeader()) > 0) {
			int value;
			switch (field) {
				default:
					// Every case repeats this lazy creation so the instance is registered with the
					// reader through NoteObject before any of its content is read.
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					// Consumes the unknown field's payload according to its wire type, so the next
					// header read starts at the right byte.
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					// For example, a raw value of 2 becomes TaskType 2, while 0 or 3 goes to
					// ThrowEnumException.
					switch (value) {
						default:
							source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TaskType), value);
							break;
						case 1:
							type = (Com.NordeVo.Calls.Dto.TaskType)1;
							break;
						case 2:
							type = (Com.NordeVo.Calls.Dto.TaskType)2;
							break;
					}
					result.type = type;
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					// StartSubItem reads the length prefix and limits the nested Read to that many
					// bytes; EndSubItem checks that the nested message was fully consumed.
					SubItemToken earningsToken = ProtoReader.StartSubItem(source);
					// Passing the existing earnings object makes a repeated field 2 merge into it
					// rather than replace it.
					Com.NordeVo.Calls.Dto.Wallet earnings = Read(result.earnings, source);
					ProtoReader.EndSubItem(earningsToken, source);
					// A null result from the nested Read leaves the current earnings untouched.
					if (earnings != null)
						result.earnings = earnings;
					continue;
				case 4:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.timed_duration_sec = value;
					continue;
				case 5:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.dangerosity_index = value;
					continue;
				case 6:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken armyToken = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.TroopArmy army = Read(result.army, source);
					ProtoReader.EndSubItem(armyToken, source);
					if (army != null)
						result.army = army;
					continue;
				case 7:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					{
						string id = source.ReadString();
						if (id != null)
							result.id = id;
					}
					continue;
				case 8:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.Task();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.influence_points = value;
					continue;
			}
		}
		// An empty message, with no fields at all, still yields a registered, default-valued Task
		// rather than null.
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.Task();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}

	/// <summary>
	/// Rejects subclasses of ZombieAttack because only the exact type's layout is written.
	/// attack_date is always emitted, even when zero, and null lists or a null wallet simply omit
	/// their fields.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.ZombieAttack obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(Com.NordeVo.Calls.Dto.ZombieAttack))
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.ZombieAttack), obj.GetType());
		long attackDate = obj.attack_date;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(attackDate, dest);
		// Each Fight becomes its own field-2 entry, so a list of three fights produces three
		// headers; an empty list writes nothing, just like null.
		List<Com.NordeVo.Calls.Dto.Fight> fights = obj.zombie_attacks;
		if (fights != null) {
			using (List<Com.NordeVo.Calls.Dto.Fight>.Enumerator enumerator = fights.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					Com.NordeVo.Calls.Dto.Fight fight = enumerator.Current;
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					// The writer is handed the item when the sub-item opens, and EndSubItem then
					// completes the length prefix once the nested bytes are known.
					SubItemToken token = ProtoWriter.StartSubItem(fight, dest);
					Write(fight, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		List<Com.NordeVo.Calls.Dto.LostTerritory> territories = obj.lost_territories;
		if (territories != null) {
			using (List<Com.NordeVo.Calls.Dto.LostTerritory>.Enumerator enumerator = territories.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					Com.NordeVo.Calls.Dto.LostTerritory lostTerritory = enumerator.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(lostTerritory, dest);
					Write(lostTerritory, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		Com.NordeVo.Calls.Dto.Wallet wallet = obj.lost_resources;
		// Returning here skips only field 4, because it is the last field; any field added after
		// it would be lost whenever lost_resources is null unless this return becomes a
		// conditional block.
		if (wallet == null) {
			return;
		}
		ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
		SubItemToken walletToken = ProtoWriter.StartSubItem(wallet, dest);
		Write(wallet, dest);
		ProtoWriter.EndSubItem(walletToken, dest);
	}

	/// <summary>
	/// Reverses the ZombieAttack Write. Repeated fields append to existing lists, and the single
	/// wallet merges into any existing lost_resources.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.ZombieAttack Read(Com.NordeVo.Calls.Dto.ZombieAttack result, ProtoReader source) {
		int field;
		while ((field = source.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.ZombieAttack();
						ProtoReader.NoteObject(result, source);
					}
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.ZombieAttack();
						ProtoReader.NoteObject(result, source);
					}
					{
						long attackDate = source.ReadInt64();
						result.attack_date = attackDate;
					}
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.ZombieAttack();
						ProtoReader.NoteObject(result, source);
					}
					// The existing list is kept and appended to; a new list is created only when
					// none exists, and it is assigned back only in that case.
					List<Com.NordeVo.Calls.Dto.Fight> fights = result.zombie_attacks;
					List<Com.NordeVo.Calls.Dto.Fight> originalFights = fights;
					if (fights == null)
						fights = new List<Com.NordeVo.Calls.Dto.Fight>();
					// Captures the current field number so TryReadFieldHeader consumes only
					// consecutive entries of field 2. With headers 2, 2, 3, 2 this loop reads two
					// fights, case 3 runs, and then case 2 runs again and appends a third fight to
					// the same list.
					int fightField = source.FieldNumber;
					do {
						SubItemToken fightToken = ProtoReader.StartSubItem(source);
						// Each element is read into a fresh instance, since null is passed, rather
						// than merged into an existing element.
						Com.NordeVo.Calls.Dto.Fight fight = Read((Com.NordeVo.Calls.Dto.Fight)null, source);
						ProtoReader.EndSubItem(fightToken, source);
						fights.Add(fight);
					} while (source.TryReadFieldHeader(fightField));
					if (originalFights != fights)
						result.zombie_attacks = fights;
					continue;
				case 3:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.ZombieAttack();
						ProtoReader.NoteObject(result, source);
					}
					// Same append-and-assign-back pattern as the fight list, applied to field 3.
					List<Com.NordeVo.Calls.Dto.LostTerritory> territories = result.lost_territories;
					List<Com.NordeVo.Calls.Dto.LostTerritory> originalTerritories = territories;
					if (territories == null)
						territories = new List<Com.NordeVo.Calls.Dto.LostTerritory>();
					int territoryField = source.FieldNumber;
					do {
						SubItemToken territoryToken = ProtoReader.StartSubItem(source);
						Com.NordeVo.Calls.Dto.LostTerritory lostTerritory = Read((Com.NordeVo.Calls.Dto.LostTerritory)null, source);
						ProtoReader.EndSubItem(territoryToken, source);
						territories.Add(lostTerritory);
					} while (source.TryReadFieldHeader(territoryField));
					if (originalTerritories != territories)
						result.lost_territories = territories;
					continue;
				case 4:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.ZombieAttack();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken walletToken = ProtoReader.StartSubItem(source);
					// Existing lost_resources is passed in, so a second field 4 merges into the
					// first instead of replacing it.
					Com.NordeVo.Calls.Dto.Wallet wallet = Read(result.lost_resources, source);
					ProtoReader.EndSubItem(walletToken, source);
					if (wallet != null)
						result.lost_resources = wallet;
					continue;
			}
		}
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.ZombieAttack();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}

	/// <summary>
	/// Both fields are always written, including zeros, so a round trip always sets territory_id
	/// and influence_points explicitly.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.LostTerritory obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(Com.NordeVo.Calls.Dto.LostTerritory))
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.LostTerritory), obj.GetType());
		long territoryId = obj.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(territoryId, dest);
		int influencePoints = obj.influence_points;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(influencePoints, dest);
	}

	/// <summary>
	/// Fields 1 and 2 overwrite with their last occurrence; any other field is skipped.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.LostTerritory Read(Com.NordeVo.Calls.Dto.LostTerritory result, ProtoReader source) {
		int field;
		while ((field = source.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.LostTerritory();
						ProtoReader.NoteObject(result, source);
					}
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.LostTerritory();
						ProtoReader.NoteObject(result, source);
					}
					{
						long territoryId = source.ReadInt64();
						result.territory_id = territoryId;
					}
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.LostTerritory();
						ProtoReader.NoteObject(result, source);
					}
					{
						int influencePoints = source.ReadInt32();
						result.influence_points = influencePoints;
					}
					continue;
			}
		}
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.LostTerritory();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}
	
	/// <summary>
	/// Only enum value 1 is encodable. The field-1 header is written before the switch, so an
	/// unknown value throws after the header has already reached dest.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.ScoutedResultType obj, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (obj)
		{
		default:
			ProtoWriter.ThrowEnumException(dest, obj);
			break;
		case (Com.NordeVo.Calls.Dto.ScoutedResultType)1:
			ProtoWriter.WriteInt32(1, dest);
			break;
		}
	}

	/// <summary>
	/// The value parameter is ignored; the result comes only from the raw varint, and any value
	/// other than 1 throws through ThrowEnumException.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.ScoutedResultType Read(Com.NordeVo.Calls.Dto.ScoutedResultType value, ProtoReader source) {
		Com.NordeVo.Calls.Dto.ScoutedResultType result = default(Com.NordeVo.Calls.Dto.ScoutedResultType);
		int raw = source.ReadInt32();
		switch (raw) {
			default:
				source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.ScoutedResultType), raw);
				break;
			case 1:
				result = (Com.NordeVo.Calls.Dto.ScoutedResultType)1;
				break;
		}
		return result;
	}

	/// <summary>
	/// fighter is optional, and remaining_count and remaining_defense are always written.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.FightTurnResults obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FightTurnResults))
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FightTurnResults), obj.GetType());
		Com.NordeVo.Calls.Dto.FighterId fighter = obj.fighter;
		if (fighter != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(fighter, dest);
			Write(fighter, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		int remainingCount = obj.remaining_count;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(remainingCount, dest);
		int remainingDefense = obj.remaining_defense;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(remainingDefense, dest);
		int sustainedDamages = obj.sustained_damages;
		// Zero damage is omitted, so a reader merging into an existing object keeps that object's
		// previous sustained_damages instead of resetting it to 0.
		if (sustainedDamages != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(sustainedDamages, dest);
		}
	}

	/// <summary>
	/// Fields 2 to 4 take the last value read, and field 1 merges into any existing fighter.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.FightTurnResults Read(Com.NordeVo.Calls.Dto.FightTurnResults result, ProtoReader source) {
		int field;
		while ((field = source.ReadFieldHeader()) > 0) {
			int value;
			switch (field) {
				default:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurnResults();
						ProtoReader.NoteObject(result, source);
					}
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurnResults();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.FighterId fighter = Read(result.fighter, source);
					ProtoReader.EndSubItem(token, source);
					if (fighter != null)
						result.fighter = fighter;
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurnResults();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.remaining_count = value;
					continue;
				case 3:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurnResults();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.remaining_defense = value;
					continue;
				case 4:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurnResults();
						ProtoReader.NoteObject(result, source);
					}
					value = source.ReadInt32();
					result.sustained_damages = value;
					continue;
			}
		}
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.FightTurnResults();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}

	/// <summary>
	/// opponent_attacks is always written as a varint boolean. attacker is written only when
	/// non-null, and each attacked result gets its own field-3 entry.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.FightTurn obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FightTurn))
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FightTurn), obj.GetType());
		bool opponentAttacks = obj.opponent_attacks;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteBoolean(opponentAttacks, dest);
		Com.NordeVo.Calls.Dto.FighterId attacker = obj.attacker;
		if (attacker != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(attacker, dest);
			Write(attacker, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		List<Com.NordeVo.Calls.Dto.FightTurnResults> attackedResults = obj.attacked_results;
		if (attackedResults != null) {
			using (List<Com.NordeVo.Calls.Dto.FightTurnResults>.Enumerator enumerator = attackedResults.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					Com.NordeVo.Calls.Dto.FightTurnResults fightTurnResults = enumerator.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(fightTurnResults, dest);
					Write(fightTurnResults, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}

	/// <summary>
	/// Reverses the FightTurn Write; field 2 merges into an existing attacker.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.FightTurn Read(Com.NordeVo.Calls.Dto.FightTurn result, ProtoReader source) {
		int field;
		while ((field = source.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurn();
						ProtoReader.NoteObject(result, source);
					}
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurn();
						ProtoReader.NoteObject(result, source);
					}
					{
						bool opponentAttacks = source.ReadBoolean();
						result.opponent_attacks = opponentAttacks;
					}
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurn();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken attackerToken = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.FighterId attacker = Read(result.attacker, source);
					ProtoReader.EndSubItem(attackerToken, source);
					if (attacker != null)
						result.attacker = attacker;
					continue;
				case 3:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FightTurn();
						ProtoReader.NoteObject(result, source);
					}
					List<Com.NordeVo.Calls.Dto.FightTurnResults> attackedResults = result.attacked_results;
					List<Com.NordeVo.Calls.Dto.FightTurnResults> originalResults = attackedResults;
					if (attackedResults == null)
						attackedResults = new List<Com.NordeVo.Calls.Dto.FightTurnResults>();
					// Consecutive field-3 entries are drained in one pass; later non-adjacent
					// entries re-enter this case and append to the same list.
					int resultsField = source.FieldNumber;
					do {
						SubItemToken resultsToken = ProtoReader.StartSubItem(source);
						Com.NordeVo.Calls.Dto.FightTurnResults fightTurnResults = Read((Com.NordeVo.Calls.Dto.FightTurnResults)null, source);
						ProtoReader.EndSubItem(resultsToken, source);
						attackedResults.Add(fightTurnResults);
					} while (source.TryReadFieldHeader(resultsField));
					if (originalResults != attackedResults)
						result.attacked_results = attackedResults;
					continue;
			}
		}
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.FightTurn();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}

	/// <summary>
	/// id and abilities are nested messages written only when non-null, count is always written,
	/// and ownerId is a plain length-delimited string.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.FighterState obj, ProtoWriter dest) {
		if (obj.GetType() != typeof(Com.NordeVo.Calls.Dto.FighterState))
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.FighterState), obj.GetType());
		Com.NordeVo.Calls.Dto.FighterId fighterId = obj.id;
		if (fighterId != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(fighterId, dest);
			Write(fighterId, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		Com.NordeVo.Calls.Dto.Abilities abilities = obj.abilities;
		if (abilities != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(abilities, dest);
			Write(abilities, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		int count = obj.count;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(count, dest);
		string ownerId = obj.ownerId;
		// A null ownerId is omitted, but an empty string is still written with a zero length.
		if (ownerId != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(ownerId, dest);
		}
	}

	/// <summary>
	/// Nested id and abilities merge into existing instances, count takes the last value read, and
	/// ownerId changes only when a non-null string is read.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.FighterState Read(Com.NordeVo.Calls.Dto.FighterState result, ProtoReader source) {
		int field;
		while ((field = source.ReadFieldHeader()) > 0) {
			switch (field) {
				default:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FighterState();
						ProtoReader.NoteObject(result, source);
					}
					source.SkipField();
					break;
				case 1:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FighterState();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken idToken = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.FighterId fighterId = Read(result.id, source);
					ProtoReader.EndSubItem(idToken, source);
					if (fighterId != null)
						result.id = fighterId;
					continue;
				case 2:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FighterState();
						ProtoReader.NoteObject(result, source);
					}
					SubItemToken abilitiesToken = ProtoReader.StartSubItem(source);
					// Existing abilities are passed in, so repeated field 2 entries accumulate
					// into one object.
					Com.NordeVo.Calls.Dto.Abilities abilities = Read(result.abilities, source);
					ProtoReader.EndSubItem(abilitiesToken, source);
					if (abilities != null)
						result.abilities = abilities;
					continue;
				case 3:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FighterState();
						ProtoReader.NoteObject(result, source);
					}
					{
						int count = source.ReadInt32();
						result.count = count;
					}
					continue;
				case 4:
					if (result == null) {
						result = new Com.NordeVo.Calls.Dto.FighterState();
						ProtoReader.NoteObject(result, source);
					}
					{
						string ownerId = source.ReadString();
						if (ownerId != null)
							result.ownerId = ownerId;
					}
					continue;
			}
		}
		if (result == null) {
			result = new Com.NordeVo.Calls.Dto.FighterState();
			ProtoReader.NoteObject(result, source);
		}
		return result;
	}
}
