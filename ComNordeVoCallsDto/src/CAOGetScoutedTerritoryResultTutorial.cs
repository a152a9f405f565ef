/*
 * Describes a single scouting outcome in one protobuf-net message. The territory id, result type
 * and earnings are required, while enemy and difficulty are optional. ToString prints all five on
 * labeled lines in tag order.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetScoutedTerritoryResultTutorial {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="territory_id")]
    public  long territory_id;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="type")]
    public  ScoutedResultType type;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="earnings")]
    public  Wallet earnings;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="enemy")]
    public  Enemy enemy;

    /// <summary>
    /// Optional int: a difficulty of 0 is the default and is not written, so a reader sees 0 either
    /// way.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name="difficulty")]
    public  int difficulty;
    
    public CAOGetScoutedTerritoryResultTutorial() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "territory_id:";
      proto_string += " " + territory_id;
      proto_string += "\n";


      // The type, earnings and enemy values are formatted by their own ToString; a null earnings
      // or enemy leaves the value empty after its label.
      proto_string += "type:";
      proto_string += " " + type;
      proto_string += "\n";


      proto_string += "earnings:";
      proto_string += " " + earnings;
      proto_string += "\n";


      proto_string += "enemy:";
      proto_string += " " + enemy;
      proto_string += "\n";


      proto_string += "difficulty:";
      proto_string += " " + difficulty;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
