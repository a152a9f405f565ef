/*
 * Holds one named analytics value as a protobuf-net message. Only name is required; the string,
 * bool, int and long slots are optional, so only slots holding non-default values go on the wire.
 * ToString prints every slot regardless.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class AnalyticsParam
	{
			
		[ProtoMember(1, IsRequired = true, Name = "name")]
		public string name;
			
		/// <summary>
		/// A null, false or 0 slot is not serialized, so a receiver gets the same default whether
		/// the slot was unset or set to that value.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "value_string")]
		public string value_string;
			
		[ProtoMember(3, IsRequired = false, Name = "value_bool")]
		public bool value_bool;
			
		[ProtoMember(4, IsRequired = false, Name = "value_int")]
		public int value_int;
			
		[ProtoMember(5, IsRequired = false, Name = "value_long")]
		public long value_long;
					
		public AnalyticsParam(){}
	
		public override string ToString()
		{
			string str = "{\n";

			str += "name:";
			str += " " + name;
			str += "\n";

			str += "value_string:";
			// Concatenating a null string adds nothing, which gives "value_string: ".
			str += " " + value_string;
			str += "\n";

			str += "value_bool:";
			str += " " + value_bool;
			str += "\n";

			str += "value_int:";
			str += " " + value_int;
			str += "\n";

			str += "value_long:";
			str += " " + value_long;
			str += "\n";

			str += "}\n";

			return str;			
		}	
    }
}
