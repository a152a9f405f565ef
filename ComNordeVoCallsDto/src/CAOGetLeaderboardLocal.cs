/*
 * Pairs a country leaderboard and a region leaderboard with the names of that country and region,
 * all four as required protobuf-net members on tags 1 to 4. ToString prints them in tag order, one
 * labeled line each.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetLeaderboardLocal {
  
    /// <summary>
    /// Every member here is marked required. The tag numbers, not the field names, identify the
    /// values on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="leaderboard_country")]
    public  Leaderboard leaderboard_country;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="leaderboard_region")]
    public  Leaderboard leaderboard_region;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="name_country")]
    public  string name_country;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name="name_region")]
    public  string name_region;
    
    public CAOGetLeaderboardLocal() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "leaderboard_country:";
      proto_string += " " + leaderboard_country;
      proto_string += "\n";


      proto_string += "leaderboard_region:";
      proto_string += " " + leaderboard_region;
      proto_string += "\n";


      // A null name prints as an empty value after "name_country:" rather than throwing.
      proto_string += "name_country:";
      proto_string += " " + name_country;
      proto_string += "\n";


      proto_string += "name_region:";
      proto_string += " " + name_region;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
