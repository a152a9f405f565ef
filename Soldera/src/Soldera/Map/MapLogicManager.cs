/*
 * Keeps the player's map state for a hex grid of territories. OnGameInit rebuilds every territory,
 * owned building and travelling vehicle from the user backup. From then on territories move
 * between states (scoutable, scouting, loading, scouted, hostile, troops coming or arrived, attack
 * results, clean zone, building owned, lost) through _setTerritoryState, which keeps the owned,
 * lost, loading, pooled and remarquable collections and the player's sectors in step. Purchases go
 * out to the transaction provider or the controller and come back through OnPurchaseResult, with
 * only one purchase pending at a time. Scout results and fights are asked of the server and
 * applied in OnCallActionResult, while vehicle travel events and hex-ring visibility and
 * protection zones keep the map current.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Toast;
using Com.NordeVo.LifeCycle;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using SOLDERA.Sound;
using Fight;
using HQ;
using Shop;
using Users;
using Influence;
using ZombieAttacks;
using Boss;
using Troops;
using SOLDERA.Player;
using CallsDto = Com.NordeVo.Calls.Dto;

namespace SOLDERA.Map
{
	/// <summary>
	/// Acts as model, purchase listener and server-call handler for the map, so many interfaces end
	/// up on this one object and their calls share the pending-purchase and pending-call fields
	/// below.
	/// </summary>
	public class MapLogicManager : BasicModel, Com.NordeVo.Calls.ICallActionHandler, ILifeCycleAware, IMapLogicManager, IMapLogicProvider, IMapShopProvider, IBuildingsManager, IBuildingsProvider, ITerritoriesManager, ITerritoriesProvider, Shop.IPurchaseListener
	{
		private const int _MAX_TERRITORIES_COLUMNS = 100;
		private const int _MAX_TERRITORIES_ROWS = 50;
		
		private IBuildingsDataProvider _dbProvider;
		private Users.IUserBackupProvider _backupProvider;
		private SOLDERA.Timer.ICountdownProvider _countdownProvider;
		private Shop.ITransactionProvider _transactionProvider;
		private Shop.IWalletProvider _walletProvider;
		private SOLDERA.Tutorial.ITutorialLinearProvider _tutoLinear;
		private string _evtCheckHqInventory;
		private string _evtSetUserBackupChanged;
		/// <summary>
		/// Building whose level construction is running; set by _checkConstructionTimer when the
		/// building reports IsUpgrading, and set back to null when an upgrade finishes or is
		/// cancelled.
		/// </summary>
		private BuildingOwned _upgradingBuilding;
		private BuildingForSale _buildingForSale;
		/// <summary>
		/// The in-flight purchase: while _purchased is non-null, every new purchase request is
		/// refused with ERROR_GENERIC. OnPurchaseResult clears all three fields before acting on
		/// the result.
		/// </summary>
		private IPurchasable _purchased;
		private IPurchaseListener _purchaseListener;
		private MapPurchaseType _purchaseType;
		private IVehicleLevel _rvLevel;
		/// <summary>
		/// Vehicle lists handed in through the ScoutVehicles and TransportVehicles setters; each
		/// vehicle in them has this object subscribed to its travel events.
		/// </summary>
		private List<VehicleOwned> _scoutVehicles;
		private List<VehicleOwned> _transportVehicles;
		/// <summary>
		/// Selection state used by SetSelectedTerritory; the selected territory is also checked by
		/// GetTerritoryMutable before the pools, so the object a view holds stays the one returned.
		/// </summary>
		private Territory _previousSelectedTerritory;
		private Territory _selectedTerritory;
		private TerritorySelectionType _selectedTerritorySelectionType;
		private ICallsMaker _callsMaker;
		/// <summary>
		/// Pending "get scouted territory result" call. While it is non-null
		/// _checkTerritoriesToLoad does nothing, so new loads wait for the answer or for the retry
		/// coroutine to clear it.
		/// </summary>
		private CallsDto.CallActionIn _caiGetTerritoryData;
		/// <summary>
		/// Pending attack call. While it is non-null LaunchFight refuses new fights and
		/// IsRequestingFightResults is true; the result and error handlers clear it.
		/// </summary>
		private CallsDto.CallActionIn _caiLaunchFight;
		private ILaunchFightListener _launchFightListener;
		private ICoroutiner _coroutiner;
		private IDateProvider _dates;
		private IZombieBossManager _bossManager;
		private ILifeCycleEventsProvider lifeCycleProvider;
		private SOLDERA.Map.Location.LocationManager _locationProvider;
		private ITroopLogicProvider _troopLogicProvider;
		private IZombieNestManager _zombieNestAttacks;
		private CollectResult _collectResult;
		/// <summary>
		/// One shared Territory returned for non-pooled lookups of plain scoutable cells. It is
		/// reset and moved to the asked coordinate on each such lookup, so any caller that keeps it
		/// sees it change; once the same object is stored in a collection,
		/// _cleanTemplateTerritoryIfSame drops this reference.
		/// </summary>
		private Territory territoryTemplate;
		/// <summary>
		/// Target coordinate saved by MoveBuilding and read back when the MoveBuilding purchase
		/// succeeds.
		/// </summary>
		private TileCoordQr _moveBuildingCoord;
		/// <summary>
		/// Set by AccelerateUpgrade and read then reset at the end of
		/// _onBuildingOwnedLevelUpFinished, where it suppresses the finish toast and makes
		/// production start "now" instead of at the scheduled end.
		/// </summary>
		private bool _isPurchasableAccelerated;
		/// <summary>
		/// Number of owned buildings whose territory has a timed task to collect; recomputed by
		/// _checkCollectableTasks.
		/// </summary>
		private int _collectableTasksCount;
		/// <summary>
		/// Players on the map: the list keeps every player given in order, duplicates included,
		/// while the dictionary keeps the first player seen per UserIdZZPlayer for
		/// SetSelectedPlayer.
		/// </summary>
		private Dictionary<string, SOLDERA.Player.IZZPlayer> dPlayersOnMap;
		private List<SOLDERA.Player.IZZPlayer> playersOnMap;
		/// <summary>
		/// False while OnGameInit rebuilds the map and true afterwards; gates template reuse,
		/// protection-zone computation on level-up and InvalidateDistances.
		/// </summary>
		private bool _isBuilt;
		private SOLDERA.Player.IZZPlayer previousSelectedPlayer;
		private int fightVictoriesCount;
		private bool showToOthersPlayers;
		/// <summary>
		/// Territory whose fight results are on screen; collected by CollectCachedTerritory when
		/// the app resigns active, and cleared by CollectFight.
		/// </summary>
		private Territory fightToCollectTerr;
		/// <summary>
		/// Tutorial target cell computed by initTutoQry; null when the linear tutorial is complete
		/// or no position is known.
		/// </summary>
		private TileCoordQr _tutoQr;
		/// <summary>
		/// Cached BuildingForSale for one level index, replaced by GetMutableBuildingForSale when
		/// another level is asked for.
		/// </summary>
		private BuildingForSale buildingForSaleTemplate;
		/// <summary>
		/// Id of the stacked retry coroutine; non-null means a retry is already scheduled, so
		/// OnCallActionError does not stack a second one.
		/// </summary>
		private string waitAndLoadTerritoriesId;
		/// <summary>
		/// Level cache keyed by level index, filled lazily by _getBuildingLevel; the list holds the
		/// same levels in creation order for lock checks and disposal.
		/// </summary>
		private Dictionary<int, BuildingLevel> _dLevels = new Dictionary<int, BuildingLevel>();
		private List<BuildingLevel> _aLevels = new List<BuildingLevel>();
		/// <summary>
		/// Owned buildings, kept twice (as concrete and as interface type) so each can be
		/// enumerated without casting; _buildNewOwnedBuilding and _disposeBuilding change both
		/// together.
		/// </summary>
		private List<BuildingOwned> _aOwned = new List<BuildingOwned>();
		private List<IBuildingOwned> _aIOwned = new List<IBuildingOwned>();
		/// <summary>
		/// Buildings for sale, again in concrete and interface form; OnGameInit puts the level-0
		/// for-sale building in _aForSale.
		/// </summary>
		private List<Building> _aForSale = new List<Building>();
		private List<IBuilding> _aIForSale = new List<IBuilding>();
		/// <summary>
		/// Reused map event object; callers get it through _getEvent, which resets every field, so
		/// listeners must not keep it past their handler.
		/// </summary>
		private MapEvent __event = new MapEvent();
		private PlayingDayEvent _influenceEvent = new PlayingDayEvent();
		private MapDistanceEvent _distanceEvent = new MapDistanceEvent();
		private HQEvent _startTravelEvent = new HQEvent();
		private TerritoryStatesFactory _terrStatesFactory = new TerritoryStatesFactory();
		/// <summary>
		/// One entry per vehicle that is committed to a territory, travelling or waiting at its
		/// target. A vehicle in this dictionary is treated as busy by the vehicle pickers and by
		/// every send path.
		/// </summary>
		private Dictionary<VehicleOwned, MutableVehicleComing> _dVehicleComing = new Dictionary<VehicleOwned, MutableVehicleComing>();
		/// <summary>
		/// Territories in LOADING state waiting for the server's scout result; keyed by territory
		/// id and consulted first by GetTerritoryMutable.
		/// </summary>
		private Dictionary<long, Territory> _dLoadingTerritories = new Dictionary<long, Territory>();
		private ShopAccelerateEvent __eventShopAccelerate = new ShopAccelerateEvent();
		private UserLevelEvent _xpEvent = new UserLevelEvent();
		/// <summary>
		/// Caps on the pooled scoutable territories and the lost-territory list; past the cap the
		/// first entry is disposed or dropped.
		/// </summary>
		private int scoutableTerrsMax = 15;
		private int lostTerrsMax = 15;
		/// <summary>
		/// Pool of scoutable territories created by pooled lookups, keyed by id; an entry moves out
		/// of it when it becomes remarquable.
		/// </summary>
		private Dictionary<long, Territory> scoutableTerrs = new Dictionary<long, Territory>();
		private ToastEvent _toastEvent = new ToastEvent();
		private BuildingProdEvent __buildingProdEvent = new BuildingProdEvent();
		private BuildingActionPurchaseEvent __buildingActionPurchaseEvent = new BuildingActionPurchaseEvent();
		private TroopEventToController __troopEventToController = new TroopEventToController();
		/// <summary>
		/// Main store of territories that matter (remarquable, lost or protected, plus rebuilt
		/// backup entries); lookups and zone computations read it before the pools.
		/// </summary>
		private Dictionary<long, Territory> remarquableTerrs = new Dictionary<long, Territory>();
		/// <summary>
		/// Player sectors: sector id (from oddrToSectorOddq of each owned territory) to the set of
		/// owned territory ids inside it; a sector is removed when its last territory leaves.
		/// </summary>
		private Dictionary<long, Dictionary<long, long>> _playeSectors = new Dictionary<long, Dictionary<long, long>>();
		/// <summary>
		/// Lost territories in the order they were added, with an id set mirror for fast checks;
		/// _setTerritoryState keeps both in step and drops the oldest past lostTerrsMax.
		/// </summary>
		private List<Territory> lostTerrs = new List<Territory>();
		private Dictionary<long, long> lostTerrIds = new Dictionary<long, long>();
		/// <summary>
		/// Territories in CLEAN_ZONE or BUILDING_OWNED state, keyed by id.
		/// </summary>
		private Dictionary<long, Territory> ownedTerrs = new Dictionary<long, Territory>();
		/// <summary>
		/// Last published owned count; starts at -1 so the first _setTerritoryState call always
		/// sees a change and publishes the count, even when it is 0.
		/// </summary>
		private ObscuredInt terrsCount = -1;
		/// <summary>
		/// Cells currently out of fog, rebuilt by refreshVisibilityZone and extended when a
		/// territory turns clean or owned.
		/// </summary>
		private Dictionary<long, ITerritory> visibleTerritories = new Dictionary<long, ITerritory>();
		/// <summary>
		/// Seconds the retry coroutine waits before asking again for scouted results;
		/// OnCallActionError sets it to 15 or 5, and the coroutine sets it back to 5.
		/// </summary>
		private float loadTerritoriesWaitTime = 5f;
		
		/// <summary>
		/// Inits the game actor.
		/// </summary>
		/// <param name="dbProvider">Db provider.</param>
		/// <param name="backupProvider">Backup provider.</param>
		public void InitGameActor(
			IBuildingsDataProvider dbProvider, 
			Users.IUserBackupProvider backupProvider, 
			SOLDERA.Timer.ICountdownProvider countdownProvider, 
			Shop.ITransactionProvider transactionProvider, 
			Shop.IWalletProvider walletProvider, 
			ICallsMaker callsMaker, 
			SOLDERA.Map.Location.LocationManager geolocProvider, 
			ICoroutiner coroutiner, 
			ITroopLogicProvider troopLogiProvider, 
			IDateProvider i_dates,
			IZombieNestManager i_zombieNestAttacks,
			IZombieBossManager i_zombieBosses,
			ILifeCycleEventsProvider i_lifeCycleProvider, 
			SOLDERA.Tutorial.ITutorialLinearProvider i_tutoLinear,
			string setUserBackupChangedEvent,
			string checkHqInventoryEvent
		)
		{
			// A second call is ignored, so listeners are never added twice.
			if (_isInit)
				return;
			
			_evtCheckHqInventory = checkHqInventoryEvent;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;
			
			// Listeners are registered before _checkReady runs, so a provider that becomes ready
			// later still triggers the readiness check.
			lifeCycleProvider = i_lifeCycleProvider;
			lifeCycleProvider.RegisterLifeCycleAware(this);
			
			_countdownProvider = countdownProvider;
			_transactionProvider = transactionProvider;
			_walletProvider = walletProvider;
			_bossManager = i_zombieBosses;
			_tutoLinear = i_tutoLinear;
			_tutoLinear.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_dbProvider = dbProvider;
			_dbProvider.AddEventListener("EVT_CHANGE", _onDbChanged);
			_backupProvider = backupProvider;
			_backupProvider.AddEventListener("EVT_CHANGE", _onBackupChanged);
			
			_callsMaker = callsMaker;
			_locationProvider = geolocProvider;
			_coroutiner = coroutiner;
			_troopLogicProvider = troopLogiProvider;
			_dates = i_dates;
			_zombieNestAttacks = i_zombieNestAttacks;
			
			// A territory update from location only marks distances stale; full zone refreshes are
			// hooked in OnGameInit instead.
			_locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_TERRITORY, _invalidateAllTerritories);
			
			_dbProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			// Checked once now in case every provider was already ready before the listeners were
			// added.
			_checkReady();
			
			this.InitGameActor();
		}
		
		/* use this method to update the list of all players on map */
		public void RefreshGlobalPlayersList(IEnumerator<SOLDERA.Player.IZZPlayer> i_factionPlayers, IEnumerator<SOLDERA.Player.IZZPlayer> i_nearByPlayers)
		{
			// Both collections are created on demand because _clearRam sets playersOnMap to null.
			if(playersOnMap == null)
				playersOnMap = new List<SOLDERA.Player.IZZPlayer>();
			
			if(dPlayersOnMap == null)
				dPlayersOnMap = new Dictionary<string, SOLDERA.Player.IZZPlayer>();
			
			playersOnMap.Clear();
			dPlayersOnMap.Clear();
			
			// Null inputs just leave the lists empty, so RefreshGlobalPlayersList(null, null)
			// clears everything and still dispatches an empty list.
			if(i_factionPlayers != null)
			{
				// Each enumerator is rewound before it is read. A player present in both sources
				// appears twice in playersOnMap but only once in the dictionary, keyed to the
				// first one seen.
				i_factionPlayers.Reset();
				while(i_factionPlayers.MoveNext())
				{
					playersOnMap.Add(i_factionPlayers.Current);
					
					if(!dPlayersOnMap.ContainsKey(i_factionPlayers.Current.UserIdZZPlayer))
						dPlayersOnMap.Add(i_factionPlayers.Current.UserIdZZPlayer, i_factionPlayers.Current);
				}
			}
			
			if(i_nearByPlayers != null)
			{
				i_nearByPlayers.Reset();
				while(i_nearByPlayers.MoveNext())
				{
					playersOnMap.Add(i_nearByPlayers.Current);
					
					if(!dPlayersOnMap.ContainsKey(i_nearByPlayers.Current.UserIdZZPlayer))
						dPlayersOnMap.Add(i_nearByPlayers.Current.UserIdZZPlayer, i_nearByPlayers.Current);
				}
			}
			
			// The event carries the live list, not a copy, so later refreshes change what
			// listeners hold.
			MapEvent evt = _getEvent();
			evt.PlayersOnMap = playersOnMap;
			DispatchEvent("EVT_UPDATE_PLAYERS_ON_MAP", evt);
		}
		public List<SOLDERA.Player.IZZPlayer> PlayersOnMap{get{return playersOnMap;}}
		
		//// IMapLogicManager
		public bool IsBuilt
		{
			get
			{
				return _isBuilt;
			}
		}
		
		public override int OnGameInitHandlingRank
        {
            get 
            {
                return 400;
            }
        }
		
		/* current or last selected player on map */
		public SOLDERA.Player.IZZPlayer SelectedPlayer
		{
			get;
			private set;
		}
		
		public void SetSelectedPlayer(string i_playerId)
		{
			// string.Compare gives 0 for two nulls, so deselecting when nothing is selected
			// dispatches nothing.
			string previousPlayerId = SelectedPlayer == null ? null : SelectedPlayer.UserIdZZPlayer;
			if (string.Compare(i_playerId, previousPlayerId) == 0)
				return;
			
			SOLDERA.Player.IZZPlayer p = null;
			// An id not found in the players dictionary selects null, but the event still carries
			// the asked id alongside a null Player.
			if(i_playerId != null)
				dPlayersOnMap.TryGetValue(i_playerId, out p);
			
			//refresh it
			previousSelectedPlayer = SelectedPlayer;
			SelectedPlayer = p;
			
			MapEvent evt = _getEvent();
			evt.Player = SelectedPlayer;
			evt.PlayerId = i_playerId;
			evt.PreviousPlayer = previousSelectedPlayer;
			evt.PreviousPlayerId = previousPlayerId;
			DispatchEvent("EVT_MAP_SELECTED_PLAYER_CHANGED", evt);
		}
		
		public override void OnGameInit()
		{
			// Marks the model as rebuilding before anything else, so GetTerritoryMutable builds a
			// fresh template and level-up handlers skip protection-zone work until the end.
			_isBuilt = false;
			// Wipes every collection, listener and cached object from a previous build, since this
			// method also runs on database and backup changes.
			_clearRam();
			
			// Re-added on each rebuild; _clearRam removes it first, so the handler is registered
			// once.
			_locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, RefreshAllZones);
			
			showToOthersPlayers = _backupProvider.UserBackup.ShowMeToOthersPlayers;
			
			// Going through the property setter also dispatches a backup-changed command.
			if (!_locationProvider.HasBeenLocatedOnce)
				ShowToOthersPlayers = true;
			
			#region BossZones at First
			//fill boss zone if stored in backup
			int bossIndex = _backupProvider.UserBackup.TerritoriesData.BossIndexIfPresentOnSomeTerritory;
			// A negative stored index means no boss is present.
			if (bossIndex >= 0 && _bossManager != null)
				_bossManager.SetCurrentBossIndex(bossIndex);
			#endregion BossZones at First
			
			#region Owned (BuildingsOwned and Others attached Territories)

			int ownedCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Owned != null)
				ownedCount = _backupProvider.UserBackup.TerritoriesData.Owned.Count;
			
			for (int i = 0; i < ownedCount; i++)
			{
				UserDataTerritoryOwned ownedDto = _backupProvider.UserBackup.TerritoriesData.Owned[i];
				
				// A backup entry with no level is rebuilt as level 0 with no construction time.
				bool ownedJustUpgraded = null == ownedDto.Level;
				
				// The last two flags skip the lock check and the construction timer here; the
				// timer is checked after the territory is attached, and all lock states are
				// checked once after the loop.
				BuildingOwned owned = _buildNewOwnedBuilding(ownedJustUpgraded ? 0 : ownedDto.Level.Index, ownedDto.TerritoryId, ownedJustUpgraded ? false : ownedDto.Level.Viewed, ownedJustUpgraded ? 0 : ownedDto.Level.StartTime, ownedJustUpgraded ? 0 : ownedDto.Level.TimeInSeconds, false, false);

				Territory terr = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(ownedDto.TerritoryId), _evtSetUserBackupChanged);
				// A territory already held in remarquableTerrs skips the rest of this entry, after
				// the building itself was already created.
				if (!remarquableTerrs.ContainsKey(terr.TerritoryId))
				{
					if (ownedDto.Troops != null)
						ownedDto.Troops.UseGlobalLevel(_troopLogicProvider, true, true);
				
					// Set without dispatch, so no events or visibility updates fire while the map
					// is rebuilding.
					_setTerritoryState(terr, _terrStatesFactory.GetStateBuildingOwned(owned, ownedDto.Troops, ownedDto.InfluencePointsBase), false);
				}
				else
					continue;
				
				// Task state restored from the backup before the building is attached.
				terr.____tasksProvider.InitWithBackup(ownedDto.Tasks);
				
				owned.Territory = terr;
				// Production is declared to the controller with start timestamp 0 and the
				// production data saved in the backup.
				_dispatchBuildingProdEventToController(owned, 0, ownedDto.Prod);
				
				_checkConstructionTimer(owned);
			}
			
			// One for-sale building at level 0 is kept whenever none exists, so
			// BuildBuildingOnTerritory has something to sell.
			if (_buildingForSale == null)
			{
				_buildingForSale = GetMutableBuildingForSale(0);
				_aForSale.Clear();
				_aForSale.Add(_buildingForSale);
			}
			
			// Counts and lock states are set after all owned buildings exist, so each building
			// sees the final owned count.
			_setOwnedAndMaxCounts();
			_checkAllKnownLevelsLockState();
			
			#endregion Owned (BuildingsOwned and Others attached Territories)
			#region Scouting (ScoutsComing)

			int scoutingCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Scouting != null)
				scoutingCount = _backupProvider.UserBackup.TerritoriesData.Scouting.Count;
			
			VehicleOwned vehicle;
			MutableVehicleComing mvc;
			Territory terrScouting;
			
			for (int i = 0; i < scoutingCount; i++)
			{
				UserDataTerritoryScouting scoutingDto = _backupProvider.UserBackup.TerritoriesData.Scouting[i];
				
				//add
				if (!remarquableTerrs.ContainsKey(scoutingDto.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(scoutingDto.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[scoutingDto.TerritoryId];
				
				// Restoring a scout needs a free, usable scout vehicle. A vehicle that is missing,
				// still being built at level 0, or already committed skips this entry, and the
				// territory keeps its default state.
				vehicle = _getMostAvailableScoutVehicle();
				if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
					continue;
				
				// The stored start time and duration let the HQ resume the travel where it was
				// instead of restarting it.
				_startTravelEvent.Vehicle = vehicle;
				_startTravelEvent.TimeInSeconds = scoutingDto.TravelDurationSeconds;
				_startTravelEvent.TravelStartTimestamp = scoutingDto.TravelStartTime;
				
				mvc = _getVehicleComing(vehicle);
				mvc.CoordFrom = new TileCoordQr(scoutingDto.VehicleComing.TerritoryIdFrom);
				mvc.CoordTo = terrScouting.TerritoryCoord;
				mvc.TravelPrice = scoutingDto.VehicleComing.TravelPrice;
				
				// The state is set before the start-travel command so the territory already points
				// at the vehicle when travel events arrive.
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateScoutVehicleComing(mvc, terrScouting.IsLost));
				
				_frontDispatcher.DispatchEvent("EVT_HQ_CMD_START_TRAVEL", _startTravelEvent);
			}
			#endregion Scouting (ScoutsComing)
			#region Scouted (ScoutedWaitingToBeCollected)

			int scoutedCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Cleaned != null)
				scoutedCount = _backupProvider.UserBackup.TerritoriesData.Cleaned.Count;

			for (int i = 0; i < scoutedCount; i++)
			{
				UserDataTerritoryCleaned scoutedDto = _backupProvider.UserBackup.TerritoriesData.Cleaned[i];
			
				if (!remarquableTerrs.ContainsKey(scoutedDto.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(scoutedDto.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[scoutedDto.TerritoryId];
				
				// Scouted zones waiting to be collected are restored as clean zones with their
				// base influence points.
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateCleanZone(scoutedDto.InfluencePointsBase));
			}
			#endregion Scouted (ScoutedWaitingToBeCollected)
			#region Hostile (ZombieZones)

			int hostileCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Hostile != null)
				hostileCount = _backupProvider.UserBackup.TerritoriesData.Hostile.Count;
			
			for (int i = 0; i < hostileCount; i++)
			{
				UserDataTerritoryHostile hostileDto = _backupProvider.UserBackup.TerritoriesData.Hostile[i];
			
				if (!remarquableTerrs.ContainsKey(hostileDto.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(hostileDto.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[hostileDto.TerritoryId];
				
				// Hostile zones are restored with their enemy; the enemy is then given the
				// providers and the territory id it needs to run its own timers.
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateHostileZone(hostileDto.Enemy, hostileDto.Difficulty));
				                   
				if(hostileDto.Enemy != null)
				{
					hostileDto.Enemy.TroopDataProvider = _troopLogicProvider;
					hostileDto.Enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, terrScouting.TerritoryId, _bossManager, this, _evtSetUserBackupChanged);
				}
			}
			#endregion Hostile (ZombieZoneAreas)
			#region HostileAttackResult (ZombieZone being Collected - attacked by user- show results)

			int hostileAttackResultCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.HostileAttackResult != null)
				hostileAttackResultCount = _backupProvider.UserBackup.TerritoriesData.HostileAttackResult.Count;
			
			// Attack-result territories are gathered here and collected only after the map is
			// fully built, at the end of this method.
			List<Territory> tempHostileAttackResultCollectList = new List<Territory>();
			
			UserDataTerritoryHostileAttackResult hostileAttackResultDto;
			for (int i = 0; i < hostileAttackResultCount; i++)
			{
				hostileAttackResultDto = _backupProvider.UserBackup.TerritoriesData.HostileAttackResult[i];
			
				if (!remarquableTerrs.ContainsKey(hostileAttackResultDto.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(hostileAttackResultDto.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[hostileAttackResultDto.TerritoryId];
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateHostileZoneAttackResults(hostileAttackResultDto.Enemy, hostileAttackResultDto.Fight, hostileAttackResultDto.Reward, hostileAttackResultDto.RewardInfluencePoints, hostileAttackResultDto.Difficulty));
				
				if(hostileAttackResultDto.Enemy != null)
				{
					// A nest whose attack range is 0 is treated as dead: the territory becomes a
					// clean zone at once and its enemy is not initialised. CollectFight later
					// rejects it because its state is no longer attack results.
					if(hostileAttackResultDto.Enemy.EnemyType == EnemyType.ZOMBIE_NEST && hostileAttackResultDto.Enemy.CurrentAttackRange == 0)
					{
						//in such case, we do not have to notebook it!!
						_setTerritoryState(terrScouting, _terrStatesFactory.GetStateCleanZone(terrScouting.State));
					}
					else
					{
						hostileAttackResultDto.Enemy.TroopDataProvider = _troopLogicProvider;
						hostileAttackResultDto.Enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, terrScouting.TerritoryId, _bossManager, this, _evtSetUserBackupChanged);
					}
				}
				
				tempHostileAttackResultCollectList.Add(terrScouting);
			}
			#endregion HostileAttackResult (ZombieZone being Collected - attacked by user- show results)
			#region HostileTroopsArrived (ZombieZone + User Vehicle arrived)

			int hostileTroopsArrivedCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.HostileTroopsArrived != null)
				hostileTroopsArrivedCount = _backupProvider.UserBackup.TerritoriesData.HostileTroopsArrived.Count;
			
			for (int i = 0; i < hostileTroopsArrivedCount; i++)
			{
				UserDataTerritoryHostileTroopsArrived hostileTroopsArrivedDto = _backupProvider.UserBackup.TerritoriesData.HostileTroopsArrived[i];
			
				// Troops-arrived territories are added to remarquableTerrs here, unlike the other
				// sections, so they are registered even if the state does not make them
				// remarquable.
				if (!remarquableTerrs.ContainsKey(hostileTroopsArrivedDto.TerritoryId)) {
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(hostileTroopsArrivedDto.TerritoryId), _evtSetUserBackupChanged);
					remarquableTerrs.Add(terrScouting.TerritoryId, terrScouting);
					_cleanTemplateTerritoryIfSame(terrScouting);
				} else {
					terrScouting = remarquableTerrs[hostileTroopsArrivedDto.TerritoryId];
				}
				
				vehicle = _getMostAvailableTransportVehicle();
				if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
					continue;
				
				// The vehicle is parked on the target: from and to are the same cell and the price
				// is zero, since there is nothing left to refund.
				mvc = _getVehicleComing(vehicle);
				mvc.CoordFrom = terrScouting.TerritoryCoord;
				mvc.CoordTo = terrScouting.TerritoryCoord;
				mvc.TravelPrice = Transaction.ZERO;
				
				
				// The saved army is rebound to the global troop levels before the state takes it.
				if(hostileTroopsArrivedDto.Army != null)
					hostileTroopsArrivedDto.Army.UseGlobalLevel(_troopLogicProvider, true, true);
				
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateHostileZoneTroopsArrived(mvc, hostileTroopsArrivedDto.Army as ITroopArmy, hostileTroopsArrivedDto.Enemy as IEnemy,hostileTroopsArrivedDto.Difficulty));
				
				if(hostileTroopsArrivedDto.Enemy != null)
				{
					hostileTroopsArrivedDto.Enemy.TroopDataProvider = _troopLogicProvider;
					hostileTroopsArrivedDto.Enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, terrScouting.TerritoryId, _bossManager, this, _evtSetUserBackupChanged);
				}
			}
			#endregion HostileTroopsArrived (ZombieZone + User Vehicle arrived)
			#region HostileTroopsComing (ZombieZone + User Vehicle coming)

			int hostileTroopsComingCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.HostileTroopsComing != null)
				hostileTroopsComingCount = _backupProvider.UserBackup.TerritoriesData.HostileTroopsComing.Count;

			for (int i = 0; i < hostileTroopsComingCount; i++)
			{
				UserDataTerritoryHostileTroopsComing hostileTroopsComingDto = _backupProvider.UserBackup.TerritoriesData.HostileTroopsComing[i];
			
				if (!remarquableTerrs.ContainsKey(hostileTroopsComingDto.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(hostileTroopsComingDto.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[hostileTroopsComingDto.TerritoryId];
				
				vehicle = _getMostAvailableTransportVehicle();
				if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
					continue;
				
				_startTravelEvent.Vehicle = vehicle;
				_startTravelEvent.TimeInSeconds = hostileTroopsComingDto.TravelDurationSeconds;
				_startTravelEvent.TravelStartTimestamp = hostileTroopsComingDto.TravelStartTime;
				
				mvc = _getVehicleComing(vehicle);
				mvc.CoordFrom = new TileCoordQr(hostileTroopsComingDto.VehicleComing.TerritoryIdFrom);
				mvc.CoordTo = terrScouting.TerritoryCoord;
				mvc.TravelPrice = hostileTroopsComingDto.VehicleComing.TravelPrice;
				
				// The state is set before the start-travel command so the vehicle's finish event
				// finds the territory in troops-coming state.
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateHostileZoneTroopsComing(hostileTroopsComingDto.Enemy, mvc, hostileTroopsComingDto.Difficulty));
				
				_frontDispatcher.DispatchEvent("EVT_HQ_CMD_START_TRAVEL", _startTravelEvent);
				
				if(hostileTroopsComingDto.Enemy != null)
				{
					hostileTroopsComingDto.Enemy.TroopDataProvider = _troopLogicProvider;
					hostileTroopsComingDto.Enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, terrScouting.TerritoryId, _bossManager, this, _evtSetUserBackupChanged);
				}
				
				// When the stored travel has already elapsed, the vehicle does not start
				// travelling, so the arrival is applied at once by running the finished handler
				// directly.
				if(! vehicle.IsTravelling)
					_onTransportTravel("EVT_HQ_VEHICLE_TRAVEL_FINISHED", vehicle);
			}
			#endregion HostileTroopsComing (ZombieZone + User Vehicle coming)
			#region Loading (Zones before scout completion)

			int loadingCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Loading != null)
				loadingCount = _backupProvider.UserBackup.TerritoriesData.Loading.Count;
			
			for (int i = 0; i < loadingCount; i++)
			{
				UserDataTerritoryLoading scouting = _backupProvider.UserBackup.TerritoriesData.Loading[i];
				
				//add
				if (!remarquableTerrs.ContainsKey(scouting.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(scouting.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[scouting.TerritoryId];
				
				// Only loading entries whose next state is SCOUTED are restored; others are
				// skipped.
				TerritoryStateType t = scouting.NextTerritoryStateType;
				if (t == TerritoryStateType.SCOUTED)
				{
					vehicle = _getMostAvailableScoutVehicle();
					if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
						continue;
					
					mvc = _getVehicleComing(vehicle);
					mvc.CoordFrom = terrScouting.TerritoryCoord;
					mvc.CoordTo = terrScouting.TerritoryCoord;
					mvc.TravelPrice = Transaction.ZERO;
					_setTerritoryState(terrScouting, _terrStatesFactory.GetStateLoading(TerritoryStateType.SCOUTED, mvc));
					// The server-check flag is restored from the backup; _loadTerritory passes it
					// in the request.
					terrScouting.State.ServerShouldCheckState = scouting.ServerShouldCheckTerritoryState;
				}
			}
			
			// Sends the pending scout-result request for every restored loading territory.
			_checkTerritoriesToLoad();
			
			#endregion Loading (Zones before scout completion)
			#region Scouted (wait before collect + show super enemy)

			int scoutedCollectableCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Scouted != null)
				scoutedCollectableCount = _backupProvider.UserBackup.TerritoriesData.Scouted.Count;
			
			for (int i = 0; i < scoutedCollectableCount; i++)
			{
				UserDataTerritoryScouted dodo = _backupProvider.UserBackup.TerritoriesData.Scouted[i];

				if (!remarquableTerrs.ContainsKey(dodo.TerritoryId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(dodo.TerritoryId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[dodo.TerritoryId];
				
				vehicle = _getMostAvailableScoutVehicle();
				if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
					continue;
				
				mvc = _getVehicleComing(vehicle);
				mvc.CoordFrom = terrScouting.TerritoryCoord;
				mvc.CoordTo = terrScouting.TerritoryCoord;
				mvc.TravelPrice = Transaction.ZERO;
				// The scouted state holds the hostile state the territory turns into once
				// collected, built from the saved next enemy (or null) and difficulty.
				_setTerritoryState(terrScouting, _terrStatesFactory.GetStateScouted(mvc, _terrStatesFactory.GetStateHostileZone(dodo.NextStateHostile == null ? null : dodo.NextStateHostile.Enemy, dodo.Difficulty), dodo.Reward, dodo.Difficulty, dodo.RewardInfluencePoints));
				
				if(dodo.NextStateHostile != null && dodo.NextStateHostile.Enemy != null)
				{
					dodo.NextStateHostile.Enemy.TroopDataProvider = _troopLogicProvider;
					dodo.NextStateHostile.Enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, terrScouting.TerritoryId, _bossManager, this, _evtSetUserBackupChanged);
				}
			}
			#endregion Scouted (wait before collect + show super enemy)
			#region Lost (wait before collect + show super enemy)

			int lostCount = 0;
			if (_backupProvider.UserBackup.TerritoriesData != null && _backupProvider.UserBackup.TerritoriesData.Lost != null)
				lostCount = _backupProvider.UserBackup.TerritoriesData.Lost.Count;
			
			for (int i = 0; i < lostCount; i++)
			{
				long lostId = _backupProvider.UserBackup.TerritoriesData.Lost[i];

				if (!remarquableTerrs.ContainsKey(lostId))
					terrScouting = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, new TileCoordQr(lostId), _evtSetUserBackupChanged);
				else
					terrScouting = remarquableTerrs[lostId];
				
				// Lost ids are restored as scoutable-lost, which also puts them in the capped lost
				// list.
				_setTerritoryState(terrScouting, _terrStatesFactory.StateScoutableLost);
			}
			#endregion Lost (wait before collect + show super enemy)
			
			// Visibility and protection zones are computed once, after every territory state has
			// been restored.
			RefreshAllZones();
			
			_checkLinearTuto();
			
			fightVictoriesCount = _backupProvider.UserBackup.FightVictoriesCount;
			
			//finish
			_isBuilt = true;
			
			DispatchEventToController("EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW");
			DispatchEventToController("EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED");
			_checkCollectableTasks();
			
			#region check hostilityyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyy

			
			// Collecting pending fight results now applies their rewards and moves each territory
			// to its next state, with events dispatched since the map is built.
			if (tempHostileAttackResultCollectList != null && tempHostileAttackResultCollectList.Count > 0)
			{
				hostileAttackResultCount = tempHostileAttackResultCollectList.Count;
				for (int i = 0; i < hostileAttackResultCount; i++)
				{
					CollectFight(tempHostileAttackResultCollectList[i]);
				}
			}
			
			#endregion check hostilityyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyy
			
			// The base class is notified only after the whole map is rebuilt.
			base.OnGameInit();
		}
		
		#region ZZ
		public int FightVictoriesCount
		{
			get
			{
				return fightVictoriesCount;
			}
		}
		
		public bool ShowToOthersPlayers
        {
            get
            {
                return showToOthersPlayers;
            }
            
            // Every change, even to the same value, asks for a backup save.
            set
            {
				showToOthersPlayers = value;
				FrontDispatcher.DispatchEvent("EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
        }
		
		public IEnumerator<Territory> RemarquableTerritoriesMutable
		{
			get
			{
				// Returns an enumerator over a snapshot, so callers may change territory states
				// while iterating.
				List<Territory> l = new List<Territory>(remarquableTerrs.Values);
				return l.GetEnumerator();
			}
		}
		
		public void CollectCachedTerritory()
		{
			// Does nothing when no fight result is on display.
			if(fightToCollectTerr != null)
			{
				CollectFight(fightToCollectTerr);
			}
		}
		
		public void SetDisplayedCollectibles(Territory i_fightToCollectTerr)
		{
			fightToCollectTerr = i_fightToCollectTerr;
		}
		#endregion ZZ
		
		public void SetSelectedTerritory(long territoryID, TerritorySelectionType selectionType)
		{
			// -1 stands for "nothing selected".
			long previousTerritoryID = _selectedTerritory == null ? -1 : _selectedTerritory.TerritoryId;
			TerritorySelectionType previousTerritorySelectionType = _selectedTerritorySelectionType;
			
			// Any negative id is normalised to -1, so the id comparison and the event both see one
			// value for no selection.
			if (territoryID < 0)
				territoryID = -1;
			
			if (territoryID == previousTerritoryID && selectionType == previousTerritorySelectionType)
				return;
			
			// A pooled lookup keeps the selected object stable; the non-pooled template would be
			// overwritten by the next lookup.
			Territory terr = GetTerritoryMutable(territoryID, true);
			
			// A loading territory cannot be newly selected. The only exception is the same
			// territory switching from VEHICLE to another type, which lets the view leave travel
			// info for territory info.
			if(terr != null && terr.TerritoryStateType == TerritoryStateType.LOADING)
			{
				if (terr == _selectedTerritory && previousTerritorySelectionType == TerritorySelectionType.VEHICLE && selectionType != TerritorySelectionType.VEHICLE)
				{
					//we know what we do with this territory: changing selection from troop travel info to territory info
				}
				else
					return;
			}
			
			_previousSelectedTerritory = _selectedTerritory;
			if (_previousSelectedTerritory != null) {
				_previousSelectedTerritory.IsSelected = false;
			}
			_selectedTerritory = terr;
			
			if (_selectedTerritory != null) {
				_selectedTerritory.IsSelected = true;
				// NONE with a real territory becomes TERRITORY; VEHICLE falls back to TERRITORY
				// when the territory has no vehicle actually travelling.
				if (selectionType == TerritorySelectionType.NONE) {
					selectionType = TerritorySelectionType.TERRITORY;
				} else if (selectionType == TerritorySelectionType.VEHICLE) {
					if (_selectedTerritory.VehicleComing == null || _selectedTerritory.VehicleComing.Vehicle == null || !_selectedTerritory.VehicleComing.Vehicle.IsTravelling)
						selectionType = TerritorySelectionType.TERRITORY;
				}
			} else
				selectionType = TerritorySelectionType.NONE;
			
			// No territory always ends as NONE.
			_selectedTerritorySelectionType = selectionType;
			
			MapEvent evt = _getEvent();
			evt.Territory = _selectedTerritory;
			evt.TerritoryID = territoryID;
			evt.TerritorySelectionType = _selectedTerritorySelectionType;
			evt.BuildingOwned = _selectedTerritory == null ? null : _selectedTerritory.BuildingOwned;
			evt.PreviousTerritory = _previousSelectedTerritory;
			evt.PreviousTerritoryID = previousTerritoryID;
			evt.PreviousTerritorySelectionType = previousTerritorySelectionType;
			
			// Example: territory 42 selected as TERRITORY while 17 was selected as VEHICLE gives
			// an event with TerritoryID 42 and PreviousTerritoryID 17, the new type TERRITORY and
			// the old type VEHICLE.
			DispatchEvent("EVT_MAP_TERRITORY_SELECTED_CHANGED", evt);
		}
		
		public bool IsReady
		{
			get
			{
				return IsReadyForGameInit;
			}
		}
		
		public Territory GetTerritoryMutable(long id, bool usePool = false)
		{
			// Negative ids have no territory.
			if (id < 0)
				return null;
			return GetTerritoryMutable(new TileCoordQr(id), usePool);
		}
		public Territory GetTerritoryMutable(int q, int r, bool usePool = false)
		{
			return GetTerritoryMutable(new TileCoordQr(q, r), usePool);
		}
		public Territory GetTerritoryMutable(TileCoordQr coord, bool usePool = false)
		{
			Territory terr;
			// Lookup order: loading territories, then the current selection, then
			// remarquableTerrs. Only after these does a scoutable placeholder come into play.
			if (_dLoadingTerritories.TryGetValue(coord.id, out terr))
				return terr;
			if (_selectedTerritory != null && coord.id == _selectedTerritory.TerritoryId)
				return _selectedTerritory;
			if (remarquableTerrs.ContainsKey(coord.id))
				return remarquableTerrs[coord.id];
			
			// Without the pool, the shared template is moved to the asked cell and reset to
			// scoutable without events. The object is reused by the next such call, so it suits
			// only short reads.
			if (!usePool) {
				// The template is always recreated while the map is rebuilding, so objects handed
				// out before or during OnGameInit are not reused.
				if (territoryTemplate == null || !_isBuilt) {
					territoryTemplate = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, coord, _evtSetUserBackupChanged);
				}
				Territory template = territoryTemplate;
				
				_setTerritoryState(template, _terrStatesFactory.StateScoutable, false);
				
				template.SetCoord(coord);
				return template;
			}
			
			// With the pool, the same id returns the same object until it is evicted or promoted
			// to remarquable.
			if (scoutableTerrs.ContainsKey(coord.id))
				return scoutableTerrs[coord.id];
			
			// With 15 entries already pooled, the first entry the dictionary enumerates is
			// disposed and removed before a new one is added.
			if (scoutableTerrs.Count >= scoutableTerrsMax)
			{
				KeyValuePair<long, Territory> first = scoutableTerrs.First();
				terr = first.Value;
				long id = first.Key;
				terr.Dispose();
				terr = null;
				scoutableTerrs.Remove(id);
			}
			
			Territory newTerr = new Territory(_frontDispatcher, _coroutiner, _distanceEvent, coord, _evtSetUserBackupChanged);
			
			_setTerritoryState(newTerr, _terrStatesFactory.StateScoutable, false);
			
			newTerr.SetCoord(coord);
			scoutableTerrs.Add(coord.id, newTerr);
			_cleanTemplateTerritoryIfSame(newTerr);
			return newTerr;
		}
		
		public void FlushLostTerritories()
		{
			// Iterates a copy, because setting each territory scoutable removes it from lostTerrs
			// inside _setTerritoryState.
			List<Territory> all = new List<Territory>();
			all.AddRange(lostTerrs);
			int count = all.Count;
			for (int i = 0; i < count; i++)
			{
				_setTerritoryState(all[i], _terrStatesFactory.StateScoutable);
			}
			// The id set is cleared as well, in case any id remained without its territory in the
			// list.
			lostTerrIds.Clear();
		}
		
		public void SetLostTerritory(long territoryId)
		{
			// A cell not yet registered comes back as the template. Setting it lost stores it in
			// the lost and remarquable collections, which also detaches it from the template
			// field.
			Territory terr = GetTerritoryMutable(territoryId);
			if (terr == null)
				return;
			_setTerritoryState(terr, _terrStatesFactory.StateScoutableLost);
		}
		
		public void ResetZombieZones()
		{
			// Matching territories are collected first, since a state change can remove entries
			// from remarquableTerrs while it is being enumerated.
			List<Territory> all = new List<Territory>();
			foreach (KeyValuePair<long, Territory> terr in remarquableTerrs) {
				// Only hostile zones held by plain zombies are reset; nests and bosses keep their
				// state.
				if (terr.Value.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE && terr.Value.Enemy != null && terr.Value.Enemy.EnemyType == EnemyType.ZOMBIES)
					all.Add(terr.Value);
			}
			int count = all.Count;
			for (int i = 0; i < count; i++)
			{
				_setTerritoryState(all[i], _terrStatesFactory.StateScoutable);
			}
		}
		
		public void ResetNestZone(Territory toReset)
		{
			Enemy terrEnemy = toReset.Enemy as Enemy;
			if (terrEnemy != null && terrEnemy.EnemyType == EnemyType.ZOMBIE_NEST) {
				// The nest is made dead (range 0) and listeners are told before the territory is
				// reset.
				terrEnemy.CurrentAttackRange = 0;
				terrEnemy.DispatchEvent("EVT_ENEMY_ATTACK_RANGE_CHANGED");
				Cancel(toReset);
				// The vehicle is freed before the state change, because the scoutable state no
				// longer references the vehicle.
				if (toReset.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED) {
					_dVehicleComing.Remove(toReset.State.MutableVehicleComing.MutableVehicle);
				}
				
				_setTerritoryState(toReset, _terrStatesFactory.StateScoutable);
				// The enemy is disposed after the state no longer points at it.
				terrEnemy.Dispose();
				terrEnemy = null;
			}
		}
		
		public void ResetBossZone(Territory toReset)
		{
			Enemy terrEnemy = toReset.Enemy as Enemy;
			// Only boss enemies are reset here; any other enemy leaves the territory unchanged.
			if (terrEnemy != null && terrEnemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
				_setTerritoryState(toReset, _terrStatesFactory.StateScoutable);
				terrEnemy.Dispose();
				terrEnemy = null;
			}
		}
		
		private void _cleanTemplateTerritoryIfSame (Territory terr)
		{
			if (terr == null || territoryTemplate == null)
				return;
			
			// Once a territory is stored in a collection it must not be the template, or the next
			// non-pooled lookup would move and reset a stored territory.
			if (terr == territoryTemplate)
				territoryTemplate = null;
		}

		
		/// <summary>
		/// Central state transition: applies the state, optionally announces it, then brings the
		/// loading, owned, sector, lost and remarquable bookkeeping in line with the new state. The
		/// bookkeeping runs even when dispatch is false.
		/// </summary>
		private void _setTerritoryState (Territory terr, TerritoryState state, bool dispatch = true, float readyTime = 0f)
		{
			//nullcheck
			if (terr == null)
				return;

			
			//set state, save refreshing bool, dispatch event if dispatch
			terr.State = state;
			
			// With dispatch off (the backup rebuild) no visibility changes, events, ready timers
			// or backup saves happen.
			if (dispatch) {
				// A clean or owned territory reveals the cells around it at once, before listeners
				// hear about it.
				if (terr.TerritoryStateType == TerritoryStateType.CLEAN_ZONE || terr.TerritoryStateType == TerritoryStateType.BUILDING_OWNED) {
					addDoughnutToVisibleTerritories(computeVisibilityDoughnut(terr));
				}
				
				MapEvent evt;
				
				evt = _getEvent();
				evt.Territory = terr;
				evt.TerritoryID = terr.TerritoryId;
				DispatchEvent("EVT_MAP_TERRITORY_STATE_CHANGED", evt);
				
				// The same reused event object is sent locally and then to the controller, so
				// listeners of the first dispatch must not change it.
				evt.Territory = terr;
				evt.TerritoryID = terr.TerritoryId;
				DispatchEventToController("EVT_MAP_TERRITORY_STATE_CHANGED", evt);
				
				// A new clean zone starts its ready timer, delayed by readyTime seconds
				// (CollectFight passes the zombie kill animation delay).
				if (terr.TerritoryStateType == TerritoryStateType.CLEAN_ZONE) //show one day!!!
					terr.DispatchStateIsReady(readyTime);
				
				DispatchEventToController(_evtSetUserBackupChanged);
			}
			
			//locals
			bool found = false;
			bool doit = false;
			
			//LOADING LIST
			found = _dLoadingTerritories.ContainsKey(terr.TerritoryId);
			// Territories entering LOADING are added to the loading dictionary. Leaving LOADING
			// does not remove them here; the scout-result handler removes them.
			if (state.TerritoryStateType == TerritoryStateType.LOADING && !found)
			{
				_dLoadingTerritories.Add(terr.TerritoryId, terr);
				_cleanTemplateTerritoryIfSame(terr);
			}
			
			//OWNED LIST
			found = ownedTerrs.ContainsKey(terr.TerritoryId);
			doit = terr.TerritoryStateType == TerritoryStateType.CLEAN_ZONE || terr.TerritoryStateType == TerritoryStateType.BUILDING_OWNED;
			
			// The sector is computed from the territory's cell, so the owned territory and its
			// sector entry are added or removed together.
			LightWeightQr qr = MapCoordConvert.OddQ.oddrToSectorOddq(terr.TerritoryCoord as TileCoordQr);
			Dictionary<long, long> sector = null;
			
			if (doit && !found)
			{
				ownedTerrs.Add(terr.TerritoryId, terr);
				_cleanTemplateTerritoryIfSame(terr);
				
				if (!_playeSectors.TryGetValue(qr.id, out sector))
				{
					sector = new Dictionary<long, long>();
					_playeSectors.Add(qr.id, sector);
				}
				if (!sector.ContainsKey(terr.TerritoryId))
					sector.Add(terr.TerritoryId, terr.TerritoryId);
			}
			else if (!doit && found)
			{
				ownedTerrs.Remove(terr.TerritoryId);
				
				if (_playeSectors.TryGetValue(qr.id, out sector))
				{
					sector.Remove(terr.TerritoryId);
					// An empty sector is removed, so PlayerSectorIds lists only sectors with at
					// least one owned territory.
					if (sector.Count == 0)
						_playeSectors.Remove(qr.id);
				}
			}
			// Count events fire only when the owned count really changes, plus once on the first
			// call since terrsCount starts at -1.
			bool refresh = !(terrsCount == ownedTerrs.Count);
			
			terrsCount = ownedTerrs.Count;
			if (refresh)
			{
				DispatchEvent("EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED");
				DispatchEventToController("EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED");
				// A changed owned count also asks the map tutorial panel to check whether a step
				// applies.
				TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_SCENE_MAP);
			}
			
			//LOST LIST
			found = lostTerrIds.ContainsKey(terr.TerritoryId);
			doit = terr.IsLost;
			
			if (doit && !found)
			{
				// With 15 lost territories stored, the oldest (index 0) is dropped from the lost
				// list, its id set and remarquableTerrs before the new one is appended.
				if (lostTerrs.Count >= lostTerrsMax)
				{
					Territory toRemove = lostTerrs[0];
					lostTerrs.RemoveAt(0);
					lostTerrIds.Remove(toRemove.TerritoryId);
					removeFromRemarquable(ref toRemove);
				}
				
				lostTerrs.Add(terr);
				lostTerrIds.Add(terr.TerritoryId, terr.TerritoryId);
				
				_cleanTemplateTerritoryIfSame(terr);
			}
			else if (!doit && found)
			{
				lostTerrs.Remove(terr);
				lostTerrIds.Remove(terr.TerritoryId);
			}
			
			//REMARQUABLE LIST
			found = remarquableTerrs.ContainsKey(terr.TerritoryId);
			// A territory stays in remarquableTerrs while it is remarquable, lost or protected;
			// joining it removes any pooled copy so one object exists per id.
			doit = terr.IsRemarquable || terr.IsLost || terr.IsProtected;
			
			if (doit && !found) {
				remarquableTerrs.Add(terr.TerritoryId, terr);
				_cleanTemplateTerritoryIfSame(terr);
				found = scoutableTerrs.ContainsKey(terr.TerritoryId);
				if (found)
					scoutableTerrs.Remove(terr.TerritoryId);
			} else if (!doit && found) {
				// The stored object is removed, which also drops it from the lost list and id set.
				Territory toRemove = remarquableTerrs[terr.TerritoryId];
				removeFromRemarquable(ref toRemove);
			}
		}
		/// <summary>
		/// Removes a territory from every list that treats it as special, so it is not left as lost
		/// after leaving remarquableTerrs.
		/// </summary>
		void removeFromRemarquable(ref Territory toRemove)
		{
			remarquableTerrs.Remove(toRemove.TerritoryId);
			lostTerrs.Remove(toRemove);
			lostTerrIds.Remove(toRemove.TerritoryId);
		}
		
		public List<VehicleOwned> ScoutVehicles
		{
			set
			{
				// The previous list is unsubscribed and cleared before the new one is stored.
				_releaseScoutVehicles();
				_scoutVehicles = value;
				if (_scoutVehicles == null)
					return;
				int i, count = _scoutVehicles.Count;
				if (count < 1)
					return;
				
				VehicleOwned vehicle;
				for (i = 0; i < count; i++)
				{
					vehicle = _scoutVehicles[i];
					// All three travel events go to one handler, which acts only on finished and
					// cancelled.
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", _onScoutTravel);
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onScoutTravel);
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", _onScoutTravel);
				}
			}
		}
		public List<VehicleOwned> TransportVehicles
		{
			set
			{
				// Same replacement steps as ScoutVehicles, with the transport handler.
				_releaseTransportVehicles();
				_transportVehicles = value;
				if (_transportVehicles == null)
					return;
				int i, count = _transportVehicles.Count;
				if (count < 1)
					return;

				VehicleOwned vehicle;
				for (i = 0; i < count; i++)
				{
					vehicle = _transportVehicles[i];
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", _onTransportTravel);
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onTransportTravel);
					vehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", _onTransportTravel);
				}
			}
		}
		public void InvalidateDistances()
		{
			// Ignored until providers are ready and the map is built, since there is nothing to
			// invalidate before that.
			if (!IsReadyForGameInit || !_isBuilt)
				return;
			_invalidateAllTerritories();
		}
		
		#region protectedGameValues
		private int maximumEnemyAttackRange
		{
			get
			{
				// Fallback used before the database is ready.
				if (!IsReadyForGameInit)
					return 3;
				return _dbProvider.MaximumEnemyAttackRange;
			}
		}
		
		public int ScoutFogOfWarMultiplier
		{
			get
			{
				// Fallback used before the database is ready.
				if (!IsReadyForGameInit)
					return 1;
				return _dbProvider.ScoutFogOfWarMultiplier;
			}
		}
		
		public int CollectableTasksCount
		{
			get
			{
				return _collectableTasksCount;
			}
		}
		
		public int SecuredZoneVisibilityRange
		{
			get
			{
				// Fallback used before the database is ready; used as the outer radius of every
				// visibility doughnut.
				if (!IsReadyForGameInit)
					return 1;
				return _dbProvider.SecuredZoneVisibilityRange;
			}
		}
		
		public double CancelScoutRefundCoeff
		{
			get
			{
				// No refund before the database is ready.
				if (!IsReadyForGameInit)
					return 0d;
				return _dbProvider.ScoutRefundCoeff;
			}
		}

		public double CancelTroopsTransportRefundCoeff
		{
			get
			{
				if (!IsReadyForGameInit)
					return 0d;
				return _troopLogicProvider.CancelTravelRefundCoeff;
			}
		}
		#endregion protectedGameValues
		
		#region Territory
		public void SendScoutVehicle(ITerritory territory, IPurchaseListener purchaseListener)
		{
			// Only SCOUTABLE territories can receive a scout; anything else, null included, is
			// reported as nothing to purchase.
			if (territory == null || territory.TerritoryStateType != TerritoryStateType.SCOUTABLE) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			
			VehicleOwned vehicle = _getMostAvailableScoutVehicle();
			// No scout vehicle, or one still under its first construction, means the player needs
			// a new one.
			if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction)) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_NEW);
				return;
			}
			// A committed vehicle names the conflicting territory. NEED_RELEASE is sent when the
			// vehicle sits at its target, and NEED_ACCELERATION when it is still on the road.
			if (_dVehicleComing.ContainsKey(vehicle)) {
				IPurchasable conflictPurchasable = GetTerritory((TileCoordQr)_dVehicleComing[vehicle].CoordTo);
				bool vehicleIsTravelling = _isVehicleCurrentlyTraveling(vehicle);
				
				if (!vehicleIsTravelling)
					_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_RELEASE, conflictPurchasable);
				else
					_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_ACCELERATION, conflictPurchasable);
				return;
			}
			// Only one purchase can be in flight.
			if (_purchased != null) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_GENERIC);
				return;
			}
			
			// The scout is paid for through an in-game purchase with this object as listener; the
			// travel starts in OnPurchaseResult once it succeeds.
			_purchased = territory;
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.SendScoutVehicle;
			_transactionProvider.StartInGamePurchase(_purchased, this);
		}
		
		public void SendTransportVehicle(ITerritory territory, IPurchaseListener purchaseListener)
		{
			// Only HOSTILE_ZONE territories can receive troops.
			if (territory == null || territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			
			VehicleOwned vehicle = _getMostAvailableTransportVehicle();
			if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction)) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_NEW);
				return;
			}
			if (_dVehicleComing.ContainsKey(vehicle)) {
				IPurchasable conflictPurchasable = GetTerritory((TileCoordQr)_dVehicleComing[vehicle].CoordTo);
				bool vehicleIsTravelling = _isVehicleCurrentlyTraveling(vehicle);
				
				if (!vehicleIsTravelling)
					_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_RELEASE, conflictPurchasable);
				else
					_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NEED_ACCELERATION, conflictPurchasable);
				return;
			}
			//no purchase needed, dispatch direct success because of the call and its answer to occur
			_sendPurchaseResult(purchaseListener, territory, TransactionResult.SUCCESS);
		}
		
		public void MoveBuilding(IBuildingOwned building, TileCoordQr newCoord, IPurchaseListener purchaseListener)
		{
			Territory tPrevious = null;
			if (building == null || newCoord == null)
			{
				_sendPurchaseResult(purchaseListener, building, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			
			// The target must be a registered territory in CLEAN_ZONE state; an unregistered cell
			// is refused as an invalid action.
			if (remarquableTerrs.TryGetValue(newCoord.id, out tPrevious))
			{
				if (tPrevious.TerritoryStateType != TerritoryStateType.CLEAN_ZONE)
				{
					_sendPurchaseResult(purchaseListener, building, TransactionResult.ERROR_INVALID_GAME_ACTION);
					return;
				}
			}
			else
			{
				_sendPurchaseResult(purchaseListener, building, TransactionResult.ERROR_INVALID_GAME_ACTION);
				return;
			}
			
			if (_purchased != null) {
				_sendPurchaseResult(purchaseListener, building, TransactionResult.ERROR_GENERIC);
				return;
			}
			_purchased = building;
			_moveBuildingCoord = newCoord;
			
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.MoveBuilding;
			(building as BuildingOwned).PurchaseType = MapPurchaseType.MoveBuilding;
			BuildingActionPurchaseEvent evt = _getBuildingActionPurchaseEvent();
			evt.InGamePurchasable = building;
			evt.InGamePurchaseListener = this;
			evt.PurchaseType = MapPurchaseType.MoveBuilding;
			evt.TerritoryId = building.Territory.TerritoryId;
			evt.TerritoryIdTarget = newCoord.id;
			// The controller runs the purchase and reports back through OnPurchaseResult on this
			// object.
			DispatchEventToController("EVT_BUILDING_PURCHASE_ACTION", evt);
		}
		
		public void Accelerate (ITerritory territory, IPurchaseListener purchaseListener)
		{
			// A territory with a building accelerates the building's upgrade; otherwise a vehicle
			// on its way is needed.
			if (territory.BuildingOwned != null)
			{
				AccelerateUpgrade(territory.BuildingOwned, purchaseListener);
				return;
			}
			
			if (territory.VehicleComing == null) {
				_sendPurchaseResult(purchaseListener, territory, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			
			MapEvent evt = _getEvent();
			evt.Territory = territory;
			evt.PurchaseListener = purchaseListener;
			DispatchEventToController("EVT_MAP_CTRL_ACCELERATE_TRAVEL", evt);
		}
		
		public bool Cancel (ITerritory territory)
		{
			return Cancel(territory, null);
		}
		/// <summary>
		/// Returns true once a cancel request is sent, not when the cancel is done; the outcome
		/// arrives later through the travel-cancelled event or OnPurchaseResult.
		/// </summary>
		public bool Cancel (ITerritory territory, IPurchaseListener purchaseListener)
		{
			if (territory.BuildingOwned != null)
			{
				return CancelUpgrade(territory.BuildingOwned, purchaseListener);
			}
			
			if (territory.VehicleComing == null)
				return false;
			MapEvent evt = _getEvent();
			evt.Territory = territory;
			DispatchEventToController("EVT_MAP_CTRL_CANCEL_TRAVEL", evt);
			return true;
		}
		#endregion Territory
		
		#region Fight
		public bool IsRequestingFightResults
		{
			get
			{
				return _caiLaunchFight != null;
			}
		}
		public void LaunchFight(ITerritory territory, ILaunchFightListener listener)
		{
			
			// Fights can only be run on concrete Territory objects whose troops have arrived, and
			// only one fight request at a time.
			if (territory == null || !(territory is Territory))
			{
				if (listener != null)
					listener.OnLaunchFightResult(null, LaunchFightResult.ERROR_GENERIC);
				return;
			}
			
			if (territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
			{
				if (listener != null)
					listener.OnLaunchFightResult(null, LaunchFightResult.ERROR_MISSING_FIGHTER);
				return;
			}
			
			if (_caiLaunchFight != null)
			{
				if (listener != null)
					listener.OnLaunchFightResult(null, LaunchFightResult.ERROR_GENERIC);
				return;
			}
			
			_launchFightListener = listener;
			
			TroopArmy u = territory.Army as TroopArmy;
			
			// The answer arrives in OnCallActionResult or OnCallActionError, since this object is
			// passed as the call handler.
			_caiLaunchFight = _callsMaker.AddCallAction(
				CallActionsUtility.Instance.BuildAttackHostileTerritory(
					territory.TerritoryId, 
					u, 
					territory.Enemy as Enemy,
					territory.Difficulty), 
				this);
		}
		#endregion Vehicle
		#region BuildingForSale

		public void BuildBuildingOnTerritory(ITerritory territory, IPurchaseListener listener)
		{
			// Only a CLEAN_ZONE can be built on, and not while another purchase is pending.
			if (territory == null || territory.TerritoryStateType != TerritoryStateType.CLEAN_ZONE) {
				_sendPurchaseResult(listener, territory, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}
			if (_purchased != null) {
				_sendPurchaseResult(listener, territory, TransactionResult.ERROR_GENERIC);
				return;
			}
			// The shared for-sale building is pointed at the target territory; BuyBuilding reads
			// the territory id from it.
			_buildingForSale.Territory = territory;
			BuyBuilding(_buildingForSale, listener);
		}
		#endregion BuildingForSale
		#region readonlyIMapModel
		public List<ITerritory> RemarquableTerritories
		{
			get
			{
				// Each of these getters returns a new list, so callers can keep or change it
				// freely.
				return Enumerable.Cast<ITerritory>(remarquableTerrs.Values).ToList();
			}
		}
		
		public List<long> PlayerSectorIds
		{
			get
			{
				return _playeSectors.Keys.ToList();
			}
		}
		public List<ITerritory> LostTerritories
        {
            get
            {
                return Enumerable.Cast<ITerritory>(lostTerrs).ToList();
            }
        }
		
		public List<ITerritory> OwnedTerritories
		{
			get
			{
				return Enumerable.Cast<ITerritory>(ownedTerrs.Values).ToList();
			}
		}
		
		public int OwnedTerritoriesCount
		{
			get
			{
				// Re-keys the obscured value on every read; the returned number does not change.
				terrsCount.RandomizeCryptoKey();
				return terrsCount;
			}
		}
		
		/// <summary>
		/// These go through non-pooled lookups, so an unregistered cell comes back as the shared
		/// template.
		/// </summary>
		public ITerritory GetTerritory(TileCoordQr coord)
		{
			return GetTerritoryMutable(coord);
		}
		
		public ITerritory GetTerritory(long id)
		{
			return GetTerritoryMutable(id);
		}
		
		public ITerritory GetTerritory(int q, int r)
		{
			return GetTerritoryMutable(q, r);
		}
		
		public long GetTerritoryIDFromOwnedVehicle(global::HQ.IVehicleOwned vehicle)
		{
			MutableVehicleComing vComing = null;
			VehicleOwned v = vehicle as VehicleOwned;

			// A travelling vehicle without an entry gets one here, so later lookups find the same
			// entry; an idle vehicle without one gives -1.
			if (_dVehicleComing.TryGetValue(v, out vComing)) {
			} else if (v.IsTravelling) {
				vComing = new MutableVehicleComing(v);
				_dVehicleComing.Add(v, vComing);
			}

			if (vComing != null)
				return GetTerritory((TileCoordQr)vComing.CoordTo).TerritoryId;
			return -1;
		}

		public IEnumerator<IVehicleComing> AllVehiclesComing
		{
			get
			{
				// Returns null, not an empty enumerator, when no registered vehicle is travelling.
				if (_dVehicleComing == null || _dVehicleComing.Count < 1)
					return null;
				
				List<IVehicleComing> l = new List<IVehicleComing>();
				foreach (KeyValuePair<VehicleOwned, MutableVehicleComing> pair in _dVehicleComing)
				{
					if (pair.Key.IsTravelling)
						l.Add(pair.Value);
				}
				
				if (l.Count < 1)
					return null;
				return l.GetEnumerator();
			}
		}
		
		public ITerritory SelectedTerritory
		{
			get
			{
				return _selectedTerritory;
			}
		}
		
		public TerritorySelectionType SelectedTerritorySelectionType
		{
			get
			{
				return _selectedTerritorySelectionType;
			}
		}
		#endregion readonlyIMapModel
		
		/// <summary>
		/// Collecting a scout is decided by the controller, which is expected to call
		/// FinalizeScout.
		/// </summary>
		public void CollectScout(ITerritory scoutedTerritory)
		{
			MapEvent evt = _getEvent();

			evt.Territory = scoutedTerritory;
			DispatchEventToController("EVT_MAP_CTRL_TERRITORY_SET_HOSTILE", evt);
		}

		public void FinalizeScout(Territory scoutedTerritory)
		{
			// Only SCOUTED territories are finalised; anything else is ignored.
			if (scoutedTerritory == null || !(scoutedTerritory is Territory))
				return;
			if (scoutedTerritory.TerritoryStateType != TerritoryStateType.SCOUTED)
				return;

			// Resource rewards are credited and influence points are added before the territory
			// changes state.
			if (scoutedTerritory.Rewards != null && !scoutedTerritory.Rewards.IsZero()) {
				_transactionProvider.ExecuteTransactionAndGetRemainder(scoutedTerritory.Rewards, true, false);
			}
			
			if (scoutedTerritory.RewardsInfluencePoints > 0) {
				_influenceEvent.InfluencePoints = scoutedTerritory.RewardsInfluencePoints;
				DispatchEventToController("EVT_CTR_INFLUENCE_ADD_POINTS", _influenceEvent);
			}

			// The scout vehicle is freed, and the territory moves to the hostile state stored
			// inside the scouted state.
			_dVehicleComing.Remove(scoutedTerritory.State.MutableVehicleComing.MutableVehicle);
			_setTerritoryState(scoutedTerritory, scoutedTerritory.State.NextState);
			DispatchEventToController(_evtSetUserBackupChanged);
			
			MapEvent evt = _getEvent();
			evt.Territory = scoutedTerritory;
			DispatchEventToController("EVT_MAP_CTRL_ON_SCOUT_COLLECTED", evt);
			
			// Nest and boss discoveries get their own extra controller events on top of the
			// generic collected event.
			IEnemy enemy = scoutedTerritory.Enemy;
			if (enemy != null) {
				if (enemy.EnemyType == EnemyType.ZOMBIE_NEST) {
					DispatchEventToController("EVT_MAP_CTRL_ON_SCOUT_NEST_COLLECTED", evt);
				} else if (enemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
    				DispatchEventToController("EVT_MAP_CTRL_ON_SCOUT_BOSS_COLLECTED", evt);
    			}
			}
		}

		public CollectResult CollectFight(ITerritory territory)
		{
			if (territory == null || !(territory is Territory))
				return _getCollectResult(CollectResultType.ERROR_GENERIC);

			// Only territories showing attack results can be collected.
			if (territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS)
				return _getCollectResult(CollectResultType.ERROR_GENERIC);
			// Clears the cached on-screen fight so CollectCachedTerritory does not collect it
			// twice.
			fightToCollectTerr = null;
			CollectResult res = _getCollectResult(CollectResultType.ERROR_GENERIC);
			
			// Result: NOTHING_TO_COLLECT when there are neither resource rewards nor influence
			// points; SUCCESS or PARTIAL_SUCCESS when resources are credited, depending on whether
			// the wallet returns a remainder; otherwise it stays ERROR_GENERIC.
			if (territory.Rewards == null || territory.Rewards.IsZero())
            {
                if (territory.RewardsInfluencePoints < 1)
                    res = _getCollectResult(CollectResultType.ERROR_NOTHING_TO_COLLECT);
            }
			
			if (territory.RewardsInfluencePoints > 0) {
				_influenceEvent.InfluencePoints = territory.RewardsInfluencePoints;
				DispatchEventToController("EVT_CTR_INFLUENCE_ADD_POINTS", _influenceEvent);
			}
			
			if (territory.Rewards != null && !territory.Rewards.IsZero())
			{
				// Example: rewards of 100 with only 80 accepted leave a remainder of 20, giving
				// PARTIAL_SUCCESS.
				Transaction remainder = _transactionProvider.ExecuteTransactionAndGetRemainder(territory.Rewards, true, false);
				if (remainder.IsZero())
					res = _getCollectResult(CollectResultType.SUCCESS);
				else
					res = _getCollectResult(CollectResultType.PARTIAL_SUCCESS);
			}
			
			Territory terri = (Territory)territory;

			Enemy eme = (Enemy) terri.Enemy;
			
			bool isNest = eme.EnemyType == EnemyType.ZOMBIE_NEST;
			bool isBoss = eme.EnemyType == EnemyType.ZOMBIE_BOSS;
			
			MapEvent evt = _getEvent();
			evt.TerritoryID = terri.TerritoryId;
			evt.Territory = terri;
			DispatchEventToController("EVT_MAP_CTRL_ON_ENEMY_KILLED", evt);
			
			// When the opponent won, the territory goes back to a plain hostile zone with the same
			// enemy and difficulty.
			if (terri.FightingResults.OpponentWins)
			{ //not even attacked (battered), coz opponent wins!
				_setTerritoryState(terri, _terrStatesFactory.GetStateHostileZone(terri.Enemy as Enemy, terri.Difficulty));
			}
			else
			{
				#region conquered actions
				
				
				bool resetZoneBecauseVictory = false;
				
				// Victory clears the zone for plain zombies, bosses, and nests whose attack range
				// the server set to 0; a nest with range left is healed back to full points and
				// stays hostile.
				if (isNest && eme.CurrentAttackRange == 0) {
					//this nest is dead
					resetZoneBecauseVictory = true;
				}
				
				if (eme.EnemyType == EnemyType.ZOMBIES) {//this zombie zone is dead
					resetZoneBecauseVictory = true;
				}
				
				if (isBoss) {//this boss zone is dead
					resetZoneBecauseVictory = true;
				}
				
				if (isNest && eme.CurrentAttackRange > 0)
				{
					eme.CurrentPVCount = eme.InitialPVCount;
				}

				if (resetZoneBecauseVictory)
				{
					if (isNest)
					{
						eme.DispatchEvent("EVT_ENEMY_ATTACK_RANGE_CHANGED");
					}
					
					// The zone turns clean with a ready delay that matches the kill animation.
					_setTerritoryState(terri, _terrStatesFactory.GetStateCleanZone(terri.State), true, MapControlConstants.KILL_ZOMBIE_ANIM_DELAY);

					DispatchEventToController("EVT_MAP_CTRL_ON_SECURED_ZONE_COLLECTED");

					// A killed boss clears the boss manager's current boss and territory.
					if (isBoss)
					{
						_bossManager.SetCurrentBossIndex(-1);
						_bossManager.CurrentBossTerritoryId = -1;
					}
					
					// The enemy is disposed only after the clean state replaced the state that
					// referenced it.
					eme.Dispose();
					eme = null;
					RefreshAllZones();
				}
				else
				{
					_setTerritoryState(terri, _terrStatesFactory.GetStateHostileZone(terri.Enemy as Enemy, terri.Difficulty));
					
					if (isNest)
					{
						// A nest whose attack range changed deselects the territory before the
						// range-changed event is sent.
						if(eme.AttackRangeIsDirty)
						{
							// Hide Territory panel because it does not support live-update...
							SetSelectedTerritory(-1, TerritorySelectionType.NONE);
							
							eme.AttackRangeIsDirty = false;
							eme.DispatchEvent("EVT_ENEMY_ATTACK_RANGE_CHANGED");
						}
					}
				}
				
				#endregion conquered actions
			}
			// A backup save is asked for on every path past the state check, whichever branch ran.
			DispatchEventToController(_evtSetUserBackupChanged);
			
			return res;
		}
		public ITileCoordQr LinearTutorialTerrQr
        {
            get
            {
                return _tutoQr;
            }
        }
		#region BuildingOwned
		public double CancelUpgradeRefundCoeff
		{
			get
			{
				if (!IsReadyForGameInit)
					return 0d;
				return _dbProvider.UpgradeRefundCoeff;
			}
		}
		
		public void UpgradeBuildingToNextLevel(IBuildingOwned buildingOwned, IPurchaseListener purchaseListener)
		{
			// Checks run in this order: something to upgrade to, level not locked, no other
			// purchasable needing acceleration first, no pending purchase.
			if (buildingOwned == null || !buildingOwned.HasNextLevel)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
				
				#endregion error
			}
			if (buildingOwned.NextLevel.IsLocked)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_LOCKED);
				return;
				
				#endregion error
			}
			
			ShopAccelerateEvent evt = _getShopAccelerateEvent();
			evt.InitialPurchasable = buildingOwned;
			// The shop controller fills ToBeAccelerated during this synchronous dispatch when
			// another purchasable blocks this one.
			DispatchEventToController("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE", evt);
			
			if (evt.ToBeAccelerated != null)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_NEED_ACCELERATION, evt.ToBeAccelerated);
				return;
				
				#endregion error
			}
			if (_purchased != null)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_GENERIC);
				return;
				
				#endregion error
			}
			
			_purchased = buildingOwned;
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.UpgradeBuilding;
			BuildingActionPurchaseEvent evt2 = _getBuildingActionPurchaseEvent();
			evt2.InGamePurchasable = buildingOwned;
			evt2.InGamePurchaseListener = this;
			evt2.PurchaseType = MapPurchaseType.UpgradeBuilding;
			evt2.TerritoryId = buildingOwned.Territory.TerritoryId;
			// The controller runs the purchase and reports to OnPurchaseResult with
			// UpgradeBuilding as the pending type.
			DispatchEventToController("EVT_BUILDING_PURCHASE_ACTION", evt2);
		}
		
		public void AccelerateUpgrade(IBuildingOwned buildingOwned, IPurchaseListener purchaseListener)
		{
			if (buildingOwned == null || !buildingOwned.IsUpgrading)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
				
				#endregion error
			}

			if (_purchased != null)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_GENERIC);
				return;
				
				#endregion error
			}
			
			_purchased = buildingOwned;
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.AccelerationBuilding;
			// Remembered so the level-up handler knows the finish was bought.
			_isPurchasableAccelerated = true;
			
			BuildingActionPurchaseEvent evt = _getBuildingActionPurchaseEvent();
			evt.InGamePurchasable = buildingOwned;
			evt.InGamePurchaseListener = this;
			evt.PurchaseType = MapPurchaseType.AccelerationBuilding;
			evt.TerritoryId = buildingOwned.Territory.TerritoryId;
			DispatchEventToController("EVT_BUILDING_PURCHASE_ACTION", evt);
		}
		
		/// <summary>
		/// Returns true once the cancel purchase is sent to the controller; the refund and the
		/// level revert happen in OnPurchaseResult.
		/// </summary>
		public bool CancelUpgrade(IBuildingOwned buildingOwned, IPurchaseListener purchaseListener)
		{
			if (buildingOwned == null || !buildingOwned.IsUpgrading)
			{
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return false;
			}
			
			if (_purchased != null)
			{
				_sendPurchaseResult(purchaseListener, buildingOwned, TransactionResult.ERROR_GENERIC);
				return false;
			}
			
			_purchased = buildingOwned;
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.CancelBuildingUpgrade;
			(buildingOwned as BuildingOwned).PurchaseType = _purchaseType;
			
			BuildingActionPurchaseEvent evt = _getBuildingActionPurchaseEvent();
			evt.InGamePurchasable = buildingOwned;
			evt.InGamePurchaseListener = this;
			evt.PurchaseType = MapPurchaseType.CancelBuildingUpgrade;
			evt.TerritoryId = buildingOwned.Territory.TerritoryId;
			DispatchEventToController("EVT_BUILDING_PURCHASE_ACTION", evt);
			
			return true;
		}
		
		private void _dispatchBuildingUpgradeCancelled(BuildingOwned building)
		{
			MapEvent evt = _getEvent();
			evt.Territory = building.Territory;
			evt.TerritoryID = building.Territory.TerritoryId;
			// The building's own listeners are told first, then the controller.
			building.DispatchEvent("EVT_MAP_BUILDING_UPGRADE_CANCELLED");
			DispatchEventToController("EVT_MAP_BUILDING_UPGRADE_CANCELLED", evt);
		}
		
		public IBuildingOwned GetOwnedBuildingAtHighestLevel
		{
			get
			{
				if (_aOwned == null)
					return null;
				int count = _aOwned.Count;
				int max = -1;
				IBuildingOwned ret = null;
				for (int i = 0; i < count; i++)
				{
					IBuildingOwned owned = _aOwned[i];
					int level = owned.LevelIndex;
					// An upgrading building already holds its target level, so its usable level is
					// one lower. Example: levels 2 and 3 (upgrading) both count as 2, and ties
					// keep the first building found.
					if (owned.IsUpgrading)
						level--;
					if (max >= level)
						continue;
					
					max = level;
					ret = owned;
				}
				return ret;
			}
		}
		
		public int GetOwnedBuildingHighestLevelIndex
		{
			get
			{
				// -1 when no building is owned; otherwise the same upgrade-adjusted level used to
				// pick the building.
				IBuildingOwned level = GetOwnedBuildingAtHighestLevel;
				if (level == null)
					return -1;
				
				int ret = level.LevelIndex;
				if (level.IsUpgrading)
					ret--;
				return ret;
			}
		}
		
		public IEnumerator<IBuildingOwned> AllOwnedBuildings
		{
			get
			{
				if (_aIOwned == null)
					return null;
				return _aIOwned.GetEnumerator();
			}
		}
		
		public int AllOwnedBuildingsCount
		{
			get
			{
				if (_aOwned == null)
					return 0;
				return _aOwned.Count;
			}
		}
		
		public IBuildingOwned OwnedBuildingCurrentlyUpgrading
		{
			get
			{
				return _upgradingBuilding;
			}
		}
		
		public bool HasBuildingCurrentlyUpgrading
		{
			get
			{
				return null != _upgradingBuilding;
			}
		}
		#endregion BuildingOwned
		
		public IVehicleLevel RVLevel
		{
			set
			{
				// Setting the same reference again does nothing.
				if (_rvLevel == value)
					return;
				_rvLevel = value;
				
				// Before readiness the counts and locks are set later by OnGameInit.
				if (IsReadyForGameInit)
				{
					_setOwnedAndMaxCounts();
					_checkUnlockLevels();
				}
			}
		}
		
		public IEnumerator<BuildingOwned> AllMutableOwnedBuildings
		{
			get
			{
				if (_aOwned == null)
					return null;
				return _aOwned.GetEnumerator();
			}
		}
		
		#region BuildingForSale
		public IBuildingForSale BuildingForSaleTemplate
		{
			get
			{
				return _buildingForSale;
			}
		}
		
		public BuildingForSale GetMutableBuildingForSale(int levelIndex)
		{
			// Negative indexes have no building.
			if (levelIndex < 0)
				return null;
			
			bool create = false;
			if (buildingForSaleTemplate == null)
				create = true;
			else if (levelIndex != buildingForSaleTemplate.LevelIndex)
				create = true;
			
			// Only one for-sale template exists; asking for another level disposes the old one
			// with its listeners, so references to it become invalid.
			if (create)
			{
				if (buildingForSaleTemplate != null)
				{
					buildingForSaleTemplate.RemoveAllListeners();
					buildingForSaleTemplate.Dispose();
					buildingForSaleTemplate = null;
				}
				
				buildingForSaleTemplate = new BuildingForSale(_getBuildingLevel(levelIndex, false));
				buildingForSaleTemplate.AddEventListener("EVT_MAP_BUILDING_LOCK_STATE_CHANGED", _onBuildingForSaleLockStateChanged);
			}
			return buildingForSaleTemplate;
		}
		
		public void BuyBuilding(IBuildingForSale buildingForSale, IPurchaseListener purchaseListener)
		{
			if (buildingForSale == null)
				return;
			// The given building becomes the shared for-sale building, so the next
			// BuildBuildingOnTerritory uses it.
			_buildingForSale = buildingForSale as BuildingForSale;
			
			ShopAccelerateEvent evt = _getShopAccelerateEvent();
			evt.InitialPurchasable = _buildingForSale;
			// The shop controller fills ToBeAccelerated during this synchronous dispatch when
			// another purchasable blocks this one.
			DispatchEventToController("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE", evt);
			
			if (evt.ToBeAccelerated != null)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingForSale, TransactionResult.ERROR_NEED_ACCELERATION, evt.ToBeAccelerated);
				return;
				
				#endregion error
			}
			
			if (_buildingForSale.IsLocked)
			{
				#region error
				
				_sendPurchaseResult(purchaseListener, buildingForSale, TransactionResult.ERROR_LOCKED);
				return;
				
				#endregion error
			}
			
			_purchased = _buildingForSale;
			_purchaseListener = purchaseListener;
			_purchaseType = MapPurchaseType.BuildBuilding;
			BuildingActionPurchaseEvent evt2 = _getBuildingActionPurchaseEvent();
			evt2.InGamePurchasable = _buildingForSale;
			evt2.InGamePurchaseListener = this;
			evt2.PurchaseType = MapPurchaseType.BuildBuilding;
			// Reads the territory set on the for-sale building by BuildBuildingOnTerritory; a
			// for-sale building without a territory would fail here.
			evt2.TerritoryId = _buildingForSale.Territory.TerritoryId;
			
			DispatchEventToController("EVT_BUILDING_PURCHASE_ACTION", evt2);
		}
		#endregion BuildingForSale
		
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// Pending fields are cleared before anything else, so listeners told below can start a
			// new purchase at once.
			_purchased = null;
			IPurchaseListener listener = _purchaseListener;
			_purchaseListener = null;
			MapPurchaseType purchaseType = _purchaseType;
			_purchaseType = MapPurchaseType.None;
			if (purchased is BuildingOwned) {
				(purchased as BuildingOwned).PurchaseType = MapPurchaseType.None;
			}
			
			#region endRecord
			
			// Any failure is forwarded unchanged to the listener that started the purchase.
			if (state != TransactionResult.SUCCESS)
			{
				_sendPurchaseResult(listener, purchased, state);
				return;
			}
			
			#endregion endRecord
			
			if (purchased is BuildingForSale)
			{
				Building building = purchased as Building;
				
				if (purchaseType == MapPurchaseType.BuildBuilding)
				{
					Territory terr = building.Territory as Territory;
					
					// The new building is marked viewed and starts construction now; duration 0
					// makes _checkConstructionTimer use the level price's time.
					BuildingOwned owned = _buildNewOwnedBuilding(building.LevelIndex, terr.TerritoryId, true, _dates.SafeNowTimestampUTC, 0, true, false);
					owned.Territory = terr;
					// The territory becomes BUILDING_OWNED with the army and influence points it
					// had as a clean zone.
					_setTerritoryState(terr, _terrStatesFactory.GetStateBuildingOwned(owned, terr.Army as TroopArmy, terr.BaseInfluencePoints));
					_checkConstructionTimer(owned);
					_setOwnedCounts(owned);
				
					MapEvent evt = _getEvent();
					evt.BuildingOwned = owned;
					DispatchEvent("EVT_MAP_INVENTORY_NEW_BUILDING_OWNED", evt);
					
					#region endRecord
					
					_sendPurchaseResult(listener, purchased, TransactionResult.SUCCESS);
					DispatchEventToController(_evtSetUserBackupChanged);

					SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_BUILDING);
					
					return;
					
					#endregion endRecord
				}
			}
			else if (purchased is BuildingOwned)
			{
				BuildingOwned owned = purchased as BuildingOwned;
				
				if (purchaseType == MapPurchaseType.UpgradeBuilding)
				{
					// The level is advanced at purchase time and the construction timer decides
					// whether it is still upgrading. Neighbour levels are reread around the new
					// index, with lock checks for newly created levels.
					owned.Level = owned.NextLevel as BuildingLevel;
					owned.SetNextLevel(_getBuildingLevel(owned.LevelIndex + 1, true));
					owned.SetPreviousLevel(_getBuildingLevel(owned.LevelIndex - 1, true));
					
					// A zero-length level makes _checkConstructionTimer fire the finished event at
					// once, so IsUpgrading may already be false below.
					owned.CurrentLevelConstructionStartTime = _dates.SafeNowTimestampUTC;
					_checkConstructionTimer(owned);
					
					#region endRecord
					
					_sendPurchaseResult(listener, owned, TransactionResult.SUCCESS);
					
					if (owned.IsUpgrading)
					{
						owned.DispatchEvent("EVT_MAP_BUILDING_UPGRADE_STARTED");
					
						MapEvent evt = _getEvent();
						evt.Territory = owned.Territory;
						evt.TerritoryID = owned.Territory.TerritoryId;
						DispatchEventToController("EVT_MAP_BUILDING_UPGRADE_STARTED", evt);
					}
					
					
					DispatchEventToController(_evtSetUserBackupChanged);

					SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_BUILDING);
					
					return;
					
					#endregion endRecord
				} else if (purchaseType == MapPurchaseType.AccelerationBuilding)
				{
					// The upgrade may have finished while the purchase ran; nothing is then left
					// to accelerate.
					if (!owned.IsUpgrading)
					{
						#region error
						
						_sendPurchaseResult(listener, owned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
						return;
						
						#endregion error
					}
					
					// Dispatching on the building runs _onBuildingOwnedLevelUpFinished, which ends
					// the construction and credits experience.
					owned.DispatchEvent("EVT_MAP_BUILDING_UPGRADE_FINISHED");
					
					#region endRecord
					
					_sendPurchaseResult(listener, owned, TransactionResult.SUCCESS);
					return;
					
					#endregion endRecord
				} else if (purchaseType == MapPurchaseType.MoveBuilding)
				{
					Territory tPrevious = null;
					// Both ends of the move must be in remarquableTerrs when the purchase
					// completes.
					if (!remarquableTerrs.TryGetValue(owned.Territory.TerritoryId, out tPrevious))
					{
						_sendPurchaseResult(listener, owned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
						return;
					}
					
					Territory tFuture = null;
					if (_moveBuildingCoord == null || !remarquableTerrs.TryGetValue(_moveBuildingCoord.id, out tFuture))
					{
						_sendPurchaseResult(listener, owned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
						return;
					}
					
					_moveBuilding(tPrevious, tFuture);
					
					_sendPurchaseResult(listener, owned, TransactionResult.SUCCESS);
					return;
				} else if (purchaseType == MapPurchaseType.CancelBuildingUpgrade)
				{
					if (!owned.IsUpgrading)
					{
						#region error
						
						_sendPurchaseResult(listener, owned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
						return;
						
						#endregion error
					}
					
					// Refund equals the level price times -coeff. Example: a price of 100 with a
					// coefficient of 0.5 gives a transaction of -50, which is executed as is.
					Transaction priceRefund = owned.LevelPrice.IsFree ? Transaction.ZERO : owned.LevelPrice.Price.Multiply(-1.0f * CancelUpgradeRefundCoeff);
					if (!priceRefund.IsZero())
						_transactionProvider.ExecuteTransactionAndGetRemainder(priceRefund, true, false);
					
					_upgradingBuilding = null;
					
					// At level index 0 the building was being constructed, so cancelling removes
					// it and gives back the clean zone.
					if (owned.LevelIndex == 0)
					{
						//revert to clean zone terr, we arrive from building construction
						#region revert to cleanZone
						
						Territory terr = owned.Territory as Territory;
						// The cancel event is sent while the territory still holds the building;
						// the state change and disposal come after.
						_dispatchBuildingUpgradeCancelled(owned);
						_setTerritoryState(terr, _terrStatesFactory.GetStateCleanZone(terr.State));
						_disposeBuilding(owned);
						
						_setOwnedCounts(owned);
						
						DispatchEventToController(_evtSetUserBackupChanged);
						
						#region endRecord
						
						_sendPurchaseResult(listener, owned, TransactionResult.SUCCESS);
						
						return;
						
						#endregion endRecord
						
						#endregion revert to cleanZone
					}
					
					#region get previous level and apply
					
					// Level set first, so the next and previous levels below are computed from the
					// reverted index.
					owned.Level = _getBuildingLevel(owned.LevelIndex - 1, true);
					owned.SetNextLevel(_getBuildingLevel(owned.LevelIndex + 1, false));
					owned.SetPreviousLevel(owned.LevelIndex == 0 ? null : _getBuildingLevel(owned.LevelIndex - 1, false));
					// Zeroed construction times make _checkConstructionTimer drop the countdown.
					owned.CurrentLevelConstructionStartTime = 0;
					owned.CurrentLevelConstructionDurationInSeconds = 0;
					_checkConstructionTimer(owned);
					
					_dispatchBuildingUpgradeCancelled(owned);
					DispatchEventToController(_evtSetUserBackupChanged);
					
					#region endRecord
					
					_sendPurchaseResult(listener, owned, TransactionResult.SUCCESS);
					
					return;
					
					#endregion endRecord
					
					#endregion get previous level and apply
				}
			}
			else if (purchased is Territory)
			{
				Territory terr = purchased as Territory;

				if (purchaseType == MapPurchaseType.SendScoutVehicle)
				{
					// The vehicle is picked again, because another purchase may have committed the
					// first choice in the meantime.
					VehicleOwned vehicle = _getMostAvailableScoutVehicle();
					if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle)) {
						_sendPurchaseResult(listener, purchased, TransactionResult.ERROR_GENERIC);
						return;
					}
					_startTravelEvent.Vehicle = vehicle;
					_startTravelEvent.TimeInSeconds = terr.RemainingTimeInSeconds;
					// -1 start time makes the vehicle start now; the duration comes from the
					// territory's remaining time.
					_startTravelEvent.TravelStartTimestamp = -1;// the vehicle expects to travel just after this event

					MutableVehicleComing mvc = _getVehicleComing(vehicle);
					mvc.CoordFrom = _locationProvider.LastKnownPosition;
					mvc.CoordTo = terr.TerritoryCoord;
					// The price is cloned, so a later cancellation refunds what was paid even if
					// the territory's price changes.
					mvc.TravelPrice = purchased.Price.Clone();
					_frontDispatcher.DispatchEvent("EVT_HQ_CMD_START_TRAVEL", _startTravelEvent);

					// The HQ starts travel synchronously; a vehicle not travelling afterwards
					// means the command was refused.
					if (vehicle.IsTravelling) {
						_setTerritoryState(terr, _terrStatesFactory.GetStateScoutVehicleComing(mvc, terr.State.IsLost));
					
						#region endRecord
						
						_sendPurchaseResult(listener, purchased, TransactionResult.SUCCESS);

						MapEvent evtt = _getEvent();
						evtt.Territory = terr;
						evtt.TerritoryID = terr.TerritoryId;
						DispatchEvent("EVT_MAP_TERRITORY_VEHICLE_COMING_NEW", evtt);
						#endregion endRecord
					} else {
						_sendPurchaseResult(listener, purchased, TransactionResult.ERROR_GENERIC);
					}
					
					DispatchEventToController(_evtSetUserBackupChanged);
				}
			}
		}
		
		public bool SetTroopsOnTerritory(TroopArmy army, Territory territory = null, long attackTimestamp = -1)
		{
			// Falls back to the selected territory; returns false when there is none.
			if (territory == null)
				territory = _selectedTerritory;
			if (territory == null)
				return false;
			
			bool ok = false;
			// On a hostile zone the army travels with the most available transport vehicle; true
			// is returned only when the vehicle actually leaves.
			if (territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE) {
				
				VehicleOwned vehicle = _getMostAvailableTransportVehicle();
				if (vehicle == null || (vehicle.LevelIndex < 1 && vehicle.IsUnderConstruction) || _dVehicleComing.ContainsKey(vehicle))
					return false;
				
				_startTravelEvent.Vehicle = vehicle;
				_startTravelEvent.TimeInSeconds = territory.RemainingTimeInSeconds;
				_startTravelEvent.TravelStartTimestamp = -1;// the vehicle expects to travel just after this event

				MutableVehicleComing mvc = _getVehicleComing(vehicle);
				mvc.CoordFrom = _locationProvider.LastKnownPosition;
				mvc.CoordTo = territory.TerritoryCoord;
				mvc.TravelPrice = Transaction.ZERO;
				
				_frontDispatcher.DispatchEvent("EVT_HQ_CMD_START_TRAVEL", _startTravelEvent);
				
				if (vehicle.IsTravelling) {
					// The troops-coming state is built from the current hostile state, so enemy
					// and difficulty carry over.
					_setTerritoryState(territory, _terrStatesFactory.GetStateHostileZoneTroopsComing(territory.State, mvc));
					
					#region endRecord
					
					MapEvent evt = _getEvent();
					evt.Territory = territory;
					evt.TerritoryID = territory.TerritoryId;
					DispatchEvent("EVT_MAP_TERRITORY_VEHICLE_COMING_NEW", evt);
					DispatchEventToController(_evtSetUserBackupChanged);
					ok = true;
					#endregion endRecord
				}
			} else if (territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED) {
				BuildingOwned bo = territory.BuildingOwned as BuildingOwned;
				
				if (attackTimestamp < 0)
					attackTimestamp = _dates.SafeNowTimestampUTC;
				
				// Holds the activation flag from before the army change; a flip either way
				// refreshes zones and announces the protection-zone change.
				bool activationChanged = bo.IsActivated;
				SetTroopsOnBuildingOwned(army, bo, attackTimestamp);
				if (activationChanged != bo.IsActivated) {
					RefreshAllZones();
					
					DispatchEvent("EVT_MAP_PROTECTION_ZONE_CHANGED");
				}
				// On an owned building the army is set directly and the call always succeeds; any
				// other state returns false.
				ok = true;
			}
			return ok;
		}
		
		public void SetTroopsOnBuildingOwned(TroopArmy army, BuildingOwned building, long timestamp)
		{
			if (building == null)
				return;
			
			// Only BUILDING_OWNED territories keep an army this way.
			if (building.Territory.TerritoryStateType != TerritoryStateType.BUILDING_OWNED)
				return;
			
			Territory terr = building.Territory as Territory;
			terr.State.Army = army;
			DispatchEventToController(_evtSetUserBackupChanged);
			
			// Activation is rechecked after every army change.
			building.CheckIfActivated(); // !! IMPORTANT because of possible upgrade!
			
			// Production restarts from the given timestamp with the new army.
			_dispatchBuildingProdEventToController(building, timestamp);
		}
		
		private void _invalidateAllTerritories()
		{
			Loop.forEach(remarquableTerrs, delegate(KeyValuePair<long, Territory> pair) { pair.Value.InvalidateDistance(); });
			// Both the stored territories and the visible ring cells hold cached distances that go
			// stale when the player's location changes.
			Loop.forEach(visibleTerritories, delegate(KeyValuePair<long, ITerritory> pair) { pair.Value.InvalidateDistance(); });
		}
		
		private void _checkCollectableTasks()
		{
			int oldCount = _collectableTasksCount;
			IEnumerator<BuildingOwned> enu = AllMutableOwnedBuildings;
			// Counted from zero each time; the event fires only when the total differs from the
			// previous one.
			_collectableTasksCount = 0;
			if (enu != null)
			{
				while (enu.MoveNext())
				{
					ITerritory terr = enu.Current.Territory;
					if (terr != null && terr.HasTimedTaskToCollect)
					{
						_collectableTasksCount++;
					}
				}
			}
			if (_collectableTasksCount != oldCount)
				DispatchEvent("EVT_TASKS_LIST_RUNNING_TASK_CHANGED");
		}
		
		private void _moveBuilding(Territory fromTerr, Territory toTerr)
		{
			if (fromTerr == null || toTerr == null)
				return;
			
			// Each site keeps its own base influence points; only the building and its army move.
			int fromInfluence = fromTerr.BaseInfluencePoints;
			int toInfluence = toTerr.BaseInfluencePoints;
			
			BuildingOwned owned = fromTerr.BuildingOwned as BuildingOwned;
			TroopArmy army = fromTerr.Army as TroopArmy;
			
			// Cells around the old site that are in remarquableTerrs only because they were
			// protected are dropped first; refreshProtectionZone rebuilds the zone around the new
			// site.
			List<ITerritory> list = fromTerr.BuildingOwned.ProtectionZone;
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				ITerritory terr = list[i];
				
				
				if (! terr.IsRemarquable && ! terr.IsLost && remarquableTerrs.ContainsKey(terr.TerritoryId))
				{
					remarquableTerrs.Remove(terr.TerritoryId);
				}
			}
			
			// The old site becomes a clean zone before the new one becomes owned, so the owned
			// bookkeeping sees one removal and one addition.
			_setTerritoryState(fromTerr, _terrStatesFactory.GetStateCleanZone(fromInfluence));
			_setTerritoryState(toTerr, _terrStatesFactory.GetStateBuildingOwned(owned, army, toInfluence));
			
			//move territory inside object
			owned.MoveToTerritory(toTerr);
			//dispatch equivalent events
			owned.CheckIfActivated();
			toTerr.DispatchEvent("EVT_MAP_BUILDING_MOVE_FINISHED");
			
			DispatchEvent("EVT_MAP_PROTECTION_ZONE_CHANGED");
			
			// Visibility and protection are recomputed for the new layout.
			RefreshAllZones();
		}
		
		////
		private void _onDbChanged()
		{
			// A database or backup change rebuilds the whole map from scratch, then asks for the
			// HQ inventory to be checked.
			OnGameInit();
			DispatchEventToController(_evtCheckHqInventory);
		}
		
		private void _onBackupChanged()
		{
			OnGameInit();
			DispatchEventToController(_evtCheckHqInventory);
		}
		
		public bool IsInFogOfWar(long TerritoryId)
        {
			// A cell is out of fog when it is visible, stored in remarquableTerrs, or listed as
			// lost.
			if(visibleTerritories.ContainsKey(TerritoryId))
				return false;
			if(remarquableTerrs.ContainsKey(TerritoryId))
				return false;
			return ! lostTerrIds.ContainsKey(TerritoryId);
		}
		
		private void addDoughnutToVisibleTerritories (List<ITerritory> doughnut)
		{
			Loop.forEach(doughnut, delegate(ITerritory territory) { addToVisibleTerritories(territory); });
		}
		
		private void addToVisibleTerritories (ITerritory territory)
		{
			// Only fogged cells are added, which also keeps the same id from being added twice.
			if (IsInFogOfWar(territory.TerritoryId)) {
				visibleTerritories.Add(territory.TerritoryId, territory);
				_cleanTemplateTerritoryIfSame (territory as Territory);
			}
		}
		
		public List<ITerritory> VisibleTerritories
		{
			get
			{
				return Enumerable.Cast<ITerritory>(visibleTerritories.Values).ToList();
			}
		}

		private bool needsVisibilityDoughnut (Territory territory)
		{
			// Clean zones and owned buildings reveal a ring around them; other stored territories
			// reveal only themselves.
			if (territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED || territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
				return true;
			return false;
		}

		public void RefreshAllZones()
		{
			// Visibility first, then protection, which resets and recomputes IsProtected on the
			// stored territories.
			refreshVisibilityZone();
			refreshProtectionZone ();
		}
		
		private void refreshVisibilityZone ()
		{
			// Rebuilt from nothing each time, so cells that left every zone fall back into fog.
			visibleTerritories.Clear();
			
			// Before any location fix the player's own cell and its ring are not revealed.
			if (_locationProvider.HasBeenLocatedOnce)
			{
				Territory currentTerritory = GetTerritoryMutable(_locationProvider.LastKnownPosition.id);
				addToVisibleTerritories(currentTerritory);
				addDoughnutToVisibleTerritories(computeVisibilityDoughnut(currentTerritory));
			}
			
			Loop.forEach(remarquableTerrs, delegate(KeyValuePair<long, Territory> pair) {
				if (needsVisibilityDoughnut(pair.Value))
				{
					addDoughnutToVisibleTerritories (computeVisibilityDoughnut (pair.Value));
				}
				else
				{
					addToVisibleTerritories (pair.Value);
				}
			});
		}
		
		private void refreshProtectionZone ()
		{
			// Every stored territory loses protection first, so only activated buildings' zones
			// end up protected.
			foreach(KeyValuePair<long, Territory> pair in remarquableTerrs)
			{
				pair.Value.IsProtected = false;
			}
			
			int count = _aOwned.Count;
			for (int i = 0; i < count; i++)
			{
				if(_aOwned[i].IsActivated)
					computeProtectionZone(_aOwned[i]);
			}
			
			// Tells views that the shape of the owned and protected areas may have changed.
			DispatchEvent("EVT_MAP_REFRESH_TERRITORY_ISLANDS");
		}
		
		private void computeProtectionZone(BuildingOwned building)
		{
			if (building == null)
				return;
			if (building.Territory == null)
				return;
			if (!building.IsActivated)
				return;
			
			if (building.ProtectionZone != null) {
				building.ProtectionZone.Clear();
			}
			List<ITerritory> zone = new List<ITerritory>();
			// Rings 0 to ProtectionRadius are taken, and ring 0 is empty. Example: radius 2 gives
			// 6 + 12 = 18 ring cells plus the centre, 19 territories in all.
			int protectRadius = building.ActiveLevel == null ? 0 : building.ActiveLevel.ProtectionRadius;
			protectRadius += 1;
			if (!building.IsActivated)
				protectRadius = -1;
			
			// The building's territory must be in remarquableTerrs; the centre is marked protected
			// first.
			Territory center = remarquableTerrs[building.Territory.TerritoryId];
			center.IsProtected = true;
			
			for (int i = 0; i < protectRadius; i++)
			{
				// Ring cells are marked protected and added to remarquableTerrs as they are
				// walked.
				zone.AddRange(computeProtectionRing(center, i, true, false));
			}
			zone.Add(center);
			
			// The building keeps the zone list; _moveBuilding reads it back later.
			building.RefreshProtectionZone(zone);
		}
		
		private List<ITerritory> computeVisibilityDoughnut(Territory center)
		{
			// Rings 1 to SecuredZoneVisibilityRange around the centre, leaving IsProtected
			// untouched. Example: range 2 gives 18 cells.
			List<ITerritory> list = computeDoughnut(center, 1, SecuredZoneVisibilityRange, false, true);
			return list;
		}
		
		private List<ITerritory> computeDoughnut(Territory center, int minRadius, int maxRadius, bool setProtected = false, bool dontChangeProtected = false)
		{
			// Swapped bounds are reordered, and both bounds are included.
			if(maxRadius<minRadius)
			{
				int t = maxRadius;
				maxRadius = minRadius;
				minRadius = t;
			}
			
			List<ITerritory> res = new List<ITerritory>();
			for (int i = minRadius; i < maxRadius+1; i++)
			{
				res.AddRange(computeProtectionRing(center, i, setProtected, dontChangeProtected));
			}
			
			return res;
		}
		
		private List<ITerritory> computeProtectionRing(Territory center, int radius, bool setProtected = false, bool dontChangeProtected = false)
		{
			// Walks a hex ring: it starts `radius` steps to the south-west of the centre, then
			// takes `radius` steps in each of six directions (the enum value j), giving 6 × radius
			// cells and none for radius 0.
			List<ITerritory> ringAfterCenter = new List<ITerritory>();
			if (center == null)
				return ringAfterCenter;
			
			TileCoordQr coordOfCenter = center.TerritoryCoordMutable;
			CoordCube bottomLeft = coordOfCenter.cube;
			bottomLeft = MapCoordConvert.getNeighbourCubePointy(bottomLeft, HexagonNeighbourPointy.SOUTH_WEST, radius);
			for (int j = 0; j < 6; j++)
			{
				for (int i = 0; i < radius; i++)
				{
					LightWeightQr currentCoord = MapCoordConvert.cubeToOddr(bottomLeft);
					// Pooled lookups give each ring cell a stable object, unlike the shared
					// template.
					Territory currentTerritory = GetTerritoryMutable(currentCoord.id, true);
					
					// When dontChangeProtected is true (visibility) protection is left alone;
					// otherwise every cell gets setProtected.
					if (!dontChangeProtected)
						currentTerritory.IsProtected = setProtected;
					
					// Protected cells are promoted into remarquableTerrs and removed from the
					// pool, so protection survives pool eviction.
					if (!remarquableTerrs.ContainsKey(currentCoord.id) && setProtected)
					{
						remarquableTerrs.Add(currentCoord.id, currentTerritory);
						_cleanTemplateTerritoryIfSame (currentTerritory);
						
						if (scoutableTerrs.ContainsKey(currentCoord.id))
							scoutableTerrs.Remove(currentCoord.id);
					}
					
					ringAfterCenter.Add(currentTerritory);
					bottomLeft = MapCoordConvert.getNeighbourCubePointy(bottomLeft, (HexagonNeighbourPointy)j , 1);
				}
			}
			
			return ringAfterCenter;
		}
		
		private BuildingOwned _buildNewOwnedBuilding(int levelIndex, long terrId, bool viewed, long constructionStartTimestamp, int constructionDurationInSeconds, bool checkLevelLockStateIfNew, bool checkConstruction = true)
		{
			// Builds with current, next and previous levels; level 0 has no previous level, and a
			// next index past the database gives null.
			BuildingOwned owned = new BuildingOwned(_getBuildingLevel(levelIndex, checkLevelLockStateIfNew), _getBuildingLevel(levelIndex + 1, checkLevelLockStateIfNew), levelIndex == 0 ? null : _getBuildingLevel(levelIndex - 1, checkLevelLockStateIfNew), _frontDispatcher);
			owned.CurrentLevelConstructionStartTime = constructionStartTimestamp;
			// A duration of 0 is not stored, which lets _checkConstructionTimer fall back to the
			// level price's time.
			if (constructionDurationInSeconds > 0)
				owned.CurrentLevelConstructionDurationInSeconds = constructionDurationInSeconds;
			
			// Level-up, task and upgradable-type changes are routed to this model;
			// _disposeBuilding and _clearRam remove the same three listeners.
			owned.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", _onBuildingOwnedLevelUpFinished);
			owned.AddEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _checkCollectableTasks);
			owned.AddEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onBuildingChangedUpgradableType);
			
			_aIOwned.Add(owned);
			_aOwned.Add(owned);
			
			// OnGameInit passes false and checks the timer after attaching the territory, because
			// the finish handler needs the building's territory.
			if (checkConstruction)
				_checkConstructionTimer(owned);
			
			return owned;
		}
		
		private void _setOwnedCounts(BuildingOwned buildingJustEndedLevelUp)
		{
			int i;
			
			// Every owned and for-sale building gets the same owned count, which is the number of
			// owned buildings.
			int count = _aOwned == null ? 0 : _aOwned.Count;
			int inventoryCount = count;
			
			for (i = 0; i < count; i++)
			{
				_aOwned[i].CurrentOwnedCount = inventoryCount;
			}
			
			count = _aForSale == null ? 0 : _aForSale.Count;
			for (i = 0; i < count; i++)
			{
				_aForSale[i].CurrentOwnedCount = inventoryCount;
			}
		}
		
		private void _setOwnedAndMaxCounts()
		{
			// Without a vehicle level there is no maximum; counts wait until RVLevel is set.
			if (_rvLevel == null)
				return;
			
			int i;
			
			int count = _aOwned == null ? 0 : _aOwned.Count;
			int inventoryCount = count;
			Building building;
			
			// Every owned and for-sale building gets the vehicle level's building maximum along
			// with the owned count.
			int rvMax = _rvLevel.BuildingsMaxCount;
			for (i = 0; i < count; i++)
			{
				building = _aOwned[i];
				building.MaxOwnedCount = rvMax;
				building.CurrentOwnedCount = inventoryCount;
			}
			
			count = _aForSale == null ? 0 : _aForSale.Count;
			for (i = 0; i < count; i++)
			{
				building = _aForSale[i];
				building.MaxOwnedCount = rvMax;
				building.CurrentOwnedCount = inventoryCount;
			}
		}
		
		private void _disposeBuilding(Building building)
		{
			if (building == null)
				return;
			
			// The three listeners from _buildNewOwnedBuilding are removed before the building
			// leaves the lists and is disposed.
			building.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onBuildingChangedUpgradableType);
			building.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", _onBuildingOwnedLevelUpFinished);
			building.RemoveEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _checkCollectableTasks);
			
			_aForSale.Remove(building);
			_aIForSale.Remove(building);
			
			if (building is BuildingOwned) {
				_aOwned.Remove((BuildingOwned)building);
				_aIOwned.Remove((BuildingOwned)building);
			}
			
			building.Dispose();
		}
		
		private void _clearRam()
		{
			if (_aOwned == null)
				return;
			
			// Removed here and added back by OnGameInit, so rebuilds do not stack handlers.
			_locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, RefreshAllZones);
			
			// Clears the player lists and dispatches an empty list, then drops the list itself.
			RefreshGlobalPlayersList(null, null);
			playersOnMap = null;

			// For-sale buildings and levels are disposed; owned buildings only lose this model's
			// listeners and leave the lists.
			int count = _aForSale.Count;
			int i = 0;
			Building building;
			for (i = 0; i < count; i++)
			{
				building = _aForSale[i];
				building.Dispose();
			}
			
			count = _aLevels.Count;
			for (i = 0; i < count; i++)
			{
				BuildingLevel level = _aLevels[i];
				level.Dispose();
			}
			
			_aForSale.Clear();
			_aIForSale.Clear();
			_aLevels.Clear();
			_dLevels.Clear();
			
			count = _aOwned.Count;
			for (i = 0; i < count; i++)
			{
				building = _aOwned[i];
				building.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onBuildingChangedUpgradableType);
				building.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", _onBuildingOwnedLevelUpFinished);
				building.RemoveEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _checkCollectableTasks);
			}
			_aOwned.Clear();
			_aIOwned.Clear();
			
			// Selection is cleared before stored territories are disposed, so the deselection
			// event refers to a live object.
			SetSelectedTerritory(-1, TerritorySelectionType.NONE);
			
			// A new states factory is used so no state object from the previous build is shared
			// with the new one.
			_terrStatesFactory = new TerritoryStatesFactory();

			foreach (KeyValuePair<long, Territory> pair in remarquableTerrs)
			{
				pair.Value.RemoveAllListeners();
				pair.Value.Dispose();
			}
			remarquableTerrs.Clear();
			_dLoadingTerritories.Clear();
			_dVehicleComing.Clear();
			lostTerrs.Clear();
			lostTerrIds.Clear();
			ownedTerrs.Clear();
			// Reset to -1 so the first state change after the rebuild publishes the owned count.
			terrsCount = -1;

			foreach (KeyValuePair<long, Territory> pair in scoutableTerrs)
			{
				pair.Value.RemoveAllListeners();
				pair.Value.Dispose();
			}
			scoutableTerrs.Clear();
			
			if (territoryTemplate != null) {
				territoryTemplate.RemoveAllListeners();
				territoryTemplate.Dispose();
				territoryTemplate = null;
			}
			
			_tutoQr = null;
			_upgradingBuilding = null;
			_buildingForSale = null;
			// The next OnGameInit creates a new for-sale building from these null references.
			buildingForSaleTemplate = null;
		}
		
		//// INIT
		private void _checkReady()
		{
			if (IsReadyForGameInit)
				return;
			
			// Readiness needs the database, backup, wallet and linear tutorial all ready;
			// whichever reports last triggers the switch.
			if (!_dbProvider.IsReady || !_backupProvider.IsReady || !_walletProvider.IsReady || !_tutoLinear.IsReady)
				return;

			// Once ready, the readiness listeners are removed so later ready events do nothing.
			_tutoLinear.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_dbProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_setReadyForGameInit();
		}
		
		private BuildingLevel _getBuildingLevel(int levelIndex, bool checkLockStateIfNew)
		{
			BuildingLevel lvl = null;
			if (!_dLevels.TryGetValue(levelIndex, out lvl))
			{
				// Indexes at or beyond the database's level count give null; that is how "no next
				// level" is represented.
				if (_dbProvider.BuildingsLevelsCount <= levelIndex)
					return null;
				_dLevels.Add(levelIndex, lvl = new BuildingLevel(_dbProvider.GetBuildingLevelDataAtIndex(levelIndex)));
				
				// The lock check runs only when the level is first created and the caller asks for
				// it; _checkAllKnownLevelsLockState and _checkUnlockLevels recheck all levels
				// later.
				if (checkLockStateIfNew)
				{
					_checkLevelLockState(lvl);
				}
				_aLevels.Add(lvl);
			}
			return lvl;
		}
		
		private void _checkAllKnownLevelsLockState()
		{
			int count = _aLevels.Count;
			for (int i = 0; i < count; i++)
			{
				_checkLevelLockState(_aLevels[i]);
			}
		}
		
		private void _checkLevelLockState(BuildingLevel level)
		{
			// A level without a price or a level constraint is unlocked; with a constraint but no
			// vehicle level it is locked.
			if (level.LevelPrice == null || !level.LevelPrice.HasLevelConstraint)
			{
				level.IsLocked = false;
				return;
			}
			
			if (_rvLevel == null)
			{
				level.IsLocked = true;
				return;
			}
			// Locked while the vehicle level index is below the required index. Example: vehicle
			// level 2 and constraint 3 gives locked, and 3 and 3 gives unlocked.
			level.IsLocked = _rvLevel.LevelIndex < level.LevelPrice.LevelConstraint.Index;
		}
		
		/// <summary>
		/// Applies the same rule as _checkLevelLockState to every known level.
		/// </summary>
		private void _checkUnlockLevels()
		{
			int count = _aLevels.Count;
			for (int i = 0; i < count; i++)
			{
				BuildingLevel level = _aLevels[i];
				
				if (level.LevelPrice == null || !level.LevelPrice.HasLevelConstraint)
				{
					level.IsLocked = false;
				} else if (_rvLevel == null)
				{
					level.IsLocked = true;
				} else
				{
					level.IsLocked = _rvLevel.LevelIndex < level.LevelPrice.LevelConstraint.Index;
				}
			}
		}
		
		/// <summary>
		/// Forwards a building's upgradable-type change as a map event carrying its territory.
		/// </summary>
		private void _onBuildingChangedUpgradableType(IEventDispatcher target)
		{
			if (!(target is BuildingOwned))
				return;
			BuildingOwned owned = target as BuildingOwned;
			MapEvent evt = _getEvent();
			evt.Territory = owned.Territory;
			evt.TerritoryID = owned.Territory.TerritoryId;
			evt.BuildingOwned = owned;
			
			DispatchEvent("EVT_CHANGE_UPGRADABLE_TYPE", evt);
		}
		
		private void _onBuildingOwnedLevelUpFinished(IEventDispatcher target)
		{
			if (!(target is BuildingOwned))
				return;
			BuildingOwned owned = target as BuildingOwned;
			
			// When the finish comes while its own acceleration purchase is pending, the purchase
			// is cancelled so an upgrade with no time left is not charged.
			if (_purchased == owned && _purchaseType == MapPurchaseType.AccelerationBuilding)
			{
				//forced cancel, otherwise the state would be paid because of this upgrade time = 0
				_transactionProvider.CancelInGamePurchase(_purchased);
			}
			
			// End time in milliseconds: the countdown's end, or start + duration × 1000. Example:
			// start 1,000,000 and 60 seconds give 1,060,000.
			long finalTimestamp = owned.Countdown == null ? owned.CurrentLevelConstructionStartTime + Convert.ToInt64(owned.CurrentLevelConstructionDurationInSeconds * 1000) : DateUtils.GetTimestampUTC(owned.Countdown.GetEndDateTime());
			// Zeroed times make _checkConstructionTimer drop the countdown; _upgradingBuilding is
			// cleared by hand because that method only sets it.
			owned.CurrentLevelConstructionStartTime = 0;
			owned.CurrentLevelConstructionDurationInSeconds = 0;
			_checkConstructionTimer(owned);

			_upgradingBuilding = null;
			
			_setOwnedCounts(owned);
			
			MapEvent evt = _getEvent();
			evt.Territory = owned.Territory;
			evt.TerritoryID = owned.Territory.TerritoryId;
			evt.BuildingOwned = owned;
			DispatchEventToControllerAndFromHere("EVT_MAP_BUILDING_UPGRADE_FINISHED", evt);
			
			owned.DispatchEvent("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED");
			DispatchEvent("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED");
			
			
			#region Xp and Post xp Level-up
			_xpEvent.AddedXp = owned.XpGains;
			// The controller may raise the player's level synchronously during this dispatch.
			DispatchEventToController("EVT_CTR_ADD_LEVEL_XP", _xpEvent); //level-up may occur in response synchrone to this event dispatch
			#endregion Xp and Post xp Level-up
			

			// Skipped while rebuilding; RefreshAllZones at the end of OnGameInit covers it.
			if (_isBuilt)
				computeProtectionZone(owned);
			DispatchEvent("EVT_MAP_PROTECTION_ZONE_CHANGED");
			
			DispatchEventToController(_evtSetUserBackupChanged);
			
			// The finish toast is shown only for a timed level that was not accelerated; level 0
			// gets the construction message and higher levels the upgrade message with the level
			// name.
			if (!_isPurchasableAccelerated && owned.LevelPrice.TimeInSeconds > 0) {
				if (owned.LevelIndex == 0)
				{
					_toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_BUILDING_CONSTRUCTION_FINISHED";
					_toastEvent.DefaultLocalizedValue = "Building construction is finished.";
					_toastEvent.colorLabel = Color.white;
					DispatchEventToController("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
				}
				else
				{
					_toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_BUILDING_UPGRADE_FINISHED";
					_toastEvent.DefaultLocalizedValue = "Building upgrade to level {0} is finished.";
					_toastEvent.InjectedValues = new object[] { owned.LevelName };
					_toastEvent.colorLabel = Color.white;
					DispatchEventToController("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
				}
			}
			
			MapEvent e = _getEvent();
			e.BuildingOwned = owned;
			DispatchEventToController("EVT_MAP_CTRL_ON_BUILDING_LEVEL_CHANGED", e);
			
			
			// Production starts now after an acceleration, otherwise at the time the construction
			// actually ended.
			_dispatchBuildingProdEventToController(owned, _isPurchasableAccelerated ? _dates.SafeNowTimestampUTC : finalTimestamp);
			
			_isPurchasableAccelerated = false;
		}
		
		private void _onBuildingForSaleLockStateChanged(IEventDispatcher target)
		{
		}
		
		private void _checkConstructionTimer(BuildingOwned owned)
		{
			// A start time above 0 means a construction is recorded; only a missing countdown is
			// created or resolved here.
			bool wasUpgrading = owned.CurrentLevelConstructionStartTime > 0;
			if (wasUpgrading && owned.Countdown == null)
			{
				// The stored duration wins, and the level price's time is the fallback.
				int duration = owned.CurrentLevelConstructionDurationInSeconds > 0 ? owned.CurrentLevelConstructionDurationInSeconds : owned.LevelPrice.TimeInSeconds;
				// Finished when the level has no time constraint or now is past start + duration ×
				// 1000 ms. Example: start 1,000,000 and 30 seconds count as finished once now is
				// above 1,030,000.
				bool hasPassed = !owned.LevelPrice.HasTimeConstraint || _dates.SafeNowTimestampUTC > owned.CurrentLevelConstructionStartTime + (duration * 1000);
				
				if (hasPassed)
				{
					// This dispatch runs _onBuildingOwnedLevelUpFinished through the building's
					// listener, which zeroes the times and calls this method again.
					owned.DispatchEvent("EVT_MAP_BUILDING_UPGRADE_FINISHED");
				} else
				{
					Countdown countdown = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(owned.CurrentLevelConstructionStartTime), duration, false);
					owned.Countdown = countdown;
				}
			} else if (!wasUpgrading && owned.Countdown != null)
			{
				owned.Countdown = null;
			}
		
			// This only sets the upgrading building; clearing it is left to the finish and cancel
			// paths.
			if (owned.IsUpgrading)
				_upgradingBuilding = owned;
		}
		
		/// <summary>
		/// Every field is reset so no value from the previous dispatch leaks into the next one; the
		/// same object is returned each time.
		/// </summary>
		private MapEvent _getEvent()
		{
			__event.BuildingOwned = null;
			__event.Territory = null;
			__event.TerritoryID = -1;
			__event.PreviousTerritory = null;
			__event.PreviousTerritoryID = -1;
			__event.PurchaseListener = null;
			__event.TerritorySelectionType = TerritorySelectionType.NONE;
			__event.PreviousTerritorySelectionType = TerritorySelectionType.NONE;
			__event.Player = null;
			__event.PlayerId = null;
			__event.PreviousPlayer = null;
			__event.PreviousPlayerId = null;
			return __event;
		}
		
		/// <summary>
		/// Reset before each use, so ToBeAccelerated is null unless a listener fills it during the
		/// dispatch.
		/// </summary>
		private ShopAccelerateEvent _getShopAccelerateEvent()
		{
			__eventShopAccelerate.AccelerationPurchaseListener = null;
			__eventShopAccelerate.InitialPurchasable = null;
			__eventShopAccelerate.InitialPurchaseListener = null;
			__eventShopAccelerate.ToBeAccelerated = null;
			return __eventShopAccelerate;
		}
		
		private BuildingProdEvent _getBuildingProdEvent()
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
		
		private BuildingActionPurchaseEvent _getBuildingActionPurchaseEvent()
		{
			__buildingActionPurchaseEvent.InGamePurchasable = null;
			__buildingActionPurchaseEvent.InGamePurchaseListener = null;
			__buildingActionPurchaseEvent.PurchaseType = MapPurchaseType.None;
			__buildingActionPurchaseEvent.TerritoryId = -1;
			__buildingActionPurchaseEvent.TerritoryIdTarget = -1;
			return __buildingActionPurchaseEvent;
		}
		
		private TroopEventToController _getTroopEventToController()
		{
			__troopEventToController.Army = null;
			__troopEventToController.Fight = null;
			__troopEventToController.Listener = null;
			__troopEventToController.ShouldCallServer = TroopEventToController.CallServer.UNDEFINED;
			__troopEventToController.Troop = null;
			
			__troopEventToController.SectorId = -1;
			__troopEventToController.aboveFactionSoldiersCount = -1;
			__troopEventToController.aboveFactionTag = null;
			__troopEventToController.ArmyOld = null;
			__troopEventToController.underFactionSoldiersCount = -1;
			__troopEventToController.underFactionTag = null;
			
			return __troopEventToController;
		}
		
		
		private void _dispatchBuildingProdEventToController(BuildingOwned building, long prodStartTimestamp = 0, List<UserDataTerritoryProduction> prodStatus = null)
		{
			Territory terr = building.Territory as Territory;
			
			BuildingProdEvent evt = _getBuildingProdEvent();
			
			evt.TerritoryId = terr.TerritoryId;
			// Production data comes from the caller (the backup) or else from the territory.
			evt.ProdStatus = prodStatus == null ? terr.____prodStatus : prodStatus;
			evt.LevelIndex = building.LevelIndex;
			evt.Army = terr.Army as TroopArmy;
			evt.StartTimestamp = prodStartTimestamp;
			
			// While a level is still being built the previous level produces, so the index is
			// lowered by one.
			bool wasJustConstructing = building.CurrentLevelConstructionStartTime > 0;
			if (wasJustConstructing)//templevel adjustment
				evt.LevelIndex--;
		
			// Example: a building constructing level 0 gives -1, and no production is declared.
			if (evt.LevelIndex >= 0)
				DispatchEventToController("EVT_BUILDING_CTRL_INIT_PROD_ADD_BUILDING_SPECS", evt);
		}

		private void _releaseTerritory(Territory old)
		{
		}

		private bool _isTerritoryInArea(int testQ, int testR, int topLeftQ, int topLeftR, int bottomRightQ, int bottomRightR)
		{ 
			// Inclusive box test on both axes: q must lie between topLeftQ and bottomRightQ, and r
			// between topLeftR and bottomRightR. Example: (5, 3) is inside the box from (4, 2) to
			// (6, 3).
			bool isBottomOfTopLeft = testQ >= topLeftQ;
			
			bool isAboveBottomRight = testR <= bottomRightR;
			bool isFartherLeftThanTopLeft = testR >= topLeftR;
			
			return isBottomOfTopLeft && testQ <= bottomRightQ && isFartherLeftThanTopLeft && isAboveBottomRight;
		}

		private bool _isVehicleCurrentlyTraveling(VehicleOwned vehicle)
		{
			if (vehicle == null)
				return false;
			
			// A vehicle travels only while its travel countdown exists and has not ended.
			return vehicle.TravelCountdown != null && !vehicle.TravelCountdown.IsEnded();
		}
		private MutableVehicleComing _getVehicleComing(VehicleOwned vehicle)
		{
			MutableVehicleComing compare;

			// Returns the existing entry for a vehicle, so repeated calls share one object and one
			// dictionary key.
			if (_dVehicleComing.TryGetValue(vehicle, out compare))
			{
				return compare;
			}
			
			// Create MutableVehicleComing and store it to avoid running erroneously the <<new>> code several times
			compare = new MutableVehicleComing(vehicle);
			_dVehicleComing.Add(vehicle, compare);

			return compare;
		}
		
		/// <summary>
		/// Picks the first free scout vehicle. If none is free, it picks the first committed
		/// vehicle that is not travelling, and if all are travelling it picks the first vehicle.
		/// Callers then tell a free vehicle from a busy one through _dVehicleComing.
		/// </summary>
		private VehicleOwned _getMostAvailableScoutVehicle()
		{
			if (_scoutVehicles == null || _scoutVehicles.Count < 1)
				return null;
			
			VehicleOwned retVOwned = _scoutVehicles[0];
			
			if (!_dVehicleComing.ContainsKey(retVOwned))
				return retVOwned;
			
			int count = _scoutVehicles.Count;
			
			if (count < 2)
				return retVOwned;
			
			for (int i = 1; i < count; i++)
			{
				VehicleOwned finalVOwned = _scoutVehicles[i];
				if (!_dVehicleComing.ContainsKey(finalVOwned))
					return finalVOwned;
				
				// Once the candidate is a stopped vehicle it is kept, while the scan still looks
				// for a free one. Example: [A travelling, B stopped, C free] returns C, and [A
				// travelling, B stopped] returns B.
				if (!_isVehicleCurrentlyTraveling(retVOwned))
					continue;
				
				if (!_isVehicleCurrentlyTraveling(finalVOwned))
					retVOwned = finalVOwned;
			}
			
			return retVOwned;
		}
		
		/// <summary>
		/// Same choice as for scouts, over the transport vehicles.
		/// </summary>
		private VehicleOwned _getMostAvailableTransportVehicle()
		{
			if (_transportVehicles == null || _transportVehicles.Count < 1)
				return null;
			
			VehicleOwned retVOwned = _transportVehicles[0];
			
			if (!_dVehicleComing.ContainsKey(retVOwned))
				return retVOwned;
			
			int count = _transportVehicles.Count;
			
			if (count < 2)
				return retVOwned;
			
			for (int i = 1; i < count; i++)
			{
				VehicleOwned finalVOwned = _transportVehicles[i];
				if (!_dVehicleComing.ContainsKey(finalVOwned))
					return finalVOwned;
				
				if (!_isVehicleCurrentlyTraveling(retVOwned))
					continue;
				
				if (!_isVehicleCurrentlyTraveling(finalVOwned))
					retVOwned = finalVOwned;
			}
			
			return retVOwned;
		}
		
		private void _releaseScoutVehicles()
		{
			if (_scoutVehicles == null)
				return;
			int i, count = _scoutVehicles.Count;
			if (count < 1)
				return;
			
			VehicleOwned vehicle;
			for (i = 0; i < count; i++)
			{
				vehicle = _scoutVehicles[i];
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", _onScoutTravel);
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onScoutTravel);
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", _onScoutTravel);
			}
			
			// Clears the list object itself; the setter stores the new list after this.
			_scoutVehicles.Clear();
		}
		
		private void _releaseTransportVehicles()
		{
			if (_transportVehicles == null)
				return;
			int i, count = _transportVehicles.Count;
			if (count < 1)
				return;
			
			VehicleOwned vehicle;
			for (i = 0; i < count; i++)
			{
				vehicle = _transportVehicles[i];
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_STARTED", _onTransportTravel);
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onTransportTravel);
				vehicle.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_CANCELLED", _onTransportTravel);
			}
			
			_transportVehicles.Clear();
		}
		
		private void _onScoutTravel(string eventType, IEventDispatcher target)
		{
			// Travel start events are ignored; the target territory is found through the vehicle's
			// entry in _dVehicleComing.
			if (eventType == "EVT_HQ_VEHICLE_TRAVEL_FINISHED" || eventType == "EVT_HQ_VEHICLE_TRAVEL_CANCELLED")
			{
				MutableVehicleComing compare = _dVehicleComing[target as VehicleOwned];
				Transaction priceRefund = compare.TravelPrice;
				Territory otherTerr = GetTerritoryMutable(compare.CoordTo.id);
				
				// Finished turns the target into LOADING awaiting the scout result. Cancelled
				// reverts it to scoutable, or to scoutable-lost if it was a lost zone.
				TerritoryState state = eventType == "EVT_HQ_VEHICLE_TRAVEL_FINISHED" ?
					_terrStatesFactory.GetStateLoading(TerritoryStateType.SCOUTED, compare) :
						otherTerr.State.WasALostZone ? _terrStatesFactory.StateScoutableLost : _terrStatesFactory.StateScoutable;
				
				_setTerritoryState(otherTerr, state);
				
				MapEvent evt = _getEvent();
				evt.Territory = otherTerr;
				evt.TerritoryID = otherTerr.TerritoryId;
				DispatchEvent("EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED", evt);
				
				// A territory shown as vehicle info is reselected as territory info once the
				// vehicle is gone.
				if (_selectedTerritory != null && _selectedTerritory.TerritoryId == otherTerr.TerritoryId && _selectedTerritorySelectionType == TerritorySelectionType.VEHICLE)
				{
					evt.TerritorySelectionType = TerritorySelectionType.TERRITORY;
					DispatchEventToController("EVT_MAP_CTRL_SELECT_TERRITORY", evt);
				}

				if (eventType == "EVT_HQ_VEHICLE_TRAVEL_FINISHED")
				{
					#region magic
					
					// On arrival the vehicle stays committed, and the server is asked for the
					// scout result.
					_loadTerritory(otherTerr);
					
					#endregion magic
				}
				else
				{
					_dVehicleComing.Remove(compare.MutableVehicle);
					// On cancel the vehicle is freed and part of the paid price is refunded.
					// Example: price 200 and coefficient 0.25 give a transaction of -50.
					Transaction priceToRefund = priceRefund.Multiply(-1.0f * CancelScoutRefundCoeff);
					if (!priceToRefund.IsZero())
						_transactionProvider.ExecuteTransactionAndGetRemainder(priceToRefund, true, false);
				}
				
				RefreshAllZones();
				
				DispatchEventToController(_evtSetUserBackupChanged);
			}
		}
		
		private void _onTransportTravel(string eventType, IEventDispatcher target)
		{
			if (eventType == "EVT_HQ_VEHICLE_TRAVEL_FINISHED" || eventType == "EVT_HQ_VEHICLE_TRAVEL_CANCELLED")
			{
				MutableVehicleComing compare = _dVehicleComing[target as VehicleOwned];
				Transaction priceRefund = compare.TravelPrice;
				Territory otherTerr = GetTerritoryMutable(compare.CoordTo.id);

				// Finished turns the hostile zone into troops-arrived, keeping its state data.
				// Cancelled returns it to a hostile zone with the same enemy and difficulty.
				TerritoryState state = eventType == "EVT_HQ_VEHICLE_TRAVEL_FINISHED" ?
					_terrStatesFactory.GetStateHostileZoneTroopsArrived(otherTerr.State) :
					_terrStatesFactory.GetStateHostileZone(otherTerr.Enemy as Enemy, otherTerr.Difficulty);
				
				_setTerritoryState(otherTerr, state);
				
				MapEvent evt = _getEvent();
				evt.Territory = otherTerr;
				evt.TerritoryID = otherTerr.TerritoryId;
				DispatchEvent("EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED", evt);

				// Compared by reference here, while the scout handler compares ids.
				if (_selectedTerritory == otherTerr && _selectedTerritorySelectionType == TerritorySelectionType.VEHICLE)
				{
					evt.TerritorySelectionType = TerritorySelectionType.TERRITORY;
					DispatchEventToController("EVT_MAP_CTRL_SELECT_TERRITORY", evt);
				}

				// Only a cancellation frees the transport vehicle and refunds; after arrival the
				// vehicle stays committed until the fight result comes back.
				if (eventType == "EVT_HQ_VEHICLE_TRAVEL_CANCELLED")
				{
					_dVehicleComing.Remove(compare.MutableVehicle);
					Transaction priceToRefund = priceRefund.Multiply(-1.0f * CancelTroopsTransportRefundCoeff);
					if (!priceToRefund.IsZero())
						_transactionProvider.ExecuteTransactionAndGetRemainder(priceToRefund, true, false);
				}
				
				RefreshAllZones();
				
				DispatchEventToController(_evtSetUserBackupChanged);
			}
		}

		private bool _loadTerritory(Territory terr)
		{
			// Only territories in the loading dictionary are requested.
			if (terr == null || !_dLoadingTerritories.ContainsKey(terr.TerritoryId)) {
				return false;
			}

			if (terr.NextStateType == TerritoryStateType.SCOUTED) {
				// The request sends distance to the nearest owned building, whether a boss is
				// current, owned-zone counts per attack ring, the server-check flag and the
				// previous pending call. The new call replaces the pending one.
				_caiGetTerritoryData = _callsMaker.AddCallAction(
					CallActionsUtility.Instance.BuildGetScoutedTerritoryResult(
						terr.TerritoryId, 
						_getDistanceToNearestBuildingOwned(terr.TerritoryCoord), 
						_bossManager.CurrentBossData != null,
						getOwnedTerritoriesInAttackRange(terr),
						terr.ServerShouldCheckState,
						_caiGetTerritoryData), 
					this);
				// After the first request the flag is true, and it is stored with the state, so a
				// restored loading entry passes true on its next request.
				terr.State.ServerShouldCheckState = true;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns cumulative counts of clean or owned territories within each ring 1 to
		/// maximumEnemyAttackRange. Example: 2 in ring 1 and 1 in ring 2 give [2, 3].
		/// </summary>
		private List<int> getOwnedTerritoriesInAttackRange(Territory terr)
		{
			List<int> l = new List<int>();
			int ranges = maximumEnemyAttackRange;
			int counter = 0;
			for (int i = 1; i <= ranges; i++)
			{
				TileCoordQr coordOfCenter = terr.TerritoryCoordMutable;
				CoordCube bottomLeft = coordOfCenter.cube;
				counter = 0;
				bottomLeft = MapCoordConvert.getNeighbourCubePointy(bottomLeft, HexagonNeighbourPointy.SOUTH_WEST, i);
				for (int j = 0; j < 6; j++)
				{
					for (int z = 0; z < i; z++)
					{
						LightWeightQr currentCoord = MapCoordConvert.cubeToOddr(bottomLeft);
						// A non-pooled lookup is enough here since only the state is read and the
						// object is not kept.
						Territory currentTerritory = GetTerritoryMutable(currentCoord.id);
						if (currentTerritory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED || currentTerritory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
							counter++;
						bottomLeft = MapCoordConvert.getNeighbourCubePointy(bottomLeft, (HexagonNeighbourPointy)j, 1);
					}
				}
				if (i > 1)
					counter += l[i - 2];
				l.Add(counter);
			}
			return l;
		}
		
		private void _checkTerritoriesToLoad()
		{
			// Nothing is sent while a request is pending; the result handler or the retry
			// coroutine clears it first.
			if (_caiGetTerritoryData != null)
				return;

			if (_dLoadingTerritories == null)
				return;
			
			// Each loading territory is requested in turn, with each call passing the previous one
			// to the builder.
			foreach (KeyValuePair<long, Territory> pair in _dLoadingTerritories) {
				_loadTerritory(pair.Value);
			}
		}

		private int _getDistanceToNearestBuildingOwned(ITileCoordQr fromCoord)
		{
			// No owned building gives 0.
			if (fromCoord == null || _aOwned == null || _aOwned.Count < 1)
				return 0;

			TileCoordQr from = (TileCoordQr) fromCoord;
			int res = int.MaxValue;
			foreach (BuildingOwned owned in _aOwned) {
				// Takes the smallest hex distance from the given cell to any owned building's
				// cell.
				res = System.Math.Min(res, MapCoordConvert.qrDistance(from, owned.Territory.TerritoryCoord as TileCoordQr));
			}
			
			return res;
		}
		
		private IEnumerator _waitAndTryLoadTerritories()
		{
			// Waits the configured delay (5 or 15 seconds), then restores the 5-second default for
			// the next failure.
			yield return new WaitForSeconds(loadTerritoriesWaitTime);
			loadTerritoriesWaitTime = 5f;
			if (waitAndLoadTerritoriesId != null) {
				_coroutiner.UnstackCoroutine(waitAndLoadTerritoriesId);
				waitAndLoadTerritoriesId = null;
			}
			// Clears the pending call so _checkTerritoriesToLoad can ask again for every loading
			// territory.
			_caiGetTerritoryData = null;
			_checkTerritoriesToLoad();
		}
		
		////
		public void OnCallActionError(CallsDto.CallActionOut result)
		{
			// Answers arriving after Dispose are dropped.
			if (_disposed) {
				return;
			}

			if (result.action_type == CallsDto.ActionType.GET_SCOUTED_TERRITORY_RESULT)
			{
				List<Territory> dListTerritories = new List<Territory>();
				
				// Reads the territories named in the failed request from the still-pending call
				// object.
				if (_caiGetTerritoryData != null && _caiGetTerritoryData.get_scouted_territory_result != null && _caiGetTerritoryData.get_scouted_territory_result.scouted_territories != null)
				{
					int count = _caiGetTerritoryData.get_scouted_territory_result.scouted_territories.Count;
					for (int i = 0; i < count; i++)
					{
						long scoutId = _caiGetTerritoryData.get_scouted_territory_result.scouted_territories[i].territory_id;
						Territory scouteddTerr = GetTerritoryMutable(scoutId);
						if (scouteddTerr != null)
							dListTerritories.Add(scouteddTerr);
					}
				}
				
				int tempCount = dListTerritories.Count;
				for (int i = 0; i < tempCount; i++)
				{
					// Only when more than one territory is loading, each named territory still in
					// the dictionary is removed and added again under the same id.
					if (_dLoadingTerritories.Count > 1 && _dLoadingTerritories.Remove(dListTerritories[i].TerritoryId))
					{
						_dLoadingTerritories.Add(dListTerritories[i].TerritoryId, dListTerritories[i]);
						_cleanTemplateTerritoryIfSame (dListTerritories[i]);
					}
				}

				// Only one retry is scheduled at a time. The pending call stays set until it runs,
				// so no new scout request goes out before then.
				if (waitAndLoadTerritoriesId == null)
				{
					// The error that ErrorsUtils.GetError returns for that code waits 15 seconds;
					// every other error waits 5.
					if (result.error == ErrorsUtils.GetError(666))
					{
						loadTerritoriesWaitTime = 15f;
					}
					else
					{
						loadTerritoriesWaitTime = 5f;
					}
					
					waitAndLoadTerritoriesId = _coroutiner.StackCoroutine(_waitAndTryLoadTerritories(), CoroutineChannel.DEFAULT);
				}
			}
			else if (result.action_type == CallsDto.ActionType.ATTACK_HOSTILE_TERRITORY && _caiLaunchFight != null)
			{
				_caiLaunchFight = null;
				ILaunchFightListener listener = _launchFightListener;
				_launchFightListener = null;
				
				if (listener != null)
					listener.OnLaunchFightResult(null, LaunchFightResult.ERROR_CANT_REACH_SERVER);
			}
		}
		
		public void OnCallActionResult(CallsDto.CallActionOut result)
		{
			if (_disposed) {
				return;
			}

			if (result.action_type == CallsDto.ActionType.GET_SCOUTED_TERRITORY_RESULT)
			{
				// An answer with no results is treated as an error with code -1, which schedules a
				// retry.
				if (result.get_scouted_territory_result == null || result.get_scouted_territory_result.scouted_territories_results == null || result.get_scouted_territory_result.scouted_territories_results.Count == 0)
				{
					result.error = new CallsDto.CallError();
					result.error.code = -1;
					OnCallActionError(result);
					return;
				}
				// Cleared before applying results, so loads started from listeners are not
				// blocked.
				_caiGetTerritoryData = null;
				int count = result.get_scouted_territory_result.scouted_territories_results.Count;
				
				CallsDto.ScoutedTerritoryResult dTri = null;
				Territory scouteddTerr = null;
                Enemy enemy = null;
				
				for (int i = 0; i < count; i++)
				{
					dTri = result.get_scouted_territory_result.scouted_territories_results[i];
					long scoutId = dTri.territory_id;
					
					scouteddTerr = GetTerritoryMutable(scoutId);
					
					// An unknown territory stops the loop and goes to the error path; results
					// already applied stay applied.
					if (scouteddTerr == null)
					{
						result.error = new CallsDto.CallError();
						result.error.code = -1;
						OnCallActionError(result);
						return;
					}
					
					_dLoadingTerritories.Remove(scouteddTerr.TerritoryId);

					// Logs when a boss enemy arrives with a boss index outside the accepted
					// values; the territory is still applied.
					if (dTri.enemy != null && dTri.enemy.type == CallsDto.EnemyType.ZOMBIE_BOSS && dTri.enemy.boss_index != 0 && dTri.enemy.boss_index != 1 && dTri.enemy.boss_index != 3 && dTri.enemy.boss_index != 5 && dTri.enemy.boss_index != 7 && dTri.enemy.boss_index != 9)
					{
						UnityEngine.Debug.LogError("BOSS INDEX NOT FOUND: " + dTri.enemy.boss_index);
					}
					
                    enemy = Enemy.FromDto(dTri.enemy);
					
					// The territory becomes SCOUTED, with the hostile state it will turn into, the
					// earnings, the difficulty and the influence points.
					_setTerritoryState(scouteddTerr, _terrStatesFactory.GetStateScouted(scouteddTerr.VehicleComing as MutableVehicleComing, _terrStatesFactory.GetStateHostileZone(enemy, dTri.difficulty), Transaction.FromDto(dTri.earnings), dTri.difficulty, dTri.influence_points));
                    
					enemy.Init(_dates, _countdownProvider, _frontDispatcher, _troopLogicProvider, _zombieNestAttacks, scouteddTerr.TerritoryId, _bossManager, this, _evtSetUserBackupChanged, fromScouting: true);
				}

				DispatchEventToController(_evtSetUserBackupChanged);
			}
			else if (result.action_type == CallsDto.ActionType.ATTACK_HOSTILE_TERRITORY && _caiLaunchFight != null)
			{
				// The territory id is checked at top level and again inside the fight result. A
				// mismatch or a missing fight result goes to the error path while the call is
				// still pending, so the listener gets ERROR_CANT_REACH_SERVER.
				long idterrCheck = result.attack_hostile_territory.territory_id;
				if (idterrCheck != _caiLaunchFight.attack_hostile_territory.territory_id)
				{
					UnityEngine.Debug.LogError("WHAT?! Server dev team!! The answered territory id is not the one I sent!");
					result.error = new CallsDto.CallError();
					result.error.code = -1;
					OnCallActionError(result);
					return;
				}
				
				if (result.attack_hostile_territory.fight_result == null)
				{
					UnityEngine.Debug.LogError("WHAT?! Server dev team!! No fight result!");
					result.error = new CallsDto.CallError();
					result.error.code = -1;
					OnCallActionError(result);
					return;
				}
				
				idterrCheck = result.attack_hostile_territory.fight_result.territory_id;
				
				if (idterrCheck != _caiLaunchFight.attack_hostile_territory.territory_id)
				{
					UnityEngine.Debug.LogError("WHAT?! Server dev team!! The answered territory id inside the fight is not the one I sent!");
					result.error = new CallsDto.CallError();
					result.error.code = -1;
					OnCallActionError(result);
					return;
				}
				
				Territory terr = null;
				terr = GetTerritoryMutable(idterrCheck);
				
				if (terr == null)
				{
					result.error = new CallsDto.CallError();
					result.error.code = -1;
					OnCallActionError(result);
					return;
				}
				
				// The transport vehicle is freed as soon as a valid fight result arrives.
				if (_dVehicleComing != null)
					_dVehicleComing.Remove(terr.State.MutableVehicleComing.MutableVehicle);
				
				_caiLaunchFight = null;
				Enemy terrEnemy = terr.State.Enemy as Enemy;
				
				if (!result.attack_hostile_territory.fight_result.opponent_wins && result.attack_hostile_territory.influence_points <= 0 && terrEnemy.EnemyType != EnemyType.ZOMBIE_NEST)
				{
					UnityEngine.Debug.LogError("WHAT?! Server dev team!! You didnt send any IP for this territory! Temporarily, we set the IP earned to " + result.attack_hostile_territory.influence_points);
				}
				
				FightLogic theFight = new FightLogic(FightResult.FromDto(result.attack_hostile_territory.fight_result));
				// The enemy keeps the life points it had at the end of the fight.
				terrEnemy.CurrentPVCount = theFight.OpponentLifePointsEnd;
				
				int oldRange = terrEnemy.CurrentAttackRange;
				// Enemy data from the server wins: new range and army, and a nest whose range
				// changed takes its new army's total defense as full life points.
				if (result.attack_hostile_territory.enemy != null)
				{
					if (result.attack_hostile_territory.enemy.attack_range != terrEnemy.CurrentAttackRange)
						terrEnemy.CurrentAttackRange = result.attack_hostile_territory.enemy.attack_range;

					if (result.attack_hostile_territory.enemy.army != null)
					{
						terrEnemy.TroopArmy = TroopArmy.FromDto(result.attack_hostile_territory.enemy.army, _troopLogicProvider);
					}

					if (terrEnemy.EnemyType == EnemyType.ZOMBIE_NEST && terrEnemy.CurrentAttackRange != oldRange) {
						terrEnemy.InitialPVCount = terrEnemy.Army.TotalAbilities.Defense;
					}
				}
				else if (theFight.OpponentWins)
				{
					if (terrEnemy != null)
					{
						IEnumerator<IFighterState> bach = theFight.OpponentEnd;
						if (bach != null)
						{
							List<TroopUnit> troupes = new List<TroopUnit>();
							
							while (bach.MoveNext())
							{
								FighterState current = bach.Current as FighterState;
								TroopUnit tu = current.ToUnitMutable(_troopLogicProvider);
								if (tu != null)
									troupes.Add(tu);
							}

							terrEnemy.TroopArmy = new TroopArmy(troupes);
							DispatchEventToController(_evtSetUserBackupChanged);
						}
					}
				}
				else
				{
					// A victory kills a nest (range 0) or records a defeated boss, and counts one
					// more victory.
					if (terrEnemy.EnemyType == EnemyType.ZOMBIE_NEST) {
						terrEnemy.CurrentAttackRange = 0;
					}
					else if (terrEnemy.EnemyType == EnemyType.ZOMBIE_BOSS)
					{
						_bossManager.AddDefeatedBossIndex(terrEnemy.ZombieBossIndex);
					}
					
					fightVictoriesCount ++;
				}

				// Completes the linear tutorial step when its current step is attacking a hostile
				// territory.
				if (!_tutoLinear.LinearIsComplete && _tutoLinear.LinearCurrentStep.Type == CallsDto.TutorialsLinearStepType.ATTACK_HOSTILE_TERRITORY)
				{
					TutorialEvent tEvt = new TutorialEvent();
					tEvt.TutorialId = TutorialId.TUT_LINEAR_MAIN;
					tEvt.LinearStepType = _tutoLinear.LinearCurrentStep.Type;
                    DispatchEventToController("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", tEvt);
				}

				// The territory shows the fight, its earnings and influence points until
				// CollectFight applies them.
				_setTerritoryState(terr, _terrStatesFactory.GetStateHostileZoneAttackResults(terr.State, theFight, Transaction.FromDto(result.attack_hostile_territory.earnings), result.attack_hostile_territory.influence_points));
				DispatchEventToController(_evtSetUserBackupChanged);

				TroopEventToController tec = _getTroopEventToController();
				tec.Fight = terr.FightingResults == null ? null : (FightLogic)terr.FightingResults;
				DispatchEventToController("EVT_TROOP_CTR_SET_ARMY_ON_VEHICLE", tec);

				// The listener is dropped before being told, so a new fight can start from inside
				// its callback.
				ILaunchFightListener listener = _launchFightListener;
				_launchFightListener = null;
				
				if (listener != null)
					listener.OnLaunchFightResult(terr.FightingResults, LaunchFightResult.SUCCESS);
			}
		}
		#region PurchaseManager
		private void _sendPurchaseResult(IPurchaseListener listener, IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// A null listener means nobody waits for the result.
			if (listener == null)
				return;
			listener.OnPurchaseResult(purchased, state, needsToBeAccelerated);
		}
		#endregion PurchaseManager
		
		#region Result
		private CollectResult _getCollectResult(CollectResultType type, int collectedAmount = 0)
		{
			// The previous result is disposed on each call, so a returned CollectResult is only
			// valid until the next collect.
			if(_collectResult != null)
			{
				_collectResult.Dispose();
			}
			return _collectResult = CollectResult.Create(type, collectedAmount);
		}
		#endregion Result

		
		#region i2DTut
		private void _checkLinearTuto()
		{
			// Removed first and added back at the end, so exactly one subscription exists
			// whichever path runs.
			_tutoLinear.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
			
			// Once the linear tutorial is complete the target is cleared and step changes are no
			// longer watched.
			if (_tutoLinear.LinearIsComplete) {
				_tutoQr = null;
				return;
			}
			
			// The target is computed once and kept across step changes.
			if (_tutoQr == null)
				initTutoQry();
			
			
			_tutoLinear.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
		}
		private void initTutoQry()
		{
			if(_tutoLinear.LinearIsComplete)
			{
				_tutoQr = null;
				return;
			}
			
			// Without a known position the target stays null until a later step change.
			if (_locationProvider.LastKnownPosition == null)
				return;
			
			// The tutorial target is the cell one column over (q + 1) from the last known
			// position.
			_tutoQr = new TileCoordQr(_locationProvider.LastKnownPosition.q + 1, _locationProvider.LastKnownPosition.r);
		}
		#endregion i2DTut
		
		#region Dispose
		public override void Dispose()
		{
			// Nothing was hooked up when InitGameActor never ran.
			if (_isInit)
			{
				_dbProvider.RemoveEventListener("EVT_CHANGE", _onDbChanged);
				_dbProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				
				_backupProvider.RemoveEventListener("EVT_CHANGE", _onBackupChanged);
				_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				
				_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				
				if (_tutoLinear != null)
				{
					_tutoLinear.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
					_tutoLinear = null;
				}
				
				// Clearing runs while the location provider is still set, because _clearRam
				// unhooks a location listener.
				_clearRam();
				
				if (_locationProvider != null)
				{
					_locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_TERRITORY, _invalidateAllTerritories);
					_locationProvider = null;
				}
				
				_releaseScoutVehicles();
				_releaseTransportVehicles();
				// Leaves the app life-cycle notifications before the base dispose.
				lifeCycleProvider.UnregisterLifeCycleAware(this);
				
				if (_locationProvider != null)
				{
					_locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_TERRITORY, _invalidateAllTerritories);
					_locationProvider = null;
				}
			}
			
			
            base.Dispose();
		}
		#endregion Dispose
        
        public int DidBecomActiveCycleRank
        {
            get { return 999999; }
        }
        
        public void OnAppDidBecomeActive()
        {
            
        }
        
        public int WillResignActiveCycleRank
        {
            get { return 500; }
        }
        
        public void OnAppWillResignActive()
        {
        	// When the app goes to the background, a fight result that is on display is collected.
        	CollectCachedTerritory();
        }
	}
}
