/*
 * Encodes and decodes call query, call response and call wrapper messages in the protobuf wire
 * format, as static Write and Read overloads on the serializer model that call one another for
 * nested types. Each message Write accepts only its exact runtime type and skips null references
 * and zero numbers. It wraps every nested message between StartSubItem and EndSubItem so the
 * writer can emit its length prefix. The two message Reads loop over field headers, create their
 * object lazily and append to lists already present rather than replacing them. The ActionType
 * pair maps enum values one to one onto varint numbers and rejects any number outside its listed
 * set.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto;

  public sealed partial class ProtoSerializer : TypeModel {
    /// <summary>
    /// Writes the enum as field 1 with the varint wire type. The header goes out before the switch,
    /// so each case writes only the number. The number equals the enum's underlying value, so
    /// (ActionType)42 becomes varint 42. A value outside the listed set reaches the default branch;
    /// this includes 0, 10, 13, 14 and anything above 65.
    /// </summary>
    private static void Write(ActionType value, ProtoWriter dest) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      switch (value)
      {
        case (ActionType)1: ProtoWriter.WriteInt32(1, dest); break;
        case (ActionType)2: ProtoWriter.WriteInt32(2, dest); break;
        case (ActionType)3: ProtoWriter.WriteInt32(3, dest); break;
        case (ActionType)4: ProtoWriter.WriteInt32(4, dest); break;
        case (ActionType)5: ProtoWriter.WriteInt32(5, dest); break;
        case (ActionType)6: ProtoWriter.WriteInt32(6, dest); break;
        case (ActionType)7: ProtoWriter.WriteInt32(7, dest); break;
        case (ActionType)8: ProtoWriter.WriteInt32(8, dest); break;
        case (ActionType)9: ProtoWriter.WriteInt32(9, dest); break;
        case (ActionType)11: ProtoWriter.WriteInt32(11, dest); break;
        case (ActionType)12: ProtoWriter.WriteInt32(12, dest); break;
        case (ActionType)15: ProtoWriter.WriteInt32(15, dest); break;
        case (ActionType)16: ProtoWriter.WriteInt32(16, dest); break;
        case (ActionType)17: ProtoWriter.WriteInt32(17, dest); break;
        case (ActionType)18: ProtoWriter.WriteInt32(18, dest); break;
        case (ActionType)19: ProtoWriter.WriteInt32(19, dest); break;
        case (ActionType)20: ProtoWriter.WriteInt32(20, dest); break;
        case (ActionType)21: ProtoWriter.WriteInt32(21, dest); break;
        case (ActionType)22: ProtoWriter.WriteInt32(22, dest); break;
        case (ActionType)23: ProtoWriter.WriteInt32(23, dest); break;
        case (ActionType)24: ProtoWriter.WriteInt32(24, dest); break;
        case (ActionType)25: ProtoWriter.WriteInt32(25, dest); break;
        case (ActionType)26: ProtoWriter.WriteInt32(26, dest); break;
        case (ActionType)27: ProtoWriter.WriteInt32(27, dest); break;
        case (ActionType)28: ProtoWriter.WriteInt32(28, dest); break;
        case (ActionType)29: ProtoWriter.WriteInt32(29, dest); break;
        case (ActionType)30: ProtoWriter.WriteInt32(30, dest); break;
        case (ActionType)31: ProtoWriter.WriteInt32(31, dest); break;
        case (ActionType)32: ProtoWriter.WriteInt32(32, dest); break;
        case (ActionType)33: ProtoWriter.WriteInt32(33, dest); break;
        case (ActionType)34: ProtoWriter.WriteInt32(34, dest); break;
        case (ActionType)35: ProtoWriter.WriteInt32(35, dest); break;
        case (ActionType)36: ProtoWriter.WriteInt32(36, dest); break;
        case (ActionType)37: ProtoWriter.WriteInt32(37, dest); break;
        case (ActionType)38: ProtoWriter.WriteInt32(38, dest); break;
        case (ActionType)39: ProtoWriter.WriteInt32(39, dest); break;
        case (ActionType)40: ProtoWriter.WriteInt32(40, dest); break;
        case (ActionType)41: ProtoWriter.WriteInt32(41, dest); break;
        case (ActionType)42: ProtoWriter.WriteInt32(42, dest); break;
        case (ActionType)43: ProtoWriter.WriteInt32(43, dest); break;
        case (ActionType)44: ProtoWriter.WriteInt32(44, dest); break;
        case (ActionType)45: ProtoWriter.WriteInt32(45, dest); break;
        case (ActionType)46: ProtoWriter.WriteInt32(46, dest); break;
        case (ActionType)47: ProtoWriter.WriteInt32(47, dest); break;
        case (ActionType)48: ProtoWriter.WriteInt32(48, dest); break;
        case (ActionType)49: ProtoWriter.WriteInt32(49, dest); break;
        case (ActionType)50: ProtoWriter.WriteInt32(50, dest); break;
        case (ActionType)51: ProtoWriter.WriteInt32(51, dest); break;
        case (ActionType)52: ProtoWriter.WriteInt32(52, dest); break;
        case (ActionType)53: ProtoWriter.WriteInt32(53, dest); break;
        case (ActionType)54: ProtoWriter.WriteInt32(54, dest); break;
        case (ActionType)55: ProtoWriter.WriteInt32(55, dest); break;
        case (ActionType)56: ProtoWriter.WriteInt32(56, dest); break;
        case (ActionType)57: ProtoWriter.WriteInt32(57, dest); break;
        case (ActionType)58: ProtoWriter.WriteInt32(58, dest); break;
        case (ActionType)59: ProtoWriter.WriteInt32(59, dest); break;
        case (ActionType)60: ProtoWriter.WriteInt32(60, dest); break;
        case (ActionType)61: ProtoWriter.WriteInt32(61, dest); break;
        case (ActionType)62: ProtoWriter.WriteInt32(62, dest); break;
        case (ActionType)63: ProtoWriter.WriteInt32(63, dest); break;
        case (ActionType)64: ProtoWriter.WriteInt32(64, dest); break;
        case (ActionType)65: ProtoWriter.WriteInt32(65, dest); break;
        // An unmapped value is reported through ThrowEnumException instead of being written as a
        // number.
        default: ProtoWriter.ThrowEnumException(dest, value); break;
      }
    }
    /// <summary>
    /// Reads a varint as a 32-bit integer and maps it back to the same enum value. The incoming
    /// value is only overwritten, never read: every accepted case assigns it and any other number
    /// goes to ThrowEnumException. No field header is read here, so the caller must already have
    /// consumed it.
    /// </summary>
    private static ActionType Read(ActionType value, ProtoReader source)
    {
      int num = source.ReadInt32();
      switch (num)
      {
        case 1: value = (ActionType)1; break;
        case 2: value = (ActionType)2; break;
        case 3: value = (ActionType)3; break;
        case 4: value = (ActionType)4; break;
        case 5: value = (ActionType)5; break;
        case 6: value = (ActionType)6; break;
        case 7: value = (ActionType)7; break;
        case 8: value = (ActionType)8; break;
        case 9: value = (ActionType)9; break;
        case 11: value = (ActionType)11; break;
        case 12: value = (ActionType)12; break;
        case 15: value = (ActionType)15; break;
        case 16: value = (ActionType)16; break;
        case 17: value = (ActionType)17; break;
        case 18: value = (ActionType)18; break;
        case 19: value = (ActionType)19; break;
        case 20: value = (ActionType)20; break;
        case 21: value = (ActionType)21; break;
        case 22: value = (ActionType)22; break;
        case 23: value = (ActionType)23; break;
        case 24: value = (ActionType)24; break;
        case 25: value = (ActionType)25; break;
        case 26: value = (ActionType)26; break;
        case 27: value = (ActionType)27; break;
        case 28: value = (ActionType)28; break;
        case 29: value = (ActionType)29; break;
        case 30: value = (ActionType)30; break;
        case 31: value = (ActionType)31; break;
        case 32: value = (ActionType)32; break;
        case 33: value = (ActionType)33; break;
        case 34: value = (ActionType)34; break;
        case 35: value = (ActionType)35; break;
        case 36: value = (ActionType)36; break;
        case 37: value = (ActionType)37; break;
        case 38: value = (ActionType)38; break;
        case 39: value = (ActionType)39; break;
        case 40: value = (ActionType)40; break;
        case 41: value = (ActionType)41; break;
        case 42: value = (ActionType)42; break;
        case 43: value = (ActionType)43; break;
        case 44: value = (ActionType)44; break;
        case 45: value = (ActionType)45; break;
        case 46: value = (ActionType)46; break;
        case 47: value = (ActionType)47; break;
        case 48: value = (ActionType)48; break;
        case 49: value = (ActionType)49; break;
        case 50: value = (ActionType)50; break;
        case 51: value = (ActionType)51; break;
        case 52: value = (ActionType)52; break;
        case 53: value = (ActionType)53; break;
        case 54: value = (ActionType)54; break;
        case 55: value = (ActionType)55; break;
        case 56: value = (ActionType)56; break;
        case 57: value = (ActionType)57; break;
        case 58: value = (ActionType)58; break;
        case 59: value = (ActionType)59; break;
        case 60: value = (ActionType)60; break;
        case 61: value = (ActionType)61; break;
        case 62: value = (ActionType)62; break;
        case 63: value = (ActionType)63; break;
        case 64: value = (ActionType)64; break;
        case 65: value = (ActionType)65; break;
        // Numbers missing from the list, including 0 and negatives, are rejected here rather than
        // cast into an undefined enum value.
        default: source.ThrowEnumException(typeof(ActionType), num); break;
      }
      return value;
    }
    /// <summary>
    /// Emits inject as field 1 and each actions element as its own field 2, both length-delimited.
    /// Null members are omitted entirely, so a null list and an empty list produce the same bytes.
    /// </summary>
    private static void Write(CallQuery value, global::ProtoBuf.ProtoWriter dest)
    {
      // Rejects any runtime type other than CallQuery before a byte is written, because this
      // method knows only the CallQuery fields.
      if (value.GetType() != typeof(CallQuery)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(CallQuery), value.GetType());
      global::ProtoBuf.SubItemToken _token_inject;
      Inject _loc_inject;
      if ((_loc_inject = value.inject) != null)
      {
        // WireType.String marks a length-delimited payload. StartSubItem and EndSubItem must wrap
        // the nested Write as a pair, with the returned token closing the matching frame, so the
        // length prefix covers exactly the nested bytes.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        _token_inject = global::ProtoBuf.ProtoWriter.StartSubItem(_loc_inject, dest);
        Write(_loc_inject, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(_token_inject, dest);
      }
      List<CallActionIn> _loc_actions;
      if ((_loc_actions = value.actions) != null)
      {
        // The list is walked with its enumerator inside try/finally, so the enumerator is disposed
        // even if a nested Write throws. Changing the list during the walk makes MoveNext throw.
        List<CallActionIn>.Enumerator _loc_02 = _loc_actions.GetEnumerator();
        try
        {
          while (_loc_02.MoveNext())
          {
            CallActionIn _val_actions = _loc_02.Current;
            // Each element gets its own header, so repeated field 2 is not packed: three actions
            // yield three separate field-2 records.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            // The token variable is reused for every element; this works because each frame is
            // ended before the next one starts.
            _token_inject = global::ProtoBuf.ProtoWriter.StartSubItem(_val_actions, dest);
            Write(_val_actions, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(_token_inject, dest);
          }
        }
        finally { _loc_02.Dispose(); }
      }

    }
    /// <summary>
    /// Builds or fills a CallQuery from one message's fields until ReadFieldHeader returns 0. When
    /// instance is null, the object is created on the first field of any kind and registered with
    /// NoteObject. When instance is given, fields are written onto it. An empty message still
    /// yields a new object, so the result is never null.
    /// </summary>
    private static CallQuery Read(CallQuery instance, global::ProtoBuf.ProtoReader source)
    {
      int _loc_tmpFld;
      global::ProtoBuf.SubItemToken _token_inject;

      // Fields may arrive in any order and may repeat. Each case handles one field number and
      // leaves the reader positioned at the next header.
      while ((_loc_tmpFld = source.ReadFieldHeader()) > 0)
      switch (_loc_tmpFld)
      {
        case 1:
          if (instance == null)
          {
            instance = new CallQuery();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          // The current inject is passed in as the instance argument. The result is stored only
          // when non-null, so a null result never clears an existing value.
          Inject _loc_inject = instance.inject;
          _token_inject = global::ProtoBuf.ProtoReader.StartSubItem(source);
          Inject _tmp_inject = Read(_loc_inject, source);
          global::ProtoBuf.ProtoReader.EndSubItem(_token_inject, source);
          Inject _val_inject;
          if ((_val_inject = _tmp_inject) != null) { instance.inject = _val_inject; }
        break;
        case 2:
          if (instance == null)
          {
            instance = new CallQuery();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          // _tmp_actions keeps the original list reference, so the code can tell afterwards
          // whether a new list had to be created.
          List<CallActionIn> _loc_actions = instance.actions;
          List<CallActionIn> _tmp_actions = _loc_actions;
          if (_loc_actions == null) { _loc_actions = new List<CallActionIn>(); }
          // Capturing the field number makes TryReadFieldHeader consume only consecutive records
          // of the same field. For headers 2,2,1,2, the loop reads two actions and case 1 reads
          // inject. Case 2 then runs again and appends the third action to the same list.
          int _fieldNumber = source.FieldNumber;
          do
          {
            List<CallActionIn> _list_actions = _loc_actions;
            _token_inject = global::ProtoBuf.ProtoReader.StartSubItem(source);
            // Each element is decoded with default as its instance and added in wire order.
            var _tmp_actions_val = Read(default(CallActionIn), source);
            global::ProtoBuf.ProtoReader.EndSubItem(_token_inject, source);
            _list_actions.Add(_tmp_actions_val);
          }
          while (source.TryReadFieldHeader(_fieldNumber));
          // If the list already existed, items were appended in place and nothing needs assigning;
          // only a newly created list is stored on the instance.
          List<CallActionIn> _val_actions = ReferenceEquals(_tmp_actions, _loc_actions) ? null : _loc_actions;
          if (_val_actions != null) { instance.actions = _val_actions; }
        break;
        // Unknown field numbers are skipped with SkipField, which steps past the payload using the
        // header's wire type, so they do not stop decoding.
        default:
          if (instance == null)
          {
            instance = new CallQuery();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          source.SkipField(); break;
      }
      // Reached when the message had no fields and no instance was passed in.
      if (instance == null)
      {
        instance = new CallQuery();
        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }
    /// <summary>
    /// Writes each responses element as a length-delimited field 1, then server_timestamp as varint
    /// field 2, after the same exact-type check as the query.
    /// </summary>
    private static void Write(CallResponse value, global::ProtoBuf.ProtoWriter dest)
    {
      if (value.GetType() != typeof(CallResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(CallResponse), value.GetType());
      List<CallActionOut> _loc_responses;
      if ((_loc_responses = value.responses) != null)
      {
        List<CallActionOut>.Enumerator _loc_03 = _loc_responses.GetEnumerator();
        try
        {
          while (_loc_03.MoveNext())
          {
            CallActionOut _val_responses = _loc_03.Current;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken _token_responses = global::ProtoBuf.ProtoWriter.StartSubItem(_val_responses, dest);
            Write(_val_responses, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(_token_responses, dest);
          }
        }
        finally { _loc_03.Dispose(); }
      }
      long _val_server_timestamp;
      // A zero timestamp is omitted, so a read leaves the field at its value after construction. A
      // negative value becomes a ten-byte varint, because the 64-bit value is written as unsigned.
      if ((_val_server_timestamp = value.server_timestamp) != 0L)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(_val_server_timestamp, dest);
      }

    }
    /// <summary>
    /// Follows the same rules as the CallQuery Read: lazy creation with NoteObject, appending
    /// repeated field 1 to an existing responses list, and a non-null result even for an empty
    /// message.
    /// </summary>
    private static CallResponse Read(CallResponse instance, global::ProtoBuf.ProtoReader source)
    {
      int _loc_tmpFld;
      global::ProtoBuf.SubItemToken _token_response;

      while ((_loc_tmpFld = source.ReadFieldHeader()) > 0)
      switch (_loc_tmpFld)
      {
        case 1:
          if (instance == null)
          {
            instance = new CallResponse();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          List<CallActionOut> _loc_responses = instance.responses;
          List<CallActionOut> _tmp_responses = _loc_responses;
          if (_loc_responses == null) { _loc_responses = new List<CallActionOut>(); }
          // The captured field number limits the inner loop to consecutive field-1 records; a
          // later run of field 1 re-enters this case and appends to the same list.
          int _fieldNumber = source.FieldNumber;
          do
          {
            List<CallActionOut> _list_responses = _loc_responses;
            _token_response = global::ProtoBuf.ProtoReader.StartSubItem(source);
            var _tmp_responses_val = Read(default(CallActionOut), source);
            global::ProtoBuf.ProtoReader.EndSubItem(_token_response, source);
            _list_responses.Add(_tmp_responses_val);
          }
          while (source.TryReadFieldHeader(_fieldNumber));
          // Only a list created above is assigned; an existing list already holds the new items.
          List<CallActionOut> _val_responses = ReferenceEquals(_tmp_responses, _loc_responses) ? null : _loc_responses;
          if (_val_responses != null) { instance.responses = _val_responses; }
        break;
        case 2:
          if (instance == null)
          {
            instance = new CallResponse();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          // A repeated field 2 simply overwrites, so the last timestamp on the wire wins.
          long _val_server_timestamp = source.ReadInt64();
          instance.server_timestamp = _val_server_timestamp;
        break;
        default:
          if (instance == null)
          {
            instance = new CallResponse();
            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
          }
          source.SkipField(); break;
      }
      if (instance == null)
      {
        instance = new CallResponse();
        global::ProtoBuf.ProtoReader.NoteObject(instance, source);
      }
      return instance;
    }
    /// <summary>
    /// Writes the wrapper's four fields in number order: the query and the response as nested
    /// messages, callTimestamp as a varint and env as a UTF-8 string.
    /// </summary>
    private static void Write(KinesisCallWrapper value, global::ProtoBuf.ProtoWriter dest)
    {
      if (value.GetType() != typeof(KinesisCallWrapper)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(KinesisCallWrapper), value.GetType());
      CallQuery _loc_callQuery;
      // Either nested message may be null and is then left out, so a wrapper can carry a query, a
      // response, both or neither.
      if ((_loc_callQuery = value.callQuery) != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken _token_callQuery = global::ProtoBuf.ProtoWriter.StartSubItem(_loc_callQuery, dest);
        Write(_loc_callQuery, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(_token_callQuery, dest);
      }
      CallResponse _loc_callResponse;
      if ((_loc_callResponse = value.callResponse) != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken _token_callResponse = global::ProtoBuf.ProtoWriter.StartSubItem(_loc_callResponse, dest);
        Write(_loc_callResponse, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(_token_callResponse, dest);
      }
      long _val_callTimestamp;
      // Zero is the skip value for the timestamp, as with server_timestamp.
      if ((_val_callTimestamp = value.callTimestamp) != 0L)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(_val_callTimestamp, dest);
      }
      string _val_env;
      // Only null is skipped; an empty env string is still written as field 4 with length zero.
      if ((_val_env = value.env) != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(_val_env, dest);
      }

    }
  }
