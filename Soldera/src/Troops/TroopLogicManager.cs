/*
 * Builds the player's troops from static troop data in a database provider and saved per-user
 * state in a backup provider. It tracks each troop's upgrade timer and turns troop upgrade,
 * acceleration and cancel requests into purchases. InitGameActor wires the providers, and once all
 * three report ready, _checkReady runs _build, which creates each Troop with cached TroopLevel
 * objects; later database or backup changes rebuild everything. Each purchase request fills one
 * shared pending slot and sends EVT_TROOP_PURCHASE_ACTION to the controller with this manager as
 * listener, and OnPurchaseResult empties that slot and applies the result. Upgrade completion,
 * whether timed or accelerated, goes through _processLevelUpFinished, which grants XP, shows a
 * toast, restarts building production and broadcasts the level change.
 */
using System;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;


using SOLDERA.Timer;
using SOLDERA.Map;
using Com.NordeVo.Core.Model;
using UnityEngine;
using Com.NordeVo.Toast;
using Shop;
using Users;
using Com.NordeVo.Calls.Dto;
using Analytics;
using AnalyticsEvent = Analytics.AnalyticsEvent;

namespace Troops
{
	/// <summary>
	/// A Troop logic manager must be on each Troop's Sector.
	/// The sectors's data are managed by the hq {HQLogicManager}
	/// </summary>
	public class TroopLogicManager : BasicModel, ITroopLogicManager, IPurchaseListener
	{
		/// <summary>
		/// Static troop data source; its EVT_CHANGE triggers a full rebuild, and its readiness
		/// gates _checkReady.
		/// </summary>
		private ITroopDataProvider _dbProvider;

		/// <summary>
		/// Its UserBackup.TroopsData holds the saved level, viewed flag and construction timing for
		/// each troop type, and _build reads these.
		/// </summary>
		private IUserBackupProvider _backupProvider;

		private ICountdownProvider _countdownProvider;

		private ITransactionProvider _transactionProvider;

		private IWalletProvider _walletProvider;

		/// <summary>
		/// Event names given to InitGameActor. The first is sent after any change that must be
		/// saved to the user backup, and the second after each rebuild.
		/// </summary>
		private string _evtSetUserBackupChanged;
		private string _evtCheckHqInventory;

		/// <summary>
		/// One TroopEvent object is reused for every dispatch, with Troop overwritten each time, so
		/// listeners should read it immediately rather than keep it.
		/// </summary>
		private TroopEvent _event = new TroopEvent();

		/// <summary>
		/// Every troop is held in four collections (two lists and the two dictionaries below).
		/// _buildNewTroop adds to all four, and the dictionaries use Add, so a duplicated troop
		/// type in the saved data throws.
		/// </summary>
		private List<Troop> _aTroops;
		private List<ITroop> _aITroops;

		/// <summary>
		/// A lazy cache keyed by type and then level index, filled only by _getTroopLevel.
		/// _aTroopsLevels lists the same objects so their lock states can be recomputed and they
		/// can be disposed in bulk.
		/// </summary>
		private Dictionary<TroopType, Dictionary<int, TroopLevel>> _dTroopsLevelsByType;
		private List<TroopLevel> _aTroopsLevels;

		private Dictionary<TroopType, Troop> _dTroopsByType;
		private Dictionary<TroopType, ITroop> _dITroopsByType;

		/// <summary>
		/// Troops whose current level the player has not seen yet; it feeds HasTroopsToBeViewed and
		/// TroopsToBeViewed.
		/// </summary>
		private List<ITroop> _aTroopsToBeViewed;

		/// <summary>
		/// Set by _checkConstructionTimer when a troop is under construction, and cleared when that
		/// upgrade finishes or is cancelled.
		/// </summary>
		private Troop _troopUnderConstruction;

		/*Troop purchase vars*/
		/// <summary>
		/// The purchased(can be a Zombie)
		/// </summary>
		private IPurchasable _purchased;

		/// <summary>
		/// A clone of the price taken when the request is made; only the acceleration branch of
		/// OnPurchaseResult reads it, for the analytics amount.
		/// </summary>
		private Transaction _purchasedPrice;

		/// <summary>
		/// Together with _purchased and _purchaseType, this forms a single pending-purchase slot.
		/// While _purchased is non-null, any new request gets ERROR_GENERIC.
		/// </summary>
		private IPurchaseListener _purchaseListener;

		private TroopPurchaseType _purchaseType;
		/*Troop purchase vars*/


		//TO GET DATA IN ORDERS
		TroopConfigurationManager _configManager;
		TroopSectorConfigurationManager _sectorConfigManager;

		private IDateProvider _dates;

		/// <summary>
		/// -1 means no vehicle level is known yet. In _checkLevelLockState, that makes every level
		/// with a level constraint locked.
		/// </summary>
		private int _recruitmentVehicleLevelIndex = -1;

		/// <summary>
		/// Pooled event objects, handed out through the _get… helpers below, which reset their
		/// fields before each use.
		/// </summary>
		private TroopConfigEvent __evtConfig = new TroopConfigEvent();
		/// <summary>
		/// -1 means nothing is selected; the configurator getters build a manager only when the
		/// matching id is 0 or more.
		/// </summary>
		private long _selectedTerritoryId = -1;
		private long _selectedSectorId = -1;
		private ShopAccelerateEvent __eventShopAccelerate = new ShopAccelerateEvent();
		private UserLevelEvent _xpEvent = new UserLevelEvent();
		private ToastEvent _toastEvent = new ToastEvent();
		private BuildingProdEvent __buildingProdEvent = new BuildingProdEvent();
		private TroopActionPurchaseEvent __troopActionPurchaseEvent = new TroopActionPurchaseEvent();
		private TroopEventToController __troopControllerEvent = new TroopEventToController();
		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

		//###-------------------------Constructor-------------------------###

		/// <summary>
		/// first thing first : always call InitGameActor before any action on the manager !
		/// </summary>
		public TroopLogicManager () : base()
		{
		}

