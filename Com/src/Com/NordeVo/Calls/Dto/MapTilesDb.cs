/*
 * Protobuf message that groups MapTileFile entries under repeated field 1, with an overall size in
 * field 2 and a version in field 3. ProtoSerializer writes size every time but writes version only
 * when it is non-zero, which matches its DefaultValue of 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MapTilesDb")]
    public partial class MapTilesDb : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"tiles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Com.NordeVo.Calls.Dto.MapTileFile> tiles { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int size { get; set; }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int version { get; set; }

        /// <summary>
        /// Holds unknown-field data for IExtensible; the library call below allocates it only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
