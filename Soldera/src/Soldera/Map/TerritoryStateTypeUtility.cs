/*
 * Converts between territory state types and next-state DTO values; both directions ignore their
 * argument and return the SCOUTED value.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;

namespace SOLDERA.Map
{
    public static class TerritoryStateTypeUtility
    {
        //do not use, territoryState usage deprecated
        public static TerritoryStateType FromDtoNext(TerritoryNextState dto)
        {
            return TerritoryStateType.SCOUTED;
        }

        public static TerritoryNextState ToDtoNext(TerritoryStateType type)
        {
            return TerritoryNextState.SCOUTED;
        }
    }
}
