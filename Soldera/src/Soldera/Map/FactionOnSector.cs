/*
 * Holds one faction's standing on a sector, copied from a server DTO: tag, name, rank, troop and
 * territory counts, prestige, average abilities and shield flag, plus a leaderboard rank that is
 * set separately. Instances come from FactionOnSectorPool and go back to it. SectorFullDetails
 * uses them for the factions above and under a sector and for each leaderboard entry. As an
 * EventDispatcher, an instance announces EVT_WILL_DISPOSE to its listeners and drops them when
 * reset, so listeners learn of the reset before its data is cleared.
 */
using Com.NordeVo.Core.Event;
using Faction;
using Soldera.Utils;
using System;
using Com.NordeVo.Calls.Dto;
using Fight;
using FactionOnSector_Dto = Com.NordeVo.Calls.Dto.FactionOnSector;


namespace SOLDERA.Map
{
    public static class FactionOnSectorPool
    {
        /// <summary>
        /// Static and shared by all callers; ReleasePooledObject ignores null, which lets owners
        /// release a slot they never filled.
        /// </summary>
        private static ManagedPool<FactionOnSector> factionOnSectorPool = new ManagedPool<FactionOnSector>(-1);
        
        public static FactionOnSector GetPooledFactionOnSector()
        {
            return factionOnSectorPool.GetItem();
        }
        
        public static void ReleasePooledObject(FactionOnSector i_details)
        {
            if (i_details == null)
            {
                return;
            }
            factionOnSectorPool.ResetItem(i_details);
        }
        
        public static int GetTotalCount()
        {
            return factionOnSectorPool.TotalCount;
        }
        
        public static int GetUsedCount()
        {
            return factionOnSectorPool.UsedCount;
        }
    }
    
    public class FactionOnSector : EventDispatcher, IDisposable, IPoolable, IFactionOnSector
    {
        #region Sector
        protected string foSTag;
        protected string foSName;
        /// <summary>
        /// -1 is the starting and reset value for both rank indices; UpdateFromDto always
        /// overwrites foSRankIndex but never touches rankIndex.
        /// </summary>
        protected int foSRankIndex = -1;
        protected int foSRankProgression;
        protected int foSTotalTroopsCount;
        protected int foSTotalTerritoriesCount;
        protected int foSPrestigePoints;
        protected int foSAverageLifePoints;
        protected int foSAverageAttack;
        protected int foSAverageSpeed;
        protected int foSBlazonId = -1;
        protected bool isMyFaction;
        protected bool hasShield;
        #endregion

        #region Leaderboard
        protected int rankIndex = -1;
        #endregion
        
        #region ctor
        public FactionOnSector(){}

        /// <summary>
        /// Returns null for a null DTO without changing anything. The faction counts as mine when
        /// the DTO's light data carries the same tag as i_myFactionTag. With no light data but a
        /// myFaction given, it is taken as mine and borrows that faction's tag and blazon. With
        /// neither, tag and blazon keep their earlier values and isMyFaction stays false.
        /// </summary>
        public FactionOnSector UpdateFromDto(FactionOnSector_Dto i_dto, string i_myFactionTag, IFaction myFaction = null)
        {
            if (i_dto == null)
            {
                return null;
            }
            isMyFaction = false;
            if (i_dto.faction_light_data != null)
            {
                foSTag = i_dto.faction_light_data.faction_tag;
                isMyFaction = foSTag == i_myFactionTag;
                foSBlazonId = i_dto.faction_light_data.blazon_id;
            }
            else if (myFaction != null)
            {
                isMyFaction = true;
                foSTag = myFaction.FactionTag;
                foSBlazonId = myFaction.BlazonId;
            }
            foSName = i_dto.faction_name;
            // A null name in the DTO falls back to myFaction's name when one is passed; otherwise
            // the name stays null.
            if (foSName == null && myFaction != null)
            {
                foSName = myFaction.FactionName;
            }
            foSRankIndex = i_dto.rank_index;
            foSRankProgression = i_dto.rank_progression;
            foSTotalTroopsCount = i_dto.total_troops_count;
            foSTotalTerritoriesCount = i_dto.total_territories_count;
            foSPrestigePoints = i_dto.prestige_points;
            // Life points come from the DTO's defense value. A null abilities object leaves the
            // three averages as they were.
            if (i_dto.total_average_abilities != null)
            {
                foSAverageLifePoints = i_dto.total_average_abilities.defense;
                foSAverageAttack = i_dto.total_average_abilities.attack;
                foSAverageSpeed = i_dto.total_average_abilities.speed;
            }
            hasShield = i_dto.has_shield;
            
            return this;
        }
        #endregion ctor

        #region IFactionOnSector
        public string FoSTag { get { return foSTag; } }
        public int FoSBlazonId { get { return foSBlazonId; } }
        public string FoSName { get { return foSName; } }
        public int FoSRankIndex { get { return foSRankIndex; } }
        public int FoSRankProgression { get { return foSRankProgression; } }
        public int FoSTotalTroopsCount { get { return foSTotalTroopsCount; } }
        public int FoSTotalTerritoriesCount { get { return foSTotalTerritoriesCount; } }
        public int FoSPrestigePoints { get { return foSPrestigePoints; } }
        public int FoSAverageLifePoints { get { return foSAverageLifePoints; } }
        public int FoSAverageAttack { get { return foSAverageAttack; } }
        public int FoSAverageSpeed { get { return foSAverageSpeed; } }
        public bool IsMyFaction { get { return isMyFaction; } }
        public bool HasShield { get { return hasShield; } }
        #endregion IFactionOnSector
        
        #region Leaderboard
        /// <summary>
        /// Set from outside rather than by UpdateFromDto; Reset returns it to -1.
        /// </summary>
        public int RankIndex { get { return rankIndex; } set { rankIndex = value; } }
        #endregion
        
        #region pooling
        /// <summary>
        /// The will-dispose event goes out only while the dispatcher is not yet disposed. Listeners
        /// are removed right after, so none of them see the cleared fields or later reuses of this
        /// pooled object.
        /// </summary>
        public virtual void Reset()
        {
            if (!_disposed)
            {
                DispatchEvent("EVT_WILL_DISPOSE");
                RemoveAllListeners();
            }
            foSTag = null;
            foSName = null;
            foSRankIndex = -1;
            foSBlazonId = -1;
            foSRankProgression = 0;
            foSTotalTroopsCount = 0;
            foSTotalTerritoriesCount = 0;
            foSPrestigePoints = 0;
            foSAverageLifePoints = 0;
            foSAverageAttack = 0;
            foSAverageSpeed = 0;
            isMyFaction = false;
            hasShield = false;

            rankIndex = -1;
        }
        #endregion pooling

        #region dispose
        /// <summary>
        /// Reset runs first, so its event is dispatched before the base dispatcher disposes.
        /// </summary>
        public override void Dispose()
        {
            Reset();
            base.Dispose();
        }
        #endregion dispose
    }
}
