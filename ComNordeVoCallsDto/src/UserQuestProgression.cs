/*
 * Pairs a quest id with its current progression value, both required protobuf-net members, and
 * prints them as two lines inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserQuestProgression 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="quest_id")]
		public int quest_id;

		/// <summary>
		/// Required, so a value of 0 is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="current_progression_value")]
		public int current_progression_value;


		public UserQuestProgression()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "quest_id:" + " " + quest_id;
			res += '\n';
			res += "current_progression_value:" + " " + current_progression_value;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
