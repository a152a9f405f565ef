/*
 * Fullest sector view, built in layers. It wraps SectorMidDetails, which in turn wraps Sector. On
 * top of that it adds the factions ranked directly above and below, a list of faction members on
 * the sector, and a leaderboard of factions. Only mid_data is required.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SectorFullDetails
{
  [ProtoMember(1, IsRequired = true, Name = @"mid_data")]
  public SectorMidDetails mid_data;
  /// <summary>
  /// Either neighbour may be null; ToString then prints the label with no value.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"faction_above")]
  public FactionOnSector faction_above;
  [ProtoMember(3, IsRequired = false, Name = @"faction_under")]
  public FactionOnSector faction_under;
  /// <summary>
  /// Each list is printed only when it is non-null. An empty list still shows its label and
  /// brackets, and each element's ToString text follows a single leading space.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"faction_members")]
  public List<UserOnSector> faction_members;
  [ProtoMember(5, IsRequired = false, Name = @"leaderboard")]
  public List<FactionOnSector> leaderboard;

  public SectorFullDetails() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("mid_data: ");
    __sb.Append(mid_data);
    __sb.Append("\n");
    __sb.Append("faction_above: ");
    __sb.Append(faction_above);
    __sb.Append("\n");
    __sb.Append("faction_under: ");
    __sb.Append(faction_under);
    __sb.Append("\n");
    if (faction_members != null) {
      __sb.Append("faction_members:[\n");
      foreach (UserOnSector item in faction_members) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    if (leaderboard != null) {
      __sb.Append("leaderboard:[\n");
      foreach (FactionOnSector item in leaderboard) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
