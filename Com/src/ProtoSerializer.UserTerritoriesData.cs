/*
 * Converts UserTerritoriesData, UserTerritoryScouted and the TerritoryNextState enum to and from
 * the protobuf wire format, using protobuf-net's ProtoWriter and ProtoReader. On writing, each
 * non-null list of UserTerritoriesData becomes repeated entries under a fixed field number: nine
 * lists as length-delimited sub-messages in fields 1 to 9, then the ids as plain varints in field
 * 10. Each element is handed to the Write or Read overload for its own type, so the nested writes
 * and reads all share one writer or reader. Reading loops over field headers until the reader
 * reports none left. It creates the target object the first time any field arrives and appends to
 * lists instead of replacing them.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Writes the fields in ascending order, 1 through 10. A null list and an empty list both write
	/// nothing, so after a round trip the reader cannot tell which one it was given.
	/// </summary>
	private static void Write(UserTerritoriesData a, ProtoWriter b)
	{
		// Serialization is tied to this exact runtime type. An instance of a derived class goes to
		// ThrowUnexpectedSubtype instead of being written as if it were the base type.
		if ((object)((object)a).GetType() != (object)typeof(Com.NordeVo.Calls.Dto.UserTerritoriesData))
		{
			ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTerritoriesData), ((object)a).GetType());
		}
		// Each owned entry is written as field 1 with wire type String, meaning length-delimited.
		// StartSubItem and EndSubItem bracket the nested Write so the writer can put the
		// sub-message's byte length in front of it; dropping either call would leave the output
		// unreadable. The token from StartSubItem must go to the matching EndSubItem.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned> owned = a.owned;
		if (owned != null)
		{
			// The struct enumerator of List is used directly, and the finally block disposes it
			// even if a nested Write throws partway through the list.
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned>.Enumerator enumerator = owned.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryOwned current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					SubItemToken token = ProtoWriter.StartSubItem(current, b);
					Write(current, b);
					ProtoWriter.EndSubItem(token, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator).Dispose();
			}
		}
		// Same repeated sub-message pattern for scouting, under field 2.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting> scouting = a.scouting;
		if (scouting != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting>.Enumerator enumerator2 = scouting.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryScouting current2 = enumerator2.Current;
					ProtoWriter.WriteFieldHeader(2, WireType.String, b);
					SubItemToken token2 = ProtoWriter.StartSubItem(current2, b);
					Write(current2, b);
					ProtoWriter.EndSubItem(token2, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator2).Dispose();
			}
		}
		// Same pattern for cleaned, under field 3.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned> cleaned = a.cleaned;
		if (cleaned != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned>.Enumerator enumerator3 = cleaned.GetEnumerator();
			try
			{
				while (enumerator3.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryCleaned current3 = enumerator3.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, b);
					SubItemToken token3 = ProtoWriter.StartSubItem(current3, b);
					Write(current3, b);
					ProtoWriter.EndSubItem(token3, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator3).Dispose();
			}
		}
		// Same pattern for hostile, under field 4.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile> hostile = a.hostile;
		if (hostile != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile>.Enumerator enumerator4 = hostile.GetEnumerator();
			try
			{
				while (enumerator4.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryHostile current4 = enumerator4.Current;
					ProtoWriter.WriteFieldHeader(4, WireType.String, b);
					SubItemToken token4 = ProtoWriter.StartSubItem(current4, b);
					Write(current4, b);
					ProtoWriter.EndSubItem(token4, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator4).Dispose();
			}
		}
		// Same pattern for hostile_attack_result, under field 5.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult> hostile_attack_result = a.hostile_attack_result;
		if (hostile_attack_result != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult>.Enumerator enumerator5 = hostile_attack_result.GetEnumerator();
			try
			{
				while (enumerator5.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult current5 = enumerator5.Current;
					ProtoWriter.WriteFieldHeader(5, WireType.String, b);
					SubItemToken token5 = ProtoWriter.StartSubItem(current5, b);
					Write(current5, b);
					ProtoWriter.EndSubItem(token5, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator5).Dispose();
			}
		}
		// Same pattern for hostile_troops_arrived, under field 6.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived> hostile_troops_arrived = a.hostile_troops_arrived;
		if (hostile_troops_arrived != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived>.Enumerator enumerator6 = hostile_troops_arrived.GetEnumerator();
			try
			{
				while (enumerator6.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived current6 = enumerator6.Current;
					ProtoWriter.WriteFieldHeader(6, WireType.String, b);
					SubItemToken token6 = ProtoWriter.StartSubItem(current6, b);
					Write(current6, b);
					ProtoWriter.EndSubItem(token6, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator6).Dispose();
			}
		}
		// Same pattern for hostile_troops_coming, under field 7.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing> hostile_troops_coming = a.hostile_troops_coming;
		if (hostile_troops_coming != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing>.Enumerator enumerator7 = hostile_troops_coming.GetEnumerator();
			try
			{
				while (enumerator7.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing current7 = enumerator7.Current;
					ProtoWriter.WriteFieldHeader(7, WireType.String, b);
					SubItemToken token7 = ProtoWriter.StartSubItem(current7, b);
					Write(current7, b);
					ProtoWriter.EndSubItem(token7, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator7).Dispose();
			}
		}
		// Same pattern for loading, under field 8.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading> loading = a.loading;
		if (loading != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading>.Enumerator enumerator8 = loading.GetEnumerator();
			try
			{
				while (enumerator8.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryLoading current8 = enumerator8.Current;
					ProtoWriter.WriteFieldHeader(8, WireType.String, b);
					SubItemToken token8 = ProtoWriter.StartSubItem(current8, b);
					Write(current8, b);
					ProtoWriter.EndSubItem(token8, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator8).Dispose();
			}
		}
		// Same pattern for scouted, under field 9. Each element goes to the UserTerritoryScouted
		// overload below.
		System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted> scouted = a.scouted;
		if (scouted != null)
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted>.Enumerator enumerator9 = scouted.GetEnumerator();
			try
			{
				while (enumerator9.MoveNext())
				{
					Com.NordeVo.Calls.Dto.UserTerritoryScouted current9 = enumerator9.Current;
					ProtoWriter.WriteFieldHeader(9, WireType.String, b);
					SubItemToken token9 = ProtoWriter.StartSubItem(current9, b);
					Write(current9, b);
					ProtoWriter.EndSubItem(token9, b);
				}
			}
			finally
			{
				((System.IDisposable)enumerator9).Dispose();
			}
		}
		// This is the last field, so returning early on a null list just ends the method; any
		// field added after it must not be placed below this return.
		System.Collections.Generic.List<long> lost_territories_ids = a.lost_territories_ids;
		if (lost_territories_ids == null)
		{
			return;
		}
		System.Collections.Generic.List<long>.Enumerator enumerator10 = lost_territories_ids.GetEnumerator();
		while (enumerator10.MoveNext())
		{
			long current10 = enumerator10.Current;
			// Ids are written unpacked: each one gets its own field-10 varint header. Example: for
			// [5, 7] the output is 0x50 0x05 0x50 0x07, since (10 << 3) | 0 = 80 = 0x50.
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
			ProtoWriter.WriteInt64(current10, b);
		}
	}

	/// <summary>
	/// Reads into a if it is not null, otherwise into a new instance that is created on the first
	/// field. Lists already on a are appended to, not cleared. Each new instance is registered with
	/// the reader through NoteObject before any of its fields are filled.
	/// </summary>
	private static UserTerritoriesData Read(UserTerritoriesData a, ProtoReader b)
	{
		// ReadFieldHeader returns 0 or less when the current message or sub-item has no more
		// fields, and that ends the loop. Unknown field numbers fall through to the default
		// branch.
		for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader())
		{
			switch (num)
			{
			case 1:
			{
				// Every branch repeats this lazy creation, so a is non-null before any field is
				// stored. A null a can only reach the end if the message had no fields at all.
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData5 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData5, b);
					a = userTerritoriesData5;
				}
				// list3 keeps the list as it was on a, which may be null, so that after reading
				// the code can tell whether a new list was made.
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned> list2 = a.owned;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned> list3 = list2;
				if (list2 == null)
				{
					list2 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned>();
				}
				// The field number is captured once. TryReadFieldHeader only consumes the next
				// header if it has the same number, so a run of adjacent field-1 entries is read
				// in this one loop. Field-1 entries that come later, after other fields, re-enter
				// this case and append to the list that is by then on a.
				int fieldNumber = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryOwned> list4 = list2;
					SubItemToken token = ProtoReader.StartSubItem(b);
					// Each element is read from a null target, so every entry becomes a fresh
					// UserTerritoryOwned. The surrounding sub-item calls limit that Read to the
					// element's own length-delimited bytes.
					Com.NordeVo.Calls.Dto.UserTerritoryOwned userTerritoryOwned = Read((Com.NordeVo.Calls.Dto.UserTerritoryOwned)null, b);
					ProtoReader.EndSubItem(token, b);
					list4.Add(userTerritoryOwned);
				}
				while (b.TryReadFieldHeader(fieldNumber));
				// The setter is called only when a new list was created. Example: if a.owned was
				// null, list3 is null and list2 is the new list; they differ, so list3 becomes
				// list2 and is assigned. If a.owned already existed, both refer to the same list,
				// list3 becomes null and the assignment is skipped.
				list3 = (object)list3 == list2 ? null : list2;
				if (list3 != null)
				{
					a.owned = list3;
				}
				break;
			}
			// Field 2 fills scouting the same way: adjacent repeats go into one list, and the list
			// is only assigned back when it was newly created.
			case 2:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData2 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData2, b);
					a = userTerritoriesData2;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting> list5 = a.scouting;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting> list6 = list5;
				if (list5 == null)
				{
					list5 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting>();
				}
				int fieldNumber2 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouting> list7 = list5;
					SubItemToken token2 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryScouting userTerritoryScouting = Read((Com.NordeVo.Calls.Dto.UserTerritoryScouting)null, b);
					ProtoReader.EndSubItem(token2, b);
					list7.Add(userTerritoryScouting);
				}
				while (b.TryReadFieldHeader(fieldNumber2));
				list6 = (object)list6 == list5 ? null : list5;
				if (list6 != null)
				{
					a.scouting = list6;
				}
				break;
			}
			// Field 3 fills cleaned with the same append-and-assign-if-new logic.
			case 3:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData13 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData13, b);
					a = userTerritoriesData13;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned> list8 = a.cleaned;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned> list9 = list8;
				if (list8 == null)
				{
					list8 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned>();
				}
				int fieldNumber3 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryCleaned> list10 = list8;
					SubItemToken token3 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryCleaned userTerritoryCleaned = Read((Com.NordeVo.Calls.Dto.UserTerritoryCleaned)null, b);
					ProtoReader.EndSubItem(token3, b);
					list10.Add(userTerritoryCleaned);
				}
				while (b.TryReadFieldHeader(fieldNumber3));
				list9 = (object)list9 == list8 ? null : list8;
				if (list9 != null)
				{
					a.cleaned = list9;
				}
				break;
			}
			// Field 4 fills hostile with the same logic.
			case 4:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData9 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData9, b);
					a = userTerritoriesData9;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile> list11 = a.hostile;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile> list12 = list11;
				if (list11 == null)
				{
					list11 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile>();
				}
				int fieldNumber4 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostile> list13 = list11;
					SubItemToken token4 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryHostile userTerritoryHostile = Read((Com.NordeVo.Calls.Dto.UserTerritoryHostile)null, b);
					ProtoReader.EndSubItem(token4, b);
					list13.Add(userTerritoryHostile);
				}
				while (b.TryReadFieldHeader(fieldNumber4));
				list12 = (object)list12 == list11 ? null : list11;
				if (list12 != null)
				{
					a.hostile = list12;
				}
				break;
			}
			// Field 5 fills hostile_attack_result with the same logic.
			case 5:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData18 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData18, b);
					a = userTerritoriesData18;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult> list14 = a.hostile_attack_result;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult> list15 = list14;
				if (list14 == null)
				{
					list14 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult>();
				}
				int fieldNumber5 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult> list16 = list14;
					SubItemToken token5 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult userTerritoryHostileAttackResult = Read((Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult)null, b);
					ProtoReader.EndSubItem(token5, b);
					list16.Add(userTerritoryHostileAttackResult);
				}
				while (b.TryReadFieldHeader(fieldNumber5));
				list15 = (object)list15 == list14 ? null : list14;
				if (list15 != null)
				{
					a.hostile_attack_result = list15;
				}
				break;
			}
			// Field 6 fills hostile_troops_arrived with the same logic.
			case 6:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData12 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData12, b);
					a = userTerritoriesData12;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived> list17 = a.hostile_troops_arrived;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived> list18 = list17;
				if (list17 == null)
				{
					list17 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived>();
				}
				int fieldNumber6 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived> list19 = list17;
					SubItemToken token6 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived userTerritoryHostileTroopsArrived = Read((Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived)null, b);
					ProtoReader.EndSubItem(token6, b);
					list19.Add(userTerritoryHostileTroopsArrived);
				}
				while (b.TryReadFieldHeader(fieldNumber6));
				list18 = (object)list18 == list17 ? null : list17;
				if (list18 != null)
				{
					a.hostile_troops_arrived = list18;
				}
				break;
			}
			// Field 7 fills hostile_troops_coming with the same logic.
			case 7:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData16 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData16, b);
					a = userTerritoriesData16;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing> list20 = a.hostile_troops_coming;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing> list21 = list20;
				if (list20 == null)
				{
					list20 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing>();
				}
				int fieldNumber7 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing> list22 = list20;
					SubItemToken token7 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing item = Read((Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing)null, b);
					ProtoReader.EndSubItem(token7, b);
					list22.Add(item);
				}
				while (b.TryReadFieldHeader(fieldNumber7));
				list21 = (object)list21 == list20 ? null : list20;
				if (list21 != null)
				{
					a.hostile_troops_coming = list21;
				}
				break;
			}
			// Field 8 fills loading with the same logic.
			case 8:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData17 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData17, b);
					a = userTerritoriesData17;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading> list23 = a.loading;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading> list24 = list23;
				if (list23 == null)
				{
					list23 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading>();
				}
				int fieldNumber8 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryLoading> list25 = list23;
					SubItemToken token8 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryLoading item2 = Read((Com.NordeVo.Calls.Dto.UserTerritoryLoading)null, b);
					ProtoReader.EndSubItem(token8, b);
					list25.Add(item2);
				}
				while (b.TryReadFieldHeader(fieldNumber8));
				list24 = (object)list24 == list23 ? null : list23;
				if (list24 != null)
				{
					a.loading = list24;
				}
				break;
			}
			// Field 9 fills scouted. Each element is read through the UserTerritoryScouted
			// overload below.
			case 9:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData15 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData15, b);
					a = userTerritoriesData15;
				}
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted> list26 = a.scouted;
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted> list27 = list26;
				if (list26 == null)
				{
					list26 = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted>();
				}
				int fieldNumber9 = b.FieldNumber;
				do
				{
					System.Collections.Generic.List<Com.NordeVo.Calls.Dto.UserTerritoryScouted> list28 = list26;
					SubItemToken token9 = ProtoReader.StartSubItem(b);
					Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted = Read((Com.NordeVo.Calls.Dto.UserTerritoryScouted)null, b);
					ProtoReader.EndSubItem(token9, b);
					list28.Add(userTerritoryScouted);
				}
				while (b.TryReadFieldHeader(fieldNumber9));
				list27 = (object)list27 == list26 ? null : list26;
				if (list27 != null)
				{
					a.scouted = list27;
				}
				break;
			}
			// Field 10 holds 64-bit ids, and this case accepts both of the encodings protobuf
			// allows for a repeated scalar.
			case 10:
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData, b);
					a = userTerritoriesData;
				}
				System.Collections.Generic.List<long> list = a.lost_territories_ids;
				System.Collections.Generic.List<long> list2 = list;
				if (list == null)
				{
					list = new System.Collections.Generic.List<long>();
				}
				// Any wire type other than String is taken as the unpacked form, one varint per
				// header, which is what the Write above produces. Adjacent headers are drained by
				// the do-while loop.
				if (b.WireType != WireType.String)
				{
					int fieldNumber10 = b.FieldNumber;
					do
					{
						list.Add(b.ReadInt64());
					}
					while (b.TryReadFieldHeader(fieldNumber10));
				}
				else
				{
					// The String wire type means the packed form: one length-prefixed block of
					// varints. Example: 0x52 0x02 0x05 0x07 gives [5, 7], where 0x52 is (10 << 3)
					// | 2.
					SubItemToken token10 = ProtoReader.StartSubItem(b);
					// HasSubValue keeps returning true until the packed block's bytes are used up.
					// EndSubItem then returns the reader to the outer message.
					while (ProtoReader.HasSubValue(WireType.Variant, b))
					{
						list.Add(b.ReadInt64());
					}
					ProtoReader.EndSubItem(token10, b);
				}
				// As in the other cases, the list is assigned to lost_territories_ids only when it
				// was newly created here.
				list2 = (object)list2 == list ? null : list;
				if (list2 != null)
				{
					a.lost_territories_ids = list2;
				}
				break;
			}
			// Fields with an unknown number are skipped whole by SkipField, so newer senders can
			// add fields without breaking this reader. The instance is still created, which keeps
			// a non-null.
			default:
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData14 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
					ProtoReader.NoteObject(userTerritoriesData14, b);
					a = userTerritoriesData14;
				}
				b.SkipField();
				break;
			}
		}
		// A message with no fields at all still yields a new, registered instance, so this method
		// never returns null.
		if ((object)a == null)
		{
			Com.NordeVo.Calls.Dto.UserTerritoriesData userTerritoriesData19 = new Com.NordeVo.Calls.Dto.UserTerritoriesData();
			ProtoReader.NoteObject(userTerritoriesData19, b);
			a = userTerritoriesData19;
		}
		return a;
	}

	/// <summary>
	/// Writes field 1 unconditionally, fields 2 and 4 as sub-messages when they are not null, and
	/// fields 5 and 6 only when they are non-zero. Field 3 is never written.
	/// </summary>
	private static void Write(UserTerritoryScouted a, ProtoWriter b)
	{
		if ((object)((object)a).GetType() != (object)typeof(Com.NordeVo.Calls.Dto.UserTerritoryScouted))
		{
			ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTerritoryScouted), ((object)a).GetType());
		}
		// territory_id is written even when it is 0, so field 1 is always present in the output.
		long territory_id = a.territory_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
		ProtoWriter.WriteInt64(territory_id, b);
		// rewards is written as a length-delimited Wallet sub-message through the Wallet overload;
		// a null wallet leaves field 2 out.
		Wallet rewards = a.rewards;
		if (rewards != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(rewards, b);
			Write(rewards, b);
			ProtoWriter.EndSubItem(token, b);
		}
		// next_state_hostile goes under field 4 with the UserTerritoryHostile overload. A null
		// value omits the field.
		UserTerritoryHostile next_state_hostile = a.next_state_hostile;
		if (next_state_hostile != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, b);
			SubItemToken token2 = ProtoWriter.StartSubItem(next_state_hostile, b);
			Write(next_state_hostile, b);
			ProtoWriter.EndSubItem(token2, b);
		}
		// A zero difficulty is not written. The reader then leaves the property untouched, which
		// is 0 on a fresh instance.
		int difficulty = a.difficulty;
		if (difficulty != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
			ProtoWriter.WriteInt32(difficulty, b);
		}
		// Same zero-omission rule for reward_influence_points under field 6.
		int reward_influence_points = a.reward_influence_points;
		if (reward_influence_points != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
			ProtoWriter.WriteInt32(reward_influence_points, b);
		}
	}

	/// <summary>
	/// The chain of ifs sends fields 1, 2, 4, 5 and 6 to their properties and skips every other
	/// number. As in the list reader, the instance is created on the first field, and an empty
	/// message still returns a new instance.
	/// </summary>
	private static UserTerritoryScouted Read(UserTerritoryScouted a, ProtoReader b)
	{
		for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader())
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 4)
					{
						if (num != 5)
						{
							if (num != 6)
							{
								// An unexpected field number, including 3, is skipped with
								// SkipField rather than rejected.
								if ((object)a == null)
								{
									Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted2 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
									ProtoReader.NoteObject(userTerritoryScouted2, b);
									a = userTerritoryScouted2;
								}
								b.SkipField();
								continue;
							}
							if ((object)a == null)
							{
								Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted7 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
								ProtoReader.NoteObject(userTerritoryScouted7, b);
								a = userTerritoryScouted7;
							}
							// Scalar fields are overwritten, so if a field appears more than once
							// the last value wins.
							a.reward_influence_points = b.ReadInt32();
							continue;
						}
						if ((object)a == null)
						{
							Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted6 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
							ProtoReader.NoteObject(userTerritoryScouted6, b);
							a = userTerritoryScouted6;
						}
						a.difficulty = b.ReadInt32();
						continue;
					}
					if ((object)a == null)
					{
						Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted5 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
						ProtoReader.NoteObject(userTerritoryScouted5, b);
						a = userTerritoryScouted5;
					}
					// The existing next_state_hostile is passed in as the target, so a repeated
					// field 4 is merged into the same object instead of replacing it. The result
					// is assigned back only when it is not null.
					UserTerritoryHostile next_state_hostile = a.next_state_hostile;
					SubItemToken token = ProtoReader.StartSubItem(b);
					UserTerritoryHostile userTerritoryHostile = Read(next_state_hostile, b);
					ProtoReader.EndSubItem(token, b);
					UserTerritoryHostile userTerritoryHostile2 = userTerritoryHostile;
					if (userTerritoryHostile2 != null)
					{
						a.next_state_hostile = userTerritoryHostile2;
					}
					continue;
				}
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted3 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
					ProtoReader.NoteObject(userTerritoryScouted3, b);
					a = userTerritoryScouted3;
				}
				// Wallet follows the same merge rule: the current rewards object is read into, and
				// a null result leaves the property as it was.
				Wallet rewards = a.rewards;
				SubItemToken token2 = ProtoReader.StartSubItem(b);
				Wallet wallet = Read(rewards, b);
				ProtoReader.EndSubItem(token2, b);
				Wallet wallet2 = wallet;
				if (wallet2 != null)
				{
					a.rewards = wallet2;
				}
			}
			else
			{
				if ((object)a == null)
				{
					Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
					ProtoReader.NoteObject(userTerritoryScouted, b);
					a = userTerritoryScouted;
				}
				// The id is read as a signed 64-bit varint, which matches the WriteInt64 on the
				// writing side.
				long territory_id = b.ReadInt64();
				a.territory_id = territory_id;
			}
		}
		if ((object)a == null)
		{
			Com.NordeVo.Calls.Dto.UserTerritoryScouted userTerritoryScouted4 = new Com.NordeVo.Calls.Dto.UserTerritoryScouted();
			ProtoReader.NoteObject(userTerritoryScouted4, b);
			a = userTerritoryScouted4;
		}
		return a;
	}

	/// <summary>
	/// Only the enum value 1 can be written. The field-1 header is written first, and any other
	/// value then goes to ThrowEnumException with the writer.
	/// </summary>
	private static void Write(TerritoryNextState a, ProtoWriter b)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
		if (a == (TerritoryNextState)1)
		{
			ProtoWriter.WriteInt32(1, b);
			return;
		}
		ProtoWriter.ThrowEnumException(b, a);
	}

	/// <summary>
	/// Reads a 32-bit varint. Any value other than 1 is handed to ThrowEnumException, and the
	/// method returns the value 1.
	/// </summary>
	private static TerritoryNextState Read(TerritoryNextState a, ProtoReader b)
	{
		int num = b.ReadInt32();
		if (num != 1)
		{
			b.ThrowEnumException(typeof(TerritoryNextState), num);
		}
		return (TerritoryNextState)1;
	}
}
