/*
 * Returns a territory id, a task list and an expiry value in one protobuf-net message. The id and
 * expiry are required and are written even when 0, while the list is optional and repeated.
 * ToString prints the id, the tasks block, then the expiry.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetNewTasks {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="territory_id")]
    public  long territory_id;

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="tasks")] 
    public List<Task> tasks;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="expiration_time_sec")]
    public  int expiration_time_sec;
    
    public CAOGetNewTasks() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "territory_id:";
      proto_string += " " + territory_id;
      proto_string += "\n";


      // A null task list drops the whole block, so territory_id is followed directly by
      // expiration_time_sec in the text.
      if(tasks != null) {
                proto_string += "tasks:[\n";
                foreach(var elt in tasks) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      proto_string += "expiration_time_sec:";
      proto_string += " " + expiration_time_sec;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
