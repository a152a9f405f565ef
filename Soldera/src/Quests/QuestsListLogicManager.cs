/*
 * Keeps the live list of quests built from validated quest data, indexes them by quest type, and
 * moves their progression forward as game events are reported through UpdateQuests. Assigning
 * RVLevel runs _build, which asks overridable hooks for active and collected quest data, wraps
 * each active entry in a Quest, restores saved progress, and subscribes to that quest's
 * completion, dispose and progression events. Those events feed back into the manager: completion
 * advances complete-all-daily quests that list the finished quest, and dispose moves the quest id
 * from the available ids to the collected ids and sends its achievement identifier. Each change
 * recounts collectable quests and dispatches a count event. Achievement identifiers recorded as
 * sent are kept apart so SendPendingAchievementIds can send those of collected quests not yet
 * recorded.
 */
using System;
using System.Collections.Generic;
using SOLDERA.Sound;
using Achievements;
using Quests;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using Users;
using Boss;
using Influence;
using HQ;
using Fight;
using Shop;

namespace Quests
{
    /// <summary>
    /// Acts as the quest list's event source: listeners receive EVT_QUESTS_LIST_CHANGED when the
    /// set of quests changes and EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED after every recount.
    /// </summary>
    public class QuestsListLogicManager : EventDispatcher, IQuestsListCompletionProvider, IQuestsListLogicManager, IQuestsListProvider, IDisposable
    {
        #region VARIABLES
        /// <summary>
        /// Live quests in build order; each one is also held in its type's list in _questsByType,
        /// and both entries are removed together when the quest is disposed.
        /// </summary>
        private List<IQuest> _quests = new List<IQuest>();
        /// <summary>
        /// Per-type index; a type's list is created only when the first quest of that type is
        /// built, so UpdateQuests and OnCheckCompleteAllDailyQuests return early for absent types.
        /// </summary>
        private Dictionary<QuestType, List<IQuest>> _questsByType = new Dictionary<QuestType, List<IQuest>>();
        /// <summary>
        /// Ids of the quests currently in _quests; _build skips data whose id is already here, so a
        /// rebuild adds no second quest with the same id.
        /// </summary>
        private List<int> _availableQuestsIds = new List<int>();
        /// <summary>
        /// Ids of collected quests, filled from the validated data and on each dispose, with
        /// duplicates skipped in both places.
        /// </summary>
        private List<int> _collectedQuestsIds = new List<int>();

        /// <summary>
        /// Achievement identifiers recorded as sent through AddSentAchievementId;
        /// SendQuestAchievement itself does not add to this list.
        /// </summary>
        private List<string> _sentAchievementIds = new List<string>();

        protected List<IQuestsListData> _data;
        protected QuestsLogicManager _questsLogicManager;
        private ITransactionProvider _transactionProvider;
        protected IUserBackupProvider _backupProvider;
        protected IDateProvider _dateManager;
        private ILocalizer _localizer;
        private IHQInventoryProvider _hqProvider;
        private IMapLogicProvider _mapProvider;
        private IUserLevelManager _userManager;
        private IZombieBossManager _zombieBossManager;
        private IPlayingDayProvider _influenceManager;

        /// <summary>
        /// Holds Int32.MinValue until RVLevel is first assigned; nothing is built before that
        /// assignment.
        /// </summary>
        protected int _rvLevel = Int32.MinValue;

        /// <summary>
        /// A single event object is reused for every send, with its Identifier overwritten on each
        /// call.
        /// </summary>
        private AchievementsEvent _achievementsEvent = new AchievementsEvent();

