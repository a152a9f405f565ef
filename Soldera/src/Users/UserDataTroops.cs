/*
 * Builds the user's troop list from a DTO, converting each entry with UserDataTroop.FromDto. A
 * null DTO gives null, and a null troop list gives an empty list.
 */
using Com.NordeVo.Calls.Dto;
using System.Collections.Generic;

namespace Users
{
    public class UserDataTroops
    {
        private List<UserDataTroop> _troops;

        public static UserDataTroops FromDto(UserTroopsData dto)
        {
            UserDataTroops ut = new UserDataTroops();
            ut._troops = new List<UserDataTroop>();

            // The instance built above is dropped on a null dto, so callers get null, not an empty
            // holder.
            if (dto == null)
            {
                return null;
            }

            // A null dto.troops gives count 0 and so an empty Troops list.
            int count = dto.troops == null ? 0 : dto.troops.Count;
            for (int i = 0; i < count; ++i)
            {
                ut._troops.Add(UserDataTroop.FromDto(dto.troops[i]));
            }

            return ut;
        }

        public List<UserDataTroop> Troops
        {
            get
            {
                return _troops;
            }
        }
    }
}
