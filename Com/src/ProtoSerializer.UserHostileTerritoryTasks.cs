/*
 * Hand-written protobuf-net serializers for the hostile-territory DTOs, the task list, the
 * incoming-vehicle message and two location enums, all held in one partial TypeModel. Each Write
 * overload emits its fields in ascending field-number order and writes nested messages as
 * length-prefixed sub-items. It recurses into the Write overload that matches the nested value's
 * static type. Each Read overload loops over field headers and merges them into the supplied
 * instance, creating it on the first field or at the end if none is given. It skips unknown fields
 * and always returns a non-null object. The enum pair maps a fixed set of numeric values
 * one-to-one and raises an enum exception for any other value.
 */
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Writes UserTerritoryHostile. Fields 1 and 4 are written even when zero, field 3 is dropped
	/// when zero, and field 2 is dropped when enemy is null.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserTerritoryHostile value, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted, because this writer knows only these four members and a
		// derived instance would lose whatever it adds.
		if (value.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostile))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostile), value.GetType());
		}
		long territory_id = value.territory_id;
		// territory_id has no zero check, so an ID of 0 still appears on the wire as an explicit
		// field.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(territory_id, writer);
		Com.NordeVo.Calls.Dto.Enemy enemy = value.enemy;
		if (enemy != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			// StartSubItem and EndSubItem bracket the nested message so it is length-prefixed
			// under wire type String. The token must go back to the matching EndSubItem, and the
			// calls must nest in order.
			SubItemToken token = ProtoWriter.StartSubItem(enemy, writer);
			Write(enemy, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int attacks_count = value.attacks_count;
		// A zero count is left off the wire, so on reading the field is absent and attacks_count
		// keeps whatever the target already holds.
		if (attacks_count != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(attacks_count, writer);
		}
		int difficulty = value.difficulty;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(difficulty, writer);
	}

	/// <summary>
	/// Merges wire fields into value, or into a new instance when value is null, until
	/// ReadFieldHeader returns 0 at the end of the sub-item or stream. Fields may arrive in any
	/// order, and a repeated scalar field ends with its last value.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserTerritoryHostile Read(Com.NordeVo.Calls.Dto.UserTerritoryHostile value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				// The instance is created lazily on the first field seen, and NoteObject registers
				// the new instance with the reader.
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
				}
				value.territory_id = reader.ReadInt64();
				continue;
			case 2:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
				}
				// The current enemy is passed in so that a second field 2 merges into the same
				// instance instead of replacing it.
				Com.NordeVo.Calls.Dto.Enemy currentEnemy = value.enemy;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Enemy readEnemy = Read(currentEnemy, reader);
				ProtoReader.EndSubItem(token, reader);
				Com.NordeVo.Calls.Dto.Enemy enemy = readEnemy;
				// Only a non-null result is assigned, so an existing enemy is never cleared by
				// this step.
				if (enemy != null)
				{
					value.enemy = enemy;
				}
				continue;
			case 3:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
				}
				value.attacks_count = reader.ReadInt32();
				continue;
			case 4:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
				}
				value.difficulty = reader.ReadInt32();
				continue;
			}
			// An unrecognised field number still forces creation of the target. SkipField then
			// consumes its payload so the next ReadFieldHeader lands on a real header; a field 9,
			// for example, is read past and dropped.
			if (value == null)
			{
				ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
			}
			reader.SkipField();
		}
		// An empty message with no fields still yields a fresh instance when none was supplied.
		if (value == null)
		{
			ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostile(), reader);
		}
		return value;
	}

	/// <summary>
	/// Writes UserTerritoryHostileAttackResult. Fields 1, 6 and 7 are always written, and fields 2,
	/// 4 and 5 only when their objects are non-null. Field number 3 is not used.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult value, ProtoBuf.ProtoWriter writer)
	{
		if (value.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult), value.GetType());
		}
		long territory_id = value.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(territory_id, writer);
		Com.NordeVo.Calls.Dto.Enemy enemy = value.enemy;
		if (enemy != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(enemy, writer);
			Write(enemy, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// The fight goes under field 4. Because neither this writer nor the reader below uses 3,
		// an incoming field 3 falls through to SkipField.
		Com.NordeVo.Calls.Dto.Fight fight = value.fight;
		if (fight != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(fight, writer);
			Write(fight, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		Com.NordeVo.Calls.Dto.Wallet rewards = value.rewards;
		if (rewards != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(rewards, writer);
			Write(rewards, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// influence_points and difficulty have no zero check, so both are present on the wire even
		// when they are 0.
		int influence_points = value.influence_points;
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
		ProtoWriter.WriteInt32(influence_points, writer);
		int difficulty = value.difficulty;
		ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
		ProtoWriter.WriteInt32(difficulty, writer);
	}

	/// <summary>
	/// Reads UserTerritoryHostileAttackResult with the same lazy-create, merge-and-skip loop. The
	/// switch has no case 3, so that number is treated as unknown.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult Read(Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				value.territory_id = reader.ReadInt64();
				continue;
			case 2:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				// The existing enemy is handed to the nested Read so that repeated occurrences
				// merge. A null result leaves the current value untouched.
				Com.NordeVo.Calls.Dto.Enemy currentEnemy = value.enemy;
				SubItemToken enemyToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Enemy readEnemy = Read(currentEnemy, reader);
				ProtoReader.EndSubItem(enemyToken, reader);
				Com.NordeVo.Calls.Dto.Enemy enemy = readEnemy;
				if (enemy != null)
				{
					value.enemy = enemy;
				}
				continue;
			case 4:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				// This merges in the same way as the enemy case: the current fight is passed in,
				// and only a non-null result is stored.
				Com.NordeVo.Calls.Dto.Fight currentFight = value.fight;
				SubItemToken fightToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Fight readFight = Read(currentFight, reader);
				ProtoReader.EndSubItem(fightToken, reader);
				Com.NordeVo.Calls.Dto.Fight fight = readFight;
				if (fight != null)
				{
					value.fight = fight;
				}
				continue;
			case 5:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				// rewards is decoded through the Wallet overload, merging into any Wallet already
				// present.
				Com.NordeVo.Calls.Dto.Wallet currentRewards = value.rewards;
				SubItemToken rewardsToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Wallet readRewards = Read(currentRewards, reader);
				ProtoReader.EndSubItem(rewardsToken, reader);
				Com.NordeVo.Calls.Dto.Wallet rewards = readRewards;
				if (rewards != null)
				{
					value.rewards = rewards;
				}
				continue;
			case 6:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				value.influence_points = reader.ReadInt32();
				continue;
			case 7:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
				}
				value.difficulty = reader.ReadInt32();
				continue;
			}
			// This covers field 3 and any other number not handled above: the target is created if
			// needed, then the field payload is skipped.
			if (value == null)
			{
				ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult(), reader);
		}
		return value;
	}

	/// <summary>
	/// Writes UserTerritoryHostileTroopsArrived. This has the same layout as UserTerritoryHostile
	/// for fields 1, 2 and 4, but field 3 here is a TroopArmy sub-message rather than a varint
	/// count.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived value, ProtoBuf.ProtoWriter writer)
	{
		if (value.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived), value.GetType());
		}
		long territory_id = value.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(territory_id, writer);
		Com.NordeVo.Calls.Dto.Enemy enemy = value.enemy;
		if (enemy != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(enemy, writer);
			Write(enemy, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// troops is written only when non-null, as a length-prefixed TroopArmy message under field
		// 3.
		Com.NordeVo.Calls.Dto.TroopArmy troops = value.troops;
		if (troops != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(troops, writer);
			Write(troops, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int difficulty = value.difficulty;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(difficulty, writer);
	}

	/// <summary>
	/// Reads UserTerritoryHostileTroopsArrived, merging each field into the supplied or lazily
	/// created instance and skipping unknown numbers.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived Read(Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
				}
				value.territory_id = reader.ReadInt64();
				continue;
			case 2:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
				}
				Com.NordeVo.Calls.Dto.Enemy currentEnemy = value.enemy;
				SubItemToken enemyToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Enemy readEnemy = Read(currentEnemy, reader);
				ProtoReader.EndSubItem(enemyToken, reader);
				Com.NordeVo.Calls.Dto.Enemy enemy = readEnemy;
				if (enemy != null)
				{
					value.enemy = enemy;
				}
				continue;
			case 3:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
				}
				// The current troops object is passed down so that a repeated field 3 merges into
				// it. A null result does not overwrite it.
				Com.NordeVo.Calls.Dto.TroopArmy currentTroops = value.troops;
				SubItemToken troopsToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.TroopArmy readTroops = Read(currentTroops, reader);
				ProtoReader.EndSubItem(troopsToken, reader);
				Com.NordeVo.Calls.Dto.TroopArmy troops = readTroops;
				if (troops != null)
				{
					value.troops = troops;
				}
				continue;
			case 4:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
				}
				value.difficulty = reader.ReadInt32();
				continue;
			}
			if (value == null)
			{
				ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived(), reader);
		}
		return value;
	}

	/// <summary>
	/// Writes UserTasksList. A null or empty available_tasks list writes nothing for field 1, and
	/// the three numeric fields are each omitted when zero.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserTasksList value, ProtoBuf.ProtoWriter writer)
	{
		if (value.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTasksList))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTasksList), value.GetType());
		}
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Task> available_tasks = value.available_tasks;
		if (available_tasks != null)
		{
			// A repeated message field cannot be packed, so each task gets its own field-1 header
			// and its own length-prefixed sub-item.
			foreach (Com.NordeVo.Calls.Dto.Task item in available_tasks)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		// Start time and duration are dropped at zero, so a reader sees them absent and keeps the
		// target's existing values.
		long available_tasks_list_start_time = value.available_tasks_list_start_time;
		if (available_tasks_list_start_time != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(available_tasks_list_start_time, writer);
		}
		int available_tasks_list_duration_sec = value.available_tasks_list_duration_sec;
		if (available_tasks_list_duration_sec != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(available_tasks_list_duration_sec, writer);
		}
		// running_task is a single nested Task under field 4, written only when present.
		Com.NordeVo.Calls.Dto.Task running_task = value.running_task;
		if (running_task != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(running_task, writer);
			Write(running_task, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		long running_task_start_time = value.running_task_start_time;
		if (running_task_start_time != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt64(running_task_start_time, writer);
		}
	}

	/// <summary>
	/// Reads UserTasksList. Repeated field-1 tasks are appended to a list, and the scalar and
	/// nested fields are merged as in the other readers.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserTasksList Read(Com.NordeVo.Calls.Dto.UserTasksList value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
				}
				// An existing available_tasks list is reused, and new tasks are appended after its
				// current items. A list is created only when none exists.
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Task> list = value.available_tasks;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Task> assignedList = list;
				if (list == null)
				{
					list = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Task>();
				}
				// The field number is captured so TryReadFieldHeader consumes only consecutive
				// headers with the same number. For input 1,1,1,2 the loop reads three tasks, then
				// the outer loop handles field 2. A later separate run of field 1 re-enters this
				// case and appends to the same list.
				int field = reader.FieldNumber;
				do
				{
					SubItemToken itemToken = ProtoReader.StartSubItem(reader);
					// null is passed so that each element is decoded into a fresh Task instead of
					// being merged into a previous one.
					Com.NordeVo.Calls.Dto.Task item = Read((Com.NordeVo.Calls.Dto.Task)null, reader);
					ProtoReader.EndSubItem(itemToken, reader);
					list.Add(item);
				}
				while (reader.TryReadFieldHeader(field));
				// If the list was reused it is already on value, so assignedList becomes null and
				// nothing is written back. Only a newly created list, for example when
				// available_tasks was null, is assigned.
				assignedList = ((assignedList == list) ? null : list);
				if (assignedList != null)
				{
					value.available_tasks = assignedList;
				}
				continue;
			case 2:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
				}
				value.available_tasks_list_start_time = reader.ReadInt64();
				continue;
			case 3:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
				}
				value.available_tasks_list_duration_sec = reader.ReadInt32();
				continue;
			case 4:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
				}
				// This merges into the current running_task so that a repeated field 4 updates the
				// same object.
				Com.NordeVo.Calls.Dto.Task currentTask = value.running_task;
				SubItemToken taskToken = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Task readTask = Read(currentTask, reader);
				ProtoReader.EndSubItem(taskToken, reader);
				Com.NordeVo.Calls.Dto.Task running_task = readTask;
				if (running_task != null)
				{
					value.running_task = running_task;
				}
				continue;
			case 5:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
				}
				value.running_task_start_time = reader.ReadInt64();
				continue;
			}
			if (value == null)
			{
				ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserTasksList(), reader);
		}
		return value;
	}

	/// <summary>
	/// Writes UserVehicleComing. travel_price under field 1 is optional, while territory_id_from
	/// under field 2 is always written, even when it is 0.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.UserVehicleComing value, ProtoBuf.ProtoWriter writer)
	{
		if (value.GetType() != typeof(Com.NordeVo.Calls.Dto.UserVehicleComing))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserVehicleComing), value.GetType());
		}
		Com.NordeVo.Calls.Dto.Wallet travel_price = value.travel_price;
		if (travel_price != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(travel_price, writer);
			Write(travel_price, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		long territory_id_from = value.territory_id_from;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(territory_id_from, writer);
	}

	/// <summary>
	/// Reads UserVehicleComing. Field 1 merges into any existing Wallet, field 2 overwrites the ID,
	/// and other numbers are skipped.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.UserVehicleComing Read(Com.NordeVo.Calls.Dto.UserVehicleComing value, ProtoBuf.ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 1:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserVehicleComing(), reader);
				}
				// The current travel_price is passed to the Wallet reader so that repeated field-1
				// sub-items merge. Only a non-null result is stored.
				Com.NordeVo.Calls.Dto.Wallet currentPrice = value.travel_price;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				Com.NordeVo.Calls.Dto.Wallet readPrice = Read(currentPrice, reader);
				ProtoReader.EndSubItem(token, reader);
				Com.NordeVo.Calls.Dto.Wallet travel_price = readPrice;
				if (travel_price != null)
				{
					value.travel_price = travel_price;
				}
				continue;
			case 2:
				if (value == null)
				{
					ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserVehicleComing(), reader);
				}
				value.territory_id_from = reader.ReadInt64();
				continue;
			}
			if (value == null)
			{
				ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserVehicleComing(), reader);
			}
			reader.SkipField();
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = new Com.NordeVo.Calls.Dto.UserVehicleComing(), reader);
		}
		return value;
	}

	/// <summary>
	/// Writes LocationState as a varint under field 1. Only values 1 through 6 are accepted, and
	/// any other value, including the default 0, reaches ThrowEnumException after the field header
	/// has already been written.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.LocationState value, ProtoBuf.ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		case (Com.NordeVo.Calls.Dto.LocationState)1:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationState)2:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationState)3:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationState)4:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationState)5:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationState)6:
			ProtoWriter.WriteInt32(6, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	/// <summary>
	/// Reads a LocationState value whose field header the caller has already consumed. Numbers 1
	/// through 6 map directly to the same enum value, and any other number goes to
	/// ThrowEnumException, so the default result is never meant to be returned.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.LocationState Read(Com.NordeVo.Calls.Dto.LocationState value, ProtoBuf.ProtoReader reader)
	{
		Com.NordeVo.Calls.Dto.LocationState result = default(Com.NordeVo.Calls.Dto.LocationState);
		int number = reader.ReadInt32();
		switch (number)
		{
		case 1:
			result = (Com.NordeVo.Calls.Dto.LocationState)1;
			break;
		case 2:
			result = (Com.NordeVo.Calls.Dto.LocationState)2;
			break;
		case 3:
			result = (Com.NordeVo.Calls.Dto.LocationState)3;
			break;
		case 4:
			result = (Com.NordeVo.Calls.Dto.LocationState)4;
			break;
		case 5:
			result = (Com.NordeVo.Calls.Dto.LocationState)5;
			break;
		case 6:
			result = (Com.NordeVo.Calls.Dto.LocationState)6;
			break;
		default:
			reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.LocationState), number);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes LocationMode as a varint under field 1, accepting only 1, 2 and 3. The header
	/// precedes the switch, so an unsupported value fails after the header is emitted.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.LocationMode value, ProtoBuf.ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		case (Com.NordeVo.Calls.Dto.LocationMode)1:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationMode)2:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case (Com.NordeVo.Calls.Dto.LocationMode)3:
			ProtoWriter.WriteInt32(3, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	/// <summary>
	/// Reads a LocationMode value from the current varint, which the caller has positioned past the
	/// field header. Numbers 1 to 3 map one-to-one, and any other number, including 0, goes to
	/// ThrowEnumException with the offending number.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.LocationMode Read(Com.NordeVo.Calls.Dto.LocationMode value, ProtoBuf.ProtoReader reader)
	{
		Com.NordeVo.Calls.Dto.LocationMode result = default(Com.NordeVo.Calls.Dto.LocationMode);
		int number = reader.ReadInt32();
		switch (number)
		{
		case 1:
			result = (Com.NordeVo.Calls.Dto.LocationMode)1;
			break;
		case 2:
			result = (Com.NordeVo.Calls.Dto.LocationMode)2;
			break;
		case 3:
			result = (Com.NordeVo.Calls.Dto.LocationMode)3;
			break;
		default:
			reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.LocationMode), number);
			break;
		}
		return result;
	}
}
