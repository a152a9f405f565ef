/*
 * Wraps the required int target of a building-build goal, and protobuf-net writes tag 1 even when
 * the target is 0.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class QuestParamCountBuildingBuild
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
