/*
 * Holds one vehicle category as read from its DTO: the category type, an ordered list of member
 * vehicle types and a localized description. HQDataManager uses these to map both category types
 * and vehicle types back to a category. VehicleCategTypeUtility converts the DTO category enum,
 * falling back to NONE for values it has no case for.
 */
namespace HQ
{
    using Com.NordeVo.Localization;
    using System.Collections.Generic;

    public class VehicleCateg
    {
        #region Attributes & properties

        private VehicleCategType _categType;
        private Com.NordeVo.Utility.Description _description;
        // Nb: This list can't be sorted - it's a C2S dependency.
        private List<VehicleType> _vehicles;

        #endregion


        /// <summary>
        /// Builds the description without a localizer.
        /// </summary>
        public static VehicleCateg FromDto(Com.NordeVo.Calls.Dto.VehicleCateg dto)
        {
            return FromDto(dto , null);
        }

        /// <summary>
        /// Returns null for a null DTO. A null vehicle list yields an empty list, never null, so
        /// VehiclesTypes can be iterated without a check.
        /// </summary>
        public static VehicleCateg FromDto(Com.NordeVo.Calls.Dto.VehicleCateg dto, ILocalizer localizer)
        {
            if (dto == null)
                return null;

            var ret = new VehicleCateg();
            ret._categType = VehicleCategTypeUtility.FromDto(dto.categ_type);

            ret._vehicles = new List<VehicleType>();
            int count = null == dto.vehicles ? 0 : dto.vehicles.Count;
            for (int i = 0; i < count; i++)
                ret._vehicles.Add( VehicleTypeUtility.FromDto( dto.vehicles[i]));

            // The localizer is forwarded to Description.FromDto and may be null through the
            // one-argument overload.
            ret._description = Com.NordeVo.Utility.Description.FromDto(dto.desc , localizer);

            return ret;
        }
        #region Public API

        public VehicleCategType CategType { get { return _categType; } }
        public Com.NordeVo.Utility.Description Description { get { return _description; } }
        public List<VehicleType> VehiclesTypes { get { return _vehicles; } }

        #endregion
    }
    public static class VehicleCategTypeUtility
    {
        /// <summary>
        /// FIGHT, RESOURCE and UTILITY map by name; any other DTO value becomes NONE.
        /// </summary>
        public static VehicleCategType FromDto(Com.NordeVo.Calls.Dto.VehicleCategType dto)
        {
            switch(dto)
            {
                case Com.NordeVo.Calls.Dto.VehicleCategType.FIGHT:
                    return VehicleCategType.FIGHT;
                case Com.NordeVo.Calls.Dto.VehicleCategType.RESOURCE:
                    return VehicleCategType.RESOURCE;
                case Com.NordeVo.Calls.Dto.VehicleCategType.UTILITY:
                    return VehicleCategType.UTILITY;
            }

            return VehicleCategType.NONE;
        }
    }
};
