/*
 * Tracks, per faction tag, which faction fights the player has seen and collected, and answers
 * whether a sector or the global history has fights to see or collect. UserDataFactionFights
 * routes each call to a per-faction UserDataFactionFightsFaction and creates one on first use. A
 * refresh runs as a pass: StartUpdateFights, then each fight of the global and per-sector
 * histories is fed in, then StopUpdateFights, which drops collected ids not met in the pass and
 * reports whether to save the backup. SetLastSeenFight and SetFightCollected change state outside
 * a pass, and ToDto returns the persisted part.
 */
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using Com.NordeVo.Calls.Dto;

namespace Users
{
    public class UserDataFactionFights
    {
        /// <summary>
        /// Holds the last faction returned by _getFaction. It is checked before the dictionary
        /// lookup, so repeated calls for the same tag skip that lookup.
        /// </summary>
        private UserDataFactionFightsFaction _currentFaction;
        /// <summary>
        /// The list keeps factions in insertion order for ToDto, and the dictionary indexes the
        /// same objects by tag.
        /// </summary>
        private readonly List<UserDataFactionFightsFaction> _aFactions=new List<UserDataFactionFightsFaction>();
        private readonly Dictionary<string,UserDataFactionFightsFaction> _dFactions=new Dictionary<string, UserDataFactionFightsFaction>();
        public static UserDataFactionFights FromDto(UserFactionFightsData dto){
            UserDataFactionFights ret = new UserDataFactionFights ();
            // A null DTO yields an empty instance, not null.
            if (dto == null) {
                return ret;
            }
            int n = dto.factions == null ? 0 : dto.factions.Count;
            UserDataFactionFightsFaction f;
            for(int i=0;i<n;++i){
                f = UserDataFactionFightsFaction.FromDto(dto.factions[i]);
                ret._aFactions.Add(f);
                ret._dFactions.Add(f.FactionTag, f);
            }
            return ret;
        }

        /// <summary>
        /// Runs one full pass for factionTag: start, feed every global-history fight, feed every
        /// fight of every sector's history under that sector's id, then stop. It returns NONE if
        /// the response is null, if a pass is already running for the faction, or if any feed
        /// reports false, which during a running pass happens on a null fight entry. Otherwise it
        /// returns the result of StopUpdateFights.
        /// </summary>
        public UserDataFactionFightsUpdateResult UpdateFights(string factionTag, CAOGetMySectors caoGetMySectors){
            if (caoGetMySectors == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            if (StartUpdateFights (factionTag) == false) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            int n;
            int m;
            int i;
            if(caoGetMySectors.fights_history!=null){
                n=caoGetMySectors.fights_history.Count;
                for(i=0;i<n;++i){
                    if(UpdateFightWithGlobalHistory(factionTag,caoGetMySectors.fights_history[i])==false){
                        return UserDataFactionFightsUpdateResult.NONE;
                    }
                }
            }
            if (caoGetMySectors.sectors != null) {
                n=caoGetMySectors.sectors.Count;
                int j;
                SectorMidDetailsAndFightsLight smdafl;
                long sectorId;
                for(i=0;i<n;++i){
                    smdafl=caoGetMySectors.sectors[i];
                    // Each sector entry, its sector and its light data are read unchecked, so they
                    // must be non-null.
                    sectorId=smdafl.sector.light_data.sector_id;
                    m=smdafl.fights_history==null ? 0 : smdafl.fights_history.Count;
                    for(j=0;j<m;++j){
                        if(UpdateFightWithSectorHistory(factionTag,sectorId,smdafl.fights_history[j])==false){
                            return UserDataFactionFightsUpdateResult.NONE;
                        }
                    }
                }
            }
            return StopUpdateFights(factionTag);
        }
        /// <summary>
        /// This method and the ones below resolve the faction through _getFaction and delegate to
        /// it. A null tag gives false, 0 or NONE.
        /// </summary>
        public bool StartUpdateFights(string factionTag){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.StartUpdateFights();
        }
        public UserDataFactionFightsUpdateResult StopUpdateFights(string factionTag){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            return ff.StopUpdateFights();
        }
        public bool UpdateFightWithGlobalHistory(string factionTag, FactionFightLight fight){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.UpdateFightWithGlobalHistory(fight);
        }
        public bool UpdateFightWithSectorHistory(string factionTag, long sectorId, FactionFightLight fight){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.UpdateFightWithSectorHistory(sectorId,fight);
        }
        public UserDataFactionFightsUpdateResult SetLastSeenFight(string factionTag, FactionFightLight fight, bool seenInGlobalHistory){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            return ff.SetLastSeenFight(fight, seenInGlobalHistory);
        }
        public UserDataFactionFightsUpdateResult SetFightCollected(string factionTag, FactionFightLight fight){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            return ff.SetFightCollected(fight);
        }
        public bool HasFightToSeeInGlobalHistory(string factionTag){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.HasFightToSeeInGlobalHistory;
        }
        public bool HasFightToCollectInGlobalHistory(string factionTag){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.HasFightToCollectInGlobalHistory;
        }
        public bool HasFightToSeeOnSector(string factionTag, long sectorId){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.HasFightToSeeOnSector(sectorId);
        }
        public bool HasFightToCollectOnSector(string factionTag, long sectorId){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.HasFightToCollectOnSector(sectorId);
        }
        public int GetNumberFightToCollect(string factionTag, long sectorId){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return 0;
            }
            return ff.GetNumberFightToCollect(sectorId);
        }
        public bool IsFightCollected(string factionTag, long fightId){
            UserDataFactionFightsFaction ff = _getFaction (factionTag);
            if (ff == null) {
                return false;
            }
            return ff.IsFightCollected(fightId);
        }

