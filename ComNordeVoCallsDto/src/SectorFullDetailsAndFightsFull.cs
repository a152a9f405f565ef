/*
 * Bundles a full sector view, SectorFullDetails, with an optional list of FactionFightFull
 * records. Its partner SectorMidDetailsAndFightsLight pairs the mid view with light fight records
 * instead.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SectorFullDetailsAndFightsFull
{
  [ProtoMember(1, IsRequired = true, Name = @"sector")]
  public SectorFullDetails sector;
  /// <summary>
  /// A null history prints nothing in ToString; otherwise each fight's ToString follows a leading
  /// space, one per element.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"fights_history")]
  public List<FactionFightFull> fights_history;

  public SectorFullDetailsAndFightsFull() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("sector: ");
    __sb.Append(sector);
    __sb.Append("\n");
    if (fights_history != null) {
      __sb.Append("fights_history:[\n");
      foreach (FactionFightFull item in fights_history) {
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
