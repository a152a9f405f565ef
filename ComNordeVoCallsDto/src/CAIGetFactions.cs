/*
 * Carries an optional repeated string, faction_tag. ToString lists each tag on its own line, and
 * only when the list is non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetFactions
	{
			
		[ProtoMember(1, IsRequired = false, Name = "faction_tag")]
		public List<string> faction_tag;
					
		public CAIGetFactions(){}
	
		public override string ToString()
		{
			string str = "{\n";

			if(faction_tag != null)
			{
				str += "faction_tag:[\n";
				foreach(string val in faction_tag)
				{
					// ToString is called on each entry directly, so entries must be non-null.
					str += " " + val.ToString();
					str += "\n";
				}
				str += "]\n";
			}

			str += "}\n";

			return str;			
		}	
    }
}
