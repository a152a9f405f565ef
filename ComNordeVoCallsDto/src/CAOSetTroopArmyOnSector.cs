/*
 * Has no ProtoMember fields, so protobuf-net encodes it as an empty message and ToString returns
 * only the braces, one per line.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOSetTroopArmyOnSector {
  
    public CAOSetTroopArmyOnSector() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
