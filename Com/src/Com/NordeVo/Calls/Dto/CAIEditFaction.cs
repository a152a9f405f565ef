/*
 * Holds faction fields as a protobuf-net contract in which each member number fixes that field's
 * wire tag.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract()]
	public partial class CAIEditFaction
	{
		[ProtoMember(1)]
		public string description { get; set; }
		/// <summary>
		/// IsRequired makes protobuf-net write this and blason_id even when they hold default
		/// values.
		/// </summary>
		[ProtoMember(2, IsRequired = true)]
		public RecruitmentType recruitment_type { get; set; }
		[ProtoMember(3, IsRequired = true)]
		public int blason_id { get; set; }
		[ProtoMember(4)]
		public string tag { get; set; }
		[ProtoMember(5)]
		public string name { get; set; }
		[ProtoMember(6)]
		public string origin_code { get; set; }

	}

}
