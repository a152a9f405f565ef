/*
 * Links a required SpecialtyType to a required Description. ToString inlines the Description's own
 * multi-line text after "desc: ".
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SpecialtyDef
{
  [ProtoMember(1, IsRequired = true, Name = @"type")]
  public SpecialtyType type;
  [ProtoMember(2, IsRequired = true, Name = @"desc")]
  public Description desc;

  public SpecialtyDef() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("type: ");
    __sb.Append(type);
    __sb.Append("\n");
    __sb.Append("desc: ");
    __sb.Append(desc);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
