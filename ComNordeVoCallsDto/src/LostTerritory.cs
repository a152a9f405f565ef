/*
 * Pairs a territory id with an influence point count as a protobuf-net message with two required
 * fields. For example, ToString prints {, territory_id: 7, influence_points: 3 and } on four
 * lines.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LostTerritory
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"territory_id")]
		public long territory_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"influence_points")]
		public int influence_points;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "territory_id:";
			serialization += " " + territory_id;
			serialization += "\n";
			serialization += "influence_points:";
			serialization += " " + influence_points;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
