/*
 * Pairs a required target count, tag 1, with a required troop type, tag 2. The second field is
 * named zombie_type but is declared as TroopType. ToString shows the count and then the enum name.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamCountZombieTypeKill
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;
  /// <summary>
  /// ToString appends the enum through Append(object), so an undefined numeric value prints as its
  /// number rather than a name.
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"zombie_type")]
  public TroopType zombie_type;

  public QuestParamCountZombieTypeKill() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("target: ");
    __sb.Append(target);
    __sb.Append("\n");
    __sb.Append("zombie_type: ");
    __sb.Append(zombie_type);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
