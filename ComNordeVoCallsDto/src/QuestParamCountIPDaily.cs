/*
 * Has the same single-target shape as QuestParamCountIP: one required int at tag 1, printed as
 * target: N inside braces.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class QuestParamCountIPDaily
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
