/*
 * Reports what scouting one territory produced: a required id, a result type and an earnings
 * Wallet, plus an optional Enemy, difficulty and influence points. Nested objects are printed
 * through their own ToString, so their multi-line text is inlined after the label.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class ScoutedTerritoryResult
{
  [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
  public long territory_id;
  [ProtoMember(2, IsRequired = true, Name = @"type")]
  public ScoutedResultType type;
  [ProtoMember(3, IsRequired = true, Name = @"earnings")]
  public Wallet earnings;
  /// <summary>
  /// Optional; when it is null, ToString prints "enemy: " with no value.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"enemy")]
  public Enemy enemy;
  /// <summary>
  /// Optional integers equal to 0 are not written, so 0 and absent read back the same.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"difficulty")]
  public int difficulty;
  [ProtoMember(6, IsRequired = false, Name = @"influence_points")]
  public int influence_points;

  public ScoutedTerritoryResult() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("territory_id: ");
    __sb.Append(territory_id);
    __sb.Append("\n");
    __sb.Append("type: ");
    __sb.Append(type);
    __sb.Append("\n");
    __sb.Append("earnings: ");
    __sb.Append(earnings);
    __sb.Append("\n");
    __sb.Append("enemy: ");
    __sb.Append(enemy);
    __sb.Append("\n");
    __sb.Append("difficulty: ");
    __sb.Append(difficulty);
    __sb.Append("\n");
    __sb.Append("influence_points: ");
    __sb.Append(influence_points);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
