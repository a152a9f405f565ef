/*
 * Holds one faction's side of a fight and copies it from a server DTO: the before and after values
 * of prestige, rank and troop count, plus tag, name, blazon and average abilities, all read
 * through the IFactionInFight getters. Instances are reused: FactionInFightPool hands them out and
 * takes them back, and SectorFight fills one for each side through UpdateFromDto. Reset clears the
 * scalar fields but keeps the FightingAbilities object, so the next UpdateFromDto can update it in
 * place; Dispose also drops it. SectorFightPool sits here as well and wraps the pool of
 * SectorFight objects in the same way.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Fight;
using Soldera.Utils;
using FactionInFight_Dto = Com.NordeVo.Calls.Dto.FactionInFight;

namespace SOLDERA.Map
{
    public class FactionInFight : IDisposable, IPoolable, IFactionInFight
    {
        #region data
        /// <summary>
        /// -1 is the starting and reset value, and it is kept until some DTO supplies faction light
        /// data.
        /// </summary>
        private int blazonId = -1;
        private string factionTag;
        private string factionName;
        private int prestigePointsBefore;
        private int prestigePointsAfter;
        private int rankIndexBefore;
        private int rankIndexAfter;
        private FightingAbilities totalAverageAbilities;
        private int totalTroopsCountBefore;
        private int totalTroopsCountAfter;
        #endregion data

        #region ctor
        public FactionInFight()
        {

        }

        /// <summary>
        /// Copies the DTO into this instance and returns it; a null DTO returns null and leaves
        /// every field as it was. Tag and blazon are taken only when faction_light_data is present,
        /// otherwise they keep their earlier values, which after Reset are null and -1.
        /// </summary>
        public FactionInFight UpdateFromDto(FactionInFight_Dto i_dto)
        {
            if (i_dto == null)
            {
                return null;
            }
            if (i_dto.faction_light_data != null)
            {
                factionTag = i_dto.faction_light_data.faction_tag;
                blazonId = i_dto.faction_light_data.blazon_id;
            }
            factionName = i_dto.faction_name;
            prestigePointsAfter = i_dto.prestige_points_after;
            prestigePointsBefore = i_dto.prestige_points_before;
            rankIndexAfter = i_dto.rank_index_after;
            rankIndexBefore = i_dto.rank_index_before;
            totalTroopsCountAfter = i_dto.total_troops_count_after;
            totalTroopsCountBefore = i_dto.total_troops_count_before;
            if (i_dto.total_average_abilities != null)
            {
                // The abilities object survives Reset, so a reused instance updates it with
                // attack, defense and speed instead of making a new one. A null
                // total_average_abilities leaves the previous abilities in place.
                if (totalAverageAbilities == null)
                {
                    totalAverageAbilities = FightingAbilities.FromDto(i_dto.total_average_abilities);
                }
                else
                {
                    totalAverageAbilities.UpdateWithData(i_dto.total_average_abilities.attack, i_dto.total_average_abilities.defense, i_dto.total_average_abilities.speed);
                }
            }
            return this;
        }
        #endregion ctor

        #region IFactionInFight
        public string FactionTag { get { return factionTag; } }
        public int BlazonId { get { return blazonId; } }
        public string FactionName { get { return factionName; } }
        public int PrestigePointsAfter { get { return prestigePointsAfter; } }
        public int PrestigePointsBefore { get { return prestigePointsBefore; } }
        public int RankIndexAfter { get { return rankIndexAfter; } }
        public int RankIndexBefore { get { return rankIndexBefore; } }
        public FightingAbilities TotalAverageAbilities { get { return totalAverageAbilities; } }
        public int TotalTroopsCountAfter { get { return totalTroopsCountAfter; } }
        public int TotalTroopsCountBefore { get { return totalTroopsCountBefore; } }
        #endregion IFactionInFight

        /// <summary>
        /// Puts every field except totalAverageAbilities back to its starting value so the pooled
        /// instance can be filled again.
        /// </summary>
        public void Reset()
        {
            factionTag = null;
            blazonId = -1;
            factionName = null;
            prestigePointsAfter = 0;
            prestigePointsBefore = 0;
            rankIndexAfter = 0;
            rankIndexBefore = 0;
            totalTroopsCountAfter = 0;
            totalTroopsCountBefore = 0;
        }

        public void Dispose()
        {
            Reset();
            totalAverageAbilities = null;
        }
    }
    
    public static class SectorFightPool
    {
        /// <summary>
        /// Shared by all callers; a fight taken with GetPooledSectorFight goes back through
        /// ReleasePooledObject, which ignores null.
        /// </summary>
        private static ManagedPool<SectorFight> sectorFightPool = new ManagedPool<SectorFight>(-1);
        
        public static SectorFight GetPooledSectorFight()
        {
            return sectorFightPool.GetItem();
        }
        
        public static void ReleasePooledObject(SectorFight i_fight)
        {
            if (i_fight == null)
            {
                return;
            }
            sectorFightPool.ResetItem(i_fight);
        }
        
        public static int GetTotalCount()
        {
            return sectorFightPool.TotalCount;
        }
        
        public static int GetUsedCount()
        {
            return sectorFightPool.UsedCount;
        }
    }
    
    public static class FactionInFightPool
    {
        /// <summary>
        /// SectorFight.Reset returns its attacking and defending factions here. ReleasePooledObject
        /// ignores a null argument, so a side that was never borrowed can be released without
        /// effect.
        /// </summary>
        private static ManagedPool<FactionInFight> factionInFightPool = new ManagedPool<FactionInFight>(-1);
        
        public static FactionInFight GetPooledFactionInFight()
        {
            return factionInFightPool.GetItem();
        }
        
        public static void ReleasePooledObject(FactionInFight i_factionInFight)
        {
            if (i_factionInFight == null)
            {
                return;
            }
            factionInFightPool.ResetItem(i_factionInFight);
        }
        
        public static int GetTotalCount()
        {
            return factionInFightPool.TotalCount;
        }
        
        public static int GetUsedCount()
        {
            return factionInFightPool.UsedCount;
        }
    }
}
