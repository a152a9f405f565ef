/*
 * Carries one required territory id under tag 1 of a protobuf-net message, written even when it is
 * 0, and prints it as "territory_id: " followed by the number.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOSetTroopArmy {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="territory_id")]
    public  long territory_id;
    
    public CAOSetTroopArmy() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "territory_id:";
      proto_string += " " + territory_id;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
