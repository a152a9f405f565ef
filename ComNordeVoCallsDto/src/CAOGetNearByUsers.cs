/*
 * Carries a list of user info entries on repeated tag 1 of a protobuf-net message. ToString prints
 * them one per line inside "near_by_users:[" and "]".
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetNearByUsers {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="near_by_users")] 
    public List<UserInfo> near_by_users;
    
    public CAOGetNearByUsers() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // When the list is null the block is skipped and the result is "{\n}\n".
      if(near_by_users != null) {
                proto_string += "near_by_users:[\n";
                foreach(var elt in near_by_users) {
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
