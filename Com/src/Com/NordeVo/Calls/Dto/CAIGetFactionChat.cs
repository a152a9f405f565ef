/*
 * Protobuf-net contract holding a single long at wire tag 1.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAIGetFactionChat
	{
		[ProtoMember(1)]
		public long last_known_message_timestamp { get; set; }

	}

}
