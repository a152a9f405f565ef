/*
 * Carries a list of user info entries under repeated tag 1 of a protobuf-net message and prints
 * each entry on its own line.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetMyFactionMembers {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="members")] 
    public List<UserInfo> members;
    
    public CAOGetMyFactionMembers() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list leaves the printed text as just the braces, while an empty list still prints
      // the bracket lines.
      if(members != null) {
                proto_string += "members:[\n";
                foreach(var elt in members) {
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
