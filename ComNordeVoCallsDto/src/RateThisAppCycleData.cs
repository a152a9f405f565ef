/*
 * Holds the state of a rate-this-app cycle: platform, app version string, two flags and a victory
 * counter. Every member is optional, so protobuf-net omits zero, false and null when writing. A
 * reader therefore sees those defaults whether a value was sent or not.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class RateThisAppCycleData
{
  [ProtoMember(1, IsRequired = false, Name = @"platform")]
  public Platform platform;
  /// <summary>
  /// A null app_version prints as "app_version: " with nothing after it, because StringBuilder
  /// appends nothing for null.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"app_version")]
  public string app_version;
  /// <summary>
  /// The flags print as "True" or "False" in ToString.
  /// </summary>
  [ProtoMember(3, IsRequired = false, Name = @"should_show_rate_this_app")]
  public bool should_show_rate_this_app;
  [ProtoMember(4, IsRequired = false, Name = @"is_in_later_mode")]
  public bool is_in_later_mode;
  /// <summary>
  /// Counts victories within the current cycle; a value of 0 is not sent on the wire, since the
  /// field is optional.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"victory_count_in_cycle")]
  public int victory_count_in_cycle;

  public RateThisAppCycleData() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("platform: ");
    __sb.Append(platform);
    __sb.Append("\n");
    __sb.Append("app_version: ");
    __sb.Append(app_version);
    __sb.Append("\n");
    __sb.Append("should_show_rate_this_app: ");
    __sb.Append(should_show_rate_this_app);
    __sb.Append("\n");
    __sb.Append("is_in_later_mode: ");
    __sb.Append(is_in_later_mode);
    __sb.Append("\n");
    __sb.Append("victory_count_in_cycle: ");
    __sb.Append(victory_count_in_cycle);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
