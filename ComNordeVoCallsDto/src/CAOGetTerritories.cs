/*
 * Carries a list of territories on repeated tag 1 of a protobuf-net message and prints each one on
 * its own line between brackets.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetTerritories {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="territories")] 
    public List<Territory> territories;
    
    public CAOGetTerritories() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list leaves only the braces in the output, while an empty list still prints the
      // bracket lines.
      if(territories != null) {
                proto_string += "territories:[\n";
                foreach(var elt in territories) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
