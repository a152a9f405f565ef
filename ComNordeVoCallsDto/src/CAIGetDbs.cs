/*
 * Holds an optional list of DbVersion. ToString prints the "versions:[ ... ]" block only when the
 * list is non-null, with each entry's own ToString text.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class CAIGetDbs
	{
			
		[ProtoMember(1, IsRequired = false, Name = "versions")]
		public List<DbVersion> versions;
					
		public CAIGetDbs(){}
	
		public override string ToString()
		{
			string str = "{\n";

			if(versions != null)
			{
				str += "versions:[\n";
				foreach(DbVersion val in versions)
				{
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
