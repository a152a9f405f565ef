/*
 * Decodes a ConversionDb message from a protobuf-net ProtoReader, and decodes and encodes the
 * nested ConversionSubDb message. The ConversionDb reader maps field 1 to an int, fields 2 to 18
 * to int lists, and field 19 to a list of ConversionSubDb messages, which it reads by calling the
 * ConversionSubDb overload of Read once per element. Each int list accepts both the packed form
 * (one length-delimited block) and the unpacked form (one header per value). The reader position
 * is the only state the methods share. Every StartSubItem must be matched by an EndSubItem before
 * the next header is read.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
namespace Com.NordeVo.Calls.Dto;
 public sealed partial class ProtoSerializer : TypeModel {
  /// <summary>
  /// Reads fields until the current message or sub-item ends and returns the populated instance. If
  /// obj is null, an instance is created the first time any field header arrives, or at the end if
  /// none arrives. If obj is given, scalar fields are overwritten and list fields are appended to,
  /// so the call merges into existing data. Fields that never appear keep whatever value the
  /// instance already had.
  /// </summary>
  private static Com.NordeVo.Calls.Dto.ConversionDb Read(Com.NordeVo.Calls.Dto.ConversionDb obj, ProtoReader reader) {
   int _fieldNumber;
   // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item, which ends
   // the loop. Field numbers are matched regardless of order, so the fields may arrive in any
   // sequence.
   while((_fieldNumber = reader.ReadFieldHeader()) > 0) {
    switch(_fieldNumber) {
     // Every case starts with the same lazy creation, so obj is non-null before any member is
     // touched. NoteObject registers the new instance with the reader before its members are
     // filled in.
     case 1: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     // A plain assignment, so if field 1 appears twice the last value wins. For example, headers
     // carrying 3 and then 5 leave version at 5.
     var _val1 = reader.ReadInt32(); obj.version = _val1; break;
     // Field 2 is the first repeated int field; fields 3 to 18 repeat the same steps against their
     // own lists.
     case 2: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     // Existing elements are kept and new values are appended after them, so reading into a
     // populated instance grows the list rather than replacing it.
     var _oldVal2 = obj.scout_distance;
     var _val2 = _oldVal2;
     // A new list is only allocated when the member is null; otherwise the reader adds to the
     // instance's own list.
     if(_oldVal2 == null) {
      _val2 = new List<int>();
     }
     // WireType.String marks the packed encoding: a length prefix, then varints back to back. For
     // example, the bytes 12 03 01 02 03 under field 2 yield the values 1, 2 and 3 in a single
     // header.
     if (reader.WireType == WireType.String)
     {
      // StartSubItem bounds reading to the packed block's length, so HasSubValue turns false
      // exactly at the block's end.
      SubItemToken scout_distance_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val2.Add(reader.ReadInt32());
      }
      // Closing the token returns the reader to the outer message; skipping it would leave the
      // following field headers misaligned.
      ProtoReader.EndSubItem(scout_distance_del, reader);
     }
     else
     {
      // The unpacked form has one header per value. The do-while reads the value for the header
      // already consumed, then TryReadFieldHeader consumes the next header only if it repeats this
      // field number. For example, 10 07 10 09 gives 7 and 9 in one pass, and a different field's
      // header is left for the outer loop.
      do {
       _val2.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal2 = _val2;
     // The member is only reassigned when a new list was created, because an existing list was
     // already filled in place.
     if(!object.ReferenceEquals(_oldVal2, _newVal2)) {
      obj.scout_distance = _newVal2;
     }
     break;
     // Field 3 uses the same packed or unpacked reading as field 2 and appends to
     // scout_duration_seconds.
     case 3: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal3 = obj.scout_duration_seconds;
     var _val3 = _oldVal3;
     if(_oldVal3 == null) {
      _val3 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken scout_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val3.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(scout_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val3.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal3 = _val3;
     if(!object.ReferenceEquals(_oldVal3, _newVal3)) {
      obj.scout_duration_seconds = _newVal3;
     }
     break;
     // Field 4: same handling, appending to scout_sc.
     case 4: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal4 = obj.scout_sc;
     var _val4 = _oldVal4;
     if(_oldVal4 == null) {
      _val4 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken scout_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val4.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(scout_sc_del, reader);
     }
     else
     {
      do {
       _val4.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal4 = _val4;
     if(!object.ReferenceEquals(_oldVal4, _newVal4)) {
      obj.scout_sc = _newVal4;
     }
     break;
     // Field 5: same handling, appending to scout_tc.
     case 5: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal5 = obj.scout_tc;
     var _val5 = _oldVal5;
     if(_oldVal5 == null) {
      _val5 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken scout_tc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val5.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(scout_tc_del, reader);
     }
     else
     {
      do {
       _val5.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal5 = _val5;
     if(!object.ReferenceEquals(_oldVal5, _newVal5)) {
      obj.scout_tc = _newVal5;
     }
     break;
     // Field 6: same handling, appending to send_troops_distance.
     case 6: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal6 = obj.send_troops_distance;
     var _val6 = _oldVal6;
     if(_oldVal6 == null) {
      _val6 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken send_troops_distance_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val6.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(send_troops_distance_del, reader);
     }
     else
     {
      do {
       _val6.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal6 = _val6;
     if(!object.ReferenceEquals(_oldVal6, _newVal6)) {
      obj.send_troops_distance = _newVal6;
     }
     break;
     // Field 7: same handling, appending to send_troops_duration_seconds.
     case 7: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal7 = obj.send_troops_duration_seconds;
     var _val7 = _oldVal7;
     if(_oldVal7 == null) {
      _val7 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken send_troops_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val7.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(send_troops_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val7.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal7 = _val7;
     if(!object.ReferenceEquals(_oldVal7, _newVal7)) {
      obj.send_troops_duration_seconds = _newVal7;
     }
     break;
     // Field 8: same handling, appending to send_troops_sc.
     case 8: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal8 = obj.send_troops_sc;
     var _val8 = _oldVal8;
     if(_oldVal8 == null) {
      _val8 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken send_troops_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val8.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(send_troops_sc_del, reader);
     }
     else
     {
      do {
       _val8.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal8 = _val8;
     if(!object.ReferenceEquals(_oldVal8, _newVal8)) {
      obj.send_troops_sc = _newVal8;
     }
     break;
     // Field 9: same handling, appending to tasks_list_duration_seconds.
     case 9: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal9 = obj.tasks_list_duration_seconds;
     var _val9 = _oldVal9;
     if(_oldVal9 == null) {
      _val9 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken tasks_list_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val9.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(tasks_list_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val9.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal9 = _val9;
     if(!object.ReferenceEquals(_oldVal9, _newVal9)) {
      obj.tasks_list_duration_seconds = _newVal9;
     }
     break;
     // Field 10: same handling, appending to tasks_list_sc.
     case 10: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal10 = obj.tasks_list_sc;
     var _val10 = _oldVal10;
     if(_oldVal10 == null) {
      _val10 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken tasks_list_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val10.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(tasks_list_sc_del, reader);
     }
     else
     {
      do {
       _val10.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal10 = _val10;
     if(!object.ReferenceEquals(_oldVal10, _newVal10)) {
      obj.tasks_list_sc = _newVal10;
     }
     break;
     // Field 11: same handling, appending to timed_task_duration_seconds.
     case 11: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal11 = obj.timed_task_duration_seconds;
     var _val11 = _oldVal11;
     if(_oldVal11 == null) {
      _val11 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken timed_task_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val11.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(timed_task_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val11.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal11 = _val11;
     if(!object.ReferenceEquals(_oldVal11, _newVal11)) {
      obj.timed_task_duration_seconds = _newVal11;
     }
     break;
     // Field 12: same handling, appending to timed_task_sc.
     case 12: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal12 = obj.timed_task_sc;
     var _val12 = _oldVal12;
     if(_oldVal12 == null) {
      _val12 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken timed_task_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val12.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(timed_task_sc_del, reader);
     }
     else
     {
      do {
       _val12.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal12 = _val12;
     if(!object.ReferenceEquals(_oldVal12, _newVal12)) {
      obj.timed_task_sc = _newVal12;
     }
     break;
     // Field 13: same handling, appending to building_upgrade_duration_seconds.
     case 13: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal13 = obj.building_upgrade_duration_seconds;
     var _val13 = _oldVal13;
     if(_oldVal13 == null) {
      _val13 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken building_upgrade_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val13.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(building_upgrade_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val13.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal13 = _val13;
     if(!object.ReferenceEquals(_oldVal13, _newVal13)) {
      obj.building_upgrade_duration_seconds = _newVal13;
     }
     break;
     // Field 14: same handling, appending to building_upgrade_sc.
     case 14: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal14 = obj.building_upgrade_sc;
     var _val14 = _oldVal14;
     if(_oldVal14 == null) {
      _val14 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken building_upgrade_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val14.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(building_upgrade_sc_del, reader);
     }
     else
     {
      do {
       _val14.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal14 = _val14;
     if(!object.ReferenceEquals(_oldVal14, _newVal14)) {
      obj.building_upgrade_sc = _newVal14;
     }
     break;
     // Field 15: same handling, appending to vehicle_upgrade_duration_seconds.
     case 15: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal15 = obj.vehicle_upgrade_duration_seconds;
     var _val15 = _oldVal15;
     if(_oldVal15 == null) {
      _val15 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken vehicle_upgrade_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val15.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(vehicle_upgrade_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val15.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal15 = _val15;
     if(!object.ReferenceEquals(_oldVal15, _newVal15)) {
      obj.vehicle_upgrade_duration_seconds = _newVal15;
     }
     break;
     // Field 16: same handling, appending to vehicle_upgrade_sc.
     case 16: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal16 = obj.vehicle_upgrade_sc;
     var _val16 = _oldVal16;
     if(_oldVal16 == null) {
      _val16 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken vehicle_upgrade_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val16.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(vehicle_upgrade_sc_del, reader);
     }
     else
     {
      do {
       _val16.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal16 = _val16;
     if(!object.ReferenceEquals(_oldVal16, _newVal16)) {
      obj.vehicle_upgrade_sc = _newVal16;
     }
     break;
     // Field 17: same handling, appending to troop_upgrade_duration_seconds.
     case 17: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal17 = obj.troop_upgrade_duration_seconds;
     var _val17 = _oldVal17;
     if(_oldVal17 == null) {
      _val17 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken troop_upgrade_duration_seconds_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val17.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(troop_upgrade_duration_seconds_del, reader);
     }
     else
     {
      do {
       _val17.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal17 = _val17;
     if(!object.ReferenceEquals(_oldVal17, _newVal17)) {
      obj.troop_upgrade_duration_seconds = _newVal17;
     }
     break;
     // Field 18 is the last int list and gets the same handling, appending to troop_upgrade_sc.
     case 18: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal18 = obj.troop_upgrade_sc;
     var _val18 = _oldVal18;
     if(_oldVal18 == null) {
      _val18 = new List<int>();
     }
     if (reader.WireType == WireType.String)
     {
      SubItemToken troop_upgrade_sc_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val18.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(troop_upgrade_sc_del, reader);
     }
     else
     {
      do {
       _val18.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal18 = _val18;
     if(!object.ReferenceEquals(_oldVal18, _newVal18)) {
      obj.troop_upgrade_sc = _newVal18;
     }
     break;
     // Field 19 holds messages rather than ints, so it has no packed branch. Each occurrence is
     // one length-delimited ConversionSubDb.
     case 19: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal19 = obj.scout_tc_by_rv_level;
     var _val19 = _oldVal19;
     if(_oldVal19 == null) {
      _val19 = new List<Com.NordeVo.Calls.Dto.ConversionSubDb>();
     }
     // The do-while reads at least one element for the header already consumed. TryReadFieldHeader
     // keeps looping while consecutive headers are also field 19, so three adjacent occurrences
     // add three elements.
     do {
      var newItem = _val19;
      // Each element is read inside its own sub-item, so the nested Read loop stops at that
      // element's length. A fresh instance is made for each element because null is passed.
      var sub = ProtoReader.StartSubItem(reader);
      Com.NordeVo.Calls.Dto.ConversionSubDb ListItem = Read((Com.NordeVo.Calls.Dto.ConversionSubDb)null, reader);
      ProtoReader.EndSubItem(sub, reader);
      newItem.Add(ListItem);
     } while (reader.TryReadFieldHeader(_fieldNumber));
     var _newVal19 = _val19;
     if(!object.ReferenceEquals(_oldVal19, _newVal19)) {
      obj.scout_tc_by_rv_level = _newVal19;
     }
     break;
     // Unknown field numbers are skipped by their wire type rather than rejected, so data carrying
     // extra fields still decodes. An instance is still created so the result is never null.
     default:
      if(obj == null) {
       Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
      };
      // SkipField has to consume the field's payload; otherwise the next ReadFieldHeader would
      // start reading from inside that payload.
      reader.SkipField();
      break;
    }
   }
   // Reached when no header arrived at all, for example on an empty sub-item. The result is then a
   // fresh instance whose members hold only their constructor values.
   if(obj == null) {
    Com.NordeVo.Calls.Dto.ConversionDb newObj = new Com.NordeVo.Calls.Dto.ConversionDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
   };
   return obj;
  }
  /// <summary>
  /// Writes a ConversionSubDb as field 1 repeated once per value, unpacked. The ConversionSubDb
  /// Read overload accepts this form as well as the packed form. obj must be exactly
  /// ConversionSubDb; a derived type is rejected through ThrowUnexpectedSubtype before anything is
  /// written.
  /// </summary>
  static private void Write(Com.NordeVo.Calls.Dto.ConversionSubDb obj, ProtoWriter dest) {
   if(((object)obj).GetType() != typeof(Com.NordeVo.Calls.Dto.ConversionSubDb)) TypeModel.ThrowUnexpectedSubtype(typeof(Com.NordeVo.Calls.Dto.ConversionSubDb), ((object)obj).GetType());
   var _value1n = obj.values;
   // A null list and an empty list both produce no bytes, so both read back as a values member
   // left at the instance's default.
   if(_value1n != null) {{
    var _value1 = ((List<int>)_value1n);
    if(_value1.Count != 0) {
     var _arr_1 = _value1;
     // The index is copied into _ptr_1 before it is incremented, so each pass writes element i and
     // the loop stops after Count elements.
     int _ptr_1, _len_1 = _arr_1.Count, i_1 = 0;
     while(i_1 < _len_1) {
      _ptr_1 = i_1;
      i_1++;
      // Each element gets its own header. Field 1 with varint wire type encodes as byte 08, so
      // values 3 and 300 become 08 03 08 AC 02.
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      int val_1 = _arr_1[_ptr_1];
      ProtoWriter.WriteInt32(val_1, dest);
     }
   }
   }}
  }
  /// <summary>
  /// Decodes one ConversionSubDb until ReadFieldHeader returns 0. Inside a list element, that
  /// happens at the sub-item's length limit set by the caller. As in the ConversionDb reader, a
  /// non-null obj has its values appended to rather than replaced.
  /// </summary>
  static private Com.NordeVo.Calls.Dto.ConversionSubDb Read(Com.NordeVo.Calls.Dto.ConversionSubDb obj, ProtoReader reader) {
   int _fieldNumber;
   while((_fieldNumber = reader.ReadFieldHeader()) > 0) {
    switch(_fieldNumber) {
     case 1: if(obj == null) {
      Com.NordeVo.Calls.Dto.ConversionSubDb newObj = new Com.NordeVo.Calls.Dto.ConversionSubDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
     };
     var _oldVal20 = obj.values;
     var _val20 = _oldVal20;
     if(_oldVal20 == null) {
      _val20 = new List<int>();
     }
     // The same two-form decoding as the ConversionDb lists, so both packed and per-value
     // encodings of field 1 are read.
     if (reader.WireType == WireType.String)
     {
      SubItemToken values_del = ProtoReader.StartSubItem(reader);
      while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
       _val20.Add(reader.ReadInt32());
      }
      ProtoReader.EndSubItem(values_del, reader);
     }
     else
     {
      do {
       _val20.Add(reader.ReadInt32());
      } while (reader.TryReadFieldHeader(_fieldNumber));
     }
     var _newVal20 = _val20;
     if(!object.ReferenceEquals(_oldVal20, _newVal20)) {
      obj.values = _newVal20;
     }
     break;
     // Fields other than 1 are skipped, so extra data inside an element does not abort the outer
     // list.
     default:
      if(obj == null) {
       Com.NordeVo.Calls.Dto.ConversionSubDb newObj = new Com.NordeVo.Calls.Dto.ConversionSubDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
      };
      reader.SkipField();
      break;
    }
   }
   // An element with no fields still yields an instance, so null is never added to the outer list.
   if(obj == null) {
    Com.NordeVo.Calls.Dto.ConversionSubDb newObj = new Com.NordeVo.Calls.Dto.ConversionSubDb(); ProtoReader.NoteObject(newObj, reader); obj = newObj;
   };
   return obj;
  }
 }
