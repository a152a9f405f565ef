/*
 * Holds daily quest state: a required current_day and rv_level, plus optional lists of quest
 * progressions and collected quest ids. ToString interleaves scalar lines with bracketed list
 * sections, and writes a list section only when that list is non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserQuestsDataDaily 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="current_day")]
		public long current_day;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="running_quests")]
		public List<UserQuestProgression> running_quests;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="rv_level")]
		public int rv_level;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="collected_quests_ids")]
		public List<int> collected_quests_ids;


		public UserQuestsDataDaily()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "current_day:" + " " + current_day;
			res += '\n';
			// Each progression element contributes its own multi-line braced text, so the leading
			// space indents only the first line of that text.
			if (running_quests != null) 
			{
				res += "running_quests:[\n";
				foreach (UserQuestProgression i in running_quests) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "rv_level:" + " " + rv_level;
			res += '\n';
			// For ids [3, 7] this adds four lines: "collected_quests_ids:[", " 3", " 7" and "]".
			if (collected_quests_ids != null) 
			{
				res += "collected_quests_ids:[\n";
				foreach (int i in collected_quests_ids) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}
}