        /// <summary>
        /// Returns null only for a null tag. An unknown tag gets a new empty faction added to both
        /// collections, so even a query method creates an entry that later shows up in ToDto. Tags
        /// compare by string value.
        /// </summary>
        private UserDataFactionFightsFaction _getFaction(string factionTag){
            if (factionTag == null) {
                return null;
            }
            if (_currentFaction!=null && _currentFaction.FactionTag == factionTag) {
                return _currentFaction;
            }
            UserDataFactionFightsFaction ret = null;
            if (_dFactions.TryGetValue (factionTag, out ret) == false) {
                _dFactions.Add(factionTag,ret=new UserDataFactionFightsFaction(factionTag));
                _aFactions.Add(ret);
            }
            return _currentFaction=ret;
        }

        /// <summary>
        /// Always returns a non-null factions list, one entry per known faction in creation order.
        /// </summary>
        public UserFactionFightsData ToDto(){
            UserFactionFightsData ret = new UserFactionFightsData ();
            int n;
            ret.factions = new List<UserFactionFightsFaction> ();
            n=_aFactions.Count;
            for(int i=0;i<n;++i){
                ret.factions.Add(_aFactions[i].ToDto());
            }
            return ret;
        }
    }

    /// <summary>
    /// Holds the state for one faction. Persisted: collected fight ids, the last-seen timestamp for
    /// the global history, and per-sector last-seen timestamps. Rebuilt on each update pass: which
    /// fights are collectable, globally and per sector. Kept in memory only, across passes: the
    /// newest fight timestamp fed from the global history and from each sector history.
    /// </summary>
    public class UserDataFactionFightsFaction
    {
        private string _factionTag;
        private List<UserFactionFightsSector> _aSectors;
        /// <summary>
        /// True between StartUpdateFights and StopUpdateFights; the feed methods do nothing while
        /// it is false.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Is NO_NEED_TO_SAVE_BACKUP during a pass, is raised to SHOULD_SAVE_BACKUP when collected
        /// ids are dropped, and is NONE outside a pass.
        /// </summary>
        private UserDataFactionFightsUpdateResult _updateResult;
        /// <summary>
        /// Largest fight_timestamp_ms fed from the global history. It is never reset, so it is the
        /// maximum over all passes.
        /// </summary>
        private long _lastFightDateInGlobalHistory;
        public long LastSeenFightInGlobalHistoryTimestamp;
        /// <summary>
        /// Collected fight ids in persisted order. _dCollectedFightsIds mirrors them as a set for
        /// lookups, and its values are always 1.
        /// </summary>
        private readonly List<long> _aCollectedFightsIds=new List<long>();
        private Dictionary<long,int> _dCollectedFightsIds=new Dictionary<long, int>();
        /// <summary>
        /// During a pass, collected ids already met in the feed move here from
        /// _dCollectedFightsIds, and at the end the two sets swap.
        /// </summary>
        private Dictionary<long,int> _dCollectedFightsIdsTmp=new Dictionary<long, int>();
        private readonly Dictionary<long,UserFactionFightsSector> _dSectors=new Dictionary<long, UserFactionFightsSector>();
        /// <summary>
        /// Per sector, the largest fight timestamp fed so far. Like the global value, it is never
        /// cleared.
        /// </summary>
        private readonly Dictionary<long,long> _lastFightDateInSectorsHistory=new Dictionary<long, long>();
        /// <summary>
        /// Uncollected fights with a positive reward met in the current pass, globally and per
        /// sector id. StartUpdateFights empties both.
        /// </summary>
        private readonly Dictionary<long,int> _collectableFightsInGlobalHistory=new Dictionary<long, int>();
        private readonly Dictionary<long,Dictionary<long,int>> _collectableFightsOnSectors=new Dictionary<long, Dictionary<long, int>>();

