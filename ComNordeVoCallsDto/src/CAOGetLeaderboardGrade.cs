/*
 * Bundles a grade index, a leaderboard and a cut-off value in one protobuf-net message. ToString
 * prints all three in declaration order, one labeled line each.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetLeaderboardGrade {
  
    /// <summary>
    /// Required int, so a grade index of 0 is still written to the stream.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="grade_index")]
    public  int grade_index;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="leaderboard")]
    public  Leaderboard leaderboard;

    /// <summary>
    /// Optional long: when it is 0 protobuf-net omits it, and a reader gets 0 back.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="cut_off_date")]
    public  long cut_off_date;
    
    public CAOGetLeaderboardGrade() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "grade_index:";
      proto_string += " " + grade_index;
      proto_string += "\n";


      proto_string += "leaderboard:";
      proto_string += " " + leaderboard;
      proto_string += "\n";


      proto_string += "cut_off_date:";
      proto_string += " " + cut_off_date;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
