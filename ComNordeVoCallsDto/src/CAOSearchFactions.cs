/*
 * Carries a list of faction search results on repeated tag 1 of a protobuf-net message and prints
 * each result on its own line.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOSearchFactions {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="factions")] 
    public List<SearchFactionsResult> factions;
    
    public CAOSearchFactions() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list gives just "{\n}\n"; an empty one adds "factions:[" and "]".
      if(factions != null) {
                proto_string += "factions:[\n";
                foreach(var elt in factions) {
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
