/*
 * Lists map tile files with a required total size and an optional version, serialized by
 * protobuf-net. ToString prints the tiles list first, only when it is non-null and using each
 * tile's own ToString, then prints size and version.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class MapTilesDb
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tiles")]
		public System.Collections.Generic.List<MapTileFile> tiles;
		/// <summary>
		/// Because size is required, it is written even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"size")]
		public int size;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"version")]
		public int version;

		public override string ToString()
		{
			string serialization = "{\n";

			if (tiles != null){
				serialization += "tiles:[\n";
				foreach (var item in tiles){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "size:";
			serialization += " " + size;
			serialization += "\n";
			serialization += "version:";
			serialization += " " + version;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
