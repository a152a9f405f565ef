/*
 * Wraps a single leaderboard under required tag 1 in a protobuf-net message and prints it on one
 * labeled line; a null leaderboard prints as an empty value after the label.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetLeaderboardWorld {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="leaderboard")]
    public  Leaderboard leaderboard;
    
    public CAOGetLeaderboardWorld() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "leaderboard:";
      proto_string += " " + leaderboard;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
