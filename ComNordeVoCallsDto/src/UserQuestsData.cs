/*
 * Groups a daily and a survival quest block into one protobuf-net message, both optional, and
 * prints each nested block's text after its name.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserQuestsData 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="daily")]
		public UserQuestsDataDaily daily;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="survival")]
		public UserQuestsDataSurvival survival;


		public UserQuestsData()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			// A null block prints as "daily: " or "survival: " followed directly by the newline.
			res += "daily:" + " " + daily;
			res += '\n';
			res += "survival:" + " " + survival;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
