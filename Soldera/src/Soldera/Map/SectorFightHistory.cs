/*
 * Turns server fight records into reusable client objects for a sector's fight history.
 * SectorFightHistory.UpdateFromDto first returns its previous fights to SectorFightPool, then
 * takes one SectorFight per DTO and fills it. Each fight is kept in three collections: an
 * interface list for readers, a concrete list and a map by fight id. Each SectorFight in turn
 * borrows two FactionInFight objects and two TroopUnit objects from their pools and gives them
 * back in Reset. FactionFightResultTypeUtility converts the fight result between the client enum
 * and the DTO enum in both directions.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Soldera.Utils;
using SOLDERA.Map;
using Users;
using UnityEngine;
using Troops;
using FactionFightResultType_Dto = Com.NordeVo.Calls.Dto.FactionFightResultType;
using FactionFightFull_Dto = Com.NordeVo.Calls.Dto.FactionFightFull;
using FactionFightLight_Dto = Com.NordeVo.Calls.Dto.FactionFightLight;
using TroopUnit = Troops.TroopUnit;

namespace SOLDERA.Map
{
    public static class FactionFightResultTypeUtility
    {
        /// <summary>
        /// Each known result maps to the DTO value of the same name; any other value, NONE
        /// included, becomes COCKBLOCKED.
        /// </summary>
        public static FactionFightResultType_Dto ToDto(FactionFightResultType type)
        {
            switch (type)
            {
                case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY;
                case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY;
                case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT;
                case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT;
                case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED;
                default:
                    return FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED;
            }
        }

        /// <summary>
        /// Unknown DTO values become NONE, so passing such a value through FromDto and then ToDto
        /// yields COCKBLOCKED.
        /// </summary>
        public static FactionFightResultType FromDto(FactionFightResultType_Dto dto)
        {
            switch (dto)
            {
                case FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY:
                    return FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY;
                case FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY:
                    return FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY;
                case FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT:
                    return FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT;
                case FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT:
                    return FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT;
                case FactionFightResultType_Dto.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED:
                    return FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED;
                default:
                    return FactionFightResultType.NONE;
            }
        }
    }

    public class SectorFightHistory : ISectorFightHistory
    {
        #region data
        /// <summary>
        /// The three collections hold the same SectorFight objects in DTO order. fightsExposed
        /// gives readers the interface type, fightsMutable gives this class the concrete type for
        /// release, and fightsMutableById backs GetSectorFight. All three are created together in
        /// UpdateFromDto and cleared together in ReleaseFightHistory.
        /// </summary>
        private Dictionary<long, SectorFight> fightsMutableById;
        private List<ISectorFight> fightsExposed;
        private List<SectorFight> fightsMutable;
        #endregion data

        #region ctor
        public SectorFightHistory()
        {
        }

        /// <summary>
        /// Rebuilds the whole history. The collections are created on first use and the old fights
        /// released before anything is read, so even a null enumerator leaves the history empty
        /// before null is returned.
        /// </summary>
        public SectorFightHistory UpdateFromDto(IEnumerator<FactionFightFull_Dto> i_dtoEnum, UserDataFactionFights i_factionFightsData, string i_myFactionTag)
        {
            if (fightsMutableById == null)
            {
                fightsMutableById = new Dictionary<long, SectorFight>();
            }
            if (fightsExposed == null)
            {
                fightsExposed = new List<ISectorFight>();
            }
            if (fightsMutable == null)
            {
                fightsMutable = new List<SectorFight>();
            }
            ReleaseFightHistory();
            if (i_dtoEnum == null)
            {
                Debug.LogError("Sector warning : trying to update a SectorFightHistory from a null i_dtoEnum. ");
                return null;
            }
            // Rewinds the enumerator so every fight is read from the first one, whatever position
            // the caller left it at.
            i_dtoEnum.Reset();
            while (i_dtoEnum.MoveNext())
            {
                SectorFight fightAdded = SectorFightPool.GetPooledSectorFight();
                // A fight whose full or light DTO is null comes back as null from UpdateFromDto;
                // it goes back to the pool at once instead of being listed.
                if (fightAdded.UpdateFromDto(i_dtoEnum.Current, i_factionFightsData, i_myFactionTag) != null)
                {
                    fightsExposed.Add(fightAdded);
                    fightsMutable.Add(fightAdded);
                    // A repeated FightId makes Dictionary.Add throw, after that fight is already
                    // in both lists.
                    fightsMutableById.Add(fightAdded.FightId, fightAdded);
                }
                else
                {
                    Debug.LogError("Sector warning : trying to update a SectorFight from a null dto. Aborting and releasing from pool.");
                    SectorFightPool.ReleasePooledObject(fightAdded);
                }
            }

            return this;
        }

        #endregion ctor

        #region ISectorFightHistory
        /// <summary>
        /// Returns a fresh enumerator over the live list, which the next UpdateFromDto or
        /// ReleaseFightHistory clears.
        /// </summary>
        public IEnumerator<ISectorFight> AllFights
        {
            get
            {
                if (fightsExposed == null)
                {
                    return null;
                }
                return fightsExposed.GetEnumerator();
            }
        }

        /// <summary>
        /// Requires UpdateFromDto to have run, since the map is created there. An unknown id logs
        /// an error and returns null.
        /// </summary>
        public ISectorFight GetSectorFight(long i_fightId)
        {
            SectorFight retVal = null;
            if (!fightsMutableById.TryGetValue(i_fightId, out retVal))
            {
                Debug.LogError("Error : trying to access a non registered fight in fight history.");
            }
            if (retVal == null)
            {
                Debug.LogError("Error : sector fight is null. returning null");
            }
            return retVal;
        }

        /// <summary>
        /// Returns the last fight in the order the DTO enumerator supplied them, while FirstFight
        /// gives the first. Both return null when no fight is held.
        /// </summary>
        public ISectorFight MostRecentFight
        {
            get
            {
                if (fightsMutable == null || fightsMutable.Count < 1)
                {
                    return null;
                }
                return fightsMutable[fightsMutable.Count - 1];
            }
        }
        
        public ISectorFight FirstFight
        {
            get
            {
                if (fightsMutable == null || fightsMutable.Count < 1)
                {
                    return null;
                }
                return fightsMutable[0];
            }
        }

        public int SectorFightsCount
        {
            get
            {
                if (fightsExposed == null)
                {
                    return 0;
                }
                return fightsExposed.Count;
            }
        }

        /// <summary>
        /// Returns every fight to SectorFightPool and empties the three collections. The single
        /// null check covers all three because they are created together.
        /// </summary>
        public void ReleaseFightHistory()
        {
            if (fightsMutable != null)
            {
                for (int i = 0; i < fightsMutable.Count; i++)
                {
                    SectorFightPool.ReleasePooledObject(fightsMutable[i]);
                }
                fightsMutableById.Clear();
                fightsExposed.Clear();
                fightsMutable.Clear();
            }
        }
        #endregion ISectorFightHistory
    }
    
    /// <summary>
    /// One fight's result for this client: ids, timestamp, troop-currency reward, both factions,
    /// and this player's troops before and after. Whether the fight was collected is looked up on
    /// demand.
    /// </summary>
    public class SectorFight : IDisposable, IPoolable, ISectorFight
    {
        #region data
        private long fightId = -1;
        private long sectorId = -1;
        private long fightTimestampUtc = -1;
        private Shop.Transaction myReward;
        private bool hasReward;
        
        private FactionInFight attackingFaction;
        private FactionInFight defendingFaction;
        private TroopUnit myTroopsBefore;
        private TroopUnit myTroopsAfter;

        private FactionFightResultType resultType;

        /// <summary>
        /// Stored by the full-DTO update and read only by IsFightCollectedMyFaction.
        /// </summary>
        private UserDataFactionFights factionFightsData;
        private string myFactionTag;
        #endregion data

        #region ctor
        public SectorFight()
        {

        }

        /// <summary>
        /// Fills the light fields and rebuilds the reward. The existing transaction is multiplied
        /// by zero, the result replaces myReward, and my_tc_reward is added as troop currency. For
        /// example, my_tc_reward 25 gives a reward holding 25 troop currency and HasReward true,
        /// while 0 leaves the reward empty and HasReward false.
        /// </summary>
        public SectorFight UpdateFromDto(FactionFightLight_Dto i_dto)
        {
            if (i_dto == null)
            {
                return null;
            }
            fightId = i_dto.fight_uuid;
            sectorId = i_dto.sector_id;
            fightTimestampUtc = i_dto.fight_timestamp_ms;
            if (myReward == null)
            {
                myReward = new Shop.Transaction();
            }
            myReward = myReward.Multiply(0.0);
            myReward.AddValueForCurrencyType(Shop.CurrencyType.TROOP_CURRENCY, i_dto.my_tc_reward);
            hasReward = i_dto.my_tc_reward > 0;
            return this;
        }

        public SectorFight UpdateFromDto(FactionFightFull_Dto i_dto, UserDataFactionFights i_factionFightsData, string i_myFactionTag)
        {
            if (i_dto == null)
            {
                return null;
            }
            // These two are stored before the light-data check, so they are kept even when the
            // method then returns null.
            factionFightsData = i_factionFightsData;
            myFactionTag = i_myFactionTag;
            // The light data is read before the nested objects. A null light_data stops this
            // method, which then returns null.
            if (UpdateFromDto(i_dto.light_data) == null)
            {
                return null;
            }
            // The nested objects are borrowed only when missing. After Reset they are null and
            // come fresh from their pools; on a repeated update without Reset they are reused.
            if (attackingFaction == null)
            {
                attackingFaction = FactionInFightPool.GetPooledFactionInFight();
            }
            if (defendingFaction == null)
            {
                defendingFaction = FactionInFightPool.GetPooledFactionInFight();
            }
            if (myTroopsBefore == null)
            {
                myTroopsBefore = TroopUnitPool.GetPooledTroopUnit();
            }
            if (myTroopsAfter == null)
            {
                myTroopsAfter = TroopUnitPool.GetPooledTroopUnit();
            }
            attackingFaction.UpdateFromDto(i_dto.attacking_faction);
            defendingFaction.UpdateFromDto(i_dto.defending_faction);
            // A null my_troops_before or my_troops_after leaves that troop unit as it was.
            if (i_dto.my_troops_before != null)
            {
                myTroopsBefore.UpdateData(TroopTypeUtility.FromDto(i_dto.my_troops_before.type), i_dto.my_troops_before.count, i_dto.my_troops_before.level, null);
            }
            if (i_dto.my_troops_after != null)
            {
                myTroopsAfter.UpdateData(TroopTypeUtility.FromDto(i_dto.my_troops_after.type), i_dto.my_troops_after.count, i_dto.my_troops_after.level, null);
            }
            resultType = FactionFightResultTypeUtility.FromDto(i_dto.fight_result_type);
            return this;
        }
        #endregion ctor

        #region ISectorFight
        public long FightId { get { return fightId; } }
        public long SectorId { get { return sectorId; } }
        public long FightTimestampUtc { get { return fightTimestampUtc; } }
        public Shop.Transaction MyReward { get { return myReward; } }
        public bool HasReward { get { return hasReward; } }
        
        public IFactionInFight AttackingFaction { get { return attackingFaction; } }
        public IFactionInFight DefendingFaction { get { return defendingFaction; } }
        public ITroopUnit MyTroopsBefore { get { return myTroopsBefore; } }
        public ITroopUnit MyTroopsAfter { get { return myTroopsAfter; } }

        public FactionFightResultType ResultType { get { return resultType; } }

        /// <summary>
        /// Returns false when either the fight data or the faction tag was not supplied; otherwise
        /// the answer comes from the faction fights data, looked up by tag and fight id.
        /// </summary>
        public bool IsFightCollectedMyFaction
        {
            get
            {
                if (factionFightsData == null || myFactionTag == null)
                {
                    return false;
                }
                return factionFightsData.IsFightCollected(myFactionTag, fightId);
            }
        }
        #endregion ISectorFight

        public void Reset()
        {
            fightId = -1;
            sectorId = -1;
            fightTimestampUtc = -1;
            hasReward = false;
            // Only a fight filled through UpdateFromDto has a myReward, so a fresh instance has
            // nothing to zero.
            if (myReward != null)
            {
                myReward = myReward.Multiply(0.0);
            }
            // Each nested object goes back to its pool and its field is nulled, so the next full
            // update borrows new ones. The pool release methods accept null, so a fight filled
            // only from light data can be reset too.
            FactionInFightPool.ReleasePooledObject(attackingFaction);
            attackingFaction = null;
            FactionInFightPool.ReleasePooledObject(defendingFaction);
            defendingFaction = null;
            TroopUnitPool.ReleasePooledObject(myTroopsBefore);
            myTroopsBefore = null;
            TroopUnitPool.ReleasePooledObject(myTroopsAfter);
            myTroopsAfter = null;
            resultType = FactionFightResultType.NONE;
        }

        public void Dispose()
        {
            Reset();
        }
    }
}