        /// <summary>
        /// Used only by FromDto, which sets the tag and the sector list before indexing the
        /// sectors.
        /// </summary>
        private UserDataFactionFightsFaction(){}

        public UserDataFactionFightsFaction(string factionTag){
            _factionTag = factionTag;
            _initSectors ();
        }

        public static UserDataFactionFightsFaction FromDto(UserFactionFightsFaction dto){
            if (dto == null) {
                return null;
            }
            UserDataFactionFightsFaction instance = new UserDataFactionFightsFaction ();
            instance._factionTag = dto.faction_tag;
            // _addCollectedFight skips repeated ids, so duplicates in the DTO collapse to one.
            int n = dto.collected_fights == null ? 0 : dto.collected_fights.Count;
            for(int i=0;i<n;++i){
                instance._addCollectedFight(dto.collected_fights[i]);
            }
            instance.LastSeenFightInGlobalHistoryTimestamp = dto.last_seen_date_in_global_history;
            // The DTO's sector list is kept by reference and indexed by _initSectors; a null list
            // is replaced by an empty one.
            instance._aSectors = dto.sectors;
            instance._initSectors ();
            return instance;
        }

        public string FactionTag{
            get{ 
                return _factionTag;
            }
        }
        private bool _addCollectedFight (long fightId){
            if (IsFightCollected (fightId)) {
                return false;
            }
            _aCollectedFightsIds.Add (fightId);
            _dCollectedFightsIds.Add (fightId, 1);
            return true;
        }
        public bool IsFightCollected (long fightId){
            return _dCollectedFightsIds.ContainsKey (fightId);
        }
        /// <summary>
        /// Removes the id from both the set and the list, and returns false when the id was not
        /// collected.
        /// </summary>
        private bool _removeCollectedFight (long fightId){
            if (IsFightCollected (fightId) == false) {
                return false;
            }
            _dCollectedFightsIds.Remove (fightId);
            _aCollectedFightsIds.Remove (fightId);
            return true;
        }

        /// <summary>
        /// A sector without an entry gets one added to both the index and the list, so ToDto
        /// persists it.
        /// </summary>
        private void _setLastSeenFightDateForSector (long sectorId, long fightTimestamp){
            UserFactionFightsSector ffs = null;
            if (_dSectors.TryGetValue (sectorId, out ffs) == false) {
                _dSectors.Add(sectorId,ffs=new UserFactionFightsSector());
                ffs.sector_id=sectorId;
                _aSectors.Add(ffs);
            }
            ffs.last_seen_date = fightTimestamp;
        }

        private long _getLastSeenFightDateForSector(long sectorId){
            UserFactionFightsSector ffs = null;
            if (_dSectors.TryGetValue (sectorId, out ffs) == false) {
                // Returns 0 for a sector never marked seen, so any fight with a positive timestamp
                // counts as unseen there.
                return 0L;
            }
            return ffs.last_seen_date;
        }

