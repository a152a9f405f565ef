/*
 * Reads and writes the protobuf wire form of quest data: QuestsDb holds a version and two repeated
 * QuestsList fields, QuestsList holds repeated Quest messages, and Grade and GradeSubdivision hold
 * a Description plus their own fields. Each Write emits fields in ascending field-number order and
 * wraps every nested message in StartSubItem/EndSubItem so its length prefix gets filled in. Each
 * matching Read loops over field headers until the current message ends, creates its object lazily
 * and registers it with NoteObject, appends to lists that already exist, and skips unknown fields.
 * QuestType travels as its plain integer 1 through 23.
 */
using ProtoBuf.Serializers;
using System;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer : TypeModel
{
	/// <summary>
	/// Builds or fills a Grade from the current message: field 1 merges into desc and field 2
	/// appends GradeSubdivision entries. A passed-in obj is updated in place and returned, and a
	/// null obj yields a new instance even when the message is empty.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.Grade Read(global::Com.NordeVo.Calls.Dto.Grade obj, ProtoReader reader)
	{
		int fieldHeader;
		// ReadFieldHeader returns 0 once the current message or sub-item ends, which stops the
		// loop; the value handed to the switch is the field number.
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			bool handled = true;
			SubItemToken token;
			switch (fieldHeader)
			{
			case 1:
			{
				// The object is created on the first field seen, and this check repeats in every
				// branch so each path has a registered instance before writing to it; NoteObject
				// ties the new instance to the reader.
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Grade();
					ProtoReader.NoteObject(obj, reader);
				}
				// The existing desc is passed to the Description reader so a second field 1 merges
				// into it rather than replacing it; the result is stored only when not null, so an
				// existing value is never cleared here.
				Description desc = obj.desc;
				// StartSubItem opens the length-prefixed nested message, and EndSubItem must
				// follow the nested read so the reader resumes exactly after it.
				token = ProtoReader.StartSubItem(reader);
				Description description = ProtoSerializer.Read(desc, reader);
				ProtoReader.EndSubItem(token, reader);
				if (description != null)
				{
					obj.desc = description;
				}
				break;
			}
			case 2:
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Grade();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					// list remembers the list the object already had; subdivisions becomes a fresh
					// list only when there was none.
					List<global::Com.NordeVo.Calls.Dto.GradeSubdivision> subdivisions = obj.subdivisions;
					List<global::Com.NordeVo.Calls.Dto.GradeSubdivision> list = subdivisions;
					if (subdivisions == null)
					{
						subdivisions = (subdivisions = new List<global::Com.NordeVo.Calls.Dto.GradeSubdivision>());
					}
					// The do-while reads one element per pass and continues while the next header
					// carries the same field number, so three consecutive field-2 entries add
					// three items here. Entries that reappear after another field re-enter this
					// case and append to the same list.
					int fieldNumber = reader.FieldNumber;
					do
					{
						List<global::Com.NordeVo.Calls.Dto.GradeSubdivision> items = subdivisions;
						token = ProtoReader.StartSubItem(reader);
						// Each element is read starting from null, so every entry becomes a new
						// GradeSubdivision rather than a merge into an existing one.
						global::Com.NordeVo.Calls.Dto.GradeSubdivision adorned = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.GradeSubdivision)null, reader);
						ProtoReader.EndSubItem(token, reader);
						items.Add(adorned);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// If the object's own list was reused, the items are already in it and list
					// turns null, skipping the store; only a newly made list is assigned back to
					// obj.subdivisions.
					list = ((list == subdivisions) ? null : subdivisions);
					if (list != null)
					{
						obj.subdivisions = list;
					}
				}
				break;
			// Unknown field numbers are not an error: the object is still created and the field's
			// payload is skipped according to its wire type.
			default:
				handled = false;
				break;
			}
			if (!handled)
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.Grade();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
			}
		}
		// Reached for an empty message, so a zero-length sub-item still yields a non-null Grade.
		if (obj == null)
		{
			obj = new global::Com.NordeVo.Calls.Dto.Grade();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a GradeSubdivision as field 1 (desc, nested), field 2 (min_territories_count) and
	/// field 3 (daily_bonus_sc), in that order.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.GradeSubdivision obj, ProtoWriter writer)
	{
		// The runtime type must match exactly; a derived instance goes to ThrowUnexpectedSubtype
		// instead of being written as the base type.
		if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.GradeSubdivision))
		{
			ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.GradeSubdivision), obj.GetType());
		}
		Description desc = obj.desc;
		// A null desc omits field 1 entirely, which the reader below treats as leaving desc
		// unchanged.
		if (desc != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(desc, writer);
			ProtoSerializer.Write(desc, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int min_territories_count = obj.min_territories_count;
		// Both integers are written even when zero, so fields 2 and 3 are always present; as int32
		// varints a value like 5 takes one byte, while a negative value is sign-extended to ten
		// bytes.
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(min_territories_count, writer);
		int daily_bonus_sc = obj.daily_bonus_sc;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(daily_bonus_sc, writer);
	}

	/// <summary>
	/// Mirrors the writer above: fields 1 to 3 fill desc, min_territories_count and daily_bonus_sc.
	/// If an integer field appears twice the last value wins, while a repeated desc is merged.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.GradeSubdivision Read(global::Com.NordeVo.Calls.Dto.GradeSubdivision obj, ProtoReader reader)
	{
		int fieldHeader;
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			bool handled = true;
			switch (fieldHeader)
			{
			case 1:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.GradeSubdivision();
					ProtoReader.NoteObject(obj, reader);
				}
				Description desc = obj.desc;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				// Same merge rule as Grade.desc: the existing value is the starting point, and a
				// null result leaves obj.desc in place.
				Description description = ProtoSerializer.Read(desc, reader);
				ProtoReader.EndSubItem(token, reader);
				Description readDescription = description;
				if (readDescription != null)
				{
					obj.desc = readDescription;
				}
				break;
			}
			case 2:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.GradeSubdivision();
					ProtoReader.NoteObject(obj, reader);
				}
				// ReadInt32 expects the varint form the matching Write produces; a later field 2
				// in the same message overwrites this value.
				int min_territories_count = reader.ReadInt32();
				obj.min_territories_count = min_territories_count;
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.GradeSubdivision();
					ProtoReader.NoteObject(obj, reader);
				}
				int daily_bonus_sc = reader.ReadInt32();
				obj.daily_bonus_sc = daily_bonus_sc;
				break;
			}
			// Unrecognised fields are skipped after the object exists, so extra fields in the data
			// do not fail the read.
			default:
				handled = false;
				break;
			}
			if (!handled)
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.GradeSubdivision();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
			}
		}
		// An empty sub-message still produces a GradeSubdivision with default field values.
		if (obj == null)
		{
			obj = new global::Com.NordeVo.Calls.Dto.GradeSubdivision();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes version as field 1, then every element of daily_quests as field 2 and every element
	/// of survival_quests as field 3, each element as its own length-prefixed QuestsList
	/// sub-message.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.QuestsDb obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.QuestsDb))
		{
			ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.QuestsDb), obj.GetType());
		}
		int version = obj.version;
		// version is always written, including 0.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(version, writer);
		List<global::Com.NordeVo.Calls.Dto.QuestsList> daily_quests = obj.daily_quests;
		// A null list and an empty list both produce no field 2 at all, so a reader cannot tell
		// them apart; on reading into a new object, that list stays null.
		if (daily_quests != null)
		{
			// The enumerator is disposed in finally so an exception from a nested Write still
			// releases it; changing the list during the write makes MoveNext throw.
			List<global::Com.NordeVo.Calls.Dto.QuestsList>.Enumerator enumerator = daily_quests.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					global::Com.NordeVo.Calls.Dto.QuestsList current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					// StartSubItem before and EndSubItem after the nested Write let the writer set
					// this element's length prefix.
					SubItemToken token = ProtoWriter.StartSubItem(current, writer);
					ProtoSerializer.Write(current, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}
		// survival_quests follows the same pattern under field number 3.
		List<global::Com.NordeVo.Calls.Dto.QuestsList> survival_quests = obj.survival_quests;
		if (survival_quests != null)
		{
			List<global::Com.NordeVo.Calls.Dto.QuestsList>.Enumerator survivalEnumerator = survival_quests.GetEnumerator();
			try
			{
				while (survivalEnumerator.MoveNext())
				{
					global::Com.NordeVo.Calls.Dto.QuestsList survivalCurrent = survivalEnumerator.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					SubItemToken survivalToken = ProtoWriter.StartSubItem(survivalCurrent, writer);
					ProtoSerializer.Write(survivalCurrent, writer);
					ProtoWriter.EndSubItem(survivalToken, writer);
				}
			}
			finally
			{
				survivalEnumerator.Dispose();
			}
		}
	}

	/// <summary>
	/// Fills or creates a QuestsDb: field 1 sets version, and fields 2 and 3 append QuestsList
	/// entries to daily_quests and survival_quests.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.QuestsDb Read(global::Com.NordeVo.Calls.Dto.QuestsDb obj, ProtoReader reader)
	{
		int fieldHeader;
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			bool handled = true;
			switch (fieldHeader)
			{
			case 1:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsDb();
					ProtoReader.NoteObject(obj, reader);
				}
				int version = reader.ReadInt32();
				obj.version = version;
				break;
			}
			case 2:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsDb();
					ProtoReader.NoteObject(obj, reader);
				}
				// Existing lists are appended to, not replaced, so reading into a populated
				// QuestsDb keeps the old entries ahead of the new ones.
				List<global::Com.NordeVo.Calls.Dto.QuestsList> daily_quests = obj.daily_quests;
				List<global::Com.NordeVo.Calls.Dto.QuestsList> list = daily_quests;
				if (daily_quests == null)
				{
					daily_quests = (daily_quests = new List<global::Com.NordeVo.Calls.Dto.QuestsList>());
				}
				// fieldNumber is 2 here; the loop keeps reading while the next header is also
				// field 2.
				int fieldNumber = reader.FieldNumber;
				do
				{
					List<global::Com.NordeVo.Calls.Dto.QuestsList> dailyItems = daily_quests;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.QuestsList adorned = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.QuestsList)null, reader);
					ProtoReader.EndSubItem(token, reader);
					dailyItems.Add(adorned);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// The list is stored back only when it was newly created; a reused list already
				// holds the added items.
				list = ((list == daily_quests) ? null : daily_quests);
				if (list != null)
				{
					obj.daily_quests = list;
				}
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsDb();
					ProtoReader.NoteObject(obj, reader);
				}
				// Field 3 repeats the field-2 logic for survival_quests with its own locals.
				List<global::Com.NordeVo.Calls.Dto.QuestsList> survival_quests = obj.survival_quests;
				List<global::Com.NordeVo.Calls.Dto.QuestsList> survivalList = survival_quests;
				if (survival_quests == null)
				{
					survival_quests = (survival_quests = new List<global::Com.NordeVo.Calls.Dto.QuestsList>());
				}
				int survivalFieldNumber = reader.FieldNumber;
				do
				{
					List<global::Com.NordeVo.Calls.Dto.QuestsList> survivalItems = survival_quests;
					SubItemToken survivalToken = ProtoReader.StartSubItem(reader);
					global::Com.NordeVo.Calls.Dto.QuestsList survivalAdorned = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.QuestsList)null, reader);
					ProtoReader.EndSubItem(survivalToken, reader);
					survivalItems.Add(survivalAdorned);
				}
				while (reader.TryReadFieldHeader(survivalFieldNumber));
				survivalList = ((survivalList == survival_quests) ? null : survival_quests);
				if (survivalList != null)
				{
					obj.survival_quests = survivalList;
				}
				break;
			}
			default:
				handled = false;
				break;
			}
			// Any other field number is skipped, creating the object first so the result is never
			// null.
			if (!handled)
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsDb();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
			}
		}
		// Reached when the message had no fields, giving a QuestsDb with default version and null
		// lists.
		if (obj == null)
		{
			obj = new global::Com.NordeVo.Calls.Dto.QuestsDb();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a QuestType as field 1 holding its integer value; only values 1 through 23 are
	/// accepted, so (QuestType)7 is written as 7, while (QuestType)0 or 24 reaches
	/// ThrowEnumException.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.QuestType obj, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)1)
		{
			ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)2)
		{
			ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)3)
		{
			ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)4)
		{
			ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)5)
		{
			ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)6)
		{
			ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)7)
		{
			ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)8)
		{
			ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)9)
		{
			ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)10)
		{
			ProtoWriter.WriteInt32(10, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)11)
		{
			ProtoWriter.WriteInt32(11, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)12)
		{
			ProtoWriter.WriteInt32(12, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)13)
		{
			ProtoWriter.WriteInt32(13, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)14)
		{
			ProtoWriter.WriteInt32(14, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)15)
		{
			ProtoWriter.WriteInt32(15, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)16)
		{
			ProtoWriter.WriteInt32(16, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)17)
		{
			ProtoWriter.WriteInt32(17, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)18)
		{
			ProtoWriter.WriteInt32(18, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)19)
		{
			ProtoWriter.WriteInt32(19, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)20)
		{
			ProtoWriter.WriteInt32(20, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)21)
		{
			ProtoWriter.WriteInt32(21, dest);
			return;
		}
		if (obj == (global::Com.NordeVo.Calls.Dto.QuestType)22)
		{
			ProtoWriter.WriteInt32(22, dest);
			return;
		}
		// This last test inverts the pattern: anything not matched so far and not 23 goes to
		// ThrowEnumException, and only 23 falls through to the final write.
		if (obj != (global::Com.NordeVo.Calls.Dto.QuestType)23)
		{
			ProtoWriter.ThrowEnumException(dest, obj);
			return;
		}
		ProtoWriter.WriteInt32(23, dest);
	}

	/// <summary>
	/// Reads a varint and maps each of 1 through 23 to the QuestType with that number, so wire
	/// value 12 becomes (QuestType)12.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.QuestType Read(global::Com.NordeVo.Calls.Dto.QuestType value, ProtoReader source)
	{
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 1:
			return (global::Com.NordeVo.Calls.Dto.QuestType)1;
		case 2:
			return (global::Com.NordeVo.Calls.Dto.QuestType)2;
		case 3:
			return (global::Com.NordeVo.Calls.Dto.QuestType)3;
		case 4:
			return (global::Com.NordeVo.Calls.Dto.QuestType)4;
		case 5:
			return (global::Com.NordeVo.Calls.Dto.QuestType)5;
		case 6:
			return (global::Com.NordeVo.Calls.Dto.QuestType)6;
		case 7:
			return (global::Com.NordeVo.Calls.Dto.QuestType)7;
		case 8:
			return (global::Com.NordeVo.Calls.Dto.QuestType)8;
		case 9:
			return (global::Com.NordeVo.Calls.Dto.QuestType)9;
		case 10:
			return (global::Com.NordeVo.Calls.Dto.QuestType)10;
		case 11:
			return (global::Com.NordeVo.Calls.Dto.QuestType)11;
		case 12:
			return (global::Com.NordeVo.Calls.Dto.QuestType)12;
		case 13:
			return (global::Com.NordeVo.Calls.Dto.QuestType)13;
		case 14:
			return (global::Com.NordeVo.Calls.Dto.QuestType)14;
		case 15:
			return (global::Com.NordeVo.Calls.Dto.QuestType)15;
		case 16:
			return (global::Com.NordeVo.Calls.Dto.QuestType)16;
		case 17:
			return (global::Com.NordeVo.Calls.Dto.QuestType)17;
		case 18:
			return (global::Com.NordeVo.Calls.Dto.QuestType)18;
		case 19:
			return (global::Com.NordeVo.Calls.Dto.QuestType)19;
		case 20:
			return (global::Com.NordeVo.Calls.Dto.QuestType)20;
		case 21:
			return (global::Com.NordeVo.Calls.Dto.QuestType)21;
		case 22:
			return (global::Com.NordeVo.Calls.Dto.QuestType)22;
		case 23:
			return (global::Com.NordeVo.Calls.Dto.QuestType)23;
		}
		// Any other number, including 0 or a negative value, goes to ThrowEnumException; default
		// is returned only if that call returns.
		source.ThrowEnumException(typeof(global::Com.NordeVo.Calls.Dto.QuestType), wireValue);
		return default(global::Com.NordeVo.Calls.Dto.QuestType);
	}

	/// <summary>
	/// Writes each Quest in quests as repeated field 1, each a nested length-prefixed message. A
	/// null or empty list writes nothing, leaving the enclosing QuestsList sub-message with zero
	/// length.
	/// </summary>
	private static void Write(global::Com.NordeVo.Calls.Dto.QuestsList obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Com.NordeVo.Calls.Dto.QuestsList))
		{
			ThrowUnexpectedSubtype(typeof(global::Com.NordeVo.Calls.Dto.QuestsList), obj.GetType());
		}
		List<global::Com.NordeVo.Calls.Dto.Quest> quests = obj.quests;
		if (quests != null)
		{
			List<global::Com.NordeVo.Calls.Dto.Quest>.Enumerator enumerator = quests.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					global::Com.NordeVo.Calls.Dto.Quest current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current, writer);
					ProtoSerializer.Write(current, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}
	}

	/// <summary>
	/// Fills or creates a QuestsList whose only known field, 1, appends Quest entries, each read as
	/// a new instance.
	/// </summary>
	private static global::Com.NordeVo.Calls.Dto.QuestsList Read(global::Com.NordeVo.Calls.Dto.QuestsList obj, ProtoReader reader)
	{
		int fieldHeader;
		while ((fieldHeader = reader.ReadFieldHeader()) > 0)
		{
			bool handled = true;
			switch (fieldHeader)
			{
			case 1:
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsList();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					List<global::Com.NordeVo.Calls.Dto.Quest> quests = obj.quests;
					List<global::Com.NordeVo.Calls.Dto.Quest> list = quests;
					if (quests == null)
					{
						quests = (quests = new List<global::Com.NordeVo.Calls.Dto.Quest>());
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						List<global::Com.NordeVo.Calls.Dto.Quest> items = quests;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						global::Com.NordeVo.Calls.Dto.Quest adorned = ProtoSerializer.Read((global::Com.NordeVo.Calls.Dto.Quest)null, reader);
						ProtoReader.EndSubItem(token, reader);
						items.Add(adorned);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// A reused list already holds the new items, so only a freshly made list is
					// assigned to obj.quests.
					list = ((list == quests) ? null : quests);
					if (list != null)
					{
						obj.quests = list;
					}
				}
				break;
			default:
				handled = false;
				break;
			}
			if (!handled)
			{
				if (obj == null)
				{
					obj = new global::Com.NordeVo.Calls.Dto.QuestsList();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
			}
		}
		// A zero-length QuestsList sub-message, as written for an empty list, comes back as a
		// QuestsList whose quests is null rather than empty.
		if (obj == null)
		{
			obj = new global::Com.NordeVo.Calls.Dto.QuestsList();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}
}
