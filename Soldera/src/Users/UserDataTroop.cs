using Com.NordeVo.Calls.Dto;
using Troops;
using TroopType = Troops.TroopType;

namespace Users
{
    /// <summary>
    /// Read-only troop type and level built from server data. It has no ToDto.
    /// </summary>
    public class UserDataTroop
    {
        private TroopType _type;
        private UserDataLevel _level;

        /// <summary>
        /// The dto is read directly, so it must not be null.
        /// </summary>
        public static UserDataTroop FromDto(UserTroopData dto)
        {
            return new UserDataTroop()
            {
                _type = TroopTypeUtility.FromDto(dto.type),
                _level = UserDataLevel.FromDto(dto.level)
            };
        }

        /// <summary>
        /// Accesseur de lecture seule du type de troupe.
        /// </summary>
        public TroopType Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Accesseur de lecture seule du niveau de la troupe.
        /// </summary>
        public UserDataLevel Level
        {
            get
            {
                return _level;
            }
        }
    }
}
