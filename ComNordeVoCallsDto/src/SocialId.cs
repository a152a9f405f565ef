/*
 * Identifies an account through a required string value and a required SocialIdType. ToString
 * prints the value and then the enum name.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class SocialId
{
  [ProtoMember(1, IsRequired = true, Name = @"value")]
  public string value;
  [ProtoMember(2, IsRequired = true, Name = @"type")]
  public SocialIdType type;

  public SocialId() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("value: ");
    __sb.Append(value);
    __sb.Append("\n");
    __sb.Append("type: ");
    __sb.Append(type);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