		/// <summary>
		/// first thing first : Inits the manager with its providers
		/// </summary>
		public void InitGameActor (ITroopDataProvider dbProvider, IUserBackupProvider backupProvider, ICountdownProvider countdownProvider, ITransactionProvider transactionProvider, IWalletProvider walletProvider, IDateProvider dates, string setUserBackupChangedEvent, string checkHqInventoryEvent)
		{
			// Repeat calls are ignored once _isInit is set, so providers and event names cannot be
			// swapped afterwards.
			if (_isInit) return;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;
			_evtCheckHqInventory = checkHqInventoryEvent;
			_countdownProvider = countdownProvider;
			_transactionProvider = transactionProvider;
			_walletProvider = walletProvider;
			_dates = dates;

			_dbProvider = dbProvider;
			// A change in either provider rebuilds every troop and level from scratch through
			// _build.
			_dbProvider.AddEventListener ("EVT_CHANGE", _onDbChanged);
			_backupProvider = backupProvider;
			_backupProvider.AddEventListener ("EVT_CHANGE", _onBackupChanged);
			// Whichever provider becomes ready last triggers the first build. _checkReady removes
			// these three listeners once all are ready, so the first build runs only once.
			_dbProvider.AddEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			_backupProvider.AddEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.AddEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			// This direct call covers providers that were already ready before the listeners were
			// added.
			_checkReady ();
			InitGameActor ();
		}

		public override int OnGameInitHandlingRank {
			get {
				return 200;
			}
		}

		public override void OnGameInit ()
		{
			// A troop under construction already holds its target level (see the Upgrade branch of
			// OnPurchaseResult), so it reports the level below. For example, LevelIndex 3 under
			// construction is announced as 2.
			IEnumerator<Troop> allTroops = AllMutableTroops;
			while (allTroops.MoveNext ()) {
				Troop troop = allTroops.Current;
				BuildingProdEvent evt = _getBuildingProdEvent ();
				evt.TroopType = troop.TroopType;
				evt.LevelIndex = troop.LevelIndex;
				if (troop.IsUnderConstruction) evt.LevelIndex--;
				DispatchEventToController ("EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS", evt);
			}
			base.OnGameInit ();
		}

	

		//###-------------------------Event's listeners-------------------------###

		private void _onDbChanged ()
		{
			// A database change and a backup change are handled the same way: a full rebuild, then
			// a request to check the HQ inventory.
			_build ();
			DispatchEventToController (_evtCheckHqInventory);
		}

		private void _onBackupChanged ()
		{
			_build ();
			DispatchEventToController (_evtCheckHqInventory);
		}

		private void _build ()
		{
			// Before readiness, fresh collections are allocated. After it, _clearRam empties the
			// existing ones and disposes the old levels, so the same collection instances are
			// kept.
			if (!IsReadyForGameInit) {
				_aTroops = new List<Troop> ();
				_aITroops = new List<ITroop> ();
				_dTroopsLevelsByType = new Dictionary<TroopType, Dictionary<int, TroopLevel>> ();
				_aTroopsLevels = new List<TroopLevel> ();
				_dTroopsByType = new Dictionary<TroopType, Troop> ();
				_dITroopsByType = new Dictionary<TroopType, ITroop> ();
				_aTroopsToBeViewed = new List<ITroop> ();
			} else {
				_clearRam ();
			}
			// No troops data, or a null list, counts as zero saved troops.
			int count = _backupProvider.UserBackup.TroopsData == null || _backupProvider.UserBackup.TroopsData.Troops == null ? 0 : _backupProvider.UserBackup.TroopsData.Troops.Count;
			for (int i = 0; i < count; i++) {
				UserDataTroop udt = _backupProvider.UserBackup.TroopsData.Troops [i];
				// A saved troop without Level data starts at index 0, not viewed, with no
				// construction. Levels are created without the lock check here, because
				// _checkUnlockLevels below applies it to all of them at once.
				_buildNewTroop ((TroopData)_dbProvider.GetTroopData (udt.Type), udt.Level == null ? 0 : udt.Level.Index, udt.Level == null ? false : udt.Level.Viewed, udt.Level == null ? 0 : udt.Level.StartTime, udt.Level == null ? 0 : udt.Level.TimeInSeconds,false);
			}
			// With no saved troops, every troop in the database is created at level 0 and marked
			// viewed, so nothing is flagged to view at first start.
			if (count == 0) {
				IEnumerator<ITroopData> troopsDataEnumerator = _dbProvider.TroopsData;
				while (troopsDataEnumerator.MoveNext())
					_buildNewTroop ((TroopData)troopsDataEnumerator.Current, 0, true, 0, 0,false);
			}
			// Recomputes lock states for every cached level using the current
			// _recruitmentVehicleLevelIndex.
			_checkUnlockLevels ();
			if (HasTroopsToBeViewed)
				DispatchEvent ("EVT_TROOP_TROOPS_TO_BE_VIEWED_COUNT_CHANGED");
		}

		private Troop _buildNewTroop (TroopData dataTroop, int levelIndex, bool viewed, long constructionStartTimestamp, int constructionDurationInSeconds,bool checkLevelLockStateIfNew)
		{
			// Loads current, next and previous levels. Previous is null at index 0, and next is
			// null when the data has no level beyond levelIndex.
			Troop troop = new Troop (dataTroop, _getTroopLevel(dataTroop, levelIndex, checkLevelLockStateIfNew), _getTroopLevel (dataTroop, levelIndex + 1, checkLevelLockStateIfNew), levelIndex == 0 ? null : _getTroopLevel (dataTroop, levelIndex - 1, checkLevelLockStateIfNew), _frontDispatcher);
			troop.IsViewed = viewed;
			troop.CurrentLevelConstructionStartTime = constructionStartTimestamp;
			// A duration of 0 is not stored; later timing code then falls back to the level
			// price's TimeInSeconds.
			if (constructionDurationInSeconds > 0) {
				troop.CurrentLevelConstructionDurationInSeconds = constructionDurationInSeconds;
			}
			// Listeners are attached and the troop is registered before _checkConstructionTimer,
			// because that call may fire EVT_HQ_TROOP_CONSTRUCTION_FINISHED right away, and
			// _processLevelUpFinished must find the troop fully set up.
			troop.AddEventListener ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", _onTroopLevelUpFinished);
			troop.AddEventListener ("EVT_CHANGE_UPGRADABLE_TYPE", _onTroopChangedUpgradableType);
			_aITroops.Add (troop);
			_aTroops.Add (troop);
			_dTroopsByType.Add (troop.Type, troop);
			_dITroopsByType.Add (troop.Type, troop);
			_checkConstructionTimer (troop);
			// Only idle, unviewed troops are queued here; a troop under construction is queued
			// later by _processLevelUpFinished.
			if (!troop.IsViewed && !troop.IsUnderConstruction && !_aTroopsToBeViewed.Contains (troop))
				_aTroopsToBeViewed.Add (troop);
			return troop;
		}

