/*
 * Forms a top-level analytics batch: a required env string plus an optional list of
 * AnalyticsEvent. ToString nests each event's own multi-line text.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class AnalyticsPayload
	{
			
		[ProtoMember(1, IsRequired = true, Name = "env")]
		public string env;
			
		[ProtoMember(2, IsRequired = false, Name = "events")]
		public List<AnalyticsEvent> events;
					
		public AnalyticsPayload(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "env:";
			str += " " + env;
			str += "\n";

			if(events != null)
			{
				str += "events:[\n";
				foreach(AnalyticsEvent val in events)
				{
					// Each event's text already ends in "}\n" and one more "\n" follows it, so a
					// blank line separates events.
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
