/*
 * Wraps the full details and fights of one sector under optional tag 1 in a protobuf-net message.
 * ToString prints it on one labeled line, empty when null.
 */
using scg = global::System.Collections.Generic;
namespace Com.NordeVo.Calls.Dto {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
  public class CAOGetSectorDetails {
  
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="sector")]
    public  SectorFullDetailsAndFightsFull sector;
    
    public CAOGetSectorDetails() {}
    
    public override string ToString() {
      string proto_string = "{\n";

      proto_string += "sector:";
      proto_string += " " + sector;
      proto_string += "\n";


      proto_string += "}\n";
      return proto_string;
    }
  }

  #endregion
  
}