		/// <summary>
		/// Builds a copy for the configuration managers, at the last completed level (one below for
		/// a troop under construction), marked viewed, with no construction. Its TroopLevel objects
		/// come from the shared cache, so they are the same instances the live troops use.
		/// </summary>
		private Troop _buildTroopTemporaryClone (Troop troop)
		{
			ITroopData dataTroop = _dbProvider.GetTroopData (troop.Type);
			int levelIndex = troop.IsUnderConstruction ? troop.LevelIndex - 1 : troop.LevelIndex;
			TroopLevel currentLevel = _getTroopLevel (dataTroop, levelIndex, false);
			TroopLevel nextLevel = _getTroopLevel (dataTroop, levelIndex + 1, false);
			TroopLevel prevLevel = _getTroopLevel (dataTroop, levelIndex - 1, false);
			return new Troop (dataTroop, currentLevel, nextLevel, prevLevel,_frontDispatcher){ IsViewed = true, CurrentLevelConstructionStartTime = 0 };
		}

		private void _disposeTroop (Troop troop)
		{
			if (troop == null) return;
			troop.RemoveEventListener ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", _onTroopLevelUpFinished);
			troop.RemoveEventListener ("EVT_CHANGE_UPGRADABLE_TYPE", _onTroopChangedUpgradableType);
			_aTroops.Remove (troop);
			_aITroops.Remove (troop);
			_aTroopsToBeViewed.Remove (troop);
			troop.Dispose ();
		}

		/// <summary>
		/// A null _aTroops means no build has happened yet. Cached levels are unsubscribed and
		/// disposed, while troops are only unsubscribed and dropped from the collections.
		/// </summary>
		private void _clearRam ()
		{
			if (_aTroops == null)
				return;
			int count = _aTroopsLevels.Count;
			for (int i = 0; i < count; i++) {
				TroopLevel level = _aTroopsLevels [i];
				level.RemoveEventListener ("EVT_TROOP_LOCK_STATE_CHANGED", _onTroopLevelLockStateChanged);
				level.Dispose ();
			}
			_dTroopsLevelsByType.Clear ();
			_aTroopsLevels.Clear ();
			count = _aTroops.Count;
			for (int i = 0; i < count; i++) {
				Troop troop = _aTroops [i];
				troop.RemoveEventListener ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", _onTroopLevelUpFinished);
				troop.RemoveEventListener ("EVT_CHANGE_UPGRADABLE_TYPE", _onTroopChangedUpgradableType);
			}
			_aTroops.Clear ();
			_aITroops.Clear ();
			_dTroopsByType.Clear ();
			_dITroopsByType.Clear ();
			_aTroopsToBeViewed.Clear ();
		}

		private void _checkReady ()
		{
			// All three providers must be ready; each provider's ready event calls this again
			// until that holds.
			if (!_dbProvider.IsReady || !_backupProvider.IsReady || !_walletProvider.IsReady)
				return;
			_dbProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			_backupProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
			_build ();
			_setReadyForGameInit ();
		}

		private TroopLevel _getTroopLevel (ITroopData dataTroop, int levelIndex, bool checkLockStateIfNew)
		{
			// Returns null for a negative index or an index past the end of the data's Levels. For
			// example, with 5 levels, index 5 gives null, which is how the top level gets no next
			// level.
			if (levelIndex < 0)
				return null; 
			Dictionary<int, TroopLevel> dTroopLevels = null;
			if (!_dTroopsLevelsByType.TryGetValue (dataTroop.Type, out dTroopLevels)) {
				_dTroopsLevelsByType.Add (dataTroop.Type, dTroopLevels = new Dictionary<int, TroopLevel> ());
			}
			TroopLevel troopLevel = null;
			// Each (type, index) pair is created only once. The lock check runs only when
			// checkLockStateIfNew is true on that first creation; after that, only
			// _checkUnlockLevels or the RecruitmentVehicleLevelIndex setter change IsLocked.
			if (!dTroopLevels.TryGetValue (levelIndex, out troopLevel)) {
				if (dataTroop.Levels == null || dataTroop.Levels.Count <= levelIndex)
					return null;
				dTroopLevels.Add (levelIndex, troopLevel = new TroopLevel (dataTroop.Levels [levelIndex]));
				if(checkLockStateIfNew) _checkLevelLockState (troopLevel);
				troopLevel.AddEventListener ("EVT_TROOP_LOCK_STATE_CHANGED", _onTroopLevelLockStateChanged);
				_aTroopsLevels.Add (troopLevel);
			}
			return troopLevel;
		}

		private void _checkLevelLockState (TroopLevel level)
		{
			// A level with no price, or no level constraint, is always unlocked.
			if (level.LevelPrice == null || !level.LevelPrice.HasLevelConstraint) {
				level.IsLocked = false;
				return;
			}
			// Locked when no vehicle level is known, or when the vehicle's index is below the
			// required one. For example, vehicle index 2 with a required index of 3 is locked, and
			// index 3 or more is unlocked.
			level.IsLocked = _recruitmentVehicleLevelIndex < 0 ? true : _recruitmentVehicleLevelIndex < level.LevelPrice.LevelConstraint.Index;
			Debug.Log ("Level is locked : "+ level.IsLocked + " because vehicleLevelIndex is  : "+_recruitmentVehicleLevelIndex+" and level index is : "+level.LevelPrice.LevelConstraint.Index);
		}

		private void _checkUnlockLevels ()
		{
			// Applies the same lock rule as _checkLevelLockState to every cached level.
			int count = _aTroopsLevels.Count;
			for (int i = 0; i < count; i++) {
				TroopLevel level = _aTroopsLevels [i];
				level.IsLocked = level.LevelPrice != null && level.LevelPrice.HasLevelConstraint && _recruitmentVehicleLevelIndex < level.LevelPrice.LevelConstraint.Index;
			}
		}