        /// <summary>
        /// Cached result of the last OnCountCollectableQuests run, exposed through
        /// CollectableQuestsCount.
        /// </summary>
        private int _collectableQuestsCount  = 0;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Only stores the collaborators; quests are built later, when RVLevel is assigned.
        /// </summary>
        public QuestsListLogicManager(List<IQuestsListData> data, QuestsLogicManager questsLogicManager, ITransactionProvider transactionProvider, IUserBackupProvider backupProvider, IDateProvider dateManager, ILocalizer localizer, IHQInventoryProvider hqProvider, IMapLogicProvider mapProvider, IUserLevelManager userManager, IZombieBossManager zombieBossManager, IPlayingDayProvider influenceManager)
        {
            _data = data;
            _questsLogicManager = questsLogicManager;
            _transactionProvider = transactionProvider;
            _backupProvider = backupProvider;
            _dateManager = dateManager;
            _localizer = localizer;
            _hqProvider = hqProvider;
            _mapProvider = mapProvider;
            _userManager = userManager;
            _zombieBossManager = zombieBossManager;
            _influenceManager = influenceManager;
        }

        /// <summary>
        /// _build reads two lists from this result: index 0 holds active quest data and index 1
        /// collected quest data, and a null result builds nothing. Each entry is cast to QuestData,
        /// and both lists are emptied after reading.
        /// </summary>
        protected virtual List<IQuestData>[] GetValidatedQuestsData()
        {
            // Doit être surchargé
            return null;
        }

        /// <summary>
        /// Called once per new Quest, after it is indexed and before the manager subscribes to it,
        /// so progress restored here reaches none of this manager's handlers.
        /// </summary>
        protected virtual void UpdateQuestWithBackup(IQuest quest)
        {
            // Doit être surchargé
        }

        /// <summary>
        /// Called near the end of _build, after saved quest progress has been raised to the latest
        /// game state.
        /// </summary>
        protected virtual void UpdateSentAchievementIdsWithBackup()
        {
            // Doit être surchargé
        }

        /**
         * Retourne le nombre de véhicules débloqués pour le type passé
         */
        public Int32 GetConstructedOwnedVehiclesCount(VehicleType vehicleType)
        {
            // Only vehicles with an ActiveLevel count as constructed; a null list from the
            // provider gives 0.
            List<IVehicleOwned> lVehiclesOwned = _hqProvider.GetOwnedVehicles(vehicleType);

            Int32 lCount = 0;

            if (lVehiclesOwned != null)
            {
                for (Int32 i = 0; i < lVehiclesOwned.Count; i++)
                {
                    IVehicleOwned lVehicle = lVehiclesOwned[i];
                    if (lVehicle.ActiveLevel != null)
                    {
                        lCount++;
                    }
                }
            }

            return lCount;
        }

        /**
         * Retourne le nombre total de batiments contruits
         */
        public Int32 GetConstructedOwnedBuildingsCount()
        {
            // Counts buildings whose ActiveLevel is set; for example three owned buildings, one
            // without an active level, give 2. A null enumerator gives 0.
            IEnumerator<IBuildingOwned> lBuildings = _mapProvider.AllOwnedBuildings;
            Int32 lCount = 0;
            if (lBuildings != null)
            {
                while(lBuildings.MoveNext())
                {
                    IBuildingOwned lBuilding = lBuildings.Current;
                    if (lBuilding.ActiveLevel != null)
                    {
                        lCount++;
                    }
                }
            }

            return lCount;
        }

