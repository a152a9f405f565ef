/*
 * Holds the labels for one language code plus an optional version, serialized by protobuf-net
 * under tags 1 to 3, and prints them as brace-wrapped, multi-line text.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LocalizedLabels
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lang_code")]
		public string lang_code;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"items")]
		public System.Collections.Generic.List<LabelValue> items;
		/// <summary>
		/// Because version is optional, protobuf-net does not write a value of 0, and a reader that
		/// finds no tag 3 keeps 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"version")]
		public int version;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "lang_code:";
			serialization += " " + lang_code;
			serialization += "\n";
			if (items != null){
				serialization += "items:[\n";
				foreach (var item in items){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "version:";
			serialization += " " + version;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
