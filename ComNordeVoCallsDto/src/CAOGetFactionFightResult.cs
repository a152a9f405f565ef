/*
 * Wraps one fight result under optional tag 1. When the field is null protobuf-net writes nothing
 * for it, and ToString shows "fight_result: " with no value after the label.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetFactionFightResult {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="fight_result")]
    public  FactionFightFull fight_result;
    
    public CAOGetFactionFightResult() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "fight_result:";
      proto_string += " " + fight_result;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
