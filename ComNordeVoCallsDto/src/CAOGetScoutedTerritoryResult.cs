/*
 * Carries a list of scouting results on repeated tag 1 of a protobuf-net message and prints each
 * result on its own line between brackets.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetScoutedTerritoryResult {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="scouted_territories_results")] 
    public List<ScoutedTerritoryResult> scouted_territories_results;
    
    public CAOGetScoutedTerritoryResult() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list is omitted from the text, while an empty one still yields the header and
      // closing bracket, so the two cases differ in the output.
      if(scouted_territories_results != null) {
                proto_string += "scouted_territories_results:[\n";
                foreach(var elt in scouted_territories_results) {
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
