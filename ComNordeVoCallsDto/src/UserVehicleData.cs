/*
 * Holds one user vehicle: its type, grid coordinate and level, plus an optional collect time,
 * remainder after collect and troops. protobuf-net encodes the six fields by tag. ToString prints
 * all of them one per line and nests the text of the object fields.
 */
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserVehicleData
    {

        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public VehicleType type;

        [ProtoMember(2, IsRequired = true, Name = @"grid_coord")]
        public GridCoord grid_coord;

        [ProtoMember(3, IsRequired = true, Name = @"level")]
        public UserDataLevel level;

        /// <summary>
        /// Optional numbers may be left off the wire when they are 0 and read back as 0. A 0 here
        /// therefore also stands for a value that was never sent.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"collect_time")]
        public long collect_time;

        [ProtoMember(5, IsRequired = false, Name = @"remains_after_collect")]
        public int remains_after_collect;

        [ProtoMember(6, IsRequired = false, Name = @"troops")]
        public TroopArmy troops;

        public override string ToString()
        {
            string o =  "{\n";
            o += "type:" + " " + this.type;
            o += "\n";
            o += "grid_coord:" + " " + this.grid_coord;
            o += "\n";
            o += "level:" + " " + this.level;
            o += "\n";
            o += "collect_time:" + " " + this.collect_time;
            o += "\n";
            o += "remains_after_collect:" + " " + this.remains_after_collect;
            o += "\n";
            o += "troops:" + " " + this.troops;
            o += "\n";
            o +=  "}\n";
            return o;
        }
    }
}
