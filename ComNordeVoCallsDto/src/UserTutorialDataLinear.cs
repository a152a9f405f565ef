/*
 * Tracks linear tutorial progress through a completion flag, a sent flag, an optional current step
 * and a started flag. protobuf-net encodes these fields, and ToString prints them one per line.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTutorialDataLinear
    {

        [ProtoMember(1, IsRequired = true, Name = @"is_complete")]
        public bool is_complete;

        [ProtoMember(2, IsRequired = true, Name = @"completion_was_sent")]
        public bool completion_was_sent;

        [ProtoMember(3, IsRequired = false, Name = @"current_step")]
        public UserTutorialDataLinearStep current_step;

        /// <summary>
        /// This bool is optional, so protobuf-net may skip a false value. A reader that finds no
        /// field sees false, so absent and false cannot be told apart after reading.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"has_been_started")]
        public bool has_been_started;

        public override string ToString()
        {
            string o =  "{\n";
            o += "is_complete:" + " " + this.is_complete;
            o += "\n";
            o += "completion_was_sent:" + " " + this.completion_was_sent;
            o += "\n";
            o += "current_step:" + " " + this.current_step;
            o += "\n";
            o += "has_been_started:" + " " + this.has_been_started;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