		void _onTroopLevelLockStateChanged (IEventDispatcher target)
		{
			if (!(target is TroopLevel))
				return;
		}

		//###-------------------------Private methods-------------------------###

		private void _processLevelUpFinished (Troop troop, bool isAccelerated = false)
		{
			// Only a troop with a construction start time is processed. This return also absorbs
			// the second EVT_HQ_TROOP_CONSTRUCTION_FINISHED that the acceleration branch of
			// OnPurchaseResult dispatches after calling this method directly.
			if (troop == null) return;
			bool wasUnderConstruction = troop.CurrentLevelConstructionStartTime > 0;
			if (!wasUnderConstruction) return;
			// If the timer finishes on its own while an acceleration of this troop is still
			// pending, that in-game purchase is cancelled.
			if(_purchased == troop && _purchaseType == TroopPurchaseType.Acceleration) _transactionProvider.CancelInGamePurchase(_purchased);

			// Despite its name, this holds the construction end time in milliseconds. Without a
			// countdown it is start + duration × 1000; for example, a start of 1,000,000 with 60 s
			// gives 1,060,000. With a countdown, it is the countdown's end date.
			long troopStartUpgradeTimestamp = troop.Countdown == null ? troop.CurrentLevelConstructionStartTime + Convert.ToInt64 ((troop.CurrentLevelConstructionDurationInSeconds > 0 ? troop.CurrentLevelConstructionDurationInSeconds : troop.LevelPrice.TimeInSeconds) * 1000) : DateUtils.GetTimestampUTC(troop.Countdown.GetEndDateTime());
			// Zeroing the start time marks the troop as no longer under construction, so the
			// _checkConstructionTimer call below drops its countdown.
			troop.CurrentLevelConstructionStartTime = 0;
			troop.CurrentLevelConstructionDurationInSeconds = 0;
			_checkConstructionTimer (troop);
			_troopUnderConstruction = null;
			// The finished level is new to the player, so the troop goes back into the
			// to-be-viewed list.
			troop.IsViewed = false;//Refered true at initialization in _buildNewTroop

			//Add
			_aTroopsToBeViewed.Add (troop);
			DispatchEvent ("EVT_TROOP_TROOPS_TO_BE_VIEWED_COUNT_CHANGED");

			//The XP
			_xpEvent.AddedXp = troop.XpGains;
			DispatchEventToController ("EVT_CTR_ADD_LEVEL_XP", _xpEvent);
			DispatchEventToController (_evtSetUserBackupChanged);
			// The toast is shown only for a timed level that completed on its own, not for an
			// accelerated or instant one.
			if (!isAccelerated && troop.LevelPrice.TimeInSeconds > 0) {
				_toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_TROOP_UPGRADE_FINISHED";
				_toastEvent.DefaultLocalizedValue = "{0} upgrade to level {1} complete.";
				_toastEvent.InjectedValues = new object[]{
					troop.PurchasableName, 
					troop.LevelName
				};
				_toastEvent.colorLabel = Color.white;
				DispatchEventToController ("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
			}

			//Building prod
			BuildingProdEvent evt = _getBuildingProdEvent ();
			evt.TroopType = troop.TroopType;
			evt.LevelIndex = troop.LevelIndex;
			// Production starts from the computed construction end, even if the finish was
			// detected later (for example on reload). An accelerated finish uses the current time
			// instead.
			evt.StartTimestamp = isAccelerated ? _dates.SafeNowTimestampUTC : troopStartUpgradeTimestamp;
			DispatchEventToController ("EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS", evt);

			// The level change is announced to this manager's listeners, to the troop's own
			// listeners and to the controller.
			_event.Troop = troop;
			DispatchEvent ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", _event);
			DispatchEvent("EVT_TROOP_ACTIVE_LEVEL_CHANGED");
			troop.DispatchEvent("EVT_TROOP_ACTIVE_LEVEL_CHANGED");

			TroopEventToController evtController = _getTroopControllerEvent ();
			evtController.Troop = troop;
			DispatchEventToController ("EVT_TROOP_ACTIVE_LEVEL_CHANGED", evtController);
		}

		private void _onTroopLevelUpFinished (IEventDispatcher target)
		{
			if (!(target is Troop))
				return;
			_processLevelUpFinished ((Troop)target);
		}

		private void _onTroopChangedUpgradableType (IEventDispatcher target)
		{
			if (!(target is Troop))
				return;
			_event.Troop = (Troop)target;
			DispatchEvent ("EVT_CHANGE_UPGRADABLE_TYPE", _event);
		}

		private void _checkConstructionTimer (Troop troop)
		{
			// Under construction with no countdown: the upgrade finishes at once if the level has
			// no time constraint or the end has already passed; otherwise a countdown is created
			// from the saved start time. For example, a start of 1,000,000 with 60 s is finished
			// when now is past 1,060,000.
			bool isUnderConstruction = troop.CurrentLevelConstructionStartTime > 0;
			if (isUnderConstruction && troop.Countdown == null) {
				int duration = troop.CurrentLevelConstructionDurationInSeconds > 0 ? troop.CurrentLevelConstructionDurationInSeconds : troop.LevelPrice.TimeInSeconds;
				//END CHECKING ON REFRESH FOR NON TAB TIMERS
				bool endConstructionAlreadyReached = !troop.LevelPrice.HasTimeConstraint || _dates.SafeNowTimestampUTC > troop.CurrentLevelConstructionStartTime + duration * 1000;
				if (endConstructionAlreadyReached) {
					troop.DispatchEvent ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED");
				} else {
					Countdown countdown = _countdownProvider.GetCountdown (DateUtils.DateUTCFromTimestamp(troop.CurrentLevelConstructionStartTime), duration, false);
					troop.Countdown = countdown;
				}
			} else if (!isUnderConstruction && troop.Countdown != null) {
				troop.Countdown = null;
			}
			if (troop.IsUnderConstruction) {
				_troopUnderConstruction = troop;
			}
		}

		private TroopConfigEvent _evtTroopConfig ()
		{
			// The pooled config event is cleared so that references from an earlier use do not
			// leak into the next dispatch.
			__evtConfig.TroopConfigurationManager = null;
			__evtConfig.Troops = null;
			__evtConfig.ConfigListener = null;
			return __evtConfig;
		}	

		private ShopAccelerateEvent _getShopAccelerateEvent ()
		{
			__eventShopAccelerate.AccelerationPurchaseListener = null;
			__eventShopAccelerate.InitialPurchasable = null;
			__eventShopAccelerate.InitialPurchaseListener = null;
			__eventShopAccelerate.ToBeAccelerated = null;
			return __eventShopAccelerate;
		}

		private BuildingProdEvent _getBuildingProdEvent ()
		{
			__buildingProdEvent.Army = null;
			__buildingProdEvent.LevelIndex = -1;
			__buildingProdEvent.StartTimestamp = -1;
			__buildingProdEvent.TerritoryId = -1;
			__buildingProdEvent.TroopType = TroopType.NONE;
			__buildingProdEvent.ProdStatus = null;
			__buildingProdEvent.AlreadyRunning = false;
			return __buildingProdEvent;
		}

		private TroopActionPurchaseEvent _getTroopActionPurchaseEvent ()
		{
			__troopActionPurchaseEvent.InGamePurchasable = null;
			__troopActionPurchaseEvent.InGamePurchaseListener = null;
			__troopActionPurchaseEvent.PurchaseType = TroopPurchaseType.None;
			__troopActionPurchaseEvent.TroopType = TroopType.NONE;
			return __troopActionPurchaseEvent;
		}

		private TroopEventToController _getTroopControllerEvent ()
		{
			__troopControllerEvent.Troop = null;
			return __troopControllerEvent;
		}

		#region IZombieDataProvider implementation

		/// <summary>
		/// Gets the boss with bossIndex index value
		/// </summary>
		/// <returns>The boss.</returns>
		/// <param name="bossIndex">Boss index.</param>
		public IZombieBossData GetBoss(int bossIndex)
		{
			// Before readiness, these data accessors return null or 0 instead of forwarding to
			// _dbProvider.
			if (!IsReady)
				return null;
			return _dbProvider.GetBoss(bossIndex);
		}
		#endregion

		#region ITroopDataProvider implementation

		/// <summary>
		/// Gets the cancel recruited refund coeff.
		/// </summary>
		/// <value>The cancel recruited refund coeff.</value>
		public double CancelRecruitedRefundCoeff {
			get {
				if (!IsReady)
					return 0;
				return _dbProvider.CancelRecruitedRefundCoeff;
			}
		}

		#endregion

		#region ITroopDataProvider implementation
		/// <summary>
		/// Gets the cancel travel refund coeff.
		/// </summary>
		/// <value>The cancel travel refund coeff.</value>
		public double CancelTravelRefundCoeff {
			get {
				if (!IsReady)
					return 0;
				return _dbProvider.CancelTravelRefundCoeff;
			}
		}

		#endregion

		#region ITroopDataProvider implementation
		/// <summary>
		/// Gets the cancel upgrade refund coeff.
		/// </summary>
		/// <value>The cancel upgrade refund coeff.</value>
		public double CancelUpgradeRefundCoeff {
			get {
				if (!IsReady)
					return 0;
				return _dbProvider.CancelUpgradeRefundCoeff;
			}
		}

		#endregion

		#region IZombieDataProvider implementation

		/// <summary>
		/// Gets the data of the zombie with the specified type.
		/// </summary>
		/// <returns>The zombie data.</returns>
		/// <param name="type">Type.</param>
		public ITroopData GetZombieData (TroopType type)
		{
			if (!IsReady)
				return null;
			return _dbProvider.GetZombieData (type);
		}

		/// <summary>
		/// Gets an enumerator of the zombies data.
		/// </summary>
		/// <value>The zombies data.</value>
		public IEnumerator<ITroopData> ZombiesData {
			get {
				if (!IsReady)
					return null;
				return _dbProvider.ZombiesData;
			}
		}
		#endregion

		#region ITroopDataProvider implementation

		/// <summary>
		/// Gets the data of the troop with the specified type.
		/// </summary>
		/// <returns>The troop data.</returns>
		/// <param name="type">Troop type.</param>
		public ITroopData GetTroopData (TroopType type)
		{
			if (!IsReady)
				return null;
			return _dbProvider.GetTroopData (type);
		}

		/// <summary>
		/// Gets the troops that could be unlocked at unlocker vehicle level.
		/// </summary>
		/// <returns>The troops.</returns>
		/// <param name="unlockerVehicleLevel">Unlocker vehicle level.</param>
		public IEnumerator<TroopType> GetUnlockedTroopsAtUnlockerVehicleLevel (int unlockerVehicleLevel)
		{
			if (!IsReady)
				return null;
			return _dbProvider.GetUnlockedTroopsAtUnlockerVehicleLevel (unlockerVehicleLevel);
		}

		/// <summary>
		/// Gets an enumerator of the troops data.
		/// </summary>
		/// <value>The troops data.</value>
		public IEnumerator<ITroopData> TroopsData {
			get {
				if (!IsReady)
					return null;
				return _dbProvider.TroopsData;
			}
		}
		#endregion

		#region ITroopDataProvider implementation

		/// <summary>
		/// Gets the troop's/zombie's level data with the specified type and level index.
		/// </summary>
		/// <returns>The troop's/zombie's level data.</returns>
		/// <param name="type">Type.</param>
		/// <param name="lvlIdx">Level index.</param>
		public ITroopLevelData GetTroopLevelData (TroopType type, int lvlIdx)
		{
			if (!IsReady)
				return null;
			return _dbProvider.GetTroopLevelData (type, lvlIdx);
		}

		#endregion

		#region IZombieDataProvider implementation

		/// <summary>
		/// Gets the zombie's level data with the specified type and level index.
		/// </summary>
		/// <returns>The zombie's level data.</returns>
		/// <param name="type">Type.</param>
		/// <param name="lvlIdx">Level index.</param>
		public ITroopLevelData GetZombieLevelData (TroopType type, int lvlIdx)
		{
			if (!IsReady)
				return null;
			return _dbProvider.GetZombieLevelData (type, lvlIdx);
		}

		/// <summary>
		/// Gets a value indicating whether this instance is ready.
		/// </summary>
		/// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		public bool IsReady {
			get {
				return IsReadyForGameInit;
			}
		}