        /// <summary>
        /// Returns false without changing anything if a pass is already running.
        /// </summary>
        public bool StartUpdateFights(){
            if (_isUpdating) {
                return false;
            }
            _dCollectedFightsIdsTmp.Clear ();
            _collectableFightsInGlobalHistory.Clear ();
            // Per-sector sets are emptied in place rather than removed, so sector keys remain with
            // empty sets.
            Loop.forEach(_collectableFightsOnSectors, _clearCollectableFightsOnSector);
            _updateResult = UserDataFactionFightsUpdateResult.NO_NEED_TO_SAVE_BACKUP;
            return _isUpdating = true;
        }
        private void _clearCollectableFightsOnSector(KeyValuePair<long,Dictionary<long,int>> kvp){
            kvp.Value.Clear ();
        }
        /// <summary>
        /// Ids still left in _dCollectedFightsIds were not fed during the pass and are dropped from
        /// both collections. Example: collected is {A, B}, and the pass feeds A plus an uncollected
        /// C with a reward on sector 5. A moves to the tmp set, C becomes collectable on sector 5,
        /// and B stays behind and is removed. The result is SHOULD_SAVE_BACKUP and the collected
        /// set becomes {A}.
        /// </summary>
        public UserDataFactionFightsUpdateResult StopUpdateFights(){
            if (_isUpdating == false) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            if (_dCollectedFightsIds.Count>0) {
                Loop.forEach(_dCollectedFightsIds,_removeCollectedFightInCollection);
                _updateResult = UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP;
            }
            // After the swap, the set of ids met in this pass becomes the collected set, and the
            // old set is emptied and reused as the next tmp set.
            Dictionary<long,int> tmp = _dCollectedFightsIds;
            _dCollectedFightsIds = _dCollectedFightsIdsTmp;
            _dCollectedFightsIdsTmp = tmp;
            _dCollectedFightsIdsTmp.Clear ();
            _isUpdating = false;
            // The result is returned once and then reset to NONE.
            UserDataFactionFightsUpdateResult ret=_updateResult;
            _updateResult = UserDataFactionFightsUpdateResult.NONE;
            return ret;
        }
        private void _removeCollectedFightInCollection(KeyValuePair<long,int> kvp){
            _removeCollectedFight (kvp.Key);
        }
        /// <summary>
        /// Returns true only for a fight that is not collected and has my_tc_reward above zero. A
        /// collected fight is recorded as met in this pass instead.
        /// </summary>
        private bool _updateFightAndIsCollactable(FactionFightLight fight){
            if (_isUpdating == false) {
                return false;
            }
            if (fight == null) {
                return false;
            }
            long fightId = fight.fight_uuid;
            // Catches a collected fight fed more than once in one pass, for example through the
            // global history and again through a sector's history.
            if (_dCollectedFightsIdsTmp.ContainsKey(fightId)) {
                return false;
            }
            if(IsFightCollected(fightId)){
                // The id moves to the tmp set, where a later feed of it in the same pass finds
                // it.
                _dCollectedFightsIdsTmp.Add(fightId,1);
                _dCollectedFightsIds.Remove(fightId);
                return false;
            }
            if (fight.my_tc_reward > 0) {
                return true;
            }
            return false;
        }

        public bool UpdateFightWithGlobalHistory(FactionFightLight fight){
            if (_isUpdating == false) {
                return false;
            }
            if (fight == null) {
                return false;
            }
            long fightTimestamp = fight.fight_timestamp_ms;
            // Keeps the running maximum, so feed order does not matter.
            if (fightTimestamp > _lastFightDateInGlobalHistory) {
                _lastFightDateInGlobalHistory=fightTimestamp;
            }
            if (_updateFightAndIsCollactable (fight)) {
                _collectableFightsInGlobalHistory.Add(fight.fight_uuid,1);
            }
            return true;
        }
        public bool UpdateFightWithSectorHistory(long sectorId, FactionFightLight fight){
            if (_isUpdating == false) {
                return false;
            }
            if (fight == null) {
                return false;
            }
            long fightTimestamp = fight.fight_timestamp_ms;
            long prevFightTimestamp = 0L;
            // The first fight for a sector sets its value; later ones raise it only if they are
            // newer.
            if (_lastFightDateInSectorsHistory.TryGetValue (sectorId, out prevFightTimestamp)==false) {
                _lastFightDateInSectorsHistory.Add(sectorId,fightTimestamp);
            }else if(fightTimestamp>prevFightTimestamp){
                _lastFightDateInSectorsHistory[sectorId]=fightTimestamp;
            }
            if (_updateFightAndIsCollactable (fight)) {
                Dictionary<long,int> fights=null;
                if (_collectableFightsOnSectors.TryGetValue (sectorId, out fights)==false) {
                    _collectableFightsOnSectors.Add(sectorId,fights=new Dictionary<long, int>());
                }
                fights.Add(fight.fight_uuid,1);
            }
            return true;
        }

