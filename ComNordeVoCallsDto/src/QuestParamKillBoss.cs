/*
 * Carries two required integers for protobuf-net: target at tag 1 and boss_index at tag 2. Both
 * are written even when zero. ToString lists them in that order, one "name: value" line each.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamKillBoss
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;
  [ProtoMember(2, IsRequired = true, Name = @"boss_index")]
  public int boss_index;

  public QuestParamKillBoss() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("target: ");
    __sb.Append(target);
    __sb.Append("\n");
    __sb.Append("boss_index: ");
    __sb.Append(boss_index);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
