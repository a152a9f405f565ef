/*
 * Wraps a single faction chat object under tag 1 in a protobuf-net message; ToString prints it on
 * one labeled line and leaves the value empty when chat is null.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetFactionChat {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="chat")]
    public  FactionChat chat;
    
    public CAOGetFactionChat() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "chat:";
      proto_string += " " + chat;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
