/*
 * Groups the user's linear tutorial state with the list of completed tutorial ids, both optional
 * for protobuf-net. ToString prints the linear part as one labeled line. It prints the ids as a
 * bracketed block, one enum name per line, and leaves that block out when the list is null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTutorialData
    {

        [ProtoMember(1, IsRequired = false, Name = @"linear")]
        public UserTutorialDataLinear linear;

        [ProtoMember(2, IsRequired = false, Name = @"completed_tutorials")]
        public List<TutorialId> completed_tutorials;

        public override string ToString()
        {
            string o =  "{\n";
            o += "linear:" + " " + this.linear;
            o += "\n";
            if(completed_tutorials != null)
            {
                o +=  "completed_tutorials:[\n";
                foreach(TutorialId o1 in completed_tutorials)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o +=  "}\n";
            return o;
        }
    }
}