        /// <summary>
        /// Compares the fight's timestamp with the stored last-seen value, either for the global
        /// history or for fight.sector_id. Any different value replaces it, whether older or newer,
        /// and yields SHOULD_SAVE_BACKUP; an equal value yields NO_NEED_TO_SAVE_BACKUP. Works
        /// outside a pass.
        /// </summary>
        public UserDataFactionFightsUpdateResult SetLastSeenFight(FactionFightLight fight, bool seenInGlobalHistory){
            if (fight == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            long prevLastSeenFightDateSec;
            long newLastSeenFightDateSec = fight.fight_timestamp_ms;
            if (seenInGlobalHistory) {
                prevLastSeenFightDateSec=LastSeenFightInGlobalHistoryTimestamp;
                if (prevLastSeenFightDateSec == newLastSeenFightDateSec) {
                    return UserDataFactionFightsUpdateResult.NO_NEED_TO_SAVE_BACKUP;
                }
                LastSeenFightInGlobalHistoryTimestamp=newLastSeenFightDateSec;
                return UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP;
            }
            prevLastSeenFightDateSec = _getLastSeenFightDateForSector (fight.sector_id);
            if (prevLastSeenFightDateSec == newLastSeenFightDateSec) {
                return UserDataFactionFightsUpdateResult.NO_NEED_TO_SAVE_BACKUP;
            }
            _setLastSeenFightDateForSector(fight.sector_id,newLastSeenFightDateSec);
            return UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP;
        }
        /// <summary>
        /// Adds the fight to the collected ids and removes it from the global set and from its
        /// sector's collectable set. The HasFightToCollect answers therefore change at once,
        /// without a new pass. An already collected fight gives NO_NEED_TO_SAVE_BACKUP.
        /// </summary>
        public UserDataFactionFightsUpdateResult SetFightCollected(FactionFightLight fight){
            if (fight == null) {
                return UserDataFactionFightsUpdateResult.NONE;
            }
            if (_addCollectedFight (fight.fight_uuid) == false) {
                return UserDataFactionFightsUpdateResult.NO_NEED_TO_SAVE_BACKUP;
            }
            _collectableFightsInGlobalHistory.Remove (fight.fight_uuid);
            Dictionary<long,int> dfights = null;
            if (_collectableFightsOnSectors.TryGetValue (fight.sector_id, out dfights)) {
                dfights.Remove(fight.fight_uuid);
            }
            return UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP;
        }

        /// <summary>
        /// True when the global history holds a fight newer than the last one marked seen there.
        /// </summary>
        public bool HasFightToSeeInGlobalHistory{
            get{ 
                return _lastFightDateInGlobalHistory>LastSeenFightInGlobalHistoryTimestamp;
            }
        }

        public bool HasFightToCollectInGlobalHistory{
            get{
                return _collectableFightsInGlobalHistory.Count>0;
            }
        }

        /// <summary>
        /// Example: if the newest fed fight on sector 7 is at 2000 and the last seen is at 1500,
        /// the result is true. A sector with neither value compares 0 with 0 and gives false.
        /// </summary>
        public bool HasFightToSeeOnSector(long sectorId){
            long lastSeenFightTimestamp = _getLastSeenFightDateForSector (sectorId);
            long lastFightTimestamp = 0L;
            _lastFightDateInSectorsHistory.TryGetValue (sectorId, out lastFightTimestamp);
            return lastFightTimestamp > lastSeenFightTimestamp;
        }

        public bool HasFightToCollectOnSector(long sectorId){
            Dictionary<long,int> dfights = null;
            if (_collectableFightsOnSectors.TryGetValue (sectorId, out dfights)) {
                return dfights.Count>0;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for a sector with no collectable set.
        /// </summary>
        public int GetNumberFightToCollect(long sectorId){
            Dictionary<long,int> dfights = null;
            if (_collectableFightsOnSectors.TryGetValue (sectorId, out dfights)) {
                return dfights.Count;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the sector-id index from the list. A repeated sector_id in the list makes
        /// Dictionary.Add throw.
        /// </summary>
        private void _initSectors(){
            if (_aSectors == null) {
                _aSectors = new List<UserFactionFightsSector> ();
            }
            int n = _aSectors.Count;
            _dSectors.Clear ();
            for (int i=0; i<n; ++i) {
                _dSectors.Add (_aSectors[i].sector_id, _aSectors[i]);
            }
        }

        /// <summary>
        /// The DTO receives the same list objects as this faction, not copies, so later changes to
        /// them show in the returned DTO.
        /// </summary>
        public UserFactionFightsFaction ToDto(){
            UserFactionFightsFaction ret = new UserFactionFightsFaction ();
            ret.collected_fights = _aCollectedFightsIds;
            ret.faction_tag = _factionTag;
            ret.last_seen_date_in_global_history=LastSeenFightInGlobalHistoryTimestamp;
            ret.sectors = _aSectors;
            return ret;
        }
    }
}
