/*
 * Pairs a currency type with an integer value, both required protobuf-net fields. ToString prints
 * them as two labeled lines in braces.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class WalletItem
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public CurrencyType type;

        [ProtoMember(2, IsRequired = true, Name = @"value")]
        public int value;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o += "value:" + " " + this.value;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
