/*
 * Carries a chat object, a user id, a region name and a numeric chat id in one protobuf-net
 * message. The chat and user id are marked required, the region name and chat id are optional, and
 * ToString prints all four in tag order.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetLocalChat {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="chat")]
    public  FactionChat chat;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="user_id")]
    public  string user_id;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="name_region")]
    public  string name_region;

    /// <summary>
    /// Optional long: a chat id of 0 is treated as the default and left out of the stream.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="chat_id")]
    public  long chat_id;
    
    public CAOGetLocalChat() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "chat:";
      proto_string += " " + chat;
      proto_string += "\n";


      proto_string += "user_id:";
      proto_string += " " + user_id;
      proto_string += "\n";


      proto_string += "name_region:";
      proto_string += " " + name_region;
      proto_string += "\n";


      proto_string += "chat_id:";
      proto_string += " " + chat_id;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
