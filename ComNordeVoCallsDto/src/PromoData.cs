/*
 * Holds a promotion's priority, reminder time, auto display frequency and length as four optional
 * int tags for protobuf-net, and prints them one per line in tag order.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class PromoData
	{
		/// <summary>
		/// Each field starts at 0. A 0 is not written and a missing tag leaves 0, so to the reader
		/// an unset field and a zero look the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"priority")]
		public int priority;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"notification_reminder_time_hours")]
		public int notification_reminder_time_hours;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"auto_display_frequency")]
		public int auto_display_frequency;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"length_hours")]
		public int length_hours;

		public override string ToString()
		{
			string serialization = "{\n";

			serialization += "priority:";
			serialization += " " + priority;
			serialization += "\n";
			serialization += "notification_reminder_time_hours:";
			serialization += " " + notification_reminder_time_hours;
			serialization += "\n";
			serialization += "auto_display_frequency:";
			serialization += " " + auto_display_frequency;
			serialization += "\n";
			serialization += "length_hours:";
			serialization += " " + length_hours;
			serialization += "\n";
			serialization += "}\n";

			return serialization;
		}
	}
}
