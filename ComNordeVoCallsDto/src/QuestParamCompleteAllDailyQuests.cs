/*
 * Carries one required int target for a complete-all-daily-quests goal; a target of 5 prints as
 * the lines {, target: 5 and }.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class QuestParamCompleteAllDailyQuests
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target")]
		public int target;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "target:";
			serialization += " " + target;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
