/*
 * One task: a required type, earnings Wallet and string id, plus an optional duration in seconds,
 * a danger index, an army and influence points. Tags skip 3, and id takes tag 7 though it is
 * declared after army. protobuf-net matches fields by tag, so these numbers must stay fixed for
 * encoded data to keep reading correctly.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class Task
{
  [ProtoMember(1, IsRequired = true, Name = @"type")]
  public TaskType type;
  [ProtoMember(2, IsRequired = true, Name = @"earnings")]
  public Wallet earnings;
  /// <summary>
  /// Optional; a 0 duration is omitted on write and reads back as 0.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"timed_duration_sec")]
  public int timed_duration_sec;
  [ProtoMember(5, IsRequired = false, Name = @"dangerosity_index")]
  public int dangerosity_index;
  /// <summary>
  /// When it is null, ToString prints "army: " with nothing after it.
  /// </summary>
  [ProtoMember(6, IsRequired = false, Name = @"army")]
  public TroopArmy army;
  /// <summary>
  /// ToString follows declaration order, so id prints after army even though its tag is 7.
  /// </summary>
  [ProtoMember(7, IsRequired = true, Name = @"id")]
  public string id;
  [ProtoMember(8, IsRequired = false, Name = @"influence_points")]
  public int influence_points;

  public Task() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("type: ");
    __sb.Append(type);
    __sb.Append("\n");
    __sb.Append("earnings: ");
    __sb.Append(earnings);
    __sb.Append("\n");
    __sb.Append("timed_duration_sec: ");
    __sb.Append(timed_duration_sec);
    __sb.Append("\n");
    __sb.Append("dangerosity_index: ");
    __sb.Append(dangerosity_index);
    __sb.Append("\n");
    __sb.Append("army: ");
    __sb.Append(army);
    __sb.Append("\n");
    __sb.Append("id: ");
    __sb.Append(id);
    __sb.Append("\n");
    __sb.Append("influence_points: ");
    __sb.Append(influence_points);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
