/*
 * Serializes and deserializes faction sector-war and tutorial attack messages with protobuf-net,
 * through one static Read and one static Write overload per message type, picked by parameter
 * type. Each Read loops over field headers until the current message or sub-item ends, creates the
 * target only when it is first needed, applies known field numbers and skips the rest. Each Write
 * rejects subclasses, then emits fields in ascending field-number order. Nested messages go out as
 * length-delimited sub-items whose tokens pair Start and End calls. Enum members are checked
 * against a fixed set of numeric values in both directions.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel {
	/// <summary>
	/// Reads the three numeric fields into the given instance, or into a new one when null is
	/// passed, so the same method both creates and merges; a field repeated in the stream
	/// overwrites the earlier value, so the last occurrence wins.
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAISetFactionVehicle Read(Com.NordeVo.Calls.Dto.CAISetFactionVehicle value, ProtoReader source) {
		int num;
		// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item limit,
		// which ends the loop; the header's field number then selects the case below.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				// The instance is created lazily and registered with NoteObject before any field
				// is applied, so the reader knows the object that the following values belong to.
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAISetFactionVehicle result = new Com.NordeVo.Calls.Dto.CAISetFactionVehicle();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    // Read as a signed 64-bit varint; a value written by WriteInt64 with Variant
				    // wire type round-trips unchanged, and a negative one takes ten bytes on the
				    // wire.
				    long num2 = source.ReadInt64();
				    value.delayed_timestamp = num2;
				}
				break;
			case 2:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAISetFactionVehicle result2 = new Com.NordeVo.Calls.Dto.CAISetFactionVehicle();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				{
				    int num3 = source.ReadInt32();
				    value.current_level_index = num3;
				}
				break;
			case 3:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAISetFactionVehicle result3 = new Com.NordeVo.Calls.Dto.CAISetFactionVehicle();
					ProtoReader.NoteObject(result3, source);
					value = result3;
				}
				{
				    int num4 = source.ReadInt32();
				    value.delayed_level_index = num4;
				}
				break;
			// Unknown field numbers are skipped by wire type rather than rejected, so a stream
			// with extra fields still decodes and the known ones are kept.
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAISetFactionVehicle result4 = new Com.NordeVo.Calls.Dto.CAISetFactionVehicle();
					ProtoReader.NoteObject(result4, source);
					value = result4;
				}
				source.SkipField();
				break;
			}
		}
		// An empty stream never enters the loop, so this step makes the result a default instance
		// rather than null, whatever the caller passed in.
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAISetFactionVehicle result5 = new Com.NordeVo.Calls.Dto.CAISetFactionVehicle();
			ProtoReader.NoteObject(result5, source);
			value = result5;
		}
		return value;
	}
	/// <summary>
	/// Writes no fields, so a valid instance produces an empty body; the exact-type check is the
	/// only work done.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.CAOSetFactionVehicle obj, ProtoWriter dest) {
		
		// An instance of a derived type is refused through ThrowUnexpectedSubtype, because only
		// the declared type's layout is written; a null obj fails earlier, with a
		// NullReferenceException from GetType.
		if (((Com.NordeVo.Calls.Dto.CAOSetFactionVehicle)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOSetFactionVehicle))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOSetFactionVehicle), ((Com.NordeVo.Calls.Dto.CAOSetFactionVehicle)obj).GetType());
	}
	/// <summary>
	/// Every incoming field goes to SkipField, so the payload is consumed and dropped and the
	/// result carries only constructor defaults (or the state of the instance that was passed in).
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAOSetFactionVehicle Read(Com.NordeVo.Calls.Dto.CAOSetFactionVehicle value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (value == null) {
				Com.NordeVo.Calls.Dto.CAOSetFactionVehicle result = new Com.NordeVo.Calls.Dto.CAOSetFactionVehicle();
				ProtoReader.NoteObject(result, source);
				value = result;
			}
			source.SkipField();
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAOSetFactionVehicle result2 = new Com.NordeVo.Calls.Dto.CAOSetFactionVehicle();
			ProtoReader.NoteObject(result2, source);
			value = result2;
		}
		return value;
	}
	static void Write(Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar), ((Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar)obj).GetType());
		// The tag string is written only when non-null, so null is expressed by leaving out field
		// 1; an empty string is still written, as header byte 0x0A followed by length 0x00.
		string attacked_faction_tag = obj.attacked_faction_tag;
		if (attacked_faction_tag != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(attacked_faction_tag, dest);
		}
		// sector_id is written every time, even when zero: a value of 0 becomes the header byte
		// 0x10 followed by 0x00, and 300 becomes 0x10 0xAC 0x02.
		long sector_id = obj.sector_id;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt64(sector_id, dest);
	}
	static Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar Read(Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar result = new Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    // The null check keeps any tag already on a merged instance when the reader
				    // yields no string; a non-null string, even an empty one, replaces it.
				    string text = source.ReadString();
				    if (text != null)
				        value.attacked_faction_tag = text;
				}
				break;
			case 2:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar result2 = new Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				{
				    long num2 = source.ReadInt64();
				    value.sector_id = num2;
				}
				break;
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar result3 = new Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar();
					ProtoReader.NoteObject(result3, source);
					value = result3;
				}
				source.SkipField();
				break;
			}
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar result4 = new Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar();
			ProtoReader.NoteObject(result4, source);
			value = result4;
		}
		return value;
	}
	static void Write(Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar), ((Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar)obj).GetType());
	}
	/// <summary>
	/// Same skip-everything shape as the other reply type with no fields: the loop only advances
	/// past each field, and the end check makes the result non-null.
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar Read(Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			if (value == null) {
				Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar result = new Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar();
				ProtoReader.NoteObject(result, source);
				value = result;
			}
			source.SkipField();
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar result2 = new Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar();
			ProtoReader.NoteObject(result2, source);
			value = result2;
		}
		return value;
	}
	/// <summary>
	/// One field, written without a zero check, so a request for territory 0 still carries field 1
	/// on the wire.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial), ((Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial)obj).GetType());
		long territory_id = obj.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(territory_id, dest);
	}
	/// <summary>
	/// Field 1 sets territory_id; everything else is skipped, and a message without field 1 leaves
	/// territory_id at its current value on the instance.
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial Read(Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial result = new Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    long num2 = source.ReadInt64();
				    value.territory_id = num2;
				}
				break;
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial result2 = new Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				source.SkipField();
				break;
			}
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial result3 = new Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial();
			ProtoReader.NoteObject(result3, source);
			value = result3;
		}
		return value;
	}
	/// <summary>
	/// Fields 1 and 2 are written every time; fields 3 to 5 are written only when present or
	/// non-zero, so the reader leaves a missing one at the instance's own value.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial), ((Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial)obj).GetType());
		long territory_id = obj.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(territory_id, dest);
		// type is always written, and only the enum value 1 is encodable; any other value,
		// including 0 (the enum default), goes to ThrowEnumException after the field header has
		// already been emitted, so type must be set to 1 before this is called.
		Com.NordeVo.Calls.Dto.ScoutedResultType type = obj.type;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		Com.NordeVo.Calls.Dto.ScoutedResultType type2 = type;
		if (type2 == (Com.NordeVo.Calls.Dto.ScoutedResultType)1) {
			ProtoWriter.WriteInt32((int)1, dest);
		} else {
			ProtoWriter.ThrowEnumException(dest, type2);
		}
		// The nested Wallet is framed as a length-delimited sub-item: StartSubItem reserves the
		// length, the Wallet Write overload writes its body, and EndSubItem with the same token
		// fills the length in, so these three calls have to stay in this order.
		Com.NordeVo.Calls.Dto.Wallet earnings = obj.earnings;
		if (earnings != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(earnings, dest);
			Write(earnings, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		Com.NordeVo.Calls.Dto.Enemy enemy = obj.enemy;
		if (enemy != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(enemy, dest);
			Write(enemy, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		// Zero is treated as the default and left out; because of this, zero and absent cannot be
		// told apart once the message has been read back.
		int difficulty = obj.difficulty;
		if (difficulty != 0) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(difficulty, dest);
		}
	}
	static Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial Read(Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial value, ProtoReader source) {
		// type4 starts at the enum default; it is only assigned 1 when the wire value is 1, so the
		// assignment to value.type further down never sees any other accepted value.
		Com.NordeVo.Calls.Dto.ScoutedResultType type4 = default(Com.NordeVo.Calls.Dto.ScoutedResultType);
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    long num2 = source.ReadInt64();
				    value.territory_id = num2;
				}
				break;
			case 2:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result2 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				{
				    int num3 = source.ReadInt32();
				    // 1 is the only wire value mapped back; a stream carrying 0 or 2 here is
				    // rejected through ThrowEnumException instead of being stored as an unnamed
				    // enum value.
				    if (num3 == 1) {
				        type4 = (Com.NordeVo.Calls.Dto.ScoutedResultType)1;
				    } else {
				        source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.ScoutedResultType), num3);
				    }
				    value.type = type4;
				}
				break;
			case 3:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result3 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result3, source);
					value = result3;
				}
				{
					// The existing earnings object is handed to the Wallet Read so that fields of
					// the nested message merge into it; StartSubItem limits reading to the
					// sub-item's length, and EndSubItem returns the reader to the outer message.
					Com.NordeVo.Calls.Dto.Wallet storedValue = value.earnings;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.Wallet obj = Read(storedValue, source);
					ProtoReader.EndSubItem(token, source);
					Com.NordeVo.Calls.Dto.Wallet objB = obj;
					// The nested result replaces the stored reference only when it is non-null, so
					// an existing Wallet is never cleared by this step.
					if (objB != null)
						value.earnings = objB;
				}
				break;
			case 4:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result4 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result4, source);
					value = result4;
				}
				{
					// Same merge pattern as earnings, using the Enemy overload; a repeated field 4
					// merges into the Enemy already read rather than starting a new one.
					Com.NordeVo.Calls.Dto.Enemy storedValue = value.enemy;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.Enemy obj = Read(storedValue, source);
					ProtoReader.EndSubItem(token, source);
					Com.NordeVo.Calls.Dto.Enemy objB = obj;
					if (objB != null)
						value.enemy = objB;
				}
				break;
			case 5:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result5 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result5, source);
					value = result5;
				}
				{
				    int num4 = source.ReadInt32();
				    value.difficulty = num4;
				}
				break;
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result6 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
					ProtoReader.NoteObject(result6, source);
					value = result6;
				}
				source.SkipField();
				break;
			}
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial result7 = new Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial();
			ProtoReader.NoteObject(result7, source);
			value = result7;
		}
		return value;
	}
	/// <summary>
	/// Writes only territory_id as field 1, unconditionally, matching the single case handled by
	/// the Read below.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial), ((Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial)obj).GetType());
		long territory_id = obj.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(territory_id, dest);
	}
	/// <summary>
	/// Mirrors the Write: field 1 is read as a 64-bit varint into territory_id, and any other field
	/// number is skipped.
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial Read(Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial result = new Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    long num2 = source.ReadInt64();
				    value.territory_id = num2;
				}
				break;
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial result2 = new Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				source.SkipField();
				break;
			}
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial result3 = new Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial();
			ProtoReader.NoteObject(result3, source);
			value = result3;
		}
		return value;
	}
	/// <summary>
	/// Field order on the wire is territory_id, fight_result, earnings, influence_points, enemy;
	/// only territory_id is unconditional, the two nested objects are skipped when null and
	/// influence_points when zero.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial), ((Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial)obj).GetType());
		long territory_id = obj.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(territory_id, dest);
		// fight_result is written through the Fight overload inside its own sub-item; leaving it
		// null removes field 2 entirely instead of writing an empty message.
		Com.NordeVo.Calls.Dto.Fight fight_result = obj.fight_result;
		if (fight_result != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(fight_result, dest);
			Write(fight_result, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		Com.NordeVo.Calls.Dto.Wallet earnings = obj.earnings;
		if (earnings != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(earnings, dest);
			Write(earnings, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		// influence_points is an Int32 varint and is dropped when it equals 0, so a result of 0
		// points is read back as whatever the instance already held.
		int influence_points = obj.influence_points;
		if (influence_points != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(influence_points, dest);
		}
		Com.NordeVo.Calls.Dto.Enemy enemy = obj.enemy;
		if (enemy != null) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(enemy, dest);
			Write(enemy, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}
	/// <summary>
	/// Handles the five fields from the Write in any order they arrive; fields 2, 3 and 5 merge
	/// into nested objects already on the instance, while 1 and 4 overwrite scalars.
	/// </summary>
	static Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial Read(Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial value, ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result, source);
					value = result;
				}
				{
				    long num2 = source.ReadInt64();
				    value.territory_id = num2;
				}
				break;
			case 2:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result2 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result2, source);
					value = result2;
				}
				{
					// Reading Fight uses the same bounded sub-item steps as the other nested
					// fields, so a malformed inner length is caught by the reader when the
					// sub-item ends, not later in the outer message.
					Com.NordeVo.Calls.Dto.Fight storedValue = value.fight_result;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.Fight obj = Read(storedValue, source);
					ProtoReader.EndSubItem(token, source);
					Com.NordeVo.Calls.Dto.Fight objB = obj;
					if (objB != null)
						value.fight_result = objB;
				}
				break;
			case 3:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result3 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result3, source);
					value = result3;
				}
				{
					Com.NordeVo.Calls.Dto.Wallet storedValue = value.earnings;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.Wallet obj = Read(storedValue, source);
					ProtoReader.EndSubItem(token, source);
					Com.NordeVo.Calls.Dto.Wallet objB = obj;
					if (objB != null)
						value.earnings = objB;
				}
				break;
			case 4:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result4 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result4, source);
					value = result4;
				}
				{
				    int num3 = source.ReadInt32();
				    value.influence_points = num3;
				}
				break;
			case 5:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result5 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result5, source);
					value = result5;
				}
				{
					Com.NordeVo.Calls.Dto.Enemy storedValue = value.enemy;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Com.NordeVo.Calls.Dto.Enemy obj = Read(storedValue, source);
					ProtoReader.EndSubItem(token, source);
					Com.NordeVo.Calls.Dto.Enemy objB = obj;
					if (objB != null)
						value.enemy = objB;
				}
				break;
			default:
				if (value == null) {
					Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result6 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
					ProtoReader.NoteObject(result6, source);
					value = result6;
				}
				source.SkipField();
				break;
			}
		}
		if (value == null) {
			Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial result7 = new Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial();
			ProtoReader.NoteObject(result7, source);
			value = result7;
		}
		return value;
	}
	/// <summary>
	/// Writes the enum as field 1 followed by its number; only the values 1 and 2 are encodable,
	/// and any other value, such as 0, throws after the header has been written.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.TaskType obj, ProtoWriter dest) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		if (obj == (Com.NordeVo.Calls.Dto.TaskType)1) {
			ProtoWriter.WriteInt32((int)1, dest);
		} else if (obj == (Com.NordeVo.Calls.Dto.TaskType)2) {
			ProtoWriter.WriteInt32((int)2, dest);
		} else {
			ProtoWriter.ThrowEnumException(dest, obj);
		}
	}
	/// <summary>
	/// Reads the enum value directly as an Int32 with no field-header loop, so the reader must
	/// already be positioned on the value; 1 and 2 come back unchanged and any other number goes to
	/// ThrowEnumException.
	/// </summary>
	static Com.NordeVo.Calls.Dto.TaskType Read(Com.NordeVo.Calls.Dto.TaskType value, ProtoReader source) {
		Com.NordeVo.Calls.Dto.TaskType result;
		int num = source.ReadInt32();
		if (num == 1) {
			result = (Com.NordeVo.Calls.Dto.TaskType)1;
		} else if (num == 2) {
			result = (Com.NordeVo.Calls.Dto.TaskType)2;
		} else {
			source.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TaskType), num);
			// This assignment is there so result is definitely assigned on the path after
			// ThrowEnumException.
			result = default(Com.NordeVo.Calls.Dto.TaskType);
		}
		return result;
	}
	/// <summary>
	/// Writes type unconditionally as field 1, then the optional fields with numbers 2 and 4 to 8;
	/// nested earnings and army go out as sub-items, and the scalar and string fields are emitted
	/// only when non-zero or non-null.
	/// </summary>
	static void Write(Com.NordeVo.Calls.Dto.Task obj, ProtoWriter dest) {
		
		if (((Com.NordeVo.Calls.Dto.Task)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.Task))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.Task), ((Com.NordeVo.Calls.Dto.Task)obj).GetType());
		Com.NordeVo.Calls.Dto.TaskType type = obj.type;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		Com.NordeVo.Calls.Dto.TaskType type2 = type;
		// Same 1-or-2 check as the standalone TaskType Write, repeated inline so that Task carries
		// its type as a plain varint under field 1.
		if (type2 == (Com.NordeVo.Calls.Dto.TaskType)1) {
			ProtoWriter.WriteInt32((int)1, dest);
		} else if (type2 == (Com.NordeVo.Calls.Dto.TaskType)2) {
			ProtoWriter.WriteInt32((int)2, dest);
		} else {
			ProtoWriter.ThrowEnumException(dest, type2);
		}
		Com.NordeVo.Calls.Dto.Wallet earnings = obj.earnings;
		if (earnings != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(earnings, dest);
			Write(earnings, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		// timed_duration_sec and dangerosity_index are each written only when non-zero; for
		// example, 60 becomes header 0x20 then 0x3C, and 0 writes nothing.
		int timed_duration_sec = obj.timed_duration_sec;
		if (timed_duration_sec != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timed_duration_sec, dest);
		}
		int dangerosity_index = obj.dangerosity_index;
		if (dangerosity_index != 0) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(dangerosity_index, dest);
		}
		// army is written as a length-delimited sub-item through the TroopArmy overload, with the
		// token tying the start and end of this nested message together.
		Com.NordeVo.Calls.Dto.TroopArmy army = obj.army;
		if (army != null) {
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(army, dest);
			Write(army, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		// id is written as a length-prefixed UTF-8 string under field 7 when it is not null; an
		// empty id still produces the header and a zero length.
		string id = obj.id;
		if (id != null) {
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString(id, dest);
		}
		// influence_points is field 8 here, not 4 as in the attack reply, so the same property
		// name maps to different field numbers depending on the message.
		int influence_points = obj.influence_points;
		if (influence_points != 0) {
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(influence_points, dest);
		}
	}
}
