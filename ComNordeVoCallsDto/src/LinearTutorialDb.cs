/*
 * Holds a tutorial's ordered sections, its id and its end reward as a protobuf-net message whose
 * three tags are all optional, so any of them may be absent after reading. ToString renders the
 * fields as brace-wrapped, multi-line text and calls each section's own ToString.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LinearTutorialDb
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sections")]
		public System.Collections.Generic.List<LinearTutorialSection> sections;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tutorial_id")]
		public TutorialId tutorial_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end_reward")]
		public Wallet end_reward;

		public override string ToString()
		{
			string serialization = "{\n";

			// A null sections list is left out entirely. tutorial_id and end_reward are always
			// printed; a null reference shows nothing after the space.
			if (sections != null){
				serialization += "sections:[\n";
				foreach (var item in sections){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "tutorial_id:";
			serialization += " " + tutorial_id;
			serialization += "\n";
			serialization += "end_reward:";
			serialization += " " + end_reward;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
