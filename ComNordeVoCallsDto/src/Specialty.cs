/*
 * Pairs a required SpecialtyType with a required integer value; both are written even at zero.
 * ToString prints type first, then value.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class Specialty
{
  [ProtoMember(1, IsRequired = true, Name = @"type")]
  public SpecialtyType type;
  [ProtoMember(2, IsRequired = true, Name = @"value")]
  public int value;

  public Specialty() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("type: ");
    __sb.Append(type);
    __sb.Append("\n");
    __sb.Append("value: ");
    __sb.Append(value);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
