/*
 * Protobuf-net contract with message text plus string and long target fields at tags 1 to 3.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAIPutFactionMessage
	{
		[ProtoMember(1)]
		public string message { get; set; }
		[ProtoMember(2)]
		public string target_backup_id { get; set; }
		[ProtoMember(3)]
		public long target_sector_id { get; set; }

	}

}
