/*
 * Caches one map sector's data in three tiers of growing detail: light, mid and full. Each tier is
 * taken from a pool, or created, on its first update and is refilled in place from server DTOs
 * afterwards, with an event dispatched after each refresh. A mid update can also refresh light
 * data, and a full update can refresh mid and so light data, so listeners may get the light, mid
 * and full events in that order. Getters read through to the tier that holds the value and return
 * a fixed default such as -1, 0, false or null when that tier is absent. Fight-history flags come
 * from the shared UserDataFactionFights store, and marking fights seen or collected writes there
 * and signals the front dispatcher when the store asks for a backup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Soldera.Utils;
using Faction;
using Users;
using SOLDERA.Map.Utils;
using SOLDERA.UI;
using Shop;

namespace SOLDERA.Map
{
    public class Sector : EventDispatcher, IDisposable, IPoolable, ISector
    {
        /// EVENTS/
        public const string EVT_SECTOR_SELECTED_STATE_CHANGED = "EVT_SECTOR_SELECTED_STATE_CHANGED";
        public const string EVT_SECTOR_DID_REFRESH_LIGHT_DATA = "EVT_SECTOR_DID_REFRESH_LIGHT_DATA";
        public const string EVT_SECTOR_DID_REFRESH_MID_DETAILS = "EVT_SECTOR_DID_REFRESH_MID_DETAILS";
        public const string EVT_SECTOR_DID_REFRESH_FULL_DETAILS = "EVT_SECTOR_DID_REFRESH_FULL_DETAILS";
        /// <summary>
        /// Dispatched only when the to-collect flag actually flips after a collection, whereas
        /// EVT_DID_COLLECT_FIGHT_ON_SECTOR follows every completed collection.
        /// </summary>
        public const string EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED = "EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED";
		public const string EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED = "EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED";
		public const string EVT_DID_COLLECT_FIGHT_ON_SECTOR = "EVT_DID_COLLECT_FIGHT_ON_SECTOR";

        /// ATTRIBUTES
        private IEventDispatcher frontDispatcher = null;
        /// <summary>
        /// Not passed to the constructor. It stays null until an Update method receives a non-null
        /// provider, and a null argument never replaces it.
        /// </summary>
        private IFactionsProvider factionsProvider = null;
        /// <summary>
        /// Event name dispatched on frontDispatcher, not on this sector, whenever the fights store
        /// answers SHOULD_SAVE_BACKUP after a seen or collected change.
        /// </summary>
        private string evtSetBackupChanged = null;
        private ITransactionProvider transactionProvider = null;
        /// <summary>
        /// Shared store of seen and collected fights. It is set by UpdateMidDetails or
        /// RefreshFightData when they are given one.
        /// </summary>
        private UserDataFactionFights factionFights = null;
        private bool isSectorOfMyFaction = false;
        private bool isSelected = false;
        /// Sector data
        /// LIGHT
        private SectorLightDetails lightData = null;
        /// <summary>
        /// Single reusable DTO filled by getFightDto; each call overwrites the previous contents.
        /// </summary>
        private FactionFightLight fightDto = null;
        private ISectorFight toCollectFight = null;
        /// MID
        private SectorMidDetails midData = null;
        /// <summary>
        /// Cached flags for a faction. They are recomputed from factionFights by UpdateMidDetails,
        /// RefreshFightData, SetHistorySeen and ondidCollectReward rather than on every read.
        /// </summary>
        private bool hasFightToCollect = false;
        private bool hasUnseenFight = false;
        /// FULL
        private SectorFullDetails fullDetails = null;

        /// <summary>
        /// Stores only the dispatch and transaction collaborators; the faction provider and fight
        /// store arrive later through the Update methods.
        /// </summary>
        public Sector(IEventDispatcher i_frontDispatcher, string i_evtSetBackupChanged, ITransactionProvider i_transactionProvider)
        {
            frontDispatcher = i_frontDispatcher;
            evtSetBackupChanged = i_evtSetBackupChanged;
            transactionProvider = i_transactionProvider;
        }

        /// GETTERS /
        public bool IsSectorOfMyFaction { get { return isSectorOfMyFaction; } }
        public bool IsSelected {
            get { return isSelected; }
            set {
                // Setting the current value again is a no-op, so the event fires only on a real
                // change.
                if (isSelected == value)
                    return;

                isSelected = value;
                DispatchEvent (EVT_SECTOR_SELECTED_STATE_CHANGED);
            }
        }
        public bool HaveAtLeastOneTerritory {
            get {
                if (midData == null)
                    return false;

                return midData.FoSTotalTerritoriesCount > 0;
            }
        }
        /// <summary>
        /// True for IN_LEADERBOARD and LEADER, so COVETED, NONE and UNKNOWN give false.
        /// </summary>
        public bool CanMyFactionFight { get { return StateOfMyFaction == FactionStateOnSector.IN_LEADERBOARD || StateOfMyFaction == FactionStateOnSector.LEADER; } }
        /// <summary>
        /// Derived from midData.FoSTotalTerritoriesCount and FoSRankIndex. The result is UNKNOWN
        /// without mid data, NONE at zero territories, COVETED below the provider's leaderboard
        /// minimum, IN_LEADERBOARD at or above it, and LEADER when it is also at rank index 0. With
        /// a minimum of 3, a count of 2 gives COVETED, and a count of 5 with rank 0 gives LEADER.
        /// </summary>
        public FactionStateOnSector StateOfMyFaction {
            get {
                FactionStateOnSector stateOfMyFaction = FactionStateOnSector.UNKNOWN;

                if (midData == null)
                {
                    return stateOfMyFaction;
                }

                stateOfMyFaction = FactionStateOnSector.NONE;
                if (midData.FoSTotalTerritoriesCount < factionsProvider.FactionMinTerritoriesToAccessLeaderboard)
                {
                    if (midData.FoSTotalTerritoriesCount != 0)
                    {
                        stateOfMyFaction = FactionStateOnSector.COVETED;
                    }
                }
                else
                {
                    stateOfMyFaction = FactionStateOnSector.IN_LEADERBOARD;
                    if (midData.FoSRankIndex == 0)
                    {
                        stateOfMyFaction = FactionStateOnSector.LEADER;
                    }
                }

                return stateOfMyFaction;
            }
        }
        public bool HasFullDetails {
            get { return fullDetails != null; }
        }
        /// <summary>
        /// Same threshold test as StateOfMyFaction, but returns false instead of reading the
        /// provider while none has been set.
        /// </summary>
        public bool IsInLeaderboard {
            get {
                if (midData == null || factionsProvider == null)
                    return false;

                return midData.FoSTotalTerritoriesCount >= factionsProvider.FactionMinTerritoriesToAccessLeaderboard;
            }
        }
        public bool IsMyFactionLeaderOnSector {
            get {
                if (midData == null)
                    return false;

                return StateOfMyFaction == FactionStateOnSector.LEADER;
            }
        }

        /// <summary>
        /// Sectors of my faction are named by MyFactionSectorId, and others by their q and r values
        /// joined with a colon, so 2 and -1 give "2:-1". The chosen value is the only format
        /// argument passed to the localizer.
        /// </summary>
        public string GetSectorName(ILocalizer localizer)
        {
            if(IsSectorOfMyFaction){
                return localizer.GetLocalizedText("LABEL_SECTOR", new string[] {MyFactionSectorId.ToString()}, "SECTOR {0}");
            }else{
                return localizer.GetLocalizedText("SECTORS_INITIAL", new string[] {SectorCoord.qDouble.ToString() + ":" + SectorCoord.rDouble.ToString()}, "S {0}");
            }
        }

        // /// FUNCTIONS /
        public SectorLightDetails UpdateLightDetails(Com.NordeVo.Calls.Dto.Sector i_dto, bool i_usePool = true, IFactionsProvider i_factionsProvider = null)
        {
            // A null DTO returns null without changing state or dispatching.
            if (i_dto == null)
                return null;

            if (i_factionsProvider != null)
                factionsProvider = i_factionsProvider;

            // Created once; later calls refill the same instance, so i_usePool only matters on the
            // first update.
            if (lightData == null)
            {
                if (i_usePool)
                    lightData = SectorLightDetailsPool.GetPooledSectorLightDetails ();
                else
                    lightData = new SectorLightDetails ();
            }

            lightData.UpdateFromDto (i_dto);

            DispatchEvent(EVT_SECTOR_DID_REFRESH_LIGHT_DATA);

            return lightData;
        }
        public SectorMidDetails UpdateMidDetails(Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight i_dto, bool i_isSectorofMyFaction, bool i_usePool = true, IFactionsProvider i_factionsProvider = null, UserDataFactionFights i_factionFights = null)
        {
            if (i_dto == null)
                return null;

            if (i_factionsProvider != null)
                factionsProvider = i_factionsProvider;

            if (i_factionFights != null) {
                factionFights = i_factionFights;
            }

            // Set on every mid update, even when the DTO's sector part is null.
            isSectorOfMyFaction = i_isSectorofMyFaction;

            // updateMidData may call UpdateLightDetails, so the light event is dispatched before
            // the mid event below.
            updateMidData (i_dto.sector, i_dto.fights_history, i_usePool);

            // The flags are only recomputed when my faction is known; otherwise they keep their
            // previous values.
            if (factionsProvider != null && factionsProvider.MyFaction != null) {
                this.hasFightToCollect = factionFights.HasFightToCollectOnSector (factionsProvider.MyFaction.FactionTag, SectorId);
                this.hasUnseenFight = factionFights.HasFightToSeeOnSector(factionsProvider.MyFaction.FactionTag, SectorId);
            }

			DispatchEvent(EVT_SECTOR_DID_REFRESH_MID_DETAILS);
            return midData;
        }

        private void updateMidData(Com.NordeVo.Calls.Dto.SectorMidDetails i_dtoSector, List<FactionFightLight> i_dtoFights, bool i_usePool)
        {
            if (i_dtoSector != null)
            {
                 // This nested light refresh uses the default pooling for a first creation,
                 // whatever i_usePool says.
                 this.UpdateLightDetails(i_dtoSector.light_data);
            }

            if (midData == null)
            {
                if (i_usePool)
                    midData = SectorMidDetailsPool.GetPooledSectorMidDetails();
                else
                    midData = new SectorMidDetails();
            }

            string myFactionTag = null;
            if (factionsProvider != null && factionsProvider.MyFaction != null)
                myFactionTag = factionsProvider.MyFaction.FactionTag;

            // A null i_dtoSector still gets midData created, but SectorMidDetails.UpdateFromDto
            // then logs an error and leaves its contents unchanged.
            midData.UpdateFromDto (i_dtoSector, i_dtoFights, myFactionTag, (factionsProvider != null ? factionsProvider.MyFaction : null));
        }

        public SectorFullDetails UpdateFullDetails(Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull i_dto, bool i_usePool = true, IFactionsProvider i_factionsProvider = null, long refreshTimestampToSet = -1)
        {
            if (i_dto == null)
                return null;

            if (i_factionsProvider != null)
                factionsProvider = i_factionsProvider;

            if (fullDetails == null)
            {
                if (i_usePool)
                    fullDetails = SectorFullDetailsPool.GetPooledSectorFullDetails();
                else
                    fullDetails = new SectorFullDetails ();

                // The subscription is made once, on creation. If the full details dispatch
                // EVT_WILL_DISPOSE, this sector drops its reference through ResetFullData.
                fullDetails.AddEventListener ("EVT_WILL_DISPOSE", _onFullDetailsDisposed);
            }

            fullDetails.UpdateFromDto(i_dto, factionFights, i_factionsProvider);

            if (i_dto.sector != null && i_dto.sector.mid_data != null)
            {
                // Mid data embedded in the full DTO is applied with no fight list and with
                // pooling. This also dispatches the light and mid events before the full one.
                updateMidData (i_dto.sector.mid_data, null, true);
            }

            // The default of -1, or any non-positive value, keeps the existing timestamp.
            if (refreshTimestampToSet > 0)
            	this.FullDetailsLastUpdateTimestamp = refreshTimestampToSet;

			DispatchEvent (EVT_SECTOR_DID_REFRESH_FULL_DETAILS);
            return fullDetails;
        }

        /// <summary>
        /// Uses the given faction tag rather than my faction's and dispatches no event even when
        /// the flags change. With no fight store, the flags stay as they were.
        /// </summary>
        public void RefreshFightData(string i_factionTag, UserDataFactionFights i_factionFights = null){
            if (i_factionFights != null) {
                factionFights = i_factionFights;
            }
            if (factionFights != null) {
                this.hasUnseenFight = factionFights.HasFightToSeeOnSector(i_factionTag, SectorId);
                this.hasFightToCollect = factionFights.HasFightToCollectOnSector(i_factionTag, SectorId);
            }
        }

        /// <summary>
        /// Returns the shared fightDto, so the result is only valid until the next call. From the
        /// fight's reward, only the troop-currency value is copied.
        /// </summary>
        private FactionFightLight getFightDto(ISectorFight i_fight){
            if (i_fight == null)
                return null;
            
            if (fightDto == null)
                fightDto = new FactionFightLight ();

            fightDto.sector_id = SectorId;
            fightDto.fight_timestamp_ms = i_fight.FightTimestampUtc;
            fightDto.my_tc_reward = i_fight.MyReward.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY);
            fightDto.fight_uuid = i_fight.FightId;

            return fightDto;
        }

		/// <summary>
		/// Marks the most recent fight in the full-details history as seen. It returns silently
		/// when the provider, my faction, full details or any fight is missing, so it needs
		/// UpdateFullDetails first.
		/// </summary>
		public void SetHistorySeen(){
			
			if (factionsProvider == null) { return; }
			if (factionsProvider.MyFaction == null) { return; }

			string myFactionTag = factionsProvider.MyFaction.FactionTag;

			if (FightHistory == null) { return; }
			ISectorFight lastFight = FightHistory.MostRecentFight;
			if (lastFight == null) { return; }

			UserDataFactionFightsUpdateResult backupResult = factionFights.SetLastSeenFight (myFactionTag, getFightDto(lastFight), false);
            bool oldHasUnseenFight = this.hasUnseenFight;
			this.hasUnseenFight = factionFights.HasFightToSeeOnSector(myFactionTag, SectorId);

			// The backup signal and the seen-changed event are independent. The first follows the
			// store's answer, and the second fires only when hasUnseenFight actually flips.
			if (backupResult == UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP) {
				frontDispatcher.DispatchEvent (evtSetBackupChanged);
			}

            if (this.hasUnseenFight != oldHasUnseenFight)
    			this.DispatchEvent (EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED);
		}

		/// <summary>
		/// True means the reward transaction was started, not that collection finished; the store
		/// and events are updated later in ondidCollectReward. False is returned for a missing
		/// provider, faction, history or fight, or for a fight already collected by my faction.
		/// </summary>
		public bool CollectFight(long i_fightId){
            if (factionsProvider == null)
                return false;

			if (factionsProvider.MyFaction == null)
				return false;

			if (FightHistory == null)
				return false;

			// The pending fight is kept in a field because the transaction callback takes no
			// arguments. Each callback restores its own fight before running.
			toCollectFight = FightHistory.GetSectorFight(i_fightId);

			if (toCollectFight == null || toCollectFight.IsFightCollectedMyFaction) {
				toCollectFight = null;
				return false;
			}

			collectRewards (toCollectFight);

			return true;
		}

		private void collectRewards(ISectorFight i_fight){
			// Whether and when ondidCollectReward runs depends on the transaction provider
			// invoking this callback.
			transactionProvider.ExecuteTransactionAndGetRemainder (i_fight.MyReward, false, false, () => {
				toCollectFight = i_fight;
				ondidCollectReward ();
			});
		}
		/// <summary>
		/// If the provider or my faction is gone by callback time, it returns without touching the
		/// store, clearing toCollectFight or dispatching events.
		/// </summary>
		private void ondidCollectReward(){
            if (factionsProvider == null)
                return;

			if (factionsProvider.MyFaction == null)
				return;

			string factionTag = factionsProvider.MyFaction.FactionTag;
			

			// getFightDto reads toCollectFight, which the calling lambda has just restored, so
			// this must run before the field is cleared below.
			UserDataFactionFightsUpdateResult backupResult = factionFights.SetFightCollected (factionTag, getFightDto(toCollectFight));
            bool oldHasFightToCollect = this.hasFightToCollect;
			this.hasFightToCollect = factionFights.HasFightToCollectOnSector(factionTag, SectorId);

			if (backupResult == UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP) {
				frontDispatcher.DispatchEvent (evtSetBackupChanged);
			}
            if (this.hasFightToCollect != oldHasFightToCollect)
    			this.DispatchEvent (EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED);

			this.toCollectFight = null;

			// Dispatched after every completed collection, following the optional
			// collected-changed event.
			this.DispatchEvent (EVT_DID_COLLECT_FIGHT_ON_SECTOR);
		}

        /// LIGHT
        public long SectorId {
            // Returns -1 without light data. That -1 is also what the fight-store queries receive
            // if they run before a light update.
            get {
                if (lightData == null)
                    return -1;

                return lightData.SectorId;
            }
        }
        public ISectorCoordQr SectorCoord {
            get {
                if (lightData == null)
                    return null;

                return lightData.SectorCoord;
            }
        }
        public bool HasLeader {
            get {
                if (lightData == null)
                    return false;

                return lightData.HasLeader;
            }
        }
        public int PrestigePoints {
            get {
                if (lightData == null)
                    return 0;

                return lightData.PrestigePoints;
            }
        }
        public string LeaderFactionTag {
            get {
                if (lightData == null)
                    return null;

                return lightData.LeaderFactionTag;
            }
        }
        public int LeaderFactionBlazonId {
            get {
                if (lightData == null)
                    return -1;

                return lightData.LeaderFactionBlazonId;
            }
        }

        /// MID
        public bool HasFightToCollect {
            get { return hasFightToCollect; }
        }
        /// <summary>
        /// Queried from the store on each read, unlike the cached HasFightToCollect flag, so the
        /// two can differ until the flag is recomputed.
        /// </summary>
        public int NumberFightToCollect {
            get {
                if (factionFights != null && factionsProvider.MyFaction != null)
                    return factionFights.GetNumberFightToCollect (factionsProvider.MyFaction.FactionTag, SectorId);

                return 0;
            }
        }
        public bool HasUnseenFight {
            get { return hasUnseenFight; }
        }
        public int MyFactionSectorId {
            get {
                if (midData == null)
                    return -1;

                return midData.MyFactionSectorId;
            }
        }
        public bool MyFactionHasSectorId {
            // Both -1 (no mid data) and 0 count as having no id.
            get { return MyFactionSectorId > 0; }
        }
        public long ShieldEndTimestampUtc {
            get {
                if (midData == null)
                    return 0;

                return midData.ShieldEndTimestampUtc;
            }
        }
        public long AttackDateTimestampUtc {
            get {
                if (midData == null)
                    return 0;
                
                return midData.AttackDateTimestampUtc;
            }
        }

        public Troops.ITroopUnit MyTroops {
            get {
                if (midData == null)
                    return null;

                return midData.MyTroops;
            }
        }
        public int MyTerritoriesCount {
            get {
                if (midData == null)
                    return 0;

                return midData.MyTerritoriesCount;
            }
        }
        /// <summary>
        /// Falls back to my faction's tag when mid data has no tag but at least one territory. For
        /// example, a null tag with 4 territories yields MyFaction.FactionTag.
        /// </summary>
        public string FoSTag {
            get {
                string tag = null;
                if (midData != null)
                    tag = midData.FoSTag;

                if (tag == null && HaveAtLeastOneTerritory && factionsProvider.MyFaction != null)
                    tag = factionsProvider.MyFaction.FactionTag;

                return tag;
            }
        }
        public int FoSBlazonId {
            get {
                if (midData == null)
                    return -1;

                return midData.FoSBlazonId;
            }
        }
        /// <summary>
        /// Same fallback as FoSTag, using my faction's name.
        /// </summary>
        public string FoSName {
            get {
                string name = null;
                if (midData != null)
                    name = midData.FoSName;

                if (name == null && HaveAtLeastOneTerritory && factionsProvider.MyFaction != null)
                    name = factionsProvider.MyFaction.FactionName;

                return name;
            }
        }
        /// <summary>
        /// Defaults to 0 without mid data, which is also the rank StateOfMyFaction treats as
        /// leader, so check for mid data before reading this as a real rank.
        /// </summary>
        public int FoSRankIndex {
            get {
                if (midData == null)
                    return 0;

                return midData.FoSRankIndex;
            }
        }
        public int FoSRankProgression {
            get {
                if (midData == null)
                    return 0;
                
                return midData.FoSRankProgression;
            }
        }
        public int FoSTotalTroopsCount { 
            get {
                if (midData == null)
                    return 0;

                return midData.FoSTotalTroopsCount;
            } 
        }
        public int FoSTotalTerritoriesCount { 
            get {
                if (midData == null)
                    return 0;

                return midData.FoSTotalTerritoriesCount;
            } 
        }
        public int FoSPrestigePoints { 
            get {
                if (midData == null)
                    return 0;

                return midData.FoSPrestigePoints;
            } 
        }
        public int FoSAverageLifePoints { 
            get {
                if (midData == null)
                    return 0;

                return midData.FoSAverageLifePoints;
            } 
        }
        public int FoSAverageAttack { 
            get {
                if (midData == null)
                    return 0;

                return midData.FoSAverageAttack;
            } 
        }
        public int FoSAverageSpeed {
            get {
                if (midData == null)
                    return 0;

                return midData.FoSAverageSpeed;
            } 
        }
        public bool IsMyFaction {
            get {
                if (midData == null)
                    return false;

                return midData.IsMyFaction;
            }
        }
        public bool HasShield {
            get {
                if (midData == null)
                    return false;

                return midData.HasShield;
            }
        }

        /// specific
        public int RankIndex {
            get {
                if (midData == null)
                    return -1;

                return midData.RankIndex;
            }
            set {
                if (midData != null)
                    midData.RankIndex = value;
            }
        }

        /// FULL
        public long FullDetailsLastUpdateTimestamp {
            get {
                if (fullDetails == null)
                    return 0;

                return fullDetails.LastUpdateDateTimestamp;
            }
            set {
                if (fullDetails == null)
                    return;

                fullDetails.LastUpdateDateTimestamp = value;
            }
        }
        public IFactionOnSector FactionAbove {
            get {
                if (fullDetails == null)
                    return null;

                return fullDetails.FactionAbove;
            }
        }
        public IFactionOnSector FactionUnder {
            get {
                if (fullDetails == null)
                    return null;

                return fullDetails.FactionUnder;
            }
        }
        /// <summary>
        /// Returns null, not an empty enumerator, when there are no full details, so callers must
        /// check before iterating; LeaderboardFactions behaves the same.
        /// </summary>
        public IEnumerator<IUserOnSector> Members {
            get {
                if (fullDetails == null)
                    return null;

                return fullDetails.Members;
            }
        }

        public IEnumerator<IFactionOnSector> LeaderboardFactions {
            get {
                if (fullDetails == null)
                    return null;

                return fullDetails.LeaderboardFactions;
            }
        }

        /// <summary>
        /// Null until full details exist, which makes SetHistorySeen and CollectFight return
        /// without acting.
        /// </summary>
        public ISectorFightHistory FightHistory {
            get {
                if (fullDetails == null)
                    return null;
                
                return fullDetails.FightHistory;
            }
        }

        public void ResetLightData()
        {
            if (lightData != null) {
                SectorLightDetailsPool.ReleasePooledObject (lightData);
                lightData = null;
            }
        }
        public void ResetMidData()
        {
            if (midData != null) {
                SectorMidDetailsPool.ReleasePooledObject (midData);
                midData = null;
            }
        }
        public void ResetFullData()
        {
            if (fullDetails != null) {
                // The listener is removed before release so the pooled object no longer calls back
                // into this sector.
                fullDetails.RemoveEventListener ("EVT_WILL_DISPOSE", _onFullDetailsDisposed);
                SectorFullDetailsPool.ReleasePooledObject (fullDetails);
                fullDetails = null;
            }
        }

        /// <summary>
        /// Runs when the full details dispatch EVT_WILL_DISPOSE.
        /// </summary>
        private void _onFullDetailsDisposed ()
        {
            ResetFullData ();
        }

        /// <summary>
        /// Listeners are told EVT_WILL_DISPOSE and then all removed before the tiers are released.
        /// Flags such as isSelected, hasFightToCollect and hasUnseenFight, and the provider
        /// references, are left as they are.
        /// </summary>
        public void Reset ()
        {
            if (!_disposed) {
                DispatchEvent ("EVT_WILL_DISPOSE");
                RemoveAllListeners ();
            }

            /// Data
            ResetLightData ();
            ResetMidData ();
            ResetFullData ();
        }
        /// <summary>
        /// Releases data through Reset first, then drops the collaborators.
        /// </summary>
        public override void Dispose ()
        {
            Reset ();

            factionsProvider = null;
            frontDispatcher = null;
            factionFights = null;
            transactionProvider = null;

            base.Dispose ();
        }
    }
}
