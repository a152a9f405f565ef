/*
 * Declares a protobuf-net message with no members, so ToString always returns just the two lines {
 * and }.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class PlayerLocalTerritoryInfo
	{
		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "}\n";

			return serialization;
		}
	}
}