        /**
         * Met a jour la quête avec le dernier état débloqué
         */
        protected void UpdateQuestWithLatest(IQuest quest)
        {
            // Raises a quest's progress to match the current game state, never lowering it except
            // for the final clamp to ValueToReach; the interface value is cast to Quest to set it.
            if (quest == null)
                return;
            
            if (quest.QuestType == QuestType.COUNT_VEHICLE_TYPE_BUILD)
            {
                QuestParametersCountVehicleTypeBuild lQuestParams = (QuestParametersCountVehicleTypeBuild)quest.QuestParam;
                // The current count of constructed vehicles of the quest's type replaces the
                // progress only when it is higher.
                Int32 lConstructedOwnedVehiclesCount = GetConstructedOwnedVehiclesCount(lQuestParams.VehicleType);
                if (lConstructedOwnedVehiclesCount > quest.CurrentProgressionValue)
                {
                    ((Quest)quest).CurrentProgressionValue = lConstructedOwnedVehiclesCount;
                }
            }
            else if (quest.QuestType == QuestType.UPGRADE_VEHICLE_TYPE)
            {
                QuestParametersUpgradeVehicleType lQuestParams = (QuestParametersUpgradeVehicleType)quest.QuestParam;
                // The active level index of the highest-level owned vehicle of the quest's type
                // becomes the progress when it is higher.
                IVehicleOwned lVehicleOwned = _hqProvider.GetOwnedVehicleAtHighestLevel(lQuestParams.VehicleType);
                if (lVehicleOwned != null && lVehicleOwned.ActiveLevel != null)
                {
                    Int32 lVehicleLevel = lVehicleOwned.ActiveLevel.LevelIndex;
                    if (lVehicleLevel > quest.CurrentProgressionValue)
                    {
                        ((Quest)quest).CurrentProgressionValue = lVehicleLevel;
                    }
                }
            }
            else if (quest.QuestType == QuestType.COUNT_BUILDING_BUILD)
            {
                // Counts buildings of every type, as the quest parameters are not read for this
                // type.
                Int32 lConstructedOwnedBuildingsCount = GetConstructedOwnedBuildingsCount();
                if (lConstructedOwnedBuildingsCount > quest.CurrentProgressionValue)
                {
                    ((Quest)quest).CurrentProgressionValue = lConstructedOwnedBuildingsCount;
                }
            }
            else if (quest.QuestType == QuestType.UPGRADE_BUILDING)
            {
                // Uses the single highest-level owned building, whatever its kind.
                IBuildingOwned lOwnedBuildindAtHighestLevel = _mapProvider.GetOwnedBuildingAtHighestLevel;
                if (lOwnedBuildindAtHighestLevel != null && lOwnedBuildindAtHighestLevel.ActiveLevel != null)
                {
                    Int32 lBuildingLevel = lOwnedBuildindAtHighestLevel.ActiveLevel.LevelIndex;
                    if (lBuildingLevel > quest.CurrentProgressionValue)
                    {
                        ((Quest)quest).CurrentProgressionValue = lBuildingLevel;
                    }
                }
            }
            else if (quest.QuestType == QuestType.UPGRADE_PLAYER)
            {
                // The player's current level index is the progress candidate.
                Int32 lUserLevelIndex = _userManager.CurrentLevel.LevelIndex;
                if (lUserLevelIndex > quest.CurrentProgressionValue)
                {
                    ((Quest)quest).CurrentProgressionValue = lUserLevelIndex;
                }
            }
            else if (quest.QuestType == QuestType.TERRITORY_SIZE)
            {
                // The number of owned territories is the progress candidate.
                Int32 lOwnedTerritoriesCount = _mapProvider.OwnedTerritoriesCount;
                if (lOwnedTerritoriesCount > quest.CurrentProgressionValue)
                {
                    ((Quest)quest).CurrentProgressionValue = lOwnedTerritoriesCount;
                }
            }
            else if (quest.QuestType == QuestType.KILL_BOSS)
            {
                QuestParametersKillBoss lParams = (QuestParametersKillBoss)quest.QuestParam;
                // A quest whose boss index appears among the defeated indices is set straight to
                // ValueToReach; otherwise it is left as it was.
                IEnumerator<int> lKilledBossIndices = _zombieBossManager.DefeatedBossIndices;
                while (lKilledBossIndices.MoveNext())
                {
                    Int32 i = lKilledBossIndices.Current;
                    if (i == lParams.BossIndex)
                    {
                        ((Quest)quest).CurrentProgressionValue = quest.ValueToReach;
                        break;
                    }
                }
            }
            else if (quest.QuestType == QuestType.COUNT_IP_DAILY)
            {
                // The running daily influence points are the progress candidate.
                Int32 lCouintIPDaily = _influenceManager.RunningDailyInfluencePoints;
                if (lCouintIPDaily > quest.CurrentProgressionValue)
                {
                    ((Quest)quest).CurrentProgressionValue = lCouintIPDaily;
                }
            }
            
            // Clamp for every type; for example ValueToReach 5 with 7 owned territories leaves
            // progress at 5.
            if (quest.CurrentProgressionValue > quest.ValueToReach)
            {
                ((Quest)quest).CurrentProgressionValue = quest.ValueToReach;
            }
        }
        #endregion

