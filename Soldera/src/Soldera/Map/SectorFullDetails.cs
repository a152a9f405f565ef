/*
 * Keeps the full details of one sector, filled from one server DTO and read through
 * ISectorFullDetailsAndFightsFull: the factions ranked just above and under, the leaderboard, the
 * member list and the fight history. Every contained object is pooled. UpdateFromDto reuses or
 * borrows the single factions, rebuilds the leaderboard and member lists from their pools, and
 * hands the fight DTOs to SectorFightHistory; Reset returns everything. SectorFullDetailsPool
 * hands out and takes back the details objects themselves.
 */
using Com.NordeVo.Core.Event;
using Faction;
using System.Collections.Generic;
using Soldera.Utils;
using SOLDERA.Map;
using Com.NordeVo.Calls.Dto;
using SectorFullDetailsAndFightsFull_Dto = Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull;

namespace SOLDERA.Map
{
    public static class SectorFullDetailsPool
    {
        private static ManagedPool<SectorFullDetails> sectorFullDetailsPool = new ManagedPool<SectorFullDetails>(-1);
        
        public static SectorFullDetails GetPooledSectorFullDetails()
        {
            return sectorFullDetailsPool.GetItem();
        }
        
        public static void ReleasePooledObject(SectorFullDetails i_details)
        {
            if (i_details == null)
            {
                return;
            }
            sectorFullDetailsPool.ResetItem(i_details);
        }
        
        public static int GetTotalCount()
        {
            return sectorFullDetailsPool.TotalCount;
        }
        
        public static int GetUsedCount()
        {
            return sectorFullDetailsPool.UsedCount;
        }
    }
    
    public class SectorFullDetails : EventDispatcher, IPoolable, ISectorFullDetailsAndFightsFull
    {
        /// <summary>
        /// Set from outside and zeroed by Reset; UpdateFromDto does not touch it.
        /// </summary>
        public long LastUpdateDateTimestamp;
        private FactionOnSector factionAbove;
        private FactionOnSector factionUnder;

        /// <summary>
        /// Each pair of lists holds the same objects. One is typed by interface, for the
        /// enumerators handed to readers; the other is concrete, for release to the pool.
        /// </summary>
        private List<IUserOnSector> members = new List<IUserOnSector>();
        private List<UserOnSector> membersMutable = new List<UserOnSector>();

        private List<IFactionOnSector> leaderboardFactions = new List<IFactionOnSector>();
        private List<FactionOnSector> leaderboardFactionsMutable = new List<FactionOnSector>();

        private SectorFightHistory fightHistory;
        
        public SectorFullDetails()
        {
        }

