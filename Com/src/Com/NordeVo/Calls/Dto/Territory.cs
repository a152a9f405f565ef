/*
 * Protobuf message for one territory, identified by group_id and index, that lists the players on
 * it as nested PlayerGlobalTerritoryInfo messages. ProtoSerializer always writes both integers,
 * including zeros.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Territory")]
    public partial class Territory : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int group_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index { get; set; }

        /// <summary>
        /// ProtoSerializer writes one field-3 entry per element, and the same zero entries for a
        /// null list as for an empty one. After a round trip with no players, this property is
        /// therefore null rather than empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name=@"players_on_territory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo> players_on_territory { get; set; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
