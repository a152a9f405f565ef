/*
 * Hand-written protobuf-net encoders and decoders for the faction-fight snapshot messages, kept as
 * part of a partial TypeModel. Each Write overload emits fields as a field number plus wire type
 * and value. Nested messages are framed between StartSubItem and EndSubItem, and the matching
 * Write overload is called inside that frame. Each Read overload loops over field headers until
 * the current message ends, creating the target lazily and registering it with NoteObject before
 * storing fields, and it skips unknown field numbers. Field numbers and types used by a Write must
 * stay identical to those its Read expects, or data silently lands in the wrong member or is
 * skipped.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls;
namespace Com.NordeVo.Calls.Dto;
using global::System;
using global::ProtoBuf;
using global::ProtoBuf.Meta;

public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Writes lang_code as field 1 only when non-null, each items entry as its own length-delimited
	/// field 2, and version as field 3 only when nonzero. A zero version therefore emits no bytes
	/// and simply reads back as the default.
	/// </summary>
	private static void Write(LocalizedLabels value, ProtoWriter dest)
	{
		// The check is on the exact runtime type, so a subclass instance is rejected through
		// ThrowUnexpectedSubtype, since this writer only knows the fields declared on
		// LocalizedLabels.
		if (((object)value).GetType() != typeof(LocalizedLabels))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(LocalizedLabels), ((object)value).GetType());
		}
		Object command = value.lang_code;
		if (command != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString((string)command, dest);
		}
		var command2 = value.items;
		var list = command2;
		if (list != null)
		{
			// A null list writes nothing. Otherwise every element gets its own header, so the
			// field is repeated rather than packed. StartSubItem opens the length-prefixed frame
			// that EndSubItem closes once the nested Write has emitted the element's fields.
			using (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.LabelValue>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var item = enumerator.Current;
					ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
					SubItemToken val = ProtoWriter.StartSubItem((object)item, dest);
					Write(item, dest);
					ProtoWriter.EndSubItem(val, dest);
				}
			}
		}
		// Only a nonzero version is written; any reader that sees no field 3 keeps version at its
		// default of zero.
		int num = value.version;
		if (num != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
	}

	/// <summary>
	/// Merges wire data into value, which may be null; in that case an instance is created on the
	/// first field or at the end. Field 1 fills lang_code, 2 appends to items and 3 sets version,
	/// while any other number is skipped.
	/// </summary>
	private static LocalizedLabels Read(LocalizedLabels value, ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns zero or less at the end of the current message or sub-item,
		// which ends the loop.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						// Each branch creates and notes the object before touching it, so it
						// exists before any field is stored or skipped.
						if (value == null)
						{
							LocalizedLabels val = (value = new LocalizedLabels());
							ProtoReader.NoteObject((object)val, source);
						}
						source.SkipField();
					}
					else
					{
						if (value == null)
						{
							LocalizedLabels val = (value = new LocalizedLabels());
							ProtoReader.NoteObject((object)val, source);
						}
						int version = (value.version = source.ReadInt32());
					}
				}
				else
				{
					if (value == null)
					{
						LocalizedLabels val = (value = new LocalizedLabels());
						ProtoReader.NoteObject((object)val, source);
					}
					// An existing items list is reused, so entries read here are appended after
					// any already present. A new list is created only when items was null.
					var command = value.items;
					var original = command;
					if (command == null)
					{
						command = new global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.LabelValue>();
					}
					// Consecutive entries with the same field number are read in one run.
					// TryReadFieldHeader consumes the next header only if it matches; otherwise it
					// leaves it for the outer loop. For headers 2, 2, 3, two items are added, then
					// the loop breaks and the outer loop reads field 3.
					int fieldNumber = source.FieldNumber;
					while (true)
					{
						var command2 = command;
						SubItemToken val2 = ProtoReader.StartSubItem(source);
						// Passing null makes the element reader build a fresh LabelValue for every
						// entry.
						var obj = Read((LabelValue)null, source);
						ProtoReader.EndSubItem(val2, source);
						command2.Add(obj);
						if (!source.TryReadFieldHeader(fieldNumber))
						{
							break;
						}
					}
					// The list is assigned back only when it was newly created here; a reused list
					// already holds the appended items.
					if (!((object)original == (object)command))
					{
						LocalizedLabels obj2 = value;
						System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.LabelValue> items = command;
						obj2.items = items;
						value = obj2;
					}
				}
				continue;
			}
			if (value == null)
			{
				LocalizedLabels val = (value = new LocalizedLabels());
				ProtoReader.NoteObject((global::System.Object)val, source);
			}
			// A null string leaves any existing lang_code in place instead of overwriting it.
			String string2 = source.ReadString();
			if (string2 != null)
			{
				value.lang_code = string2;
			}
		}
		// Input with no fields still yields a non-null instance holding default values.
		if (value == null)
		{
			LocalizedLabels val = (value = new LocalizedLabels());
			ProtoReader.NoteObject((object)val, source);
		}
		return value;
	}

	/// <summary>
	/// Fields 2 to 6 are written even when zero, unlike LocalizedLabels.version. The strings
	/// faction_tag (1) and faction_name (7) are written only when non-null.
	/// </summary>
	private static void Write(FactionFightSnapshotFactionData value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(FactionFightSnapshotFactionData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(FactionFightSnapshotFactionData), ((object)value).GetType());
		}
		String string2 = value.faction_tag;
		if (string2 != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString((string)string2, dest);
		}
		int faction_blazon_id = value.faction_blazon_id;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(faction_blazon_id, dest);
		int faction_previous_rank = value.faction_previous_rank;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(faction_previous_rank, dest);
		int faction_new_rank = value.faction_new_rank;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteInt32(faction_new_rank, dest);
		int faction_previous_pp = value.faction_previous_pp;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
		ProtoWriter.WriteInt32(faction_previous_pp, dest);
		int faction_new_pp = value.faction_new_pp;
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
		ProtoWriter.WriteInt32(faction_new_pp, dest);
		string string3 = value.faction_name;
		if (string3 != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			ProtoWriter.WriteString((string)string3, dest);
		}
	}

	/// <summary>
	/// Maps field 1 to faction_tag, 2 to blazon id, 3 and 4 to previous and new rank, 5 and 6 to
	/// previous and new pp, and 7 to faction_name. Other numbers are skipped. A null string never
	/// overwrites an existing name or tag.
	/// </summary>
	private static FactionFightSnapshotFactionData Read(FactionFightSnapshotFactionData value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (value == null)
										{
											var val = (value = new FactionFightSnapshotFactionData());
											ProtoReader.NoteObject((object)val, source);
										}
										source.SkipField();
									}
									else
									{
										if (value == null)
										{
											var val = (value = new FactionFightSnapshotFactionData());
											ProtoReader.NoteObject((object)val, source);
										}
										global::System.String string2 = source.ReadString();
										if (string2 != null)
										{
											value.faction_name = string2;
										}
									}
								}
								else
								{
									if (value == null)
									{
										var val = (value = new FactionFightSnapshotFactionData());
										ProtoReader.NoteObject((global::System.Object)val, source);
									}
									int faction_new_pp = (value.faction_new_pp = source.ReadInt32());
								}
							}
							else
							{
								if (value == null)
								{
									var val = (value = new FactionFightSnapshotFactionData());
									ProtoReader.NoteObject((global::System.Object)val, source);
								}
								int faction_previous_pp = (value.faction_previous_pp = source.ReadInt32());
							}
						}
						else
						{
							if (value == null)
							{
								var val = (value = new FactionFightSnapshotFactionData());
								ProtoReader.NoteObject((global::System.Object)val, source);
							}
							int faction_new_rank = (value.faction_new_rank = source.ReadInt32());
						}
					}
					else
					{
						if (value == null)
						{
							var val = (value = new FactionFightSnapshotFactionData());
							ProtoReader.NoteObject((global::System.Object)val, source);
						}
						int faction_previous_rank = (value.faction_previous_rank = source.ReadInt32());
					}
				}
				else
				{
					if (value == null)
					{
						var val = (value = new FactionFightSnapshotFactionData());
						ProtoReader.NoteObject((global::System.Object)val, source);
					}
					int faction_blazon_id = (value.faction_blazon_id = source.ReadInt32());
				}
				continue;
			}
			if (value == null)
			{
				var val = (value = new FactionFightSnapshotFactionData());
				ProtoReader.NoteObject((global::System.Object)val, source);
			}
			String string3 = source.ReadString();
			if (string3 != null)
			{
				value.faction_tag = string3;
			}
		}
		if (value == null)
		{
			var val = (value = new FactionFightSnapshotFactionData());
			ProtoReader.NoteObject((global::System.Object)val, source);
		}
		return value;
	}

	/// <summary>
	/// Writes all five int32 counters as fields 1 to 5 on every call, including zeros. The message
	/// has no nested parts.
	/// </summary>
	private static void Write(FactionFightSnapshotFightStats value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(FactionFightSnapshotFightStats))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(FactionFightSnapshotFightStats), ((object)value).GetType());
		}
		int starting_total_units = value.starting_total_units;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(starting_total_units, dest);
		int ending_total_units = value.ending_total_units;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(ending_total_units, dest);
		int total_attack = value.total_attack;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt32(total_attack, dest);
		int total_defense = value.total_defense;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		ProtoWriter.WriteInt32(total_defense, dest);
		int total_speed = value.total_speed;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
		ProtoWriter.WriteInt32(total_speed, dest);
	}

	/// <summary>
	/// Fields 1 to 5 map, in order, to starting units, ending units, attack, defense and speed,
	/// matching the Write above. Unknown fields are skipped and empty input returns a default
	/// instance.
	/// </summary>
	private static FactionFightSnapshotFightStats Read(FactionFightSnapshotFightStats value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (value == null)
								{
									var val = (value = new FactionFightSnapshotFightStats());
									ProtoReader.NoteObject((object)val, source);
								}
								source.SkipField();
							}
							else
							{
								if (value == null)
								{
									var val = (value = new FactionFightSnapshotFightStats());
									ProtoReader.NoteObject((object)val, source);
								}
								int total_speed = (value.total_speed = source.ReadInt32());
							}
						}
						else
						{
							if (value == null)
							{
								var val = (value = new FactionFightSnapshotFightStats());
								ProtoReader.NoteObject((object)val, source);
							}
							int total_defense = (value.total_defense = source.ReadInt32());
						}
					}
					else
					{
						if (value == null)
						{
							var val = (value = new FactionFightSnapshotFightStats());
							ProtoReader.NoteObject((object)val, source);
						}
						int total_attack = (value.total_attack = source.ReadInt32());
					}
				}
				else
				{
					if (value == null)
					{
						var val = (value = new FactionFightSnapshotFightStats());
						ProtoReader.NoteObject((object)val, source);
					}
					int ending_total_units = (value.ending_total_units = source.ReadInt32());
				}
				continue;
			}
			if (value == null)
			{
				var val = (value = new FactionFightSnapshotFightStats());
				ProtoReader.NoteObject((object)val, source);
			}
			int starting_total_units = (value.starting_total_units = source.ReadInt32());
		}
		if (value == null)
		{
			var val = (value = new FactionFightSnapshotFightStats());
			ProtoReader.NoteObject((object)val, source);
		}
		return value;
	}

	/// <summary>
	/// Writes the enum under field 1 as a varint carrying the same number as the member. Only 1 to
	/// 5 are accepted; any other value, including 0, goes to ThrowEnumException.
	/// </summary>
	private static void Write(FactionFightResultType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		if(value == (FactionFightResultType)1)
		{
			ProtoWriter.WriteInt32(1, dest);
		} else if (value == (FactionFightResultType)2)
		{
			ProtoWriter.WriteInt32(2, dest);
		} else if (value == (FactionFightResultType)3)
		{
			ProtoWriter.WriteInt32(3, dest);
		} else if (value == (FactionFightResultType)4)
		{
			ProtoWriter.WriteInt32(4, dest);
		} else if(value == (FactionFightResultType)5)
		{
			ProtoWriter.WriteInt32(5, dest);
		}
		else
		{
			ProtoWriter.ThrowEnumException(dest, (object)value);
		}
	}

	/// <summary>
	/// Reads one int32 and maps 1 to 5 onto the same enum values. Any other number, including 0,
	/// goes to ThrowEnumException.
	/// </summary>
	private static FactionFightResultType Read(FactionFightResultType value, ProtoReader source)
	{
		FactionFightResultType result = default(FactionFightResultType);
		int num = source.ReadInt32();
		if(num==1)
		{
			result = (FactionFightResultType)1;
		} else if(num==2)
		{
			result = (FactionFightResultType)2;
		} else if(num==3)
		{
			result = (FactionFightResultType)3;
		}
		else if(num==4)
		{
			result = (FactionFightResultType)4;
		} else if(num==5)
		{
			result = (FactionFightResultType)5;
		}
		else
		{
			source.ThrowEnumException(typeof(FactionFightResultType), num);
		}
		return result;
	}

	/// <summary>
	/// Writes the timestamp, uuid and sector id as int64 fields 1 to 3 on every call, and the
	/// result as field 4. The faction data messages are fields 5 and 6, the army lists are repeated
	/// fields 7 and 8, and the stats messages are fields 9 and 10.
	/// </summary>
	private static void Write(FactionFightSnapshot value, ProtoWriter dest)
	{
		if (((object)value).GetType() != typeof(FactionFightSnapshot))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(FactionFightSnapshot), ((object)value).GetType());
		}
		long fight_timestamp_ms = value.fight_timestamp_ms;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt64(fight_timestamp_ms, dest);
		long fight_uuid = value.fight_uuid;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt64(fight_uuid, dest);
		long sector_id = value.sector_id;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		ProtoWriter.WriteInt64(sector_id, dest);
		// The result is encoded inline with the same 1 to 5 mapping as
		// Write(FactionFightResultType), under field 4 instead of 1. Any other value throws after
		// fields 1 to 3 and the field 4 header have already been written to dest.
		FactionFightResultType fight_result_type = value.fight_result_type;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		FactionFightResultType factionFightResultType = fight_result_type;
		if(factionFightResultType == (FactionFightResultType)1)
		{
			ProtoWriter.WriteInt32(1, dest);
		} else if (factionFightResultType == (FactionFightResultType)2)
		{
			ProtoWriter.WriteInt32(2, dest);
		} else if (factionFightResultType == (FactionFightResultType)3)
		{
			ProtoWriter.WriteInt32(3, dest);
		} else if (factionFightResultType == (FactionFightResultType)4)
		{
			ProtoWriter.WriteInt32(4, dest);
		} else if (factionFightResultType == (FactionFightResultType)5)
		{
			ProtoWriter.WriteInt32( 5, dest);
		}
		else
		{
			ProtoWriter.ThrowEnumException(dest, (object)factionFightResultType);
		}
		// A null attacker or defender data object omits its field entirely. A present one is
		// framed as a length-delimited sub-message and written by the faction data Write above.
		FactionFightSnapshotFactionData attacking_faction_data = value.attacking_faction_data;
		if (attacking_faction_data != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			SubItemToken val = ProtoWriter.StartSubItem((object)attacking_faction_data, dest);
			Write(attacking_faction_data, dest);
			ProtoWriter.EndSubItem(val, dest);
		}
		FactionFightSnapshotFactionData defending_faction_data = value.defending_faction_data;
		if (defending_faction_data != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			SubItemToken val = ProtoWriter.StartSubItem((object)defending_faction_data, dest);
			Write(defending_faction_data, dest);
			ProtoWriter.EndSubItem(val, dest);
		}
		// Each attacking player-details entry becomes its own field 7 entry, in list order, so a
		// reader can rebuild the list by appending. A null list writes nothing.
		var attack_army = value.attacking_faction_army;
		var list = attack_army;
		if (list != null)
		{
			using (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var item = enumerator.Current;
					ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
					SubItemToken val = ProtoWriter.StartSubItem((object)item, dest);
					Write(item, dest);
					ProtoWriter.EndSubItem(val, dest);
				}
			}
		}
		// Defending entries use the same framing under field 8, which keeps the two armies apart
		// on the wire.
		var def_army = value.defending_faction_army;
		if (def_army != null)
		{
			using (global::System.Collections.Generic.List<global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails>.Enumerator enumerator = def_army.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var item = enumerator.Current;
					ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
					SubItemToken val = ProtoWriter.StartSubItem((object)item, dest);
					Write(item, dest);
					ProtoWriter.EndSubItem(val, dest);
				}
			}
		}
		// Attacker and defender stats go to fields 9 and 10, each only when non-null, each framed
		// as a sub-message written by the stats Write.
		FactionFightSnapshotFightStats att_data = value.attacking_faction_stats;
		if (att_data != null)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
			SubItemToken val = ProtoWriter.StartSubItem((object)att_data, dest);
			Write(att_data, dest);
			ProtoWriter.EndSubItem(val, dest);
		}
		FactionFightSnapshotFightStats def_data = value.defending_faction_stats;
		if (def_data != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
			SubItemToken val = ProtoWriter.StartSubItem((object)def_data, dest);
			Write(def_data, dest);
			ProtoWriter.EndSubItem(val, dest);
		}
	}
}
