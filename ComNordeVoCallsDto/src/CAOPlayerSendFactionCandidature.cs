/*
 * Wraps the caller's faction under optional tag 1 of a protobuf-net message. When it is null
 * nothing is written for it, and ToString prints "my_faction: " with an empty value.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOPlayerSendFactionCandidature {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="my_faction")]
    public  Faction my_faction;
    
    public CAOPlayerSendFactionCandidature() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "my_faction:";
      proto_string += " " + my_faction;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
