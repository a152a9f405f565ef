/*
 * Combines three required members (accept, faction_tag, uuid) with three optional strings:
 * faction_user_id, faction_user_name and faction_user_grade. ToString prints all six in tag order,
 * and a null string prints as an empty value.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIAnswerToFactionInvitation
	{
			
		[ProtoMember(1, IsRequired = true, Name = "accept")]
		public bool accept;
			
		[ProtoMember(2, IsRequired = true, Name = "faction_tag")]
		public string faction_tag;
			
		[ProtoMember(3, IsRequired = true, Name = "uuid")]
		public long uuid;
			
		/// <summary>
		/// Tags 4 to 6 are optional, so a null string is left out of the message. A sender may fill
		/// only the first three members.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "faction_user_id")]
		public string faction_user_id;
			
		[ProtoMember(5, IsRequired = false, Name = "faction_user_name")]
		public string faction_user_name;
			
		[ProtoMember(6, IsRequired = false, Name = "faction_user_grade")]
		public string faction_user_grade;
					
		public CAIAnswerToFactionInvitation(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "accept:";
			str += " " + accept;
			str += "\n";

			str += "faction_tag:";
			str += " " + faction_tag;
			str += "\n";

			str += "uuid:";
			str += " " + uuid;
			str += "\n";

			str += "faction_user_id:";
			str += " " + faction_user_id;
			str += "\n";

			str += "faction_user_name:";
			str += " " + faction_user_name;
			str += "\n";

			str += "faction_user_grade:";
			str += " " + faction_user_grade;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
