/*
 * Pairs a user backup with a flag for whether it was saved on the server. Both tags are required,
 * so protobuf-net writes them even when they hold default values.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class LocalUserData
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"backup")]
		public Com.NordeVo.Calls.Dto.UserBackup backup;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"saved_on_server")]
		public bool saved_on_server;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "backup:";
			serialization += " " + backup;
			serialization += "\n";
			serialization += "saved_on_server:";
			serialization += " " + saved_on_server;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
