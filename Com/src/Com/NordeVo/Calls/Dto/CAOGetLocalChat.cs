/*
 * Carries FactionChat at tag 1, as CAOGetFactionChat does, and adds a user id, region name and
 * chat_id at tags 2 to 4.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAOGetLocalChat
	{
		[ProtoMember(1)]
		public FactionChat chat { get; set; }
		[ProtoMember(2)]
		public string user_id { get; set; }
		[ProtoMember(3)]
		public string name_region { get; set; }
		[ProtoMember(4)]
		public long chat_id { get; set; }

	}

}
