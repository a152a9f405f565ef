/*
 * Carries an event count and an end timestamp as a two-field protobuf-net message, with a ToString
 * that prints both as labeled lines.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetEvents {
  
    /// <summary>
    /// Marked required, so protobuf-net writes this count even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="events_count")]
    public  int events_count;

    /// <summary>
    /// Optional long: a value of 0 is the default and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="event_end_date_timestamp")]
    public  long event_end_date_timestamp;
    
    public CAOGetEvents() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "events_count:";
      proto_string += " " + events_count;
      proto_string += "\n";


      proto_string += "event_end_date_timestamp:";
      proto_string += " " + event_end_date_timestamp;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
