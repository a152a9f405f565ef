/*
 * Returns a user id, that user's own faction and a list of other factions in one protobuf-net
 * message. ToString prints the id, then the faction, then the list entries one per line.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetFactions {
  
    /// <summary>
    /// Required, so protobuf-net writes this tag even when the string is empty.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="user_id")]
    public  string user_id;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="my_faction")]
    public  Faction my_faction;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="factions")] 
    public List<Faction> factions;
    
    public CAOGetFactions() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "user_id:";
      proto_string += " " + user_id;
      proto_string += "\n";


      proto_string += "my_faction:";
      proto_string += " " + my_faction;
      proto_string += "\n";


      // The list block is skipped when factions is null, so the output then ends right after the
      // my_faction line.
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
