/*
 * Light view of a sector: a required 64-bit id and prestige points, plus optional faction data and
 * upcoming prestige. SectorMidDetails embeds it as light_data.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class Sector
{
  [ProtoMember(1, IsRequired = true, Name = @"sector_id")]
  public long sector_id;
  /// <summary>
  /// Optional; when it is null, ToString prints "faction_data: " with nothing after it.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"faction_data")]
  public FactionLightData faction_data;
  [ProtoMember(3, IsRequired = true, Name = @"prestige_points")]
  public int prestige_points;
  /// <summary>
  /// Optional, so a value of 0 is left out on write and reads back as 0.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"upcoming_prestige_points")]
  public int upcoming_prestige_points;

  public Sector() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("sector_id: ");
    __sb.Append(sector_id);
    __sb.Append("\n");
    __sb.Append("faction_data: ");
    __sb.Append(faction_data);
    __sb.Append("\n");
    __sb.Append("prestige_points: ");
    __sb.Append(prestige_points);
    __sb.Append("\n");
    __sb.Append("upcoming_prestige_points: ");
    __sb.Append(upcoming_prestige_points);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
