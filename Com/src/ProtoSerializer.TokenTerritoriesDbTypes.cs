/*
 * Converts call data objects (an error, token and territory requests and replies, and database
 * version lists) to and from the protobuf wire format using protobuf-net's ProtoWriter and
 * ProtoReader. Each Write overload rejects any runtime subtype, then emits fields in ascending
 * field-number order as a header followed by a value, leaving out null strings and null lists.
 * List elements are wrapped in a StartSubItem/EndSubItem pair and passed to the element type's own
 * Write, and the Read side mirrors this. Each Read overload loops over field headers until none
 * remain, creates its object on the first field and registers it with NoteObject, then returns it.
 * DbType values map one-to-one for 1 through 16 and throw on any other value in both directions.
 */
namespace Com.NordeVo.Calls.Dto;
public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
	#region Write methods
	/// <summary>
	/// Writes code as varint field 1 every time, even when it is zero. message and forbidden_word
	/// go out as fields 2 and 3 only when they are non-null, so a reader sees them absent and keeps
	/// its defaults.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CallError obj, ProtoBuf.ProtoWriter writer)
	{
		// Compares exact types rather than using `is`, so a derived instance throws instead of
		// being written with only the base layout. The call to GetType means obj must be non-null.
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CallError))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CallError), ((object)obj).GetType());
		}
		{
			// An int32 is encoded as a varint, so small positive codes take one byte. Under
			// protobuf encoding, a negative code is sign-extended and takes ten bytes.
			int val = obj.code;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(val, writer);
		}
		{
			string val = obj.message;
			// A null string writes neither a header nor a value. On the Read side the field is
			// then absent, and the target keeps whatever it was constructed with.
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
		{
			string val = obj.forbidden_word;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
	}
	/// <summary>
	/// Writes udid as field 1 and idfa as field 2, both length-delimited and each skipped when
	/// null. These numbers must match the cases in the matching Read.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CAIGetToken obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetToken))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetToken), ((object)obj).GetType());
		}
		{
			string val = obj.udid;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
		{
			string val = obj.idfa;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
	}
	/// <summary>
	/// Uses field numbers 2 and 3, so number 1 is never emitted. The matching Read also handles
	/// only 2 and 3, and any field 1 arriving on the wire falls to its default branch and is
	/// skipped.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CAOGetToken obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetToken))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetToken), ((object)obj).GetType());
		}
		{
			string val = obj.install_id;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
		{
			string val = obj.token;
			if (val != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(val, writer);
			}
		}
	}
	/// <summary>
	/// lat and lon are always written, including 0.0, as Fixed64 doubles. Each takes a one-byte
	/// header plus exactly eight bytes, whatever its value.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CAIGetTerritories obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetTerritories))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetTerritories), ((object)obj).GetType());
		}
		{
			double val = obj.lat;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed64, writer);
			ProtoBuf.ProtoWriter.WriteDouble(val, writer);
		}
		{
			double val = obj.lon;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed64, writer);
			ProtoBuf.ProtoWriter.WriteDouble(val, writer);
		}
	}
	/// <summary>
	/// Writes each Territory as a repeated, length-delimited field 1. Three elements give three
	/// separate field-1 headers, each followed by a length prefix and the nested bytes. An empty
	/// list writes nothing, the same as null, so a reader gets a null list rather than an empty
	/// one.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CAOGetTerritories obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAOGetTerritories))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAOGetTerritories), ((object)obj).GetType());
		}
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory> val = obj.territories;
			if (val != null)
			{
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory> items = val;
				foreach (Com.NordeVo.Calls.Dto.Territory item in items)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					// StartSubItem reserves room for the length prefix, and EndSubItem fills it in
					// once the nested Write has finished. The returned token must be handed back
					// to EndSubItem for the same writer, so these two calls must stay paired
					// around the element write.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
	}
	/// <summary>
	/// Mirrors the territory list: each DbVersion in versions becomes its own length-delimited
	/// field 1. A null or empty list produces no output.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.CAIGetDbs obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.CAIGetDbs))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.CAIGetDbs), ((object)obj).GetType());
		}
		{
			System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion> val = obj.versions;
			if (val != null)
			{
				System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion> items = val;
				foreach (Com.NordeVo.Calls.Dto.DbVersion item in items)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
	}
	/// <summary>
	/// Writes an enum on its own as varint field 1. The header is emitted before the value is
	/// checked, so an out-of-range value throws after the header has already reached the writer.
	/// Every value from 1 to 16 is written as the same integer, and anything else throws, including
	/// 0 and the default value.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.DbType obj, ProtoBuf.ProtoWriter writer)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		switch (obj)
		{
			case (Com.NordeVo.Calls.Dto.DbType)1:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)2:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)3:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)4:
				ProtoBuf.ProtoWriter.WriteInt32(4, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)5:
				ProtoBuf.ProtoWriter.WriteInt32(5, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)6:
				ProtoBuf.ProtoWriter.WriteInt32(6, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)7:
				ProtoBuf.ProtoWriter.WriteInt32(7, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)8:
				ProtoBuf.ProtoWriter.WriteInt32(8, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)9:
				ProtoBuf.ProtoWriter.WriteInt32(9, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)10:
				ProtoBuf.ProtoWriter.WriteInt32(10, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)11:
				ProtoBuf.ProtoWriter.WriteInt32(11, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)12:
				ProtoBuf.ProtoWriter.WriteInt32(12, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)13:
				ProtoBuf.ProtoWriter.WriteInt32(13, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)14:
				ProtoBuf.ProtoWriter.WriteInt32(14, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)15:
				ProtoBuf.ProtoWriter.WriteInt32(15, writer);
				break;
			case (Com.NordeVo.Calls.Dto.DbType)16:
				ProtoBuf.ProtoWriter.WriteInt32(16, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
				break;
		}
	}
	/// <summary>
	/// Writes type as varint field 1 using the same 1 to 16 mapping, then version as varint field
	/// 2. For example, type (DbType)3 with version 7 gives the bytes 0x08 0x03 0x10 0x07. A
	/// DbVersion whose type was never set holds 0 and throws here, so every element in a versions
	/// list needs a type from 1 to 16.
	/// </summary>
	private static void Write(Com.NordeVo.Calls.Dto.DbVersion obj, ProtoBuf.ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.DbVersion))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.DbVersion), ((object)obj).GetType());
		}
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (obj.type)
			{
				case (Com.NordeVo.Calls.Dto.DbType)1:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)2:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)3:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)4:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)5:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)6:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)7:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)8:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)9:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)10:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)11:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)12:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)13:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)14:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)15:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case (Com.NordeVo.Calls.Dto.DbType)16:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				default:
					// The enum exception is raised here, in the middle of the message, after the
					// field-1 header has already been written.
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.type);
					break;
			}
		}
		{
			// version is written every time, even when zero, so a reader always receives field 2
			// from this writer.
			int val = obj.version;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(val, writer);
		}
	}
	#endregion
	#region Read methods
	/// <summary>
	/// Reads one message until ReadFieldHeader returns 0, which marks the end of the stream or the
	/// current sub-item. Fields are applied in the order they arrive, so if a field number repeats,
	/// the last value wins. Unknown numbers are skipped rather than rejected.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CallError Read(Com.NordeVo.Calls.Dto.CallError obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					// The target is created on the first field seen, and this same check is
					// repeated in every case. NoteObject registers the new instance with the
					// reader before its fields are filled in.
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CallError newObj = new Com.NordeVo.Calls.Dto.CallError();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						int val = reader.ReadInt32();
						obj.code = val;
					}
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CallError newObj = new Com.NordeVo.Calls.Dto.CallError();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						// A null string from the reader leaves the property as it was rather than
						// clearing it.
						if (val != null)
						{
							obj.message = val;
						}
					}
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CallError newObj = new Com.NordeVo.Calls.Dto.CallError();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						if (val != null)
						{
							obj.forbidden_word = val;
						}
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CallError newObj = new Com.NordeVo.Calls.Dto.CallError();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					// SkipField consumes the unknown field's value according to its wire type,
					// keeping the reader aligned on the next header.
					reader.SkipField();
					break;
				}
			}
		}
		// Reached when the message held no fields at all, so the loop never created an object.
		// This guarantees a non-null result with only default values set.
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CallError newObj = new Com.NordeVo.Calls.Dto.CallError();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// udid and idfa are filled from fields 1 and 2. If either is missing from the wire, it keeps
	/// its constructed value.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CAIGetToken Read(Com.NordeVo.Calls.Dto.CAIGetToken obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetToken newObj = new Com.NordeVo.Calls.Dto.CAIGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						if (val != null)
						{
							obj.udid = val;
						}
					}
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetToken newObj = new Com.NordeVo.Calls.Dto.CAIGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						if (val != null)
						{
							obj.idfa = val;
						}
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetToken newObj = new Com.NordeVo.Calls.Dto.CAIGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CAIGetToken newObj = new Com.NordeVo.Calls.Dto.CAIGetToken();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// Only fields 2 and 3 are recognised, matching the Write. A field 1 in the stream lands in the
	/// default branch and is skipped.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CAOGetToken Read(Com.NordeVo.Calls.Dto.CAOGetToken obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 2:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAOGetToken newObj = new Com.NordeVo.Calls.Dto.CAOGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						if (val != null)
						{
							obj.install_id = val;
						}
					}
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAOGetToken newObj = new Com.NordeVo.Calls.Dto.CAOGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						string val = reader.ReadString();
						if (val != null)
						{
							obj.token = val;
						}
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAOGetToken newObj = new Com.NordeVo.Calls.Dto.CAOGetToken();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CAOGetToken newObj = new Com.NordeVo.Calls.Dto.CAOGetToken();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// lat and lon are each read as a double. A coordinate missing from the stream stays at the
	/// object's constructed value, which is 0.0 unless the type sets something else.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CAIGetTerritories Read(Com.NordeVo.Calls.Dto.CAIGetTerritories obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAIGetTerritories();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						double val = reader.ReadDouble();
						obj.lat = val;
					}
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAIGetTerritories();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						double val = reader.ReadDouble();
						obj.lon = val;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAIGetTerritories();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CAIGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAIGetTerritories();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// Reads the repeated field 1 into territories, appending to an existing list when the object
	/// already has one.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CAOGetTerritories Read(Com.NordeVo.Calls.Dto.CAOGetTerritories obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAOGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAOGetTerritories();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						// An existing list is reused and added to in place. A new list is created
						// only when the property is null.
						System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory> val = obj.territories;
						{
							System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory> oldVal = val;
							if (val == null)
							{
								val = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory>();
							}
							// Remembers the current field number so that TryReadFieldHeader can
							// take a contiguous run of the same field in one pass. If other fields
							// are interleaved, the outer loop comes back into this case and keeps
							// appending to the same list.
							int field = reader.FieldNumber;
							do
							{
								System.Collections.Generic.List<Com.NordeVo.Calls.Dto.Territory> items = val;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
								// Passing null makes the element Read build a fresh Territory for
								// every entry, instead of merging into an earlier one.
								Com.NordeVo.Calls.Dto.Territory tmp = Read((Com.NordeVo.Calls.Dto.Territory)null, reader);
								ProtoBuf.ProtoReader.EndSubItem(token, reader);
								items.Add(tmp);
							}
							while (reader.TryReadFieldHeader(field));
							// If the list was new (oldVal null), val differs from oldVal and is
							// assigned below. If it was reused, its items were added in place, so
							// val becomes null and the property assignment is skipped.
							val = (object)val == (object)oldVal ? null : val;
						}
						if (val != null)
						{
							obj.territories = val;
						}
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAOGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAOGetTerritories();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CAOGetTerritories newObj = new Com.NordeVo.Calls.Dto.CAOGetTerritories();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// Same list-merging scheme as territories, applied to versions with DbVersion elements.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.CAIGetDbs Read(Com.NordeVo.Calls.Dto.CAIGetDbs obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetDbs newObj = new Com.NordeVo.Calls.Dto.CAIGetDbs();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion> val = obj.versions;
						{
							System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion> oldVal = val;
							if (val == null)
							{
								val = new System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion>();
							}
							int field = reader.FieldNumber;
							do
							{
								System.Collections.Generic.List<Com.NordeVo.Calls.Dto.DbVersion> items = val;
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
								// Each element is read through the DbVersion Read below, which
								// throws on a type outside 1 to 16. One bad element therefore
								// stops the whole list.
								Com.NordeVo.Calls.Dto.DbVersion tmp = Read((Com.NordeVo.Calls.Dto.DbVersion)null, reader);
								ProtoBuf.ProtoReader.EndSubItem(token, reader);
								items.Add(tmp);
							}
							while (reader.TryReadFieldHeader(field));
							// A fresh list is assigned to versions below, while a reused list is
							// left alone because it already holds the new items.
							val = (object)val == (object)oldVal ? null : val;
						}
						if (val != null)
						{
							obj.versions = val;
						}
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.CAIGetDbs newObj = new Com.NordeVo.Calls.Dto.CAIGetDbs();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.CAIGetDbs newObj = new Com.NordeVo.Calls.Dto.CAIGetDbs();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	/// <summary>
	/// Reads a standalone enum varint and ignores the obj argument. Values 1 to 16 map to the same
	/// DbType; for example, a wire value of 12 yields (DbType)12. Any other value, including 0,
	/// goes to ThrowEnumException.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.DbType Read(Com.NordeVo.Calls.Dto.DbType obj, ProtoBuf.ProtoReader reader)
	{
		Com.NordeVo.Calls.Dto.DbType result = default (Com.NordeVo.Calls.Dto.DbType);
		int value = reader.ReadInt32();
		switch (value)
		{
			case 1:
				result = (Com.NordeVo.Calls.Dto.DbType)1;
				break;
			case 2:
				result = (Com.NordeVo.Calls.Dto.DbType)2;
				break;
			case 3:
				result = (Com.NordeVo.Calls.Dto.DbType)3;
				break;
			case 4:
				result = (Com.NordeVo.Calls.Dto.DbType)4;
				break;
			case 5:
				result = (Com.NordeVo.Calls.Dto.DbType)5;
				break;
			case 6:
				result = (Com.NordeVo.Calls.Dto.DbType)6;
				break;
			case 7:
				result = (Com.NordeVo.Calls.Dto.DbType)7;
				break;
			case 8:
				result = (Com.NordeVo.Calls.Dto.DbType)8;
				break;
			case 9:
				result = (Com.NordeVo.Calls.Dto.DbType)9;
				break;
			case 10:
				result = (Com.NordeVo.Calls.Dto.DbType)10;
				break;
			case 11:
				result = (Com.NordeVo.Calls.Dto.DbType)11;
				break;
			case 12:
				result = (Com.NordeVo.Calls.Dto.DbType)12;
				break;
			case 13:
				result = (Com.NordeVo.Calls.Dto.DbType)13;
				break;
			case 14:
				result = (Com.NordeVo.Calls.Dto.DbType)14;
				break;
			case 15:
				result = (Com.NordeVo.Calls.Dto.DbType)15;
				break;
			case 16:
				result = (Com.NordeVo.Calls.Dto.DbType)16;
				break;
			default:
				// No raw integer is stored for an unmatched value; the only path past the switch
				// for such input is through this exception call.
				reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.DbType), value);
				break;
		}
		return result;
	}
	/// <summary>
	/// type is decoded inline from field 1 with the same 1 to 16 mapping, and version comes from
	/// field 2. If field 1 never arrives, type keeps its constructed value, which can lie outside 1
	/// to 16 and would then fail when written again.
	/// </summary>
	private static Com.NordeVo.Calls.Dto.DbVersion Read(Com.NordeVo.Calls.Dto.DbVersion obj, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 1:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.DbVersion newObj = new Com.NordeVo.Calls.Dto.DbVersion();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						// tmp begins at the default value. It is assigned to obj.type only after
						// the switch, so an unmatched value never reaches the property unless the
						// throw call returns.
						Com.NordeVo.Calls.Dto.DbType tmp = default (Com.NordeVo.Calls.Dto.DbType);
						int num2 = reader.ReadInt32();
						switch (num2)
						{
							case 1:
								tmp = (Com.NordeVo.Calls.Dto.DbType)1;
								break;
							case 2:
								tmp = (Com.NordeVo.Calls.Dto.DbType)2;
								break;
							case 3:
								tmp = (Com.NordeVo.Calls.Dto.DbType)3;
								break;
							case 4:
								tmp = (Com.NordeVo.Calls.Dto.DbType)4;
								break;
							case 5:
								tmp = (Com.NordeVo.Calls.Dto.DbType)5;
								break;
							case 6:
								tmp = (Com.NordeVo.Calls.Dto.DbType)6;
								break;
							case 7:
								tmp = (Com.NordeVo.Calls.Dto.DbType)7;
								break;
							case 8:
								tmp = (Com.NordeVo.Calls.Dto.DbType)8;
								break;
							case 9:
								tmp = (Com.NordeVo.Calls.Dto.DbType)9;
								break;
							case 10:
								tmp = (Com.NordeVo.Calls.Dto.DbType)10;
								break;
							case 11:
								tmp = (Com.NordeVo.Calls.Dto.DbType)11;
								break;
							case 12:
								tmp = (Com.NordeVo.Calls.Dto.DbType)12;
								break;
							case 13:
								tmp = (Com.NordeVo.Calls.Dto.DbType)13;
								break;
							case 14:
								tmp = (Com.NordeVo.Calls.Dto.DbType)14;
								break;
							case 15:
								tmp = (Com.NordeVo.Calls.Dto.DbType)15;
								break;
							case 16:
								tmp = (Com.NordeVo.Calls.Dto.DbType)16;
								break;
							default:
								// The exception reports the raw integer read from the wire, not
								// the default held in tmp.
								reader.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.DbType), num2);
								break;
						}
						obj.type = tmp;
					}
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.DbVersion newObj = new Com.NordeVo.Calls.Dto.DbVersion();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					{
						int val = reader.ReadInt32();
						// version accepts any int32, including zero and negative values. There is
						// no range check on this field.
						obj.version = val;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						Com.NordeVo.Calls.Dto.DbVersion newObj = new Com.NordeVo.Calls.Dto.DbVersion();
						ProtoBuf.ProtoReader.NoteObject(newObj, reader);
						obj = newObj;
					}
					reader.SkipField();
					break;
				}
			}
		}
		// Covers an empty sub-item: a list element with no fields still produces a DbVersion
		// instance, so the caller's items.Add never receives null.
		if (obj == null)
		{
			Com.NordeVo.Calls.Dto.DbVersion newObj = new Com.NordeVo.Calls.Dto.DbVersion();
			ProtoBuf.ProtoReader.NoteObject(newObj, reader);
			obj = newObj;
		}
		return obj;
	}
	#endregion
}
