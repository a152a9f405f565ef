/*
 * Reads a player's HQ vehicles from the server DTO into read-only client objects.
 * UserDataHQ.FromDto builds one UserDataHQVehicle per DTO entry, in the same order. Each vehicle
 * converts its own type, grid position, level and troops. Nothing converts back to a DTO.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Primitive;
using Troops;
using HQ;
using VehicleType = HQ.VehicleType;
using Index = SOLDERA.Primitive.Index;
using TroopArmy = Troops.TroopArmy;

namespace Users
{
    public class UserDataHQ
    {
        private List<UserDataHQVehicle> _vehicles;
        public UserDataHQ ()
        {
        }

        public static UserDataHQ FromDto(UserHqData dto){
            UserDataHQ ret = new UserDataHQ ();
            ret._vehicles = new List<UserDataHQVehicle> ();
            // dto and dto.vehicles are dereferenced unchecked, so both must be non-null.
            int n = dto.vehicles.Count;
            for(int i=0;i<n;++i){
                ret._vehicles.Add (UserDataHQVehicle.FromDto(dto.vehicles[i]));
            }
            return ret;
        }

        /// <summary>
        /// Is null only on an instance built by the public constructor rather than by FromDto.
        /// </summary>
        public List<UserDataHQVehicle> Vehicles{
            get{ return _vehicles; }
        }
    }

    public class UserDataHQVehicle
    {
        private VehicleType _type;
        private Index _hqCoord;
        private long _collectTime;
        private UserDataLevel _level;
        private int _remainsAfterCollect;
        private TroopArmy _troops;

        public UserDataHQVehicle ()
        {
        }

        public static UserDataHQVehicle FromDto(UserVehicleData dto){
            UserDataHQVehicle ret = new UserDataHQVehicle ();
            ret._type = VehicleTypeUtility.FromDto (dto.type);
            ret._hqCoord = new Index ();
            // The DTO's x maps to the index column and y to the row; for example, grid_coord (3,
            // 5) gives column 3, row 5.
            ret._hqCoord.column = dto.grid_coord.x;
            ret._hqCoord.row = dto.grid_coord.y;
            ret._collectTime = dto.collect_time;
            // UserDataLevel.FromDto reads its argument unchecked, so dto.level must be set.
            ret._level = UserDataLevel.FromDto(dto.level);
            ret._remainsAfterCollect = dto.remains_after_collect;
            ret._troops = TroopArmy.FromDto (dto.troops, null);
            return ret;
        }
        public VehicleType Type{
            get{ return _type; }
        }
        public Index HQCoord{
            get{ return _hqCoord; }
        }
        public TroopArmy Troops{
            get{ return _troops; }
        }
        public long CollectTime{
            get{ return _collectTime; }
        }
        public UserDataLevel Level{
            get{ return _level; }
        }
        public int RemainsAfterCollect{
            get{ return _remainsAfterCollect; }
        }
    }
}
