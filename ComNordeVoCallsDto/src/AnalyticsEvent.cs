/*
 * Describes one analytics event as a protobuf-net message: a required enum type, an optional
 * timestamp and an optional list of AnalyticsParam. ToString nests each parameter's own multi-line
 * text inside an "event_parameters:[ ... ]" block.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class AnalyticsEvent
	{
			
		[ProtoMember(1, IsRequired = true, Name = "type")]
		public AnalyticsEventType type;
			
		/// <summary>
		/// Optional, so protobuf-net leaves a value of 0 off the wire.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "date_timestamp")]
		public long date_timestamp;
			
		[ProtoMember(3, IsRequired = false, Name = "event_parameters")]
		public List<AnalyticsParam> event_parameters;
					
		public AnalyticsEvent(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "type:";
			str += " " + type;
			str += "\n";

			str += "date_timestamp:";
			str += " " + date_timestamp;
			str += "\n";

			// A null list prints nothing, while an empty list still prints
			// "event_parameters:[\n]\n".
			if(event_parameters != null)
			{
				str += "event_parameters:[\n";
				foreach(AnalyticsParam val in event_parameters)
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
