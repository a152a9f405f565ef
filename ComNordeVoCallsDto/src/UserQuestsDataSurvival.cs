/*
 * Holds survival quest state as four optional protobuf-net lists: running progressions, collected
 * quest ids, and two lists of sent achievement id strings under tags 3 and 4. ToString prints each
 * non-null list as a bracketed section in tag order and skips the null ones.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserQuestsDataSurvival 
	{
		/// <summary>
		/// Repeated members stay null until they are assigned or filled by deserialization, so code
		/// reading them must allow for null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="running_quests")]
		public List<UserQuestProgression> running_quests;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="collected_quests_ids")]
		public List<int> collected_quests_ids;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="sent_achievement_ids_gc")]
		public List<string> sent_achievement_ids_gc;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="sent_achievement_ids_gpgs")]
		public List<string> sent_achievement_ids_gpgs;


		public UserQuestsDataSurvival()
		{
		}

		public override string ToString()
		{
			// With all four lists null, the result is just "{" and "}" on two lines.
			string res = "{\n";
			if (running_quests != null) 
			{
				res += "running_quests:[\n";
				foreach (UserQuestProgression i in running_quests) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (collected_quests_ids != null) 
			{
				res += "collected_quests_ids:[\n";
				foreach (int i in collected_quests_ids) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			// String elements are printed as they are, so a null entry yields a line holding only
			// the leading space.
			if (sent_achievement_ids_gc != null) 
			{
				res += "sent_achievement_ids_gc:[\n";
				foreach (string i in sent_achievement_ids_gc) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			if (sent_achievement_ids_gpgs != null) 
			{
				res += "sent_achievement_ids_gpgs:[\n";
				foreach (string i in sent_achievement_ids_gpgs) {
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
