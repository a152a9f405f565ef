/*
 * Pairs a required int target with a required troop type, both written by protobuf-net even at
 * defaults, and prints them in tag order. A target of 4 prints as target: 4, followed by the
 * troop_type line.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class QuestParamCountRecruit
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target")]
		public int target;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"troop_type")]
		public TroopType troop_type;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "target:";
			serialization += " " + target;
			serialization += "\n";
			serialization += "troop_type:";
			serialization += " " + troop_type;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
