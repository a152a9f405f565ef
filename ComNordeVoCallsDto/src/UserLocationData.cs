/*
 * Holds location details as a protobuf-net message whose seven members, tags 1 to 7, are all
 * optional. Two GeoCoord fields keep last_known_position and last_locked_postion, next to the
 * is_postion_locked flag and state and mode values. ToString prints every member, one per line,
 * inside braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserLocationData 
	{
		/// <summary>
		/// Because every member is optional, null references and zero or false values are left out
		/// when serializing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="last_known_position")]
		public GeoCoord last_known_position;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="last_known_location_state")]
		public LocationState last_known_location_state;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="last_known_location_mode")]
		public LocationMode last_known_location_mode;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="need_auto_mode_on_enable")]
		public bool need_auto_mode_on_enable;

		/// <summary>
		/// Stays 0 until set. Zero is not written, so a reader gets 0 whether or not it was sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="geoloc_disable_count")]
		public int geoloc_disable_count;

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="is_postion_locked")]
		public bool is_postion_locked;

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="last_locked_postion")]
		public GeoCoord last_locked_postion;


		public UserLocationData()
		{
		}

		/// <summary>
		/// GeoCoord values print through their own ToString, which nests braced blocks inside this
		/// one.
		/// </summary>
		public override string ToString()
		{
			string res = "{\n";
			res += "last_known_position:" + " " + last_known_position;
			res += '\n';
			res += "last_known_location_state:" + " " + last_known_location_state;
			res += '\n';
			res += "last_known_location_mode:" + " " + last_known_location_mode;
			res += '\n';
			res += "need_auto_mode_on_enable:" + " " + need_auto_mode_on_enable;
			res += '\n';
			res += "geoloc_disable_count:" + " " + geoloc_disable_count;
			res += '\n';
			res += "is_postion_locked:" + " " + is_postion_locked;
			res += '\n';
			res += "last_locked_postion:" + " " + last_locked_postion;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