        /// <summary>
        /// Returns null for a null DTO and changes nothing. When the provider knows my faction, its
        /// tag is passed down so each faction can flag itself. When the DTO has no sector, nothing
        /// else changes either, including the fight history, which is only read inside that branch.
        /// </summary>
        public SectorFullDetails UpdateFromDto(SectorFullDetailsAndFightsFull_Dto i_dto, Users.UserDataFactionFights i_factionFightsData, IFactionsProvider i_factionsProvider = null)
        {
            if (i_dto == null)
            {
                UnityEngine.Debug.LogError("Trying to init sector full details data from null dto");
                return null;
            }
            string myFactionTag = null;
            if (i_factionsProvider != null && i_factionsProvider.MyFaction != null)
            {
                myFactionTag = i_factionsProvider.MyFaction.FactionTag;
            }
            if (i_dto.sector != null)
            {
                // A present faction reuses the held object or borrows one from the pool. An absent
                // one is released and nulled, and release accepts null when nothing was held.
                if (i_dto.sector.faction_above != null)
                {
                    if (factionAbove == null)
                    {
                        factionAbove = FactionOnSectorPool.GetPooledFactionOnSector();
                    }
                    factionAbove.UpdateFromDto(i_dto.sector.faction_above, myFactionTag, null);
                }
                else
                {
                    FactionOnSectorPool.ReleasePooledObject(factionAbove);
                    factionAbove = null;
                }
                if (i_dto.sector.faction_under != null)
                {
                    if (factionUnder == null)
                    {
                        factionUnder = FactionOnSectorPool.GetPooledFactionOnSector();
                    }
                    factionUnder.UpdateFromDto(i_dto.sector.faction_under, myFactionTag, null);
                }
                else
                {
                    FactionOnSectorPool.ReleasePooledObject(factionUnder);
                    factionUnder = null;
                }
                // The leaderboard is rebuilt from scratch in DTO order: old entries go back to the
                // pool and each DTO entry gets one new pooled object. For example, 5 entries
                // always give 5 objects, however many were held before. A null leaderboard just
                // empties it.
                if (i_dto.sector.leaderboard != null)
                {
                    if (leaderboardFactions == null)
                    {
                        leaderboardFactions = new List<IFactionOnSector>();
                    }
                    releaseLeaderborardFactions();
                    int factionsCount = i_dto.sector.leaderboard.Count;
                    for (int i = 0; i < factionsCount; i++)
                    {
                        FactionOnSector newFaction = FactionOnSectorPool.GetPooledFactionOnSector();
                        newFaction.UpdateFromDto(i_dto.sector.leaderboard[i], myFactionTag, null);
                        leaderboardFactions.Add(newFaction);
                        leaderboardFactionsMutable.Add(newFaction);
                    }
                }
                else
                {
                    releaseLeaderborardFactions();
                }
                if (i_dto.sector.faction_members != null)
                {
                    if (members == null)
                    {
                        members = new List<IUserOnSector>();
                    }
                    releaseMembers();
                    int membersCount = i_dto.sector.faction_members.Count;
                    for (int i = 0; i < membersCount; i++)
                    {
                        UserOnSector newUser = UserOnSectorPool.GetPooledUserOnSector();
                        // Members receive the whole provider rather than only the tag.
                        newUser.UpdateFromDto(i_dto.sector.faction_members[i], i_factionsProvider);
                        members.Add(newUser);
                        membersMutable.Add(newUser);
                    }
                }
                else
                {
                    releaseMembers();
                }
                // The history object is created once and kept; later updates and Reset only
                // release its fights.
                if (i_dto.fights_history != null)
                {
                    if (fightHistory == null)
                    {
                        fightHistory = new SectorFightHistory();
                    }
                    fightHistory.UpdateFromDto(i_dto.fights_history.GetEnumerator(), i_factionFightsData, myFactionTag);
                }
                else
                {
                    if (fightHistory != null)
                    {
                        fightHistory.ReleaseFightHistory();
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Listeners hear EVT_WILL_DISPOSE and are removed before any pooled object is released.
        /// Then every contained object goes back to its pool, and the history is emptied but kept.
        /// </summary>
        public void Reset()
        {
            if (!_disposed)
            {
                DispatchEvent("EVT_WILL_DISPOSE");
                RemoveAllListeners();
            }

            if (factionAbove != null)
            {
                FactionOnSectorPool.ReleasePooledObject(factionAbove);
                factionAbove = null;
            }

            LastUpdateDateTimestamp = 0;
            
            if (factionUnder != null)
            {
                FactionOnSectorPool.ReleasePooledObject(factionUnder);
                factionUnder = null;
            }
            releaseLeaderborardFactions();
            releaseMembers();
            if (fightHistory != null)
            {
                fightHistory.ReleaseFightHistory();
            }
        }

        public override void Dispose()
        {
            Reset();
            base.Dispose();
        }

        public IFactionOnSector FactionAbove { get { return factionAbove; } }
        public IFactionOnSector FactionUnder { get { return factionUnder; } }
        /// <summary>
        /// Each read gives a new enumerator over the live list. The next update or Reset clears
        /// that list, after which a List enumerator throws if moved again.
        /// </summary>
        public IEnumerator<IUserOnSector> Members { get { return members.GetEnumerator(); } }
        public IEnumerator<IFactionOnSector> LeaderboardFactions { get { return leaderboardFactions.GetEnumerator(); } }
        public ISectorFightHistory FightHistory { get { return fightHistory; } }

        /// <summary>
        /// Returns each leaderboard entry to the pool, then empties both lists.
        /// </summary>
        private void releaseLeaderborardFactions()
        {
            if (leaderboardFactionsMutable != null)
            {
                for (int i = 0; i < leaderboardFactionsMutable.Count; i++)
                {
                    FactionOnSectorPool.ReleasePooledObject(leaderboardFactionsMutable[i]);
                }
                leaderboardFactionsMutable.Clear();
                leaderboardFactions.Clear();
            }
        }

        /// <summary>
        /// Each member is released to its pool and then reset here as well, before both lists are
        /// emptied.
        /// </summary>
        private void releaseMembers()
        {
            if (membersMutable != null)
            {
                for (int i = 0; i < membersMutable.Count; i++)
                {
                    UserOnSectorPool.ReleasePooledObject(membersMutable[i]);
                    membersMutable[i].Reset();
                }
                members.Clear();
                membersMutable.Clear();
            }
        }
    }
}
