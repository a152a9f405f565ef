/*
 * Holds three numeric values that protobuf-net serializes under tags 1, 3 and 4, and prints them
 * one per line inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserInfluenceData 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="daily_ip_count")]
		public int daily_ip_count;

		/// <summary>
		/// No member uses tag 2. Each tag identifies its field on the wire, so a number must stay
		/// fixed for data written earlier to still read into the same member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="daily_ip_end_date")]
		public long daily_ip_end_date;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="daily_ip_start_date")]
		public long daily_ip_start_date;


		public UserInfluenceData()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "daily_ip_count:" + " " + daily_ip_count;
			res += '\n';
			res += "daily_ip_end_date:" + " " + daily_ip_end_date;
			res += '\n';
			res += "daily_ip_start_date:" + " " + daily_ip_start_date;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