		#endregion

		#region IPurchaseListener implementation
		/// <summary>
		/// Raises the purchase result event.
		/// </summary>
		public void OnPurchaseResult (IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// The pending slot is copied into locals and emptied before anything else, so a
			// listener called back below can start a new purchase.
			_purchased = null;
			Transaction purchasedPrice = _purchasedPrice;
			_purchasedPrice = null;
			IPurchaseListener purchaseListener = _purchaseListener;
			_purchaseListener = null;
			TroopPurchaseType purchaseType = _purchaseType;
			_purchaseType = TroopPurchaseType.None;
			if (purchased is Troop) ((Troop)purchased).PurchaseType = TroopPurchaseType.None;
			// Any failure goes unchanged to the listener that made the request.
			if (state != TransactionResult.SUCCESS) {
				_sendPurchaseResult (purchaseListener, purchased, state);
				return;
			}
			// On success, the purchasable is assumed to be a Troop.
			Troop troop = (Troop)purchased;
			_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
			if (purchaseType == TroopPurchaseType.Upgrade) {
				// The level advances to the target right away, and construction starts now. That
				// is why code elsewhere reads LevelIndex − 1 while a troop is under construction.
				troop.Level = (TroopLevel)troop.NextLevel;
				troop.SetNextLevel (_getTroopLevel(troop, troop.LevelIndex + 1, true));
				troop.CurrentLevelConstructionStartTime = _dates.SafeNowTimestampUTC;
				//START CHECKING ON REFRESH FOR NON TAB TIMERS
				_checkConstructionTimer (troop);
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.SUCCESS);
				// STARTED is sent only if the construction is still running after that check.
				if (troop.IsUnderConstruction) troop.DispatchEvent ("EVT_HQ_TROOP_CONSTRUCTION_STARTED");
				DispatchEventToController (_evtSetUserBackupChanged);
				return;
			}

