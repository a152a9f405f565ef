/*
 * Describes one scouted territory. It has a required 64-bit territory_id, and optionally a
 * distance, a list of integers grouped under attack range, and a check flag. ToString prints
 * fields in declaration order, so the list block sits between the distance line and the flag line.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class ScoutedTerritory
{
  [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
  public long territory_id;
  [ProtoMember(2, IsRequired = false, Name = @"distance_to_nearest_building")]
  public int distance_to_nearest_building;
  /// <summary>
  /// In ToString, a null list is skipped entirely. A list of 2 and 5 prints
  /// "territories_by_attack_range:[", then " 2", " 5" and "]" on separate lines.
  /// </summary>
  [ProtoMember(3, IsRequired = false, Name = @"territories_by_attack_range")]
  public List<int> territories_by_attack_range;
  /// <summary>
  /// Optional, so a false value is omitted when written and reads back as false.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"should_check_territory_state")]
  public bool should_check_territory_state;

  public ScoutedTerritory() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("territory_id: ");
    __sb.Append(territory_id);
    __sb.Append("\n");
    __sb.Append("distance_to_nearest_building: ");
    __sb.Append(distance_to_nearest_building);
    __sb.Append("\n");
    if (territories_by_attack_range != null) {
      __sb.Append("territories_by_attack_range:[\n");
      foreach (int item in territories_by_attack_range) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    __sb.Append("should_check_territory_state: ");
    __sb.Append(should_check_territory_state);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
