/*
 * Carries one required int under tag 1 of a protobuf-net message, written even when it is 0, and
 * prints it as "jetlag: " followed by the number.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOInitRvLocation {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="jetlag")]
    public  int jetlag;
    
    public CAOInitRvLocation() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "jetlag:";
      proto_string += " " + jetlag;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
