/*
 * Declares no ProtoMember fields, so protobuf-net writes nothing for it and ToString returns only
 * the opening and closing braces.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOReportLocalChatMessage {
  
    public CAOReportLocalChatMessage() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
