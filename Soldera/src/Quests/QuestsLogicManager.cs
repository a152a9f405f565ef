/*
 * Coordinates the daily and survival quest lists. It waits until the quest database, the user
 * backup and the date provider all report ready and an RV level has been set. Then it builds both
 * list managers, hands them its own dependencies, and replays any UpdateQuests calls that arrived
 * earlier. Each quest update goes to both lists and is followed by dispatching, to the controller,
 * the backup-changed event name given at init; list-changed notifications dispatch the same event.
 * InitGameActor must run first, and the RVLevel and countdown setters each trigger a new readiness
 * check.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map;
using Users;
using Com.NordeVo.Core.Model;
using Boss;
using Influence;
namespace Quests
{
	public class QuestsLogicManager : BasicModel, IQuestsLogicManager
	{
		private IQuestsDataProvider _dbProvider;
		/// <summary>
		/// Holds the same object as _dbProvider, cast to QuestsDataManager. _build reads the daily
		/// and survival list data through it, so the provider passed to InitGameActor has to be a
		/// QuestsDataManager.
		/// </summary>
		private QuestsDataManager _dbManager;
		private IUserBackupProvider _backupProvider;
		private Shop.ITransactionProvider _transactionProvider;
		private IDateProvider _dateManager;
		private Com.NordeVo.Localization.ILocalizer _localizer;
		private HQ.IHQInventoryProvider _hqProvider;
		private IMapLogicProvider _mapProvider;
		private IUserLogicManager _userLogicManager;
		private IUserLevelManager _userManager;
		private IZombieBossManager _zombieBossManager;
		private IPlayingDayProvider _influenceManager;
		/// <summary>
		/// Event name supplied by the caller. It is dispatched to the controller after every quest
		/// update, list change or explicit backup change so the user backup gets saved.
		/// </summary>
		private string _evtSetUserBackupChanged;
		
		/// <summary>
		/// int.MinValue means "not set yet". _checkReady skips building while the field still holds
		/// it.
		/// </summary>
		private int _rvLevel = int.MinValue;
		private DailyQuestsListLogicManager _dailyQuests = null;
		private SurvivalQuestsListLogicManager _survivalQuests = null;
		
		/// <summary>
		/// Handed to the daily list on each daily build. Setting it through the property re-runs
		/// only the daily half of the readiness check.
		/// </summary>
		private SOLDERA.Timer.Countdown _dailyQuestsCountdownNextQuestsList = null;
		
		private bool _isBuilt = false;
		/// <summary>
		/// Until _isBuilt turns true, UpdateQuests records requests here, keeping only the latest
		/// parameters per quest type. The end of _build replays them.
		/// </summary>
		private Dictionary<QuestType, object> _delayedQuestUpdates = new Dictionary<QuestType, object>();
		
		#region Constructor / Destructor
		public QuestsLogicManager() : base()
		{
		}
		public void InitGameActor(IQuestsDataProvider dbProvider, IUserBackupProvider backupProvider, Shop.ITransactionProvider transactionProvider, IDateProvider dateManager, Com.NordeVo.Localization.ILocalizer localizer, HQ.IHQInventoryProvider hqProvider, IMapLogicProvider mapProvider, IUserLogicManager userLogicManager, IUserLevelManager userManager, IZombieBossManager zombieBossManager, IPlayingDayProvider influenceManager, string setUserBackupChangedEvent)
		{
			// _isInit comes from the base class. Returning early on a second call keeps the
			// listeners below from being added twice.
			if(this._isInit)
				return;
			this._evtSetUserBackupChanged = setUserBackupChangedEvent;
			this._transactionProvider = transactionProvider;
			this._dateManager = dateManager;
			this._localizer = localizer;
			this._hqProvider = hqProvider;
			this._mapProvider = mapProvider;
			this._userLogicManager = userLogicManager;
			this._userManager = userManager;
			this._zombieBossManager = zombieBossManager;
			this._influenceManager = influenceManager;
			
			this._dbProvider = dbProvider;
			this._dbManager = this._dbProvider as QuestsDataManager;
			this._dbProvider.AddEventListener(Com.NordeVo.Core.Event.BasicEventTypes.CHANGE, _onDbChanged);
			
			this._backupProvider = backupProvider;
			this._backupProvider.AddEventListener(Com.NordeVo.Core.Event.BasicEventTypes.CHANGE, _onBackupChanged);
			
			// All three ready-for-init notifications route to _checkReady, which removes these
			// listeners once every source is ready.
			this._dbProvider.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			this._backupProvider.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			this._dateManager.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			this._userLogicManager.AddEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection);
			// Checks right away in case the providers were already ready before the listeners were
			// attached.
			this._checkReady();
			this.InitGameActor();
		}
		
		public override int OnGameInitHandlingRank
		{ 
			get
			{
				return 700;
			} 
		}
		public override void OnGameInit()
		{
			this.DispatchEventToController ("EVT_QUESTS_DAILY_COUNTDOWN_STARTED");
			base.OnGameInit ();
		}
		
		public bool IsReady
		{
			get { return this.IsReadyForGameInit; }
		}
		public int RVLevel
		{
			set 
			{
				// Only a changed value triggers a check. The first value other than int.MinValue
				// allows the lists to be built.
				if(this._rvLevel != value)
				{
					this._rvLevel = value;
					this._checkReady();
				}
			}
		}
		
		public SOLDERA.Timer.Countdown DailyQuestsCountdownNextQuestsList
		{
			set 
			{ 
				this._dailyQuestsCountdownNextQuestsList = value;
				// Rechecks only the daily side. If everything is ready, _build(true, false) clears
				// the daily list and reapplies the RV level and this countdown, leaving the
				// survival list untouched.
				this._checkReady(true, false);
			}
		}
		public IQuestsListProvider DailyQuests 
		{ 
			get { return this._dailyQuests; } 
		}
		public IQuestsListProvider SurvivalQuests { 
			get { return this._survivalQuests; } 
		}
		/// <summary>
		/// Sums whichever lists exist, so it returns 0 before the first build.
		/// </summary>
		public int CollectableQuestsCount
		{
			get
			{
				int res = 0;
				if(this.DailyQuests != null)
				{
					res += this.DailyQuests.CollectableQuestsCount;
				}
				if(this.SurvivalQuests != null)
				{
					res += this.SurvivalQuests.CollectableQuestsCount;
				}
				return res;
			}
		}
		
		public override void Dispose ()
		{
			// Listeners are only removed when initialisation happened, because only then were they
			// added.
			if(this._isInit)
			{
				this._dbProvider.RemoveEventListener(Com.NordeVo.Core.Event.BasicEventTypes.CHANGE, _onDbChanged);
				this._dbProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
				this._backupProvider.RemoveEventListener(Com.NordeVo.Core.Event.BasicEventTypes.CHANGE, _onBackupChanged);
				this._backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
				this._dateManager.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
				if(this._dailyQuests != null)
				{
					this._dailyQuests.RemoveEventListener(QuestEvent.EVT_QUESTS_LIST_CHANGED, this.OnQuestsListChanged);
					this._dailyQuests.RemoveEventListener(QuestEvent.EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED, this.OnQuestsColletableCountChanged);
				}
				if(this._survivalQuests != null)
				{
					this._survivalQuests.RemoveEventListener(QuestEvent.EVT_QUESTS_LIST_CHANGED, this.OnQuestsListChanged);
					this._survivalQuests.RemoveEventListener(QuestEvent.EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED, this.OnQuestsColletableCountChanged);
				}
				if(this._userLogicManager != null)
				{
					this._userLogicManager.RemoveEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection);
				}
				this._clearRam();
			}
			base.Dispose ();
		}
		#endregion
		
		#region Data methods
		private void _onDbChanged()
		{
			this._checkReady();
		}
		private void _onBackupChanged()
		{
			this._checkReady();
		}
		
		/// <summary>
		/// Creates each requested list only if it does not exist yet. It then clears the requested
		/// lists and reapplies the RV level, plus the countdown for the daily list. Later calls
		/// therefore reset the existing lists rather than recreate them. Example: RVLevel going
		/// from 3 to 4 leads to _checkReady(true, true), which clears both lists and gives each the
		/// level 4.
		/// </summary>
		private void _build(bool isBuildDaily = true, bool isBuildSurvival = true)
		{
			if(this._dailyQuests == null && isBuildDaily)
			{
				this._dailyQuests = new DailyQuestsListLogicManager(this._dbManager.GetDailyQuestsListsData(), this, this._transactionProvider, this._backupProvider, this._dateManager, this._localizer, this._hqProvider, this._mapProvider, this._userManager, this._zombieBossManager, this._influenceManager);
				this._dailyQuests.AddEventListener(QuestEvent.EVT_QUESTS_LIST_CHANGED, this.OnQuestsListChanged);
				this._dailyQuests.AddEventListener(QuestEvent.EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED, this.OnQuestsColletableCountChanged);
			}
			if(this._survivalQuests == null && isBuildSurvival)
			{
				this._survivalQuests = new SurvivalQuestsListLogicManager(this._dbManager.GetSurvivalQuestsListsData(), this, this._transactionProvider, this._backupProvider, this._dateManager, this._localizer, this._hqProvider, this._mapProvider, this._userManager, this._zombieBossManager, this._influenceManager);
				this._survivalQuests.AddEventListener(QuestEvent.EVT_QUESTS_LIST_CHANGED, this.OnQuestsListChanged);
				this._survivalQuests.AddEventListener(QuestEvent.EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED, this.OnQuestsColletableCountChanged);
			}
			// Clearing runs after any creation and before the RV level and countdown are
			// reapplied.
			this._clearRam(isBuildDaily, isBuildSurvival);
			if(isBuildDaily)
			{
				this._dailyQuests.RVLevel = this._rvLevel;
				this._dailyQuests.NextQuestsListCountdown = this._dailyQuestsCountdownNextQuestsList;
			}
			if(isBuildSurvival)
			{
				this._survivalQuests.RVLevel = this._rvLevel;
			}
			this.DispatchEventToController("EVT_QUESTS_INITIALIZE_ASSETS");
			this._isBuilt = true;
			// Replay happens after _isBuilt is set, so each stored request passes straight through
			// UpdateQuests and dispatches the save event. The dictionary is emptied once all keys
			// have been visited.
			if(this._delayedQuestUpdates.Count > 0)
			{
				IEnumerator<QuestType> e = this._delayedQuestUpdates.Keys.GetEnumerator();
				while(e.MoveNext())
				{
					this.UpdateQuests(e.Current, this._delayedQuestUpdates[e.Current]);
				}
				this._delayedQuestUpdates.Clear();
			}
		}
		private void _clearRam(bool isClearDaily = true, bool isClearSurvival = true)
		{
			if(isClearDaily && this._dailyQuests != null)
			{
				this._dailyQuests.Clear();
			}
			if(isClearSurvival && this._survivalQuests != null)
			{
				this._survivalQuests.Clear();
			}
		}
		
		public void UpdateQuests(QuestType type)
		{
			this.UpdateQuests(type, null);
		}
		public void UpdateQuests(QuestType type, object parameters)
		{
			// Example: before the build, UpdateQuests(t, a) followed by UpdateQuests(t, b) leaves
			// only b stored for t, and only b is replayed.
			if(this._isBuilt == false)
			{
				if(this._delayedQuestUpdates.ContainsKey(type))
				{
					this._delayedQuestUpdates[type] = parameters;
				}
				else
				{
					this._delayedQuestUpdates.Add(type, parameters);
				}
				return;
			}
			this._dailyQuests.UpdateQuests(type, parameters);
			this._survivalQuests.UpdateQuests(type, parameters);
			
			// Save
			this.DispatchEventToController(this._evtSetUserBackupChanged);
		}
		
		/// <summary>
		/// Re-dispatched through DispatchEvent on this object, not sent to the controller like the
		/// save event.
		/// </summary>
		public void OnQuestsColletableCountChanged()
		{
			this.DispatchEvent("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED");
		}
		public void OnQuestsListChanged()
		{
			this.DispatchEventToController(this._evtSetUserBackupChanged);
		}
		public void OnChangeUserSocialConnection()
		{
			// Pending achievement ids are flushed only while the user is socially signed in.
			if(this._userLogicManager.IsSocialSignedIn == false)
				return;
			if(this.DailyQuests != null)
			{
				DailyQuestsListLogicManager dailyList = this.DailyQuests as DailyQuestsListLogicManager;
				if(dailyList != null)
					dailyList.SendPendingAchievementIds();
			}
			if(this.SurvivalQuests != null)
			{
				SurvivalQuestsListLogicManager survivalList = this.SurvivalQuests as SurvivalQuestsListLogicManager;
				if(survivalList != null)
					survivalList.SendPendingAchievementIds();
			}
		}
		public void OnChangeUserBackup()
		{
			this.DispatchEventToController(this._evtSetUserBackupChanged);
		}
		#endregion
		
		#region Methods
		private void _checkReady()
		{
			this._checkReady(true, true);
		}
		/// <summary>
		/// Returns without effect before InitGameActor has run (_dbProvider is null) or while any
		/// of the three sources is not ready. Once all three are ready, it marks the manager ready
		/// for game init even if the RV level is still unset; the build then waits until the
		/// RVLevel setter calls back in.
		/// </summary>
		private void _checkReady(bool isCheckDaily, bool isCheckSurvival)
		{
			if(this._dbProvider == null)
				return;
			
			if(this._dbProvider.IsReady == false ||
				this._backupProvider.IsReady == false ||
				this._dateManager.IsReady == false )
				return;
			
			this._dbProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			this._backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			this._dateManager.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			
			if(this._rvLevel != int.MinValue)
			{
				this._build(isCheckDaily, isCheckSurvival);
			}
			
			this._setReadyForGameInit();
		}
		#endregion
	}
}
