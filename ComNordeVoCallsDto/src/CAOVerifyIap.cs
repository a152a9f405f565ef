/*
 * Carries a list of order id strings and a list of status entries as repeated protobuf-net members
 * on tags 1 and 2. The two lists are separate fields, and ToString prints each non-null one as its
 * own bracketed block, order ids first.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOVerifyIap {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="order_ids")] 
    public List<string> order_ids;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="status")] 
    public List<IapStatus> status;
    
    public CAOVerifyIap() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      if(order_ids != null) {
                proto_string += "order_ids:[\n";
                // For the string list, elt.ToString() returns the string itself, so each order id
                // appears unchanged after a single space.
                foreach(var elt in order_ids) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      if(status != null) {
                proto_string += "status:[\n";
                foreach(var elt in status) {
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
