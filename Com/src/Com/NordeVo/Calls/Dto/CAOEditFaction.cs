/*
 * Protobuf-net contract wrapping a single Faction at tag 1.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAOEditFaction
	{
		[ProtoMember(1)]
		public Faction my_faction { get; set; }
	}

}
