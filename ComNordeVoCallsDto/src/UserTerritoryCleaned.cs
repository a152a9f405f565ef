/*
 * Records a territory id and a base influence-point value as two required protobuf-net members,
 * and prints both inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserTerritoryCleaned 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="territory_id")]
		public long territory_id;

		/// <summary>
		/// Uses tag 3; no member of this class uses tag 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="influence_points_base")]
		public int influence_points_base;


		public UserTerritoryCleaned()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "territory_id:" + " " + territory_id;
			res += '\n';
			res += "influence_points_base:" + " " + influence_points_base;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
