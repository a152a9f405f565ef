/*
 * Gives one currency's production for a territory, as an amount held in a double and a start time
 * held in a long. protobuf-net encodes it and ToString prints it field by field.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryProduction
    {

        [ProtoMember(1, IsRequired = true, Name = @"currency_type")]
        public CurrencyType currency_type;

        [ProtoMember(2, IsRequired = true, Name = @"prod")]
        public double prod;

        [ProtoMember(3, IsRequired = true, Name = @"start_time")]
        public long start_time;

        public override string ToString()
        {
            string o =  "{\n";
            o += "currency_type:" + " " + this.currency_type;
            o += "\n";
            // The double goes through default string conversion, so its decimal separator follows
            // the current culture.
            o += "prod:" + " " + this.prod;
            o += "\n";
            o += "start_time:" + " " + this.start_time;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
