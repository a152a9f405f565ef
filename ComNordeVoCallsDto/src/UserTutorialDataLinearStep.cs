/*
 * Pairs a linear tutorial step type with its completion flag, both required protobuf-net fields.
 * ToString prints them as two labeled lines in braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTutorialDataLinearStep
    {

        [ProtoMember(1, IsRequired = true, Name = @"is_complete")]
        public bool is_complete;

        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public TutorialsLinearStepType type;

        public override string ToString()
        {
            string o =  "{\n";
            o += "is_complete:" + " " + this.is_complete;
            o += "\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
