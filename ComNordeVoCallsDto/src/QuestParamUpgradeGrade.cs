/*
 * Carries three required integers, target, grade_index and division_index, under tags 1 to 3.
 * protobuf-net writes every one of them even when it is 0. ToString prints them in tag order; for
 * example 2, 1, 0 gives "target: 2", "grade_index: 1", "division_index: 0".
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamUpgradeGrade
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;
  /// <summary>
  /// Both index fields are required, so a 0 here is still sent and can be told apart from an absent
  /// value.
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"grade_index")]
  public int grade_index;
  [ProtoMember(3, IsRequired = true, Name = @"division_index")]
  public int division_index;

  public QuestParamUpgradeGrade() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("target: ");
    __sb.Append(target);
    __sb.Append("\n");
    __sb.Append("grade_index: ");
    __sb.Append(grade_index);
    __sb.Append("\n");
    __sb.Append("division_index: ");
    __sb.Append(division_index);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
