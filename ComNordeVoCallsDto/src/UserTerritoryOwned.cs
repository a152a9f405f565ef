/*
 * Holds a territory the user owns, with its level, optional tasks, troops, base influence points
 * and a list of production entries, for protobuf-net to encode. ToString prints the scalar and
 * object fields as "name: value" lines. It then prints the production list as a bracketed block
 * with one indented entry per line.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto {
    [ProtoContract()]
    public class UserTerritoryOwned
    {

        [ProtoMember(1, IsRequired = true, Name = @"territory_id")]
        public long territory_id;

        [ProtoMember(2, IsRequired = true, Name = @"level")]
        public UserDataLevel level;

        [ProtoMember(4, IsRequired = false, Name = @"tasks")]
        public UserTasksList tasks;

        [ProtoMember(5, IsRequired = true, Name = @"troops")]
        public TroopArmy troops;

        [ProtoMember(6, IsRequired = true, Name = @"influence_points_base")]
        public int influence_points_base;

        /// <summary>
        /// prod may be null. A null list is left out of ToString entirely, while an empty list
        /// prints as "prod:[" followed directly by "]".
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"prod")]
        public List<UserTerritoryProduction> prod;

        public override string ToString()
        {
            string o =  "{\n";
            o += "territory_id:" + " " + this.territory_id;
            o += "\n";
            o += "level:" + " " + this.level;
            o += "\n";
            o += "tasks:" + " " + this.tasks;
            o += "\n";
            o += "troops:" + " " + this.troops;
            o += "\n";
            o += "influence_points_base:" + " " + this.influence_points_base;
            o += "\n";
            if(prod != null)
            {
                o +=  "prod:[\n";
                foreach(UserTerritoryProduction o1 in prod)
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
