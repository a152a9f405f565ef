/*
 * Repeats CAIPutFactionMessage's tags 1 to 3 and adds chat_id as a long at tag 4.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAIPutLocalChatMessage
	{
		[ProtoMember(1)]
		public string message { get; set; }
		[ProtoMember(2)]
		public string target_backup_id { get; set; }
		[ProtoMember(3)]
		public long target_sector_id { get; set; }
		[ProtoMember(4)]
		public long chat_id { get; set; }

	}

}
