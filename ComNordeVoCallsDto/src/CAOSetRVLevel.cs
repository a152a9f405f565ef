/*
 * Empty protobuf-net contract: serializing writes no fields, and ToString always yields "{\n}\n".
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOSetRVLevel {
  
    public CAOSetRVLevel() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
