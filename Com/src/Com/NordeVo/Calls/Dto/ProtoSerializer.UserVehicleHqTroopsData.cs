/*
 * Converts several game-state DTOs to and from the protocol buffers wire format, using
 * protobuf-net's low-level ProtoReader and ProtoWriter inside a TypeModel subclass. Each Write
 * overload emits its fields in ascending number order. Nested objects are written as
 * length-prefixed sub-items: StartSubItem and EndSubItem bracket a recursive call to the matching
 * overload. Each Read overload loops over field headers, dispatches on the field number and skips
 * unknown numbers. It creates its target lazily, so a null argument yields a fresh instance, and a
 * non-null one is merged into. Enum fields are mapped value by value, and any value outside the
 * listed range throws on both the read and the write side.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Com.NordeVo.Calls.Dto
{
	public sealed partial class ProtoSerializer : TypeModel
	{
		/// <summary>
		/// Reads a UserDataLevel, filling fields 1 to 4 into start_time (64-bit), index, viewed and
		/// time_sec. Fields absent from the stream keep whatever value the target already had.
		/// </summary>
		private static Com.NordeVo.Calls.Dto.UserDataLevel Read(Com.NordeVo.Calls.Dto.UserDataLevel a, ProtoBuf.ProtoReader b)
		{
			int fieldNumber;
			// ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
			// the loop. The caller's StartSubItem is what stops the reader at the nested message's
			// length boundary.
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						// The target is created only when a field first arrives, and every case
						// repeats this guard because any field may come first. NoteObject
						// registers the new instance with the reader so that its reference
						// tracking can resolve it.
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						long num = b.ReadInt64();
						a.start_time = num;
					}
					break;
					case 2:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						a.index = num;
					}
					break;
					case 3:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						bool flag = b.ReadBoolean();
						a.viewed = flag;
					}
					break;
					case 4:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						a.time_sec = num;
					}
					break;
					// Unknown field numbers are skipped rather than rejected. A message carrying
					// extra fields therefore still reads, keeping only the four known ones.
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						b.SkipField();
					}
					break;
				}
			}
			// A message with no fields at all still produces a default instance here, so this
			// overload never returns null.
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserDataLevel value = new Com.NordeVo.Calls.Dto.UserDataLevel();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}

		/// <summary>
		/// Writes a GridCoord. Both x and y are always emitted as fields 1 and 2, even when zero;
		/// this differs from the zero-skipping scalars of UserVehicleData.
		/// </summary>
		private static void Write(Com.NordeVo.Calls.Dto.GridCoord a, ProtoBuf.ProtoWriter b)
		{
			// Only the exact type is accepted. A subclass could carry fields this writer does not
			// know, so ThrowUnexpectedSubtype is called instead of silently dropping them.
			if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.GridCoord))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.GridCoord), a.GetType());
			}
			int num = a.x;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(num, b);
			int num2 = a.y;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(num2, b);
		}

		/// <summary>
		/// Mirrors the writer. When merging into an existing coordinate, a stream holding only
		/// field 1 changes x and leaves y untouched. Like the other readers, it ends by creating an
		/// instance if none exists, so it never returns null.
		/// </summary>
		private static Com.NordeVo.Calls.Dto.GridCoord Read(Com.NordeVo.Calls.Dto.GridCoord a, ProtoBuf.ProtoReader b)
		{
			int fieldNumber;
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.GridCoord value = new Com.NordeVo.Calls.Dto.GridCoord();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						a.x = num;
					}
					break;
					case 2:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.GridCoord value = new Com.NordeVo.Calls.Dto.GridCoord();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						a.y = num;
					}
					break;
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.GridCoord value = new Com.NordeVo.Calls.Dto.GridCoord();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						b.SkipField();
					}
					break;
				}
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.GridCoord value = new Com.NordeVo.Calls.Dto.GridCoord();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}

		/// <summary>
		/// Writes a UserVehicleData as fields 1 to 6. The nested grid_coord, level and troops each
		/// go through their own Write overload inside a sub-item.
		/// </summary>
		private static void Write(Com.NordeVo.Calls.Dto.UserVehicleData a, ProtoBuf.ProtoWriter b)
		{
			if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.UserVehicleData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserVehicleData), a.GetType());
			}
			Com.NordeVo.Calls.Dto.VehicleType type = a.type;
			// The header for field 1 is written before the value is examined, so type is always
			// emitted. It must therefore hold one of the values 1 through 17.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			switch (type)
			{
				case (Com.NordeVo.Calls.Dto.VehicleType)1:
				{
					ProtoBuf.ProtoWriter.WriteInt32(1, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)2:
				{
					ProtoBuf.ProtoWriter.WriteInt32(2, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)3:
				{
					ProtoBuf.ProtoWriter.WriteInt32(3, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)4:
				{
					ProtoBuf.ProtoWriter.WriteInt32(4, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)5:
				{
					ProtoBuf.ProtoWriter.WriteInt32(5, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)6:
				{
					ProtoBuf.ProtoWriter.WriteInt32(6, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)7:
				{
					ProtoBuf.ProtoWriter.WriteInt32(7, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)8:
				{
					ProtoBuf.ProtoWriter.WriteInt32(8, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)9:
				{
					ProtoBuf.ProtoWriter.WriteInt32(9, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)10:
				{
					ProtoBuf.ProtoWriter.WriteInt32(10, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)11:
				{
					ProtoBuf.ProtoWriter.WriteInt32(11, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)12:
				{
					ProtoBuf.ProtoWriter.WriteInt32(12, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)13:
				{
					ProtoBuf.ProtoWriter.WriteInt32(13, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)14:
				{
					ProtoBuf.ProtoWriter.WriteInt32(14, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)15:
				{
					ProtoBuf.ProtoWriter.WriteInt32(15, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)16:
				{
					ProtoBuf.ProtoWriter.WriteInt32(16, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.VehicleType)17:
				{
					ProtoBuf.ProtoWriter.WriteInt32(17, b);
				}
				break;
				// Any other value throws instead of writing; this includes 0, the default of an
				// unset field.
				default:
				{
					ProtoBuf.ProtoWriter.ThrowEnumException(b, type);
				}
				break;
			}
			Com.NordeVo.Calls.Dto.GridCoord grid_coord = a.grid_coord;
			// A null nested object writes no field at all. A non-null one is written
			// length-delimited: the token from StartSubItem is passed to EndSubItem, so the length
			// prefix covers exactly the bytes the recursive Write produces.
			if (grid_coord != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(grid_coord, b);
				Write(grid_coord, b);
				ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
			Com.NordeVo.Calls.Dto.UserDataLevel level = a.level;
			if (level != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(level, b);
				Write(level, b);
				ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
			long collect_time = a.collect_time;
			// Zero is omitted for collect_time and remains_after_collect. On reading, a missing
			// field leaves the target's value, which is 0 on a fresh instance, so zero still
			// round-trips there.
			if (collect_time != 0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
				ProtoBuf.ProtoWriter.WriteInt64(collect_time, b);
			}
			int remains_after_collect = a.remains_after_collect;
			if (remains_after_collect != 0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
				ProtoBuf.ProtoWriter.WriteInt32(remains_after_collect, b);
			}
			Com.NordeVo.Calls.Dto.TroopArmy troops = a.troops;
			if (troops != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(troops, b);
				Write(troops, b);
				ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}

		/// <summary>
		/// Reads a UserVehicleData, merging into a when it is given. Nested messages are read by
		/// passing the current child object, so repeated occurrences of a nested field merge rather
		/// than replace.
		/// </summary>
		private static Com.NordeVo.Calls.Dto.UserVehicleData Read(Com.NordeVo.Calls.Dto.UserVehicleData a, ProtoBuf.ProtoReader b)
		{
			// The enum is buffered in a local and stored into a.type only when field 1 is seen. A
			// message without field 1 leaves a.type as it was.
			Com.NordeVo.Calls.Dto.VehicleType type = default(Com.NordeVo.Calls.Dto.VehicleType);
			int fieldNumber;
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						// Only wire values 1 to 17 are accepted. For example, a value of 0 or 18
						// reaches ThrowEnumException and aborts the read.
						switch (num)
						{
							case 1:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)1;
							}
							break;
							case 2:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)2;
							}
							break;
							case 3:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)3;
							}
							break;
							case 4:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)4;
							}
							break;
							case 5:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)5;
							}
							break;
							case 6:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)6;
							}
							break;
							case 7:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)7;
							}
							break;
							case 8:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)8;
							}
							break;
							case 9:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)9;
							}
							break;
							case 10:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)10;
							}
							break;
							case 11:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)11;
							}
							break;
							case 12:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)12;
							}
							break;
							case 13:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)13;
							}
							break;
							case 14:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)14;
							}
							break;
							case 15:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)15;
							}
							break;
							case 16:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)16;
							}
							break;
							case 17:
							{
								type = (Com.NordeVo.Calls.Dto.VehicleType)17;
							}
							break;
							default:
							{
								b.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.VehicleType), num);
							}
							break;
						}
						a.type = type;
					}
					break;
					case 2:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// The existing grid_coord is handed to the reader so a second field 2
						// updates the same object. The result is stored back only when non-null.
						Com.NordeVo.Calls.Dto.GridCoord grid_coord = a.grid_coord;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						grid_coord = Read(grid_coord, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						Com.NordeVo.Calls.Dto.GridCoord result = grid_coord;
						if (result != null)
						{
							a.grid_coord = result;
						}
					}
					break;
					case 3:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// Same merge pattern for level: the current object is read into within the
						// sub-item bounds, then assigned if non-null.
						Com.NordeVo.Calls.Dto.UserDataLevel level = a.level;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						level = Read(level, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						Com.NordeVo.Calls.Dto.UserDataLevel result = level;
						if (result != null)
						{
							a.level = result;
						}
					}
					break;
					case 4:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// collect_time is read as a 64-bit varint to match the writer's
						// WriteInt64; remains_after_collect below is 32-bit.
						long num = b.ReadInt64();
						a.collect_time = num;
					}
					break;
					case 5:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						a.remains_after_collect = num;
					}
					break;
					case 6:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// troops follows the same pattern as the other nested fields: it reads
						// into the existing object and assigns the result if non-null.
						Com.NordeVo.Calls.Dto.TroopArmy troops = a.troops;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						troops = Read(troops, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						Com.NordeVo.Calls.Dto.TroopArmy result = troops;
						if (result != null)
						{
							a.troops = result;
						}
					}
					break;
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// Unrecognised fields of a vehicle are skipped, so vehicles with unknown
						// fields still read.
						b.SkipField();
					}
					break;
				}
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserVehicleData value = new Com.NordeVo.Calls.Dto.UserVehicleData();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}

		/// <summary>
		/// Writes vehicles as repeated field 1, one header and one sub-item per element (not
		/// packed). A null or empty list writes nothing, so either one reads back into a fresh
		/// UserHqData as a null list.
		/// </summary>
		private static void Write(Com.NordeVo.Calls.Dto.UserHqData a, ProtoBuf.ProtoWriter b)
		{
			if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.UserHqData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserHqData), a.GetType());
			}
			List<Com.NordeVo.Calls.Dto.UserVehicleData> vehicles = a.vehicles;
			if (vehicles != null)
			{
				using (List<Com.NordeVo.Calls.Dto.UserVehicleData>.Enumerator enumerator = vehicles.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Com.NordeVo.Calls.Dto.UserVehicleData instance = enumerator.Current;
						ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(instance, b);
						Write(instance, b);
						ProtoBuf.ProtoWriter.EndSubItem(token, b);
					}
				}
			}
		}

		private static Com.NordeVo.Calls.Dto.UserHqData Read(Com.NordeVo.Calls.Dto.UserHqData a, ProtoBuf.ProtoReader b)
		{
			int fieldNumber;
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserHqData value = new Com.NordeVo.Calls.Dto.UserHqData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// result keeps the original reference. Later this tells whether a new list
						// had to be created or the existing one was appended to.
						List<Com.NordeVo.Calls.Dto.UserVehicleData> vehicles = a.vehicles;
						List<Com.NordeVo.Calls.Dto.UserVehicleData> result = vehicles;
						if (vehicles == null)
						{
							vehicles = new List<Com.NordeVo.Calls.Dto.UserVehicleData>();
						}
						// The current field number is saved so that TryReadFieldHeader below
						// consumes only consecutive entries with that same number.
						int fieldNumber2 = b.FieldNumber;
						List<Com.NordeVo.Calls.Dto.UserVehicleData> obj = vehicles;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						// The outer loop has already consumed the header for the first element, so
						// that element is read here before the inner loop. Passing null makes
						// every element a fresh instance.
						Com.NordeVo.Calls.Dto.UserVehicleData item = Read((Com.NordeVo.Calls.Dto.UserVehicleData)null, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						obj.Add(item);
						// TryReadFieldHeader advances only when the next header matches
						// fieldNumber2; otherwise the header is left for the outer loop. A later,
						// non-adjacent field 1 re-enters this case and appends to the same list,
						// since a.vehicles is set by then.
						while (b.TryReadFieldHeader(fieldNumber2))
						{
							List<Com.NordeVo.Calls.Dto.UserVehicleData> obj2 = vehicles;
							ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(b);
							Com.NordeVo.Calls.Dto.UserVehicleData item2 = Read((Com.NordeVo.Calls.Dto.UserVehicleData)null, b);
							ProtoBuf.ProtoReader.EndSubItem(token2, b);
							obj2.Add(item2);
						}
						// Only a newly created list needs assigning, because an existing one was
						// filled in place. Example: a.vehicles null plus three entries yields a
						// new list of 3, which is assigned. A list already holding 2 ends with 5
						// and is not reassigned.
						result = ((result == vehicles) ? null : vehicles);
						if (result != null)
						{
							a.vehicles = result;
						}
					}
					break;
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserHqData value = new Com.NordeVo.Calls.Dto.UserHqData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// Any field other than 1 is skipped, leaving vehicles as read so far.
						b.SkipField();
					}
					break;
				}
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserHqData value = new Com.NordeVo.Calls.Dto.UserHqData();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}

		/// <summary>
		/// Writes troops as repeated field 1, one sub-item per UserTroopData. A null or empty list
		/// writes nothing.
		/// </summary>
		private static void Write(Com.NordeVo.Calls.Dto.UserTroopsData a, ProtoBuf.ProtoWriter b)
		{
			if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTroopsData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTroopsData), a.GetType());
			}
			List<Com.NordeVo.Calls.Dto.UserTroopData> troops = a.troops;
			if (troops != null)
			{
				using (List<Com.NordeVo.Calls.Dto.UserTroopData>.Enumerator enumerator = troops.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Com.NordeVo.Calls.Dto.UserTroopData instance = enumerator.Current;
						ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(instance, b);
						Write(instance, b);
						ProtoBuf.ProtoWriter.EndSubItem(token, b);
					}
				}
			}
		}

		/// <summary>
		/// Reads UserTroopsData with the same list logic as UserHqData. It appends to an existing
		/// troops list in place, and it creates and assigns a list only when none existed.
		/// Consecutive field-1 entries are drained by the inner loop.
		/// </summary>
		private static Com.NordeVo.Calls.Dto.UserTroopsData Read(Com.NordeVo.Calls.Dto.UserTroopsData a, ProtoBuf.ProtoReader b)
		{
			int fieldNumber;
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserTroopsData value = new Com.NordeVo.Calls.Dto.UserTroopsData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						List<Com.NordeVo.Calls.Dto.UserTroopData> troops = a.troops;
						List<Com.NordeVo.Calls.Dto.UserTroopData> result = troops;
						if (troops == null)
						{
							troops = new List<Com.NordeVo.Calls.Dto.UserTroopData>();
						}
						// Saved so that the inner loop stops at the first header with a different
						// number.
						int fieldNumber2 = b.FieldNumber;
						List<Com.NordeVo.Calls.Dto.UserTroopData> obj = troops;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						// Each element starts from null, giving a new UserTroopData per entry
						// rather than merging entries.
						Com.NordeVo.Calls.Dto.UserTroopData item = Read((Com.NordeVo.Calls.Dto.UserTroopData)null, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						obj.Add(item);
						while (b.TryReadFieldHeader(fieldNumber2))
						{
							List<Com.NordeVo.Calls.Dto.UserTroopData> obj2 = troops;
							ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(b);
							Com.NordeVo.Calls.Dto.UserTroopData item2 = Read((Com.NordeVo.Calls.Dto.UserTroopData)null, b);
							ProtoBuf.ProtoReader.EndSubItem(token2, b);
							obj2.Add(item2);
						}
						// Assign only when the list was created here. For example, a null troops
						// with two entries becomes a new two-item list on a.
						result = ((result == troops) ? null : troops);
						if (result != null)
						{
							a.troops = result;
						}
					}
					break;
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserTroopsData value = new Com.NordeVo.Calls.Dto.UserTroopsData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						b.SkipField();
					}
					break;
				}
			}
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserTroopsData value = new Com.NordeVo.Calls.Dto.UserTroopsData();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}

		/// <summary>
		/// Writes a UserTroopData: type always as field 1, then level as a field-2 sub-item only
		/// when it is non-null.
		/// </summary>
		private static void Write(Com.NordeVo.Calls.Dto.UserTroopData a, ProtoBuf.ProtoWriter b)
		{
			if (a.GetType() != typeof(Com.NordeVo.Calls.Dto.UserTroopData))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.UserTroopData), a.GetType());
			}
			Com.NordeVo.Calls.Dto.TroopType type = a.type;
			// As with vehicles, the header is emitted before validation, so type must be one of 1
			// through 14.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			switch (type)
			{
				case (Com.NordeVo.Calls.Dto.TroopType)1:
				{
					ProtoBuf.ProtoWriter.WriteInt32(1, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)2:
				{
					ProtoBuf.ProtoWriter.WriteInt32(2, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)3:
				{
					ProtoBuf.ProtoWriter.WriteInt32(3, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)4:
				{
					ProtoBuf.ProtoWriter.WriteInt32(4, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)5:
				{
					ProtoBuf.ProtoWriter.WriteInt32(5, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)6:
				{
					ProtoBuf.ProtoWriter.WriteInt32(6, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)7:
				{
					ProtoBuf.ProtoWriter.WriteInt32(7, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)8:
				{
					ProtoBuf.ProtoWriter.WriteInt32(8, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)9:
				{
					ProtoBuf.ProtoWriter.WriteInt32(9, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)10:
				{
					ProtoBuf.ProtoWriter.WriteInt32(10, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)11:
				{
					ProtoBuf.ProtoWriter.WriteInt32(11, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)12:
				{
					ProtoBuf.ProtoWriter.WriteInt32(12, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)13:
				{
					ProtoBuf.ProtoWriter.WriteInt32(13, b);
				}
				break;
				case (Com.NordeVo.Calls.Dto.TroopType)14:
				{
					ProtoBuf.ProtoWriter.WriteInt32(14, b);
				}
				break;
				// Any value outside 1 to 14, including the default 0, throws rather than writing a
				// value the reader would reject.
				default:
				{
					ProtoBuf.ProtoWriter.ThrowEnumException(b, type);
				}
				break;
			}
			// A null level omits field 2 entirely. Reading then leaves the target's level as it
			// was, which is null on a new instance.
			Com.NordeVo.Calls.Dto.UserDataLevel level = a.level;
			if (level != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(level, b);
				Write(level, b);
				ProtoBuf.ProtoWriter.EndSubItem(token, b);
			}
		}

		/// <summary>
		/// Reads a UserTroopData: field 1 is the enum and field 2 a nested UserDataLevel merged
		/// into the current level.
		/// </summary>
		private static Com.NordeVo.Calls.Dto.UserTroopData Read(Com.NordeVo.Calls.Dto.UserTroopData a, ProtoBuf.ProtoReader b)
		{
			// Buffered locally and stored only when field 1 appears, so a message lacking it
			// leaves a.type unchanged.
			Com.NordeVo.Calls.Dto.TroopType type = default(Com.NordeVo.Calls.Dto.TroopType);
			int fieldNumber;
			while ((fieldNumber = b.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserTroopData value = new Com.NordeVo.Calls.Dto.UserTroopData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						int num = b.ReadInt32();
						// Accepts wire values 1 to 14 only. For example, 15 hits
						// ThrowEnumException, which stops the read of the whole enclosing message.
						switch (num)
						{
							case 1:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)1;
							}
							break;
							case 2:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)2;
							}
							break;
							case 3:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)3;
							}
							break;
							case 4:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)4;
							}
							break;
							case 5:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)5;
							}
							break;
							case 6:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)6;
							}
							break;
							case 7:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)7;
							}
							break;
							case 8:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)8;
							}
							break;
							case 9:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)9;
							}
							break;
							case 10:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)10;
							}
							break;
							case 11:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)11;
							}
							break;
							case 12:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)12;
							}
							break;
							case 13:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)13;
							}
							break;
							case 14:
							{
								type = (Com.NordeVo.Calls.Dto.TroopType)14;
							}
							break;
							default:
							{
								b.ThrowEnumException(typeof(Com.NordeVo.Calls.Dto.TroopType), num);
							}
							break;
						}
						a.type = type;
					}
					break;
					case 2:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserTroopData value = new Com.NordeVo.Calls.Dto.UserTroopData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// Passing the existing level lets a repeated field 2 merge into one
						// object. The UserDataLevel reader always returns an instance, which is
						// then stored.
						Com.NordeVo.Calls.Dto.UserDataLevel level = a.level;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						level = Read(level, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						Com.NordeVo.Calls.Dto.UserDataLevel result = level;
						if (result != null)
						{
							a.level = result;
						}
					}
					break;
					default:
					{
						if (a == null)
						{
							Com.NordeVo.Calls.Dto.UserTroopData value = new Com.NordeVo.Calls.Dto.UserTroopData();
							ProtoBuf.ProtoReader.NoteObject(value, b);
							a = value;
						}
						// Unknown fields are skipped so troop entries with extra fields still
						// deserialize.
						b.SkipField();
					}
					break;
				}
			}
			// If the sub-item held no fields, a default UserTroopData is still returned. An empty
			// list entry therefore becomes an instance, not null.
			if (a == null)
			{
				Com.NordeVo.Calls.Dto.UserTroopData value = new Com.NordeVo.Calls.Dto.UserTroopData();
				ProtoBuf.ProtoReader.NoteObject(value, b);
				a = value;
			}
			return a;
		}
	}
}
