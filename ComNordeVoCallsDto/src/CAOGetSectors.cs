/*
 * Carries a list of sectors on repeated tag 1 of a protobuf-net message and prints each sector on
 * its own line.
 */
using System.Collections.Generic;
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetSectors {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="sectors")] 
    public List<Sector> sectors;
    
    public CAOGetSectors() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      // Skipped entirely when null; an empty list prints "sectors:[" then "]".
      if(sectors != null) {
                proto_string += "sectors:[\n";
                foreach(var elt in sectors) {
                    proto_string += " " + elt.ToString();
                    proto_string += "\n";
                }
                proto_string += "]\n";

      }

      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
