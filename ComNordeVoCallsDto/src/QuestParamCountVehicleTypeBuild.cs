/*
 * Pairs a required integer target, tag 1, with a required VehicleType, tag 2, for protobuf-net.
 * Both value fields go on the wire even at their zero values. ToString prints them in tag order,
 * with the enum shown by its member name.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class QuestParamCountVehicleTypeBuild
{
  [ProtoMember(1, IsRequired = true, Name = @"target")]
  public int target;
  /// <summary>
  /// Tag 2 is fixed; renumbering it would stop existing encoded data from mapping onto this field.
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"vehicle_type")]
  public VehicleType vehicle_type;

  public QuestParamCountVehicleTypeBuild() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("target: ");
    __sb.Append(target);
    __sb.Append("\n");
    __sb.Append("vehicle_type: ");
    __sb.Append(vehicle_type);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
