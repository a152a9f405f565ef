/*
 * Protobuf-net contract wrapping a single FactionChat at tag 1.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAOGetFactionChat
	{
		[ProtoMember(1)]
		public FactionChat chat { get; set; }
	}

}
