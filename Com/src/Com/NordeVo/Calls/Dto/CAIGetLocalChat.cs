/*
 * Same shape and tag as CAIGetFactionChat: a single long at tag 1.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAIGetLocalChat
	{
		[ProtoMember(1)]
		public long last_known_message_timestamp { get; set; }

	}

}