			if (purchaseType == TroopPurchaseType.Acceleration) {
				// The acceleration is logged before the construction check, with the absolute
				// value of the price taken at request time.
				AnalyticsEventDataSOLDERA accelerationData = AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.ACCELERATE);
				accelerationData.AddParameter(AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), AnalyticsEventParamValSOLDERA.TroopUpgrade.ToString());
				if(purchasedPrice != null) accelerationData.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), Math.Abs(purchasedPrice.GetUniqueItemValue()));
				_evtAnalytics.EventData = accelerationData;
				DispatchEventToController("LOG_EVENT", _evtAnalytics);
				if (!troop.IsUnderConstruction) {
					_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
					return;
				}
				// Completes the upgrade with isAccelerated set, then marks the troop viewed, which
				// removes it again from the to-be-viewed list that _processLevelUpFinished just
				// added it to.
				_processLevelUpFinished (troop, true);
				troop.DispatchEvent ("EVT_HQ_TROOP_CONSTRUCTION_FINISHED");
				SetTroopViewed (troop);
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.SUCCESS);
				return;
			}

			if (purchaseType == TroopPurchaseType.Cancel) {
				if (!troop.IsUnderConstruction) {
					_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
					return;
				}
				// The refund is the level price multiplied by minus CancelUpgradeRefundCoeff; a
				// free level or a zero result skips the transaction. For example, a price of 100
				// with coefficient 0.5 gives a transaction worth −50.
				Transaction refund = troop.LevelPrice.IsFree ? Transaction.ZERO : troop.LevelPrice.Price.Multiply (-1 * CancelUpgradeRefundCoeff);
				if (!refund.IsZero ())
					_transactionProvider.ExecuteTransactionAndGetRemainder (refund, true);
				_troopUnderConstruction = null;
				// Rolls back to the previous level and recomputes the next level from it.
				troop.Level = _getTroopLevel (troop, troop.LevelIndex - 1, true);
				troop.SetNextLevel (_getTroopLevel (troop, troop.LevelIndex + 1, false));
				troop.CurrentLevelConstructionStartTime = 0;
				troop.CurrentLevelConstructionDurationInSeconds = 0;
				//START CHECKING ON REFRESH FOR NON TAB TIMERS
				_checkConstructionTimer (troop);
				// The restored level was seen before the upgrade began, so the troop is marked
				// viewed without being queued.
				troop.IsViewed = true;//troop view is like refered Level view and refered Level is like previous one();
				troop.DispatchEvent ("EVT_HQ_TROOP_CONSTRUCTION_CANCELLED");
				DispatchEventToController (_evtSetUserBackupChanged);
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.SUCCESS);
				return;
			}
		}
		#endregion

		#region ITroopLogicProvider implementation

		/// <summary>
		/// Gets the troop.
		/// </summary>
		/// <returns>The troop.</returns>
		/// <param name="troopType">Troop type.</param>
		public ITroop GetTroop (TroopType troopType)
		{
			return GetMutableTroop (troopType);
		}

		/// <summary>
		/// Gets the troop level.
		/// </summary>
		/// <returns>The troop level.</returns>
		/// <param name="troopType">Troop type.</param>
		/// <param name="levelIndex">Level index.</param>
		public ITroopLevel GetTroopLevel (TroopType troopType, int levelIndex)
		{
			return GetMutableTroopLevel (troopType, levelIndex);
		}

		/// <summary>
		/// Purchases the specified troop. This purchase will exececute the refered level and go to next level
		/// </summary>
		/// <param name="troop">Troop.</param>
		public void UpgradeTroopToNextLevel (ITroop troop, IPurchaseListener purchaseListener)
		{
			// Checks run in this order: nothing to upgrade, then mark viewed, then locked, then
			// needs acceleration, then busy. Marking viewed happens even when the upgrade is then
			// refused as locked.
			if (troop == null || !troop.HasNextLevel) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			SetTroopViewed (troop);
			if (troop.NextLevel.IsLocked) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_LOCKED);
				return;
			}
			ShopAccelerateEvent getAccelerationEvent = _getShopAccelerateEvent ();
			getAccelerationEvent.InitialPurchasable = troop;
			// The shop controller fills ToBeAccelerated if something must be accelerated first;
			// that purchasable is handed back to the caller with ERROR_NEED_ACCELERATION.
			DispatchEventToController ("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE", getAccelerationEvent);
			if (getAccelerationEvent.ToBeAccelerated != null) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NEED_ACCELERATION, getAccelerationEvent.ToBeAccelerated);
				return;
			}
			if (_purchased != null) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_GENERIC);
				return;
			}
			_purchased = troop;
			_purchaseListener = purchaseListener;
			_purchaseType = TroopPurchaseType.Upgrade;
			// Uses the price clone described at _purchasedPrice; the null check on _purchased here
			// is always false, since it was just assigned.
			_purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone ();
			TroopActionPurchaseEvent purchaseEvent = _getTroopActionPurchaseEvent ();
			purchaseEvent.InGamePurchasable = troop;
			// The controller reports back to OnPurchaseResult, which then forwards the result to
			// the caller's stored listener.
			purchaseEvent.InGamePurchaseListener = this;
			purchaseEvent.PurchaseType = TroopPurchaseType.Upgrade;
			purchaseEvent.TroopType = troop.TroopType;
			DispatchEventToController ("EVT_TROOP_PURCHASE_ACTION", purchaseEvent);
		}

		/// <summary>
		/// Accelerates the specified troop's upgrade.
		/// </summary>
		/// <param name="troop">Troop.</param>
		public void AccelerateUpgrade (ITroop troop, IPurchaseListener purchaseListener)
		{
			if (troop == null || !troop.IsUnderConstruction) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			if (_purchased != null) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_GENERIC);
				return;
			}
			_purchased = troop;
			_purchaseListener = purchaseListener;
			_purchaseType = TroopPurchaseType.Acceleration;
			_purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone ();
			TroopActionPurchaseEvent purchaseEvent = _getTroopActionPurchaseEvent ();
			purchaseEvent.InGamePurchasable = troop;
			purchaseEvent.InGamePurchaseListener = this;
			purchaseEvent.PurchaseType = TroopPurchaseType.Acceleration;
			purchaseEvent.TroopType = troop.TroopType;
			DispatchEventToController ("EVT_TROOP_PURCHASE_ACTION", purchaseEvent);
		}

		/// <summary>
		/// Cancels the specified troop's upgrade.
		/// </summary>
		/// <returns><c>true</c>, if upgrade has been cancelled, <c>false</c> otherwise.</returns>
		/// <param name="troop">Troop.</param>
		public bool CancelUpgrade (ITroop troop, IPurchaseListener purchaseListener)
		{
			// Returns true when the cancel request was sent, not when the cancellation has
			// completed; the outcome arrives later through the listener.
			if (troop == null || !troop.IsUnderConstruction) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return false;
			}
			if (_purchased != null) {
				_sendPurchaseResult (purchaseListener, troop, TransactionResult.ERROR_GENERIC);
				return false;
			}
			_purchased = troop;
			_purchaseListener = purchaseListener;
			_purchaseType = TroopPurchaseType.Cancel;
			((Troop)troop).PurchaseType = _purchaseType;
			_purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone ();
			TroopActionPurchaseEvent purchaseEvent = _getTroopActionPurchaseEvent ();
			purchaseEvent.InGamePurchasable = troop;
			purchaseEvent.InGamePurchaseListener = this;
			purchaseEvent.PurchaseType = TroopPurchaseType.Cancel;
			purchaseEvent.TroopType = troop.TroopType;
			DispatchEventToController ("EVT_TROOP_PURCHASE_ACTION", purchaseEvent);
			return true;
		}

		/// <summary>
		/// Gets an enumerator of the Troops.
		/// </summary>
		/// <value>All troops.</value>
		public IEnumerator<ITroop> AllTroops {
			get {
				// Null before the first build, so callers must check for null before enumerating.
				if (!IsReadyForGameInit)
					return null;
				return _aITroops.GetEnumerator ();
			}
		}

		/// <summary>
		/// Sets the troop viewed.
		/// </summary>
		/// <returns><c>true</c>, if troop viewed was set, <c>false</c> otherwise.</returns>
		/// <param name="troop">Troop.</param>
		public bool SetTroopViewed (ITroop troop)
		{
			// Returns false, and dispatches nothing, when the troop is already viewed or under
			// construction. Otherwise it assumes the troop is a concrete Troop.
			if (troop.IsViewed || troop.IsUnderConstruction) return false;
			((Troop)troop).IsViewed = true;
			_aTroopsToBeViewed.Remove (troop);
			DispatchEvent ("EVT_TROOP_TROOPS_TO_BE_VIEWED_COUNT_CHANGED");
			DispatchEventToController (_evtSetUserBackupChanged);
			return true;
		}

		/// <summary>
		/// Gets an enumerator of the troops to be viewed.
		/// </summary>
		/// <value>The troops to be viewed.</value>
		public IEnumerator<ITroop> TroopsToBeViewed {
			get {
				if (!IsReadyForGameInit)
					return null;
				return _aTroopsToBeViewed.GetEnumerator ();
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance has troops that should be viewed.
		/// </summary>
		/// <value><c>true</c> if this instance has troops to be viewed; otherwise, <c>false</c>.</value>
		public bool HasTroopsToBeViewed { 
			get {
				return _aTroopsToBeViewed != null && _aTroopsToBeViewed.Count > 0;
			} 
		}
		/// <summary>
		/// Gets the troop currently upgrading.
		/// </summary>
		/// <value>The troop currently upgrading.</value>
		public ITroop TroopCurrentlyUpgrading { 
			get {
				// Reflects the last troop found under construction by _checkConstructionTimer.
				return _troopUnderConstruction;
			} 
		}
		/// <summary>
		/// Gets a value indicating whether this instance has a troop currently upgrading.
		/// </summary>
		/// <value><c>true</c> if this instance has troops currently upgrading; otherwise, <c>false</c>.</value>
		public bool HasTroopCurrentlyUpgrading { 
			get {
				return (null != _troopUnderConstruction);
			} 
		}

		/// <summary>
		/// Gets the mutable troop.
		/// </summary>
		/// <returns>The mutable troop.</returns>
		/// <param name="troopType">Troop type.</param>
		public Troop GetMutableTroop (TroopType troopType)
		{
			Troop troop = null;
			// Null when no troop of that type was built.
			_dTroopsByType.TryGetValue (troopType, out troop);
			return troop;
		}

		/// <summary>
		/// Gets the mutable troop level.
		/// </summary>
		/// <returns>The mutable troop level.</returns>
		/// <param name="troopType">Troop type.</param>
		/// <param name="levelIndex">Level index.</param>
		public TroopLevel GetMutableTroopLevel (TroopType troopType, int levelIndex)
		{
			// May create and cache a new level, with its lock state checked, when that (type,
			// index) pair was not requested before.
			return _getTroopLevel (_dbProvider.GetTroopData (troopType), levelIndex, true);
		}

		/// <summary>
		/// Sets the recruitment vehicle level index.
		/// </summary>
		/// <value>The recruitment vehicle level index.</value>
		public int RecruitmentVehicleLevelIndex {
			set {
				// Setter only. A new value recomputes all lock states when built; before that, the
				// first _build applies it.
				if (_recruitmentVehicleLevelIndex == value)
					return;
				_recruitmentVehicleLevelIndex = value;
				if (IsReadyForGameInit) _checkUnlockLevels ();
			}
		}

		/// <summary>
		/// Gets the enumerator of the troops.
		/// </summary>
		/// <value>All troops.</value>
		public IEnumerator<Troop> AllMutableTroops {
			get {
				return _aTroops.GetEnumerator ();
			}
		}
		#endregion

		#region Configuration
		/// <summary>
		/// Sets the selected territory identifier.
		/// </summary>
		/// <value>The selected territory identifier.</value>
		public long SelectedTerritoryId {
			set {
				if (value == _selectedTerritoryId)
					return;
				// Disposes the current manager; the field itself is cleared only when that manager
				// raises EVT_TROOP_CONF_DISPOSED and _onTroopConfigDisposed runs.
				if (_configManager != null)
					_configManager.Dispose ();
				_selectedTerritoryId = value;
			}
		}

		/// <summary>
		/// Sets the selected sector identifier.
		/// </summary>
		/// <value>The selected sector identifier.</value>
		public long SelectedSectorId {
			set {
				if (value == _selectedSectorId)
					return;
				if (_sectorConfigManager != null)
					_sectorConfigManager.Dispose ();
				_selectedSectorId = value;
			}
		}

		/// <summary>
		/// Gets the territory configurator.
		/// </summary>
		/// <value>The territory configurator.</value>
		public ITroopConfigurationManager TerritoryConfigurator { 
			get {
				// Built lazily from temporary clones, so configuring never changes live troops.
				// Setting SelectedSectorId to -1 first disposes any sector manager, so at most one
				// configurator is active.
				if (_configManager == null && _selectedTerritoryId >= 0) {
					SelectedSectorId = -1;
					List<Troop> troops = new List<Troop> ();
					for (int i = 0, count = _aTroops.Count; i < count; i++) {
						troops.Add (_buildTroopTemporaryClone (_aTroops [i]));
					}
					TroopConfigEvent eventConfig = _evtTroopConfig ();
					eventConfig.Troops = troops;
					DispatchEventToController ("EVT_TROOP_CTRL_CREATE_CONFIG_MANAGER", eventConfig);
					// The controller handling EVT_TROOP_CTRL_CREATE_CONFIG_MANAGER is expected to
					// fill TroopConfigurationManager in the event.
					_configManager = eventConfig.TroopConfigurationManager;
					_configManager.AddEventListener ("EVT_TROOP_CONF_DISPOSED", _onTroopConfigDisposed);
				}
				return _configManager;
			}
		}

		/// <summary>
		/// Gets the sector configurator.
		/// </summary>
		/// <value>The sector configurator.</value>
		public ITroopSectorConfigurationManager SectorConfigurator { 
			get {
				// Works like TerritoryConfigurator in reverse: it clears the territory selection
				// and builds a sector manager from clones.
				if (_sectorConfigManager == null && _selectedSectorId >= 0) {
					SelectedTerritoryId = -1;
					List<Troop> troops = new List<Troop> ();
					for (int i = 0, count = _aTroops.Count; i < count; i++) {
						troops.Add (_buildTroopTemporaryClone (_aTroops [i]));
					}
					TroopConfigEvent eventConfig = _evtTroopConfig ();
					eventConfig.Troops = troops;
					DispatchEventToController ("EVT_TROOP_CTRL_CREATE_SECTOR_CONFIG_MANAGER", eventConfig);
					_sectorConfigManager = eventConfig.TroopSectorConfigurationManager;
					_sectorConfigManager.AddEventListener ("EVT_TROOP_CONF_DISPOSED", _onSectorTroopConfigDisposed);
				}
				return _sectorConfigManager;
			}
		}

		void _onTroopConfigDisposed ()
		{
			// Detaches from the manager and drops the reference, so the next getter call builds a
			// fresh one if an id is selected.
			_configManager.RemoveEventListener ("EVT_TROOP_CONF_DISPOSED", _onTroopConfigDisposed);
			_configManager = null;
		}

		void _onSectorTroopConfigDisposed ()
		{
			_sectorConfigManager.RemoveEventListener ("EVT_TROOP_CONF_DISPOSED", _onSectorTroopConfigDisposed);
			_sectorConfigManager = null;
		}
		#endregion
		#region PurchaseListener

		private void _sendPurchaseResult (IPurchaseListener listener, IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// A null listener means the caller does not want the result.
			if (listener == null)
				return;
			listener.OnPurchaseResult (purchased, state, needsToBeAccelerated);
		}
		#endregion

		#region IDisposable implementation

		public override void Dispose ()
		{
			// Providers are unsubscribed only when init ran. _clearRam then disposes the cached
			// levels and detaches every troop.
			if (_isInit) {
				_dates = null;
				_dbProvider.RemoveEventListener ("EVT_CHANGE", _onDbChanged);
				_dbProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
				_backupProvider.RemoveEventListener ("EVT_CHANGE", _onBackupChanged);
				_backupProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
				_walletProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
				_clearRam ();
			}
			base.Dispose ();
		}
		#endregion
	}
}
