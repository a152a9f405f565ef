/*
 * Wraps one required nested SocialId. ToString embeds that object's own multi-line text after
 * "socialId: ".
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetBackup
	{
			
		[ProtoMember(1, IsRequired = true, Name = "socialId")]
		public SocialId socialId;
					
		public CAIGetBackup(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "socialId:";
			str += " " + socialId;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
