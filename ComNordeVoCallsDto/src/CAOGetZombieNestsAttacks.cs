/*
 * Carries a list of attacks and a list of nest updates as repeated protobuf-net members on tags 1
 * and 2. ToString prints each non-null list as a bracketed block, attacks before updates.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetZombieNestsAttacks {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="attacks")] 
    public List<ZombieAttack> attacks;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="update")] 
    public List<ZombieNestOut> update;
    
    public CAOGetZombieNestsAttacks() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      if(attacks != null) {
                proto_string += "attacks:[\n";
                foreach(var elt in attacks) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      // The update block is checked separately from attacks, so a message with only updates prints
      // just "update:[" and its entries.
      if(update != null) {
                proto_string += "update:[\n";
                foreach(var elt in update) {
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
