/*
 * Stores three required on/off flags plus an optional list of per-install notification settings.
 * Protobuf-net serializes them, and ToString prints them as braced text.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserSettingData 
	{
		/// <summary>
		/// Required flags are written even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="music_on")]
		public bool music_on;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="sound_fx_on")]
		public bool sound_fx_on;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="notifs_on")]
		public bool notifs_on;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="notification_settings")]
		public List<UserNotificationSetting> notification_settings;


		public UserSettingData()
		{
		}

		public override string ToString()
		{
			string res = "{\n";
			res += "music_on:" + " " + music_on;
			res += '\n';
			res += "sound_fx_on:" + " " + sound_fx_on;
			res += '\n';
			res += "notifs_on:" + " " + notifs_on;
			res += '\n';
			// Each UserNotificationSetting prints its own braced block. A null list omits the
			// section, while an empty one prints "notification_settings:[" and "]" with nothing
			// between.
			if (notification_settings != null) 
			{
				res += "notification_settings:[\n";
				foreach (UserNotificationSetting i in notification_settings) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "}\n";
			return res;
		}
	}
}
