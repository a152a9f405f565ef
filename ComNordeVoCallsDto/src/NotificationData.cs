/*
 * Configures one notification as a protobuf-net message whose seven tags are all optional. An int
 * left at 0 or a null string is not sent, and it reads back as 0 or null. ToString prints every
 * field in tag order, one per line, and a null audio_asset shows nothing after the space.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class NotificationData
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id")]
		public NotificationId id;
		/// <summary>
		/// The three hour fields are plain ints, and the class sets no range and no order between
		/// the start and end values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"postpone_start_hour")]
		public int postpone_start_hour;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"postpone_end_hour")]
		public int postpone_end_hour;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"priority")]
		public int priority;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"postpone_hour")]
		public int postpone_hour;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"repeat_count")]
		public int repeat_count;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"audio_asset")]
		public string audio_asset;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "id:";
			serialization += " " + id;
			serialization += "\n";
			serialization += "postpone_start_hour:";
			serialization += " " + postpone_start_hour;
			serialization += "\n";
			serialization += "postpone_end_hour:";
			serialization += " " + postpone_end_hour;
			serialization += "\n";
			serialization += "priority:";
			serialization += " " + priority;
			serialization += "\n";
			serialization += "postpone_hour:";
			serialization += " " + postpone_hour;
			serialization += "\n";
			serialization += "repeat_count:";
			serialization += " " + repeat_count;
			serialization += "\n";
			serialization += "audio_asset:";
			serialization += " " + audio_asset;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
