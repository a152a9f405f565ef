/*
 * Requires description, a RecruitmentType enum and an int blason_id, and adds tag, name and
 * origin_code as optional strings. ToString prints all six in tag order.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIEditFaction
	{
			
		[ProtoMember(1, IsRequired = true, Name = "description")]
		public string description;
			
		[ProtoMember(2, IsRequired = true, Name = "recruitment_type")]
		public RecruitmentType recruitment_type;
			
		[ProtoMember(3, IsRequired = true, Name = "blason_id")]
		public int blason_id;
			
		/// <summary>
		/// Optional strings are omitted from the message when null, so only the first three members
		/// need values.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "tag")]
		public string tag;
			
		[ProtoMember(5, IsRequired = false, Name = "name")]
		public string name;
			
		[ProtoMember(6, IsRequired = false, Name = "origin_code")]
		public string origin_code;
					
		public CAIEditFaction(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "description:";
			str += " " + description;
			str += "\n";

			str += "recruitment_type:";
			// The enum prints as its member name, or as its number when the value is undefined.
			str += " " + recruitment_type;
			str += "\n";

			str += "blason_id:";
			str += " " + blason_id;
			str += "\n";

			str += "tag:";
			str += " " + tag;
			str += "\n";

			str += "name:";
			str += " " + name;
			str += "\n";

			str += "origin_code:";
			str += " " + origin_code;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
