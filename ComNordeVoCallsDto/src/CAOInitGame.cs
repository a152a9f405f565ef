/*
 * Carries the server's UTC time, a list of social ids and a user backup in one protobuf-net
 * message. Only the time is required. ToString prints the time, then the social id block when the
 * list is non-null, then the backup.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOInitGame {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="utc_server_time")]
    public  long utc_server_time;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="socialIds")] 
    public List<SocialId> socialIds;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="backup")]
    public  UserBackup backup;
    
    public CAOInitGame() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "utc_server_time:";
      proto_string += " " + utc_server_time;
      proto_string += "\n";


      // A null socialIds list removes its block, so the backup line follows the time line
      // directly.
      if(socialIds != null) {
                proto_string += "socialIds:[\n";
                foreach(var elt in socialIds) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      proto_string += "backup:";
      proto_string += " " + backup;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