        #region GETTER SETTER
        public virtual Int32 RVLevel
        {
            get { return _rvLevel; }
            // Every assignment rebuilds the list through _checkReady, even when the value does not
            // change.
            set
            {
                _rvLevel = value;
                _checkReady();
            }
        }
        #endregion

        #region METHODS
        public void Clear()
        {
            
        }

        /// <summary>
        /// Detaches two listeners from each quest, empties every list and the type index, then
        /// recounts, which sets the count to 0 and dispatches the count event;
        /// EVT_QUESTS_LIST_CHANGED is not sent here.
        /// </summary>
        public void Reset()
        {
            IEnumerator<IQuest> lQuestsIterator = _quests.GetEnumerator();
            while (lQuestsIterator.MoveNext())
            {
                IQuest lQuest = lQuestsIterator.Current;
                lQuest.RemoveEventListener("EVT_QUEST_COMPLETED", OnQuestCompleted);
                lQuest.RemoveEventListener("EVT_MDL_SHOULD_DISPOSE", OnQuestDisposed);
            }

            _quests.Clear();
            
            _questsByType.Clear();
            
            _availableQuestsIds.Clear();
            _collectedQuestsIds.Clear();
            _sentAchievementIds.Clear();
            
            OnCountCollectableQuests();
        }
        
        /// <summary>
        /// Builds quests from the hook's data, restores saved progress, applies the latest game
        /// state, restores sent achievement ids, then notifies listeners.
        /// </summary>
        protected virtual void _build()
        {
            Clear();

            List<IQuestData>[] lValidatedQuests = GetValidatedQuestsData();
            
            if (lValidatedQuests != null)
            {
                // Pour chaque quêtes pas encore completé : la créée comme objet Quest et les ajoute au tableau
                List<IQuestData> lActiveQuestdata = lValidatedQuests[0];
                if (lActiveQuestdata != null)
                {
                    IEnumerator<IQuestData> lActiveQuestsIterator = lActiveQuestdata.GetEnumerator();
                    while (lActiveQuestsIterator.MoveNext())
                    {
                        QuestData lQuestData = (QuestData)lActiveQuestsIterator.Current;
                        // Ids already available are skipped, which keeps a repeated build from
                        // adding a second quest with the same id.
                        if (_availableQuestsIds.Contains(lQuestData.QuestId))
                        {
                            continue;
                        }

                        Quest lQuest = new Quest(lQuestData, this, _transactionProvider, _localizer);
                        _quests.Add(lQuest);

                        // Creates the type's list on the first quest of that type so the lookup
                        // below always finds one.
                        if (!_questsByType.ContainsKey(lQuest.QuestType))
                        {
                            _questsByType.Add(lQuest.QuestType, new List<IQuest>());
                        }
                        List<IQuest> lQuestListByType = null;
                        _questsByType.TryGetValue(lQuest.QuestType, out lQuestListByType);
                        lQuestListByType.Add(lQuest);

                        _availableQuestsIds.Add(lQuest.QuestId);

                        UpdateQuestWithBackup(lQuest);

                        // Subscribing after the backup restore means later changes reach
                        // OnQuestCompleted, OnQuestDisposed and OnQuestProgressionChanged.
                        lQuest.AddEventListener("EVT_QUEST_COMPLETED", OnQuestCompleted);
                        lQuest.AddEventListener("EVT_MDL_SHOULD_DISPOSE", OnQuestDisposed);
                        lQuest.AddEventListener("EVT_QUEST_PROGRESSION_CHANGED", OnQuestProgressionChanged);
                    }

                    // The list returned by the hook is emptied after reading.
                    lActiveQuestdata.Clear();
                }

                List<IQuestData> lCollectedQuestData = lValidatedQuests[1];
                if (lCollectedQuestData != null)
                {
                    IEnumerator<IQuestData> lCollectedQuestsIterator = lCollectedQuestData.GetEnumerator();
                    while (lCollectedQuestsIterator.MoveNext())
                    {
                        QuestData lQuestData = (QuestData)lCollectedQuestsIterator.Current;
                        if (_collectedQuestsIds.Contains(lQuestData.QuestId))
                        {
                            continue;
                        }

                        // Collected data only records ids; no Quest objects are created for it.
                        _collectedQuestsIds.Add(lQuestData.QuestId);
                    }

                    lCollectedQuestData.Clear();
                }
            }

            // Runs after the backup restore, so saved progress is applied first and then raised to
            // the current game state.
            UpdateQuestsWithLatest();
            UpdateSentAchievementIdsWithBackup();

            // Listeners hear of the rebuilt list before the collectable count is recounted and
            // announced.
            DispatchEvent("EVT_QUESTS_LIST_CHANGED");
            
            OnCountCollectableQuests();
        }

