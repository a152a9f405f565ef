/*
 * Describes one tutorial section as a protobuf-net message under tags 1 to 3: a required type, an
 * optional list of steps and an optional title. ToString nests each step's text inside a bracketed
 * list.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LinearTutorialSection
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type")]
		public TutorialsLinearSectionType type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"steps")]
		public System.Collections.Generic.List<LinearTutorialStep> steps;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"title")]
		public string title;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "type:";
			serialization += " " + type;
			serialization += "\n";
			if (steps != null){
				serialization += "steps:[\n";
				foreach (var item in steps){
					// Only the first line of each nested step gets the leading space, so the
					// step's inner lines stay unindented.
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "title:";
			serialization += " " + title;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
