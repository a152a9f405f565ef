/*
 * Holds a single required target integer, tag 1, for protobuf-net; ToString prints "target: N"
 * between braces, one item per line.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamUpgradeRank
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;

  public QuestParamUpgradeRank() {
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