        /**
         * Met a jour toutes les quêtes avec l'état débloqué le plus élevé
         * (Utile pour les quêtes event uniquement)
         */
        private void UpdateQuestsWithLatest()
        {
            // Only instances of SurvivalQuestsListLogicManager sync their quests to the latest
            // game state; other instances keep their current progress unchanged here.
            if (this is SurvivalQuestsListLogicManager)
            {
                for (int i = 0; i < _quests.Count; i++)
                {
                    UpdateQuestWithLatest(_quests[i]);
                }
            }
        }

        protected void _checkReady()
        {
            _build();
        }
        
        /// <summary>
        /// The runtime type of parameters depends on the quest type: Int32 for territory, boss and
        /// IP types, an Int32 pair of troop type and count for zombie kills, a vehicle, building,
        /// user level or grade object for the upgrade types, and for other types an Int32 amount or
        /// null. A mismatched type throws InvalidCastException.
        /// </summary>
        public void UpdateQuests(QuestType type, Object parameters)
        {
            if (!_questsByType.ContainsKey(type))
            {
                return;
            }
            
            IEnumerator<IQuest> lQuestsIterator = _questsByType[type].GetEnumerator();
            while (lQuestsIterator.MoveNext())
            {
                Quest lQuest = (Quest)lQuestsIterator.Current;
                // Locked quests and quests already waiting to be collected are left unchanged.
                if (lQuest.IsLocked() || lQuest.IsCollectable)
                {
                    continue;
                }

                if (type == QuestType.TERRITORY_SIZE)
                {
                    Int32 lTerritorySize = (Int32)parameters;
                    if (lTerritorySize > lQuest.CurrentProgressionValue)
                    {
                        lQuest.CurrentProgressionValue = lTerritorySize;
                    }
                }
                else if (type == QuestType.KILL_BOSS)
                {
                    Int32 lBossIndex = (Int32)parameters;
                    QuestParametersKillBoss lParams = (QuestParametersKillBoss)lQuest.QuestParam;
                    if (lBossIndex == lParams.BossIndex)
                    {
                        lQuest.CurrentProgressionValue = lQuest.ValueToReach;
                    }
                }
                else if (type == QuestType.COUNT_ZOMBIE_TYPE_KILL)
                {
                    Int32[] lArray = (Int32[])parameters;
                    global::Troops.TroopType lZombieType = (global::Troops.TroopType)lArray[0];
                    Int32 lNombreZombies = lArray[1];
                    QuestParametersCountZombieTypeKill lParams = (QuestParametersCountZombieTypeKill)lQuest.QuestParam;
                    if (lZombieType == lParams.ZombieType)
                    {
                        // Adds the reported count only when the troop type matches; for example
                        // parameters {type, 4} add 4 to each matching quest.
                        lQuest.CurrentProgressionValue += lNombreZombies;
                    }
                }
                else if (type == QuestType.COUNT_VEHICLE_TYPE_BUILD)
                {
                    IVehicleOwned lConstructedVehicle = (IVehicleOwned)parameters;
                    QuestParametersCountVehicleTypeBuild lParams = (QuestParametersCountVehicleTypeBuild)lQuest.QuestParam;
                    if (lConstructedVehicle.VehicleType == lParams.VehicleType)
                    {
                        // Each reported vehicle of the quest's type adds exactly one.
                        lQuest.CurrentProgressionValue += 1;
                    }
                }
                else if (type == QuestType.UPGRADE_VEHICLE_TYPE)
                {
                    VehicleOwned lConstructedVehicle = (VehicleOwned)parameters;
                    QuestParametersUpgradeVehicleType lParams = (QuestParametersUpgradeVehicleType)lQuest.QuestParam;
                    // Vehicle level only replaces the progress when the vehicle matches the quest
                    // type and its level is higher.
                    if (lConstructedVehicle.VehicleType == lParams.VehicleType && lConstructedVehicle.ActiveLevel != null && lConstructedVehicle.ActiveLevel.LevelIndex > lQuest.CurrentProgressionValue)
                    {
                        lQuest.CurrentProgressionValue = lConstructedVehicle.ActiveLevel.LevelIndex;
                    }
                }
                else if (type == QuestType.UPGRADE_BUILDING)
                {
                    BuildingOwned lOwnedBuilding = (BuildingOwned)parameters;
                    // Any upgraded building counts, whatever its kind, when its level is higher
                    // than the current progress.
                    if (lOwnedBuilding.ActiveLevel != null && lOwnedBuilding.ActiveLevel.LevelIndex > lQuest.CurrentProgressionValue)
                    {
                        lQuest.CurrentProgressionValue = lOwnedBuilding.ActiveLevel.LevelIndex;
                    }
                }
                else if (type == QuestType.UPGRADE_PLAYER)
                {
                    IUserLevel lUserLevel = (IUserLevel)parameters;
                    // Assigned directly, without the greater-than check used by the other
                    // level-based types.
                    lQuest.CurrentProgressionValue = lUserLevel.LevelIndex;
                }
                else if (type == QuestType.UPGRADE_GRADE)
                {
                    global::Leaderboard.Grade.IGrade lGrade = (global::Leaderboard.Grade.IGrade)parameters;
                    // Three divisions per grade flatten grade and division into one level. For
                    // example, grade 2 division 1 gives 2 * 3 + 1 = 7. The value comes from the
                    // player's grade given in the call's parameters.
                    Int32 lGradeLevel = (lGrade.GradeIndex * 3 + lGrade.SubdivisionIndex);
                    if (lGradeLevel > lQuest.CurrentProgressionValue)
                    {
                        lQuest.CurrentProgressionValue = lGradeLevel;
                    }
                }
                else if (type == QuestType.COUNT_IP || type == QuestType.COUNT_IP_DAILY)
                {
                    // COUNT_IP and COUNT_IP_DAILY both treat the parameter as a running total and
                    // keep the larger value.
                    Int32 lCountIP = (Int32)parameters;
                    if (lCountIP > lQuest.CurrentProgressionValue)
                    {
                        lQuest.CurrentProgressionValue = lCountIP;
                    }
                }
                else
                {
                    // Other types add an amount: parameters 3 add 3, and null adds 1.
                    Int32 lValueToAdd = 1;
                    if (parameters != null)
                    {
                        lValueToAdd = (Int32)parameters;
                    }
                    
                    lQuest.CurrentProgressionValue += lValueToAdd;
                }
                
                // Shared clamp; for example progress 4 plus 3 with ValueToReach 5 ends at 5.
                if (lQuest.CurrentProgressionValue > lQuest.ValueToReach)
                {
                    lQuest.CurrentProgressionValue = lQuest.ValueToReach;
                }
            }
        }

