/*
 * Converts vehicle type enums between the game model and the server DTO layer, in both directions.
 * It also resolves a level data type to the vehicle type it refers to. The named cases map one to
 * one by name: the three CC tiers and TC in their collect, production and stock variants, plus RV,
 * TROOPS_RECRUITMENT, TROOPS_TRANSPORT, SCOUT and FACTION. The two directions treat values without
 * a case differently: FromDto falls back to NONE, while ToDto falls back to the DTO RV value.
 * HQDataManager, VehicleCateg, VehicleData and VehicleLevelData all convert DTO types through
 * FromDto.
 */
namespace HQ
{
    // Systém & lib.
    using Com.NordeVo.Utility;
    using Level;

    public static class VehicleTypeUtility
    {
        #region Public API

        /// <summary>
        /// Returns a VehicleType's Dto summarizing this instance.
        /// </summary>
        public static Com.NordeVo.Calls.Dto.VehicleType ToDto(VehicleType type)
        {
            // Matches cases purely by name, so a new enum member needs a case added here and in
            // FromDto.
            switch(type)
            {
                case VehicleType.CC1_BUILDING_COLLECT:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC1_BUILDING_COLLECT;
                case VehicleType.CC2_BUILDING_COLLECT:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC2_BUILDING_COLLECT;
                case VehicleType.CC3_BUILDING_COLLECT:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC3_BUILDING_COLLECT;
                case VehicleType.TC_BUILDING_COLLECT:
                    return Com.NordeVo.Calls.Dto.VehicleType.TC_BUILDING_COLLECT;

                case VehicleType.CC1_PROD:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC1_PROD;
                case VehicleType.CC2_PROD:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC2_PROD;
                case VehicleType.CC3_PROD:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC3_PROD;
                case VehicleType.TC_PROD:
                    return Com.NordeVo.Calls.Dto.VehicleType.TC_PROD;

                case VehicleType.CC1_STOCK:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC1_STOCK;
                case VehicleType.CC2_STOCK:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC2_STOCK;
                case VehicleType.CC3_STOCK:
                    return Com.NordeVo.Calls.Dto.VehicleType.CC3_STOCK;
                case VehicleType.TC_STOCK:
                    return Com.NordeVo.Calls.Dto.VehicleType.TC_STOCK;

                case VehicleType.RV:
                    return Com.NordeVo.Calls.Dto.VehicleType.RV;
                case VehicleType.TROOPS_RECRUITMENT:
                    return Com.NordeVo.Calls.Dto.VehicleType.TROOPS_RECRUITMENT;
                case VehicleType.TROOPS_TRANSPORT:
                    return Com.NordeVo.Calls.Dto.VehicleType.TROOPS_TRANSPORT;
                case VehicleType.SCOUT:
                    return Com.NordeVo.Calls.Dto.VehicleType.SCOUT;
                case VehicleType.FACTION:
                    return Com.NordeVo.Calls.Dto.VehicleType.FACTION;
            }

            // Any value without a case, NONE included, comes out as the DTO RV value.
            return Com.NordeVo.Calls.Dto.VehicleType.RV;
        }

        /// <summary>
        /// Returns a VehicleType parsed from a vhType Dto. Returns VehicleType.NONE on invalid categ type.
        /// </summary>
        public static VehicleType FromDto(Com.NordeVo.Calls.Dto.VehicleType dto)
        {
            // Every VehicleType read from the database passes through here. A value reaching the
            // default branch becomes NONE, and HQDataManager then stores it under NONE like any
            // other key.
            switch(dto)
            {
                case Com.NordeVo.Calls.Dto.VehicleType.CC1_BUILDING_COLLECT:
                    return VehicleType.CC1_BUILDING_COLLECT;
                case Com.NordeVo.Calls.Dto.VehicleType.CC1_PROD:
                    return VehicleType.CC1_PROD;
                case Com.NordeVo.Calls.Dto.VehicleType.CC1_STOCK:
                    return VehicleType.CC1_STOCK;

                case Com.NordeVo.Calls.Dto.VehicleType.CC2_BUILDING_COLLECT:
                    return VehicleType.CC2_BUILDING_COLLECT;
                case Com.NordeVo.Calls.Dto.VehicleType.CC2_PROD:
                    return VehicleType.CC2_PROD;
                case Com.NordeVo.Calls.Dto.VehicleType.CC2_STOCK:
                    return VehicleType.CC2_STOCK;

                case Com.NordeVo.Calls.Dto.VehicleType.CC3_BUILDING_COLLECT:
                    return VehicleType.CC3_BUILDING_COLLECT;
                case Com.NordeVo.Calls.Dto.VehicleType.CC3_PROD:
                    return VehicleType.CC3_PROD;
                case Com.NordeVo.Calls.Dto.VehicleType.CC3_STOCK:
                    return VehicleType.CC3_STOCK;

                case Com.NordeVo.Calls.Dto.VehicleType.RV:
                    return VehicleType.RV;

                case Com.NordeVo.Calls.Dto.VehicleType.TC_BUILDING_COLLECT:
                    return VehicleType.TC_BUILDING_COLLECT;
                case Com.NordeVo.Calls.Dto.VehicleType.TC_PROD:
                    return VehicleType.TC_PROD;
                case Com.NordeVo.Calls.Dto.VehicleType.TC_STOCK:
                    return VehicleType.TC_STOCK;

                case Com.NordeVo.Calls.Dto.VehicleType.TROOPS_RECRUITMENT:
                    return VehicleType.TROOPS_RECRUITMENT;
                case Com.NordeVo.Calls.Dto.VehicleType.TROOPS_TRANSPORT:
                    return VehicleType.TROOPS_TRANSPORT;
                case Com.NordeVo.Calls.Dto.VehicleType.SCOUT:
                    return VehicleType.SCOUT;
                case Com.NordeVo.Calls.Dto.VehicleType.FACTION:
                    return VehicleType.FACTION;

                default:
                    break;
            }

            return VehicleType.NONE;
        }

        /// <summary>
        /// Returns a VehicleType parsed from a Level type. Returns VehicleType.NONE on invalid categ type.
        /// </summary>
        public static VehicleType FromLevelType(LevelDataType levelType)
        {
            // Only VEHICLE_RV and VEHICLE_TROOPS_RECRUITMENT name a vehicle. HQDataManager uses
            // this on a level-0 price constraint to find the unlocker vehicle, and it skips
            // constraints that come back as NONE.
            switch(levelType)
            {
                case LevelDataType.VEHICLE_RV:
                    return VehicleType.RV;

                case LevelDataType.VEHICLE_TROOPS_RECRUITMENT:
                    return VehicleType.TROOPS_RECRUITMENT;

                default:
                    break;
            }

            return VehicleType.NONE;
        }
        #endregion
    };
};
