/*
 * Names one map tile file with its size, both as required tags. A name of a with size 3 renders as
 * the four lines {, name: a, size: 3 and }.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class MapTileFile
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name")]
		public string name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"size")]
		public int size;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "name:";
			serialization += " " + name;
			serialization += "\n";
			serialization += "size:";
			serialization += " " + size;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
