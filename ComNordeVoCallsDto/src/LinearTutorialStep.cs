/*
 * Describes one tutorial step as a protobuf-net message and renders its three fields as text, one
 * per line.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LinearTutorialStep
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type")]
		public TutorialsLinearStepType type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_key_step")]
		public bool is_key_step;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"text")]
		public string text;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "type:";
			serialization += " " + type;
			serialization += "\n";
			serialization += "is_key_step:";
			// A bool concatenates as True or False. An optional is_key_step that was never sent
			// keeps its default and prints False.
			serialization += " " + is_key_step;
			serialization += "\n";
			serialization += "text:";
			serialization += " " + text;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