        /// <summary>
        /// Any progression change can make a quest collectable, so the count is rebuilt.
        /// </summary>
        private void OnQuestProgressionChanged()
        {
            OnCountCollectableQuests();
        }

        private void OnQuestCompleted(IEventDispatcher target)
        {
            IQuest lQuest = (IQuest)target;
            // The daily check runs before the recount so a complete-all quest that advances here
            // is reflected in the same count.
            OnCheckCompleteAllDailyQuests(lQuest);
            OnCountCollectableQuests();
        }

        public void SendQuestAchievement(string identifier)
        {
            // A null identifier sends nothing.
            if (identifier == null)
                return;

            _achievementsEvent.Identifier = identifier;
            
            // Sent through the quests logic manager's controller dispatch rather than this list's
            // own event dispatch.
            _questsLogicManager.DispatchEventToController("EVT_CTRL_ACHIEVEMENT_SEND", _achievementsEvent);
        }
        
        /// <summary>
        /// Each COMPLETE_ALL_DAILY_QUESTS quest whose parameters list the completed quest's id
        /// gains 1, clamped; for example ValueToReach 3 reached after the third listed daily quest
        /// completes.
        /// </summary>
        private void OnCheckCompleteAllDailyQuests(IQuest quest)
        {
            if (!_questsByType.ContainsKey(QuestType.COMPLETE_ALL_DAILY_QUESTS))
            {
                return;
            }

            IEnumerator<IQuest> lQuestIterator = _questsByType[QuestType.COMPLETE_ALL_DAILY_QUESTS].GetEnumerator();
            while (lQuestIterator.MoveNext())
            {
                Quest lQuestAllDailyQuests = (Quest)lQuestIterator.Current;
                QuestParametersCompleteAllDailyTasks lParams = (QuestParametersCompleteAllDailyTasks)lQuestAllDailyQuests.QuestParam;
                if (!lParams.IsContainsDailyQuestId(quest.QuestId))
                {
                    continue;
                }
                
                lQuestAllDailyQuests.CurrentProgressionValue += 1;
                if (lQuestAllDailyQuests.CurrentProgressionValue > lQuestAllDailyQuests.ValueToReach)
                {
                    lQuestAllDailyQuests.CurrentProgressionValue = lQuestAllDailyQuests.ValueToReach;
                }
            }
        }
        
