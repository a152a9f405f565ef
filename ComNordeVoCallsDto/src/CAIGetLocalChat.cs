/*
 * Carries one optional long, last_known_message_timestamp. A value of 0 is omitted from the
 * message, yet ToString still prints it.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetLocalChat
	{
			
		[ProtoMember(1, IsRequired = false, Name = "last_known_message_timestamp")]
		public long last_known_message_timestamp;
					
		public CAIGetLocalChat(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "last_known_message_timestamp:";
			str += " " + last_known_message_timestamp;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
