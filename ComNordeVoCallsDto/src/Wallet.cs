/*
 * Holds a list of currency items for protobuf-net. ToString prints them as an "items:[" block with
 * one item per line. When the list is null it prints only empty braces.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class Wallet
    {

        [ProtoMember(1, IsRequired = false, Name = @"items")]
        public List<WalletItem> items;

        public override string ToString()
        {
            string o =  "{\n";
            if(items != null)
            {
                o +=  "items:[\n";
                foreach(WalletItem o1 in items)
                {
                    o += " " + o1;
                    o += "\n";
                }
                o += "]\n";
            }
            o +=  "}\n";
            return o;
        }
    }
}
