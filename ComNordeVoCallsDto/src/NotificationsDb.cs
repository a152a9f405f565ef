/*
 * Bundles the notification list with threshold, limit and version settings as one protobuf-net
 * message whose six tags are all optional. ToString emits the notifications block only for a
 * non-null list, then the five ints in tag order.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class NotificationsDb
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"notifications")]
		public System.Collections.Generic.List<NotificationData> notifications;
		/// <summary>
		/// An optional int at 0 is not written, and a missing tag leaves 0, so after a round trip
		/// an explicit 0 and an absent value look the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"victory_count_min")]
		public int victory_count_min;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"victory_count_min_second_round")]
		public int victory_count_min_second_round;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nb_ask_max")]
		public int nb_ask_max;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"max_schedulable_notifications")]
		public int max_schedulable_notifications;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"version")]
		public int version;

		public override string ToString()
		{
			string serialization = "{\n";

			if (notifications != null){
				serialization += "notifications:[\n";
				// Each entry's text ends with its own closing-brace line, and one more newline
				// follows it, so entries come out separated by blank lines.
				foreach (var item in notifications){
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "victory_count_min:";
			serialization += " " + victory_count_min;
			serialization += "\n";
			serialization += "victory_count_min_second_round:";
			serialization += " " + victory_count_min_second_round;
			serialization += "\n";
			serialization += "nb_ask_max:";
			serialization += " " + nb_ask_max;
			serialization += "\n";
			serialization += "max_schedulable_notifications:";
			serialization += " " + max_schedulable_notifications;
			serialization += "\n";
			serialization += "version:";
			serialization += " " + version;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
