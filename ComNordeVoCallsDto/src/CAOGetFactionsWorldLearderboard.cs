/*
 * Carries a list of faction-on-sector entries under repeated tag 1 of a protobuf-net message, and
 * prints them one per line between brackets.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetFactionsWorldLearderboard {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="leaderboardFactions")] 
    public List<FactionOnSector> leaderboardFactions;
    
    public CAOGetFactionsWorldLearderboard() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // With a null list the text is just "{\n}\n"; an empty list adds the "leaderboardFactions:["
      // and "]" lines.
      if(leaderboardFactions != null) {
                proto_string += "leaderboardFactions:[\n";
                foreach(var elt in leaderboardFactions) {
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
