/*
 * Holds one required integer, target, under protobuf tag 1; ToString prints it as a braced block
 * with a single line, for example "target: 4".
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamCountScout
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;

  public QuestParamCountScout() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("target: ");
    __sb.Append(target);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
