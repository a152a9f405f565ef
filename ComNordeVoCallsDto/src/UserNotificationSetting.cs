/*
 * Pairs an install identifier string with a notifications flag in an all-optional protobuf-net
 * message, and prints both on separate lines within braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserNotificationSetting 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="instal_id")]
		public string instal_id;

		/// <summary>
		/// Left at false, this flag is not written, and a reader gets false back as the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="has_enabled_notifications")]
		public bool has_enabled_notifications;


		public UserNotificationSetting()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "instal_id:" + " " + instal_id;
			res += '\n';
			res += "has_enabled_notifications:" + " " + has_enabled_notifications;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
