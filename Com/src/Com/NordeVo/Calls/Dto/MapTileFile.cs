/*
 * Carries one named entry with an integer size as a protobuf message, with the name in field 1 and
 * the size in field 2. MapTilesDb holds a list of these, and the ProtoSerializer overloads read
 * and write it.
 */
using System;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MapTileFile")]
    public partial class MapTileFile : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int size { get; set; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
