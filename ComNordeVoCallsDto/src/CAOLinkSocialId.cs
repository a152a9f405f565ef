/*
 * Declares a protobuf-net message with no members, so it encodes to zero bytes and prints as
 * "{\n}\n".
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOLinkSocialId {
  
    public CAOLinkSocialId() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
