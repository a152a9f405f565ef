/*
 * Protobuf-net contract with a user id, one Faction and a list of Faction.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAOGetFactions
	{
		[ProtoMember(1)]
		public string user_id { get; set; }
		[ProtoMember(2)]
		public Faction my_faction { get; set; }
		/// <summary>
		/// Starts as an empty list rather than null.
		/// </summary>
		[ProtoMember(3)]
		public List<Faction> factions { get; set; } = new List<Faction>();

	}

}
