/*
 * Middle sector view: a required Sector as light_data, plus optional values for the caller's
 * faction. These are an id, the faction's standing, shield and attack timestamps, troops, and a
 * count of territories. SectorFullDetails wraps this class as mid_data. Optional zero values are
 * left out on write.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SectorMidDetails
{
  [ProtoMember(1, IsRequired = true, Name = @"light_data")]
  public Sector light_data;
  /// <summary>
  /// Declared as int, while Sector.sector_id is long.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"sector_id_for_my_faction")]
  public int sector_id_for_my_faction;
  [ProtoMember(3, IsRequired = false, Name = @"my_faction")]
  public FactionOnSector my_faction;
  /// <summary>
  /// Both timestamps are 64-bit and optional. A value of 0 is not written, so it is
  /// indistinguishable from absent.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"shield_end_timestamp")]
  public long shield_end_timestamp;
  [ProtoMember(5, IsRequired = false, Name = @"attack_date_timestamp")]
  public long attack_date_timestamp;
  /// <summary>
  /// Printed through TroopUnit's ToString; when it is null, only the label appears.
  /// </summary>
  [ProtoMember(6, IsRequired = false, Name = @"my_troops")]
  public TroopUnit my_troops;
  [ProtoMember(7, IsRequired = false, Name = @"my_territories_count")]
  public int my_territories_count;

  public SectorMidDetails() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("light_data: ");
    __sb.Append(light_data);
    __sb.Append("\n");
    __sb.Append("sector_id_for_my_faction: ");
    __sb.Append(sector_id_for_my_faction);
    __sb.Append("\n");
    __sb.Append("my_faction: ");
    __sb.Append(my_faction);
    __sb.Append("\n");
    __sb.Append("shield_end_timestamp: ");
    __sb.Append(shield_end_timestamp);
    __sb.Append("\n");
    __sb.Append("attack_date_timestamp: ");
    __sb.Append(attack_date_timestamp);
    __sb.Append("\n");
    __sb.Append("my_troops: ");
    __sb.Append(my_troops);
    __sb.Append("\n");
    __sb.Append("my_territories_count: ");
    __sb.Append(my_territories_count);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
