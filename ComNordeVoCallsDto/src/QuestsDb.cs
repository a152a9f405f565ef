/*
 * Top-level quest container: a required version integer plus two optional lists of QuestsList, one
 * for daily quests and one for survival quests. Each QuestsList in turn holds Quest entries, so
 * the data nests in three levels. ToString walks both lists and calls each element's own ToString.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestsDb
{
  [ProtoMember(1, IsRequired = true, Name = @"version")]
  public int version;
  [ProtoMember(2, IsRequired = false, Name = @"daily_quests")]
  public List<QuestsList> daily_quests;
  [ProtoMember(3, IsRequired = false, Name = @"survival_quests")]
  public List<QuestsList> survival_quests;

  public QuestsDb() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("version: ");
    __sb.Append(version);
    __sb.Append("\n");
    // A null list prints nothing at all, not even its label. An empty list prints "daily_quests:["
    // followed by "]". Each element gets one leading space, but only its first line is indented,
    // because the nested text is itself multi-line.
    if (daily_quests != null) {
      __sb.Append("daily_quests:[\n");
      foreach (QuestsList item in daily_quests) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    if (survival_quests != null) {
      __sb.Append("survival_quests:[\n");
      foreach (QuestsList item in survival_quests) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
