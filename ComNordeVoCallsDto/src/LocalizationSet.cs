/*
 * Groups per-language label collections under an id and a version for protobuf-net transport.
 * ToString prints id and version, then prints the items list only when it is non-null.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LocalizationSet
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id")]
		public string id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"version")]
		public int version;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"items")]
		public System.Collections.Generic.List<LocalizedLabels> items;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "id:";
			serialization += " " + id;
			serialization += "\n";
			serialization += "version:";
			serialization += " " + version;
			serialization += "\n";
			if (items != null){
				serialization += "items:[\n";
				// An empty but non-null list still prints the items:[ and ] lines, with nothing
				// between them.
				foreach (var item in items){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "}\n";

			return serialization;
		}
	}
}
