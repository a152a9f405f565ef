/*
 * No fields carry tags, so protobuf-net writes zero bytes, and the text form is the fixed "{\n}\n"
 * for every instance.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOSetFactionVehicle {
  
    public CAOSetFactionVehicle() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
