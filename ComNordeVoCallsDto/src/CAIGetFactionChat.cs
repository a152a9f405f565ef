/*
 * Carries one optional long, last_known_message_timestamp. A 0 is not written to the wire, but
 * ToString still prints it as "last_known_message_timestamp: 0".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetFactionChat
	{
			
		[ProtoMember(1, IsRequired = false, Name = "last_known_message_timestamp")]
		public long last_known_message_timestamp;
					
		public CAIGetFactionChat(){}
	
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
