/*
 * Describes one player's presence on a territory as a protobuf message. It holds an identifier
 * string, a level, influence points, an inactive flag, two long timestamps, and two repeated
 * sub-message lists of TroopInfo and ZombieAttackResult. Territory nests a list of these in its
 * field 3. ProtoSerializer reads the fields in any order and appends repeated entries to an
 * existing list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerGlobalTerritoryInfo")]
    public partial class PlayerGlobalTerritoryInfo : global::ProtoBuf.IExtensible
    {

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string mid { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level { get; set; }

        /// <summary>
        /// DefaultValue(0) marks zero as the default, but the ProtoSerializer Write overload for
        /// this type emits the field even when it is zero, so zero still appears on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"influence_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int influence_points { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Com.NordeVo.Calls.Dto.TroopInfo> troops { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"inactive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(false)]
        public bool inactive { get; set; }

        /// <summary>
        /// Both timestamps use plain varint encoding, so a negative value takes ten bytes on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"last_action_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long last_action_timestamp { get; set; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"next_zombie_attack_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long next_zombie_attack_timestamp { get; set; }

        [global::ProtoBuf.ProtoMember(8, IsRequired=false, Name=@"zombie_attacks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Com.NordeVo.Calls.Dto.ZombieAttackResult> zombie_attacks { get; set; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
