/*
 * Carries a territory id and a timer end value as two required longs on tags 1 and 2 of a
 * protobuf-net message, so both are written even when 0. ToString prints them in that order.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOStartEnemyTimer {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="territory_id")]
    public  long territory_id;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="end_timer_date")]
    public  long end_timer_date;
    
    public CAOStartEnemyTimer() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "territory_id:";
      proto_string += " " + territory_id;
      proto_string += "\n";


      proto_string += "end_timer_date:";
      proto_string += " " + end_timer_date;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
