/*
 * Protobuf-net message with a required index and xp_to_upgrade plus optional end_gains and desc
 * objects. ToString prints all four members in tag order.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserLevel 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="index")]
		public int index;

		/// <summary>
		/// Optional reference field. When null it is skipped on the wire and prints as an empty
		/// value after "end_gains: ".
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="end_gains")]
		public Wallet end_gains;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="xp_to_upgrade")]
		public int xp_to_upgrade;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="desc")]
		public Description desc;


		public UserLevel()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "index:" + " " + index;
			res += '\n';
			res += "end_gains:" + " " + end_gains;
			res += '\n';
			res += "xp_to_upgrade:" + " " + xp_to_upgrade;
			res += '\n';
			res += "desc:" + " " + desc;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
