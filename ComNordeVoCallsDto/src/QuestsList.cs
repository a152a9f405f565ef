/*
 * Wraps an optional list of Quest under tag 1. QuestsDb uses it as one group of quests. ToString
 * prints only the braces when the list is null, or a bracketed list with one element per line.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestsList
{
  [ProtoMember(1, IsRequired = false, Name = @"quests")]
  public List<Quest> quests;

  public QuestsList() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    if (quests != null) {
      __sb.Append("quests:[\n");
      foreach (Quest item in quests) {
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
