/*
 * Carries an install id and a token as two required strings on tags 2 and 3 of a protobuf-net
 * message; no member uses tag 1. ToString prints both on labeled lines.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetToken {
  
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="install_id")]
    public  string install_id;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="token")]
    public  string token;
    
    public CAOGetToken() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "install_id:";
      proto_string += " " + install_id;
      proto_string += "\n";


      proto_string += "token:";
      proto_string += " " + token;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