        /// <summary>
        /// Recounts from scratch over the live quests and dispatches the count event on every call,
        /// even when the count is unchanged.
        /// </summary>
        public void OnCountCollectableQuests()
        {
            Int32 lCount = 0;
            IEnumerator<IQuest> lIt = _quests.GetEnumerator();
            while (lIt.MoveNext())
            {
                IQuest lQuest = lIt.Current;
                if (lQuest.IsCollectable)
                {
                    lCount++;
                }
            }
            
            _collectableQuestsCount = lCount;
            
            DispatchEvent("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED");
        }
        
        /// <summary>
        /// Runs when a quest asks to be disposed after collection: plays the collect sound, drops
        /// the quest from both collections and the available ids, detaches its listeners, records
        /// its id as collected, then notifies listeners and sends its achievement.
        /// </summary>
        private void OnQuestDisposed(IEventDispatcher target)
        {
            SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.TAP_BUTTON_COLLECT);
            
            IQuest lQuest = (IQuest)target;
            _quests.Remove(lQuest);

            List<IQuest> lCurrentQuests = null;
            _questsByType.TryGetValue(lQuest.QuestType, out lCurrentQuests);
            lCurrentQuests.Remove(lQuest);
            
            _availableQuestsIds.Remove(lQuest.QuestId);
            
            lQuest.RemoveEventListener("EVT_QUEST_COMPLETED", OnQuestCompleted);
            lQuest.RemoveEventListener("EVT_MDL_SHOULD_DISPOSE", OnQuestDisposed);
            lQuest.RemoveEventListener("EVT_QUEST_PROGRESSION_CHANGED", OnQuestProgressionChanged);
            
            if (!_collectedQuestsIds.Contains(lQuest.QuestId))
            {
                _collectedQuestsIds.Add(lQuest.QuestId);
            }

            // Lets the remaining quests catch up to the latest game state after one is collected.
            UpdateQuestsWithLatest();

            DispatchEvent("EVT_QUESTS_LIST_CHANGED");
            
            OnCountCollectableQuests();

            // Sent last, after the list has been updated and the count dispatched.
            SendQuestAchievement(lQuest.QuestAchievementId);
        }

        /// <summary>
        /// The returned enumerators walk the live lists, so changing a list while one is in use
        /// makes the next MoveNext throw.
        /// </summary>
        public IEnumerator<int> GetAvailableQuestsIds()
        {
            return _availableQuestsIds.GetEnumerator();
        }

