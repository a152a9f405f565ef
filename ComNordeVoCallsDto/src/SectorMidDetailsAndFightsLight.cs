/*
 * Pairs a required SectorMidDetails with an optional list of FactionFightLight entries, the
 * lighter match to SectorFullDetailsAndFightsFull.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SectorMidDetailsAndFightsLight
{
  [ProtoMember(1, IsRequired = true, Name = @"sector")]
  public SectorMidDetails sector;
  /// <summary>
  /// ToString omits the block entirely when this is null, and lists one element per entry
  /// otherwise.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"fights_history")]
  public List<FactionFightLight> fights_history;

  public SectorMidDetailsAndFightsLight() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("sector: ");
    __sb.Append(sector);
    __sb.Append("\n");
    if (fights_history != null) {
      __sb.Append("fights_history:[\n");
      foreach (FactionFightLight item in fights_history) {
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
