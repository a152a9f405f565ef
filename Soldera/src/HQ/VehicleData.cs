/*
 * Turns one vehicle DTO into a VehicleData holding its type, its category and one VehicleLevelData
 * per DTO level, in DTO order. While building, it derives two summaries from the levels: the
 * largest buildings count over all levels, and the lowest level index at which each troop slot
 * becomes unlocked. HQDataManager passes in the category and the list of count-constrained types
 * that it resolved beforehand.
 */
namespace HQ
{
    using Com.NordeVo.Calls.Dto;
    using Com.NordeVo.Localization;
    using System;
    using System.Collections.Generic;

    public class VehicleData : IVehicleData
    {
        #region Attributes & properties

        private VehicleType _vehicleType;
        private VehicleCateg _categ;
        private List<VehicleLevelData> _levels;
        private VehicleType _maxVehiclesCountDependent;
        private int _globalMaxBuildingsCount;
        /// <summary>
        /// Maps a troop slot index to the lowest LevelIndex whose UnlockedTroopsSlotsCount covers
        /// that slot.
        /// </summary>
        private IDictionary<int, int> _requiredLevelToUnlockSlot = new Dictionary<int, int>();

        public VehicleData() {}

        public static VehicleData FromDto(Vehicle dto, VehicleCateg categ, List<VehicleType> constrainedCountTypes, ILocalizer localizer)
        {
            if (dto == null)
                return null;

            VehicleData ret = new VehicleData();
            // A vehicle flagged max_count_rv_depend has its count limited by RV; otherwise NONE.
            ret._maxVehiclesCountDependent = dto.max_count_rv_depend ? VehicleType.RV : VehicleType.NONE;

            ret._vehicleType = VehicleTypeUtility.FromDto(dto.type);

            int lvlCount = null == dto.levels ? 0 : dto.levels.Count;
			ret._levels = new List<VehicleLevelData>();

            for (int i = 0; i < lvlCount; i++)
				ret._levels.Add(VehicleLevelData.FromDto(dto.levels[i], ret._vehicleType, i, i < lvlCount - 1 ? true : false, constrainedCountTypes, localizer));

            ret._categ = categ;

            List<VehicleLevelData> objList = ret._levels;
            int count = objList.Count;
            ret._globalMaxBuildingsCount = 0;
            // Example: levels with slot counts 1, 1 and 3 give slot 0 → 0, slot 1 → 2 and slot 2 →
            // 2, because every slot keeps the smallest level index that first covers it.
            for (int lvlIndex = 0; lvlIndex < count; lvlIndex++)
            {
                IVehicleLevelData itr = objList[lvlIndex];
                ret._globalMaxBuildingsCount = System.Math.Max(ret._globalMaxBuildingsCount, itr.BuildingsMaxCount);

                for (int i = 0; i < itr.UnlockedTroopsSlotsCount; i++)
                {
                    if (!ret._requiredLevelToUnlockSlot.ContainsKey(i))
                    {
                        ret._requiredLevelToUnlockSlot[i] = int.MaxValue;
                    }

                    int previousRequired = ret._requiredLevelToUnlockSlot[i];
                    if (previousRequired > itr.LevelIndex)
                    {
                        ret._requiredLevelToUnlockSlot[i] = itr.LevelIndex;
                    }
                }
            }

            return ret;
        }

        #endregion

        #region Public API
        //----------------------------------------------------------------------

        public int GlobalMaxBuildingsCount { get { return _globalMaxBuildingsCount; } }
		public VehicleType Type { get { return _vehicleType; } }
		public VehicleCateg Category { get { return _categ; } }
		public List<VehicleLevelData> Levels { get { return _levels; } }
        public VehicleType MaxVehiclesCountDependent { get { return _maxVehiclesCountDependent; } }

        #endregion

        /// <summary>
        /// Returns int.MaxValue for a slot that no level unlocks, so comparing any real level index
        /// against it reads as still locked.
        /// </summary>
        public int GetRequiredLevelToUnlockSlotAtIndex(int index)
        {
            if(!_requiredLevelToUnlockSlot.ContainsKey(index))
            {
                return int.MaxValue;
            }
            return _requiredLevelToUnlockSlot[index];
        }
    };
};