        public bool IsAvailableQuestId(int id)
        {
            return _availableQuestsIds.Contains(id);
        }

        public IEnumerator<int> GetCollectedQuestsIds()
        {
            return _collectedQuestsIds.GetEnumerator();
        }

        public bool IsCollectedQuestId(int id)
        {
            return _collectedQuestsIds.Contains(id);
        }

        /// <summary>
        /// Duplicate identifiers are ignored.
        /// </summary>
        public void AddSentAchievementId(string id)
        {
            if (!_sentAchievementIds.Contains(id))
            {
                _sentAchievementIds.Add(id);
            }
        }

        public IEnumerator<string> GetSentAchievementIds()
        {
            return _sentAchievementIds.GetEnumerator();
        }

        public bool IsSentAchievementId(string id)
        {
            return _sentAchievementIds.Contains(id);
        }

        public void ClearSentAchievementIds()
        {
            _sentAchievementIds.Clear();
        }

        /// <summary>
        /// For each collected quest id, sends the achievement identifier found in the quest data
        /// unless it is null or already recorded as sent.
        /// </summary>
        public void SendPendingAchievementIds()
        {
            IEnumerator<int> lCollectedQuestsIds = GetCollectedQuestsIds();
            while (lCollectedQuestsIds.MoveNext())
            {
                Int32 lQuestId = lCollectedQuestsIds.Current;
                String lAchievementId = GetQuestAchievementIdFromUniqueId(lQuestId);
                if (lAchievementId == null)
                    continue;

                if (IsSentAchievementId(lAchievementId))
                    continue;

                SendQuestAchievement(lAchievementId);
            }
        }
        #endregion

        #region GETTER SETTER
        public IEnumerator<IQuest> GetAvailableQuests()
        {
            return _quests.GetEnumerator();
        }

        public Int32 AvailableQuestsCount
        {
            get { return _quests.Count; }
        }

        /// <summary>
        /// Out-of-range indexes are clamped rather than rejected: with 3 quests, index 10 returns
        /// the last and -1 the first; an empty list returns null.
        /// </summary>
        public IQuest GetAvailableQuestAtIndex(Int32 index)
        {
            if (_quests == null || _quests.Count == 0)
            {
                return null;
            }
            index = Math.Max(0, Math.Min(index, _quests.Count - 1));
            return _quests[index];
        }
        
        public Quests.IQuest GetQuestFromUniqueId(Int32 id)
        {
            return null;
        }

        /// <summary>
        /// Returns the QuestAchievementIdGPGS value of the matching quest data, or null when no
        /// data has that id.
        /// </summary>
        public string GetQuestAchievementIdFromUniqueId(Int32 id)
        {
            IQuestData lData = GetQuestDataFromUniqueId(id);
            if (lData == null)
                return null;

            return lData.QuestAchievementIdGPGS;
        }

        /// <summary>
        /// Searches every quest list in _data in order and returns the first entry with a matching
        /// id; lists whose data enumerator is null are skipped.
        /// </summary>
        public IQuestData GetQuestDataFromUniqueId(Int32 id)
        {
            if (_data == null)
                return null;

            IEnumerator<IQuestsListData> lQuestListsIt = _data.GetEnumerator();
            while (lQuestListsIt.MoveNext())
            {
                IQuestsListData lQuestList = lQuestListsIt.Current;
                IEnumerator<IQuestData> lQuestsIt = lQuestList.GetQuestsData();
                if (lQuestsIt != null)
                {
                    while (lQuestsIt.MoveNext())
                    {
                        IQuestData lQuest = lQuestsIt.Current;
                        if (lQuest.QuestId != id)
                            continue;

                        return lQuest;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The base class reports Int32.MaxValue; subclasses may override it.
        /// </summary>
        public virtual Int32 RemainingTimeInSecondsToNextQuestsList
        {
            get { return Int32.MaxValue; }
        }
        
        /// <summary>
        /// Returns the value cached by the last recount, not a fresh count.
        /// </summary>
        public Int32 CollectableQuestsCount
        {
            get { return _collectableQuestsCount; }
        }
        #endregion
    }
}
