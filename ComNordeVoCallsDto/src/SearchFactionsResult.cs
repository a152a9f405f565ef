/*
 * One faction entry in a search result. It holds nested FactionLightData, a name, a member cap and
 * current count, a recruitment type, an origin code, prestige points and a match flag. All eight
 * members are required, so the value-type ones go on the wire even at 0 or false.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SearchFactionsResult
{
  /// <summary>
  /// Printed through FactionLightData's own ToString, whose multi-line output follows the label
  /// directly.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"light_data")]
  public FactionLightData light_data;
  [ProtoMember(2, IsRequired = true, Name = @"name")]
  public string name;
  /// <summary>
  /// Stored separately from members_count at tag 7; this class does not check one against the
  /// other.
  /// </summary>
  [ProtoMember(3, IsRequired = true, Name = @"max_members_count")]
  public int max_members_count;
  [ProtoMember(4, IsRequired = true, Name = @"recruitment_type")]
  public RecruitmentType recruitment_type;
  /// <summary>
  /// A string; a null value prints as an empty label in ToString.
  /// </summary>
  [ProtoMember(5, IsRequired = true, Name = @"origin_code")]
  public string origin_code;
  [ProtoMember(6, IsRequired = true, Name = @"prestige_points")]
  public int prestige_points;
  [ProtoMember(7, IsRequired = true, Name = @"members_count")]
  public int members_count;
  /// <summary>
  /// ToString prints this as "True" or "False".
  /// </summary>
  [ProtoMember(8, IsRequired = true, Name = @"matching_territories")]
  public bool matching_territories;

  public SearchFactionsResult() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("light_data: ");
    __sb.Append(light_data);
    __sb.Append("\n");
    __sb.Append("name: ");
    __sb.Append(name);
    __sb.Append("\n");
    __sb.Append("max_members_count: ");
    __sb.Append(max_members_count);
    __sb.Append("\n");
    __sb.Append("recruitment_type: ");
    __sb.Append(recruitment_type);
    __sb.Append("\n");
    __sb.Append("origin_code: ");
    __sb.Append(origin_code);
    __sb.Append("\n");
    __sb.Append("prestige_points: ");
    __sb.Append(prestige_points);
    __sb.Append("\n");
    __sb.Append("members_count: ");
    __sb.Append(members_count);
    __sb.Append("\n");
    __sb.Append("matching_territories: ");
    __sb.Append(matching_territories);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
