/*
 * Holds a batch of game data tables plus a list of version entries as one protobuf-net message,
 * and renders it as a readable text dump. Each member is written under its numeric tag, so the
 * tags and not the field names decide the wire layout: the list sits on tag 1 and the tables on
 * tags 500 to 514. ToString walks the members in declaration order and puts one labeled line per
 * table after the version block.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  /// <summary>
  /// ProtoContract marks the class for protobuf-net, which reads and writes only the members that
  /// carry ProtoMember attributes.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetDbs {
  
    /// <summary>
    /// Optional members left null are not written, so a receiver can get any subset of the tables.
    /// Changing a tag number breaks compatibility with data already encoded under the old number.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="versions")] 
    public List<DbVersion> versions;

    [global::ProtoBuf.ProtoMemberAttribute(500, IsRequired = false, Name="db_text_default")]
    public  LocalizationSet db_text_default;

    [global::ProtoBuf.ProtoMemberAttribute(501, IsRequired = false, Name="db_hq")]
    public  HqDb db_hq;

    [global::ProtoBuf.ProtoMemberAttribute(502, IsRequired = false, Name="db_shop")]
    public  ShopDb db_shop;

    [global::ProtoBuf.ProtoMemberAttribute(503, IsRequired = false, Name="db_user")]
    public  UserBackup db_user;

    [global::ProtoBuf.ProtoMemberAttribute(504, IsRequired = false, Name="db_troop")]
    public  TroopDb db_troop;

    [global::ProtoBuf.ProtoMemberAttribute(505, IsRequired = false, Name="db_building")]
    public  BuildingDb db_building;

    [global::ProtoBuf.ProtoMemberAttribute(506, IsRequired = false, Name="db_conversion")]
    public  ConversionDb db_conversion;

    [global::ProtoBuf.ProtoMemberAttribute(507, IsRequired = false, Name="db_game_settings")]
    public  GameSettingsDb db_game_settings;

    [global::ProtoBuf.ProtoMemberAttribute(508, IsRequired = false, Name="db_xp_levels")]
    public  XpDb db_xp_levels;

    [global::ProtoBuf.ProtoMemberAttribute(509, IsRequired = false, Name="db_leaderboard")]
    public  LeaderboardDb db_leaderboard;

    [global::ProtoBuf.ProtoMemberAttribute(510, IsRequired = false, Name="db_quests")]
    public  QuestsDb db_quests;

    [global::ProtoBuf.ProtoMemberAttribute(511, IsRequired = false, Name="db_gameplay_settings")]
    public  GameplaySettingsDb db_gameplay_settings;

    [global::ProtoBuf.ProtoMemberAttribute(512, IsRequired = false, Name="db_faction")]
    public  FactionDb db_faction;

    [global::ProtoBuf.ProtoMemberAttribute(513, IsRequired = false, Name="db_tutorials")]
    public  TutorialsDb db_tutorials;

    [global::ProtoBuf.ProtoMemberAttribute(514, IsRequired = false, Name="db_notifications")]
    public  NotificationsDb db_notifications;
    
    /// <summary>
    /// This parameterless constructor is what lets protobuf-net create an instance before it fills
    /// the fields while decoding.
    /// </summary>
    public CAOGetDbs() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // A null list is left out of the text completely, while an empty list still prints its
      // header and closing bracket, giving "versions:[\n]\n".
      if(versions != null) {
                proto_string += "versions:[\n";
                foreach(var elt in versions) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      // Concatenating a null table adds only the leading space, so an absent table shows as
      // "db_text_default: " with nothing after the colon.
      proto_string += "db_text_default:";
      proto_string += " " + db_text_default;
      proto_string += "\n";


      proto_string += "db_hq:";
      proto_string += " " + db_hq;
      proto_string += "\n";


      proto_string += "db_shop:";
      proto_string += " " + db_shop;
      proto_string += "\n";


      proto_string += "db_user:";
      proto_string += " " + db_user;
      proto_string += "\n";


      proto_string += "db_troop:";
      proto_string += " " + db_troop;
      proto_string += "\n";


      proto_string += "db_building:";
      proto_string += " " + db_building;
      proto_string += "\n";


      proto_string += "db_conversion:";
      proto_string += " " + db_conversion;
      proto_string += "\n";


      proto_string += "db_game_settings:";
      proto_string += " " + db_game_settings;
      proto_string += "\n";


      proto_string += "db_xp_levels:";
      proto_string += " " + db_xp_levels;
      proto_string += "\n";


      proto_string += "db_leaderboard:";
      proto_string += " " + db_leaderboard;
      proto_string += "\n";


      proto_string += "db_quests:";
      proto_string += " " + db_quests;
      proto_string += "\n";


      proto_string += "db_gameplay_settings:";
      proto_string += " " + db_gameplay_settings;
      proto_string += "\n";


      proto_string += "db_faction:";
      proto_string += " " + db_faction;
      proto_string += "\n";


      proto_string += "db_tutorials:";
      proto_string += " " + db_tutorials;
      proto_string += "\n";


      proto_string += "db_notifications:";
      proto_string += " " + db_notifications;
      proto_string += "\n";


      // The result starts with "{\n" and ends with "}\n", with one label per line in between.
      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
