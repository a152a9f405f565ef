/*
 * Holds a user's last known location data as a protobuf message: two optional GeoCoord
 * sub-messages, a LocationState enum, a LocationMode enum, two flags and a counter.
 * ProtoSerializer writes each field only when it is non-null, true or non-zero. It rejects enum
 * values outside the numeric ranges it lists.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserLocationData")]
    public partial class UserLocationData : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"last_known_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Com.NordeVo.Calls.Dto.GeoCoord last_known_position { get; set; }

        /// <summary>
        /// The serializer skips this field on write when the value is the enum's zero value, and it
        /// accepts only numeric values 1 through 6 on either read or write. Any other value goes to
        /// ThrowEnumException.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"last_known_location_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(Com.NordeVo.Calls.Dto.LocationState.StateUnlocked)]
        public Com.NordeVo.Calls.Dto.LocationState last_known_location_state { get; set; }

        /// <summary>
        /// Follows the same scheme with numeric values 1 through 3: zero is skipped on write, and
        /// any other value on either side goes to ThrowEnumException.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"last_known_location_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(Com.NordeVo.Calls.Dto.LocationMode.ModeAuto)]
        public Com.NordeVo.Calls.Dto.LocationMode last_known_location_mode { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"need_auto_mode_on_enable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(false)]
        public bool need_auto_mode_on_enable { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"geoloc_disable_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int geoloc_disable_count { get; set; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"is_postion_locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(false)]
        public bool is_postion_locked { get; set; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"last_locked_postion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Com.NordeVo.Calls.Dto.GeoCoord last_locked_postion { get; set; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
