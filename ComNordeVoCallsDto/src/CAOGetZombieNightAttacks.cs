/*
 * Reports whether another attack is coming, the current attacks and two time values in one
 * protobuf-net message. Only has_next_attack is required; the list and both longs are optional, so
 * zero times are not written. ToString prints the flag, the attack block, then both times.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetZombieNightAttacks {
  
    /// <summary>
    /// Required bool, so false is still written to the stream. ToString prints it as "True" or
    /// "False".
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="has_next_attack")]
    public  bool has_next_attack;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="attacks")] 
    public List<ZombieAttack> attacks;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="next_attack_time")]
    public  long next_attack_time;

    /// <summary>
    /// A time of 0 looks the same to a reader as an unset value, because optional defaults are not
    /// serialized.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="next_imminent_time")]
    public  long next_imminent_time;
    
    public CAOGetZombieNightAttacks() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "has_next_attack:";
      proto_string += " " + has_next_attack;
      proto_string += "\n";


      if(attacks != null) {
                proto_string += "attacks:[\n";
                foreach(var elt in attacks) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      proto_string += "next_attack_time:";
      proto_string += " " + next_attack_time;
      proto_string += "\n";


      proto_string += "next_imminent_time:";
      proto_string += " " + next_imminent_time;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
