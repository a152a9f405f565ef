/*
 * Carries a list of fight records as a repeated protobuf-net member on tag 1, and prints each
 * entry on its own line inside brackets.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetFactionFightsHistory {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="fights_history")] 
    public List<FactionFightFull> fights_history;
    
    public CAOGetFactionFightsHistory() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list prints nothing at all, while an empty one still prints the "fights_history:["
      // and "]" lines.
      if(fights_history != null) {
                proto_string += "fights_history:[\n";
                foreach(var elt in fights_history) {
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
