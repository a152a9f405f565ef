/*
 * Protobuf-net message with an optional start time and a required index, viewed flag and seconds
 * count, rendered one per line by ToString.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class UserDataLevel
    {
        /// <summary>
        /// start_time is the only optional field, so 0 is usually not written and reads back as 0;
        /// the other three are always written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"start_time")]
        public long start_time;
        [ProtoMember(2, IsRequired = true, Name = @"index")]
        public int index;
        [ProtoMember(3, IsRequired = true, Name = @"viewed")]
        public bool viewed;
        /// <summary>
        /// time_sec is an int count of seconds, printed raw.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"time_sec")]
        public int time_sec;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "start_time" + ":";
            result = result + " " + start_time;
            result = result + "\n";
            result = result + "index" + ":";
            result = result + " " + index;
            result = result + "\n";
            result = result + "viewed" + ":";
            result = result + " " + viewed;
            result = result + "\n";
            result = result + "time_sec" + ":";
            result = result + " " + time_sec;
            result = result + "\n";
            result = result + "}\n";
            return result;
        }
    }
}
