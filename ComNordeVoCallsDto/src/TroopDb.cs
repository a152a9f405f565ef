/*
 * Protobuf-net message holding the troop catalogue: regular troops, zombies and bosses as lists, a
 * version number and three refund coefficients. ToString emits the fields in declaration order,
 * interleaving scalar lines with bracketed list blocks, and leaves out any list that is null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TroopDb
    {
        [ProtoMember(1, IsRequired = false, Name = @"troops")]
        public List<Troop> troops;
        /// <summary>
        /// version, like the three coefficients, is marked required, so protobuf-net writes it even
        /// when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"version")]
        public int version;
        /// <summary>
        /// zombies reuses the Troop message, so each zombie entry carries the same type, levels and
        /// fighter lists as a regular troop.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"zombies")]
        public List<Troop> zombies;
        [ProtoMember(4, IsRequired = true, Name = @"recruited_refund_coeff")]
        public double recruited_refund_coeff;
        [ProtoMember(5, IsRequired = true, Name = @"traveling_refund_coeff")]
        public double traveling_refund_coeff;
        [ProtoMember(6, IsRequired = true, Name = @"upgrade_refund_coeff")]
        public double upgrade_refund_coeff;
        [ProtoMember(7, IsRequired = false, Name = @"bosses")]
        public List<ZombieBoss> bosses;
        public override string ToString()
        {
            var result = "{\n";
            if (null != troops) {
                result = result + "troops" + ":[\n";
                foreach (var val in troops) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "version" + ":";
            result = result + " " + version;
            result = result + "\n";
            if (null != zombies) {
                result = result + "zombies" + ":[\n";
                foreach (var val in zombies) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "recruited_refund_coeff" + ":";
            // Concatenating a double uses the current culture, so a coefficient of 0.5 may print
            // as "0,5" on some systems.
            result = result + " " + recruited_refund_coeff;
            result = result + "\n";
            result = result + "traveling_refund_coeff" + ":";
            result = result + " " + traveling_refund_coeff;
            result = result + "\n";
            result = result + "upgrade_refund_coeff" + ":";
            result = result + " " + upgrade_refund_coeff;
            result = result + "\n";
            // bosses is printed last, after the coefficients, matching its tag 7.
            if (null != bosses) {
                result = result + "bosses" + ":[\n";
                foreach (var val in bosses) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            result = result + "}\n";
            return result;
        }
    }
}
