/*
 * Carries two independent lists, sector summaries and light fight records, as repeated
 * protobuf-net members on tags 1 and 2. ToString prints each non-null list as its own bracketed
 * block, sectors first.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetMySectors {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="sectors")] 
    public List<SectorMidDetailsAndFightsLight> sectors;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="fights_history")] 
    public List<FactionFightLight> fights_history;
    
    public CAOGetMySectors() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // Each list is checked for null on its own, so either block can be missing while the other
      // still prints. Elements print through their own ToString.
      if(sectors != null) {
                proto_string += "sectors:[\n";
                foreach(var elt in sectors) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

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
