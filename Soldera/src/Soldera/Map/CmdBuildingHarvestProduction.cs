/*
 * Moves building production into collector vehicles and rebuilds each building's production
 * periods from spec events. The two init events queue troop level specs and building army specs
 * and set _shouldFinilizeInit. The next harvest first runs _finalizeInit, which merges each
 * territory's specs with the timed troop specs in start-time order and adds a production period
 * for each step. _harvest then adds what each owned building produced to the vehicle for that
 * currency, capped at the vehicle's maximum stock. The first harvest also starts a one-second
 * countdown whose ticks harvest again.
 */
namespace SOLDERA.Map {
    using System.Collections.Generic;
    using System.Linq;
    using SOLDERA.Timer;
    using Com.NordeVo.Core.Controller;
    using Com.NordeVo.Core.Event;
    using Troops;
    using UnityEngine;
    using global::HQ;
    using Shop;

    using Timestamp = System.Int64;

    using Date = System.DateTime;

    public class CmdBuildingHarvestProduction : BasicController {
        private IMapLogicManager    _mapManager;
        private IDateManager        _dateManager;
        private ICountdownProvider  _countdownManager;
        private Countdown           _countdown;
        private IBuildingsDataProvider _buildingsDataManager;
        private ITroopLogicManager  _troopsManager;
        private IHQManager          _hqManager;

        /// <summary>
        /// Set by either init event and cleared at the end of _finalizeInit, so specs that arrive
        /// later are merged on the next harvest.
        /// </summary>
        private bool _shouldFinilizeInit = false;
        /// <summary>
        /// Troop levels without a start time, used as the starting point when timed troop changes
        /// are replayed. Each type holds one level, and later events overwrite it.
        /// </summary>
        private Dictionary<TroopType, int> _troopsLevels = new Dictionary<TroopType, int>();

        private List<Specs> _troopSpecs = new List<Specs>();
        /// <summary>
        /// Building specs keyed by territory id. A territory collects one spec per event.
        /// </summary>
        private Dictionary<long, List<Specs>> _buildingSpecs = new Dictionary<long, List<Specs>>();

        public CmdBuildingHarvestProduction(
            IMapLogicManager     mapManager, 
            IDateManager         dateManager,
            ICountdownProvider   countdownManager,
            IBuildingsDataProvider buildingsDataManager,
            ITroopLogicManager   troopsManager,
            IHQManager           hqManager
        ) {
            _mapManager           = mapManager;
            _dateManager          = dateManager;
            _countdownManager     = countdownManager;
            _buildingsDataManager = buildingsDataManager;
            _troopsManager        = troopsManager;
            _hqManager            = hqManager;
        }

        public override void HandleEvent(string eventType, IEventData data) {
            switch(eventType) {
                case BuildingProdEvent.EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS:
                    _addTroopSpecs(data);
                    break;
                case BuildingProdEvent.EVT_BUILDING_CTRL_INIT_PROD_ADD_BUILDING_SPECS:
                    _addBuildingSpecs(data);
                    break;
                case BuildingProdEvent.EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW:
                    _harvest();
                    break;
                default:
                    break;
            }
        }

        public override void Dispose() {
            this._mapManager          = null;
            this._dateManager         = null;
            // _countdown exists only after the first harvest, so a controller that never harvested
            // has nothing to release here.
            if(this._countdown != null) {
                this._countdown.RemoveTickListener(this._onTick);
                this._countdown.Dispose();
            }
            this._countdownManager    = null;
            this._buildingsDataManager= null;
            this._troopsManager       = null;
            this._hqManager           = null;
            base.Dispose();
        }

        private void _harvest() {
            // Pending specs are merged before the territories are harvested, so the periods they
            // add take part in this harvest.
            if(_shouldFinilizeInit) {
                this._finalizeInit();
            }
            foreach(Territory terr in this._mapManager.OwnedTerritories) {
                if(terr.TerritoryStateType != TerritoryStateType.BUILDING_OWNED) continue;
                Transaction lastHarvest = terr.HarvestProduction(_dateManager.SafeNowTimestampUTC);
                // A transaction without Items gives zero iterations. Each value is truncated to
                // int and skipped when that is 0 or less, so 0.8 adds nothing.
                for(int i = 0; i < (lastHarvest.Items== null ? 0 : lastHarvest.Items.Count); ++i) {
                    var trItem = lastHarvest.Items[i];
                    if((int)trItem.Value <= 0) continue;
                    var vehicle = this._getVehicleFromCurrency(trItem.CurrencyType);
                    if(vehicle == null) continue;
                    // Example: with a maximum of 100, 90 already waiting and 25 harvested, the
                    // vehicle holds 100 and the other 15 are not added to it.
                    vehicle.ProductionValueToCollect = Mathf.Min(
                         vehicle.MaxCurrenciesStock.GetUniqueItemValue() // max stock possible
                        ,vehicle.ProductionValueToCollect + (int)trItem.Value
                    );
                }
            }
            // Created only once. Its one-second ticks call _harvest again through _onTick, so
            // harvesting repeats until Dispose removes the listener.
            if(this._countdown == null) {
                this._countdown = this._countdownManager.GetCountdown(this._dateManager.SafeNowUTC, false);
                this._countdown.AddTickListener(this._onTick, TickInterval.SECOND_1);
            }
        }

        /// <summary>
        /// Maps each currency to the HQ vehicle type that collects it. Any other currency gives
        /// null, and _harvest skips it.
        /// </summary>
        private VehicleOwned _getVehicleFromCurrency(CurrencyType currencyType) {
            switch(currencyType) {
                case CurrencyType.CONSTRUCTION_CURRENCY_1:
                    return this._hqManager.GetMutableOwnedVehicle(VehicleType.CC1_BUILDING_COLLECT);
                case CurrencyType.CONSTRUCTION_CURRENCY_2:
                    return this._hqManager.GetMutableOwnedVehicle(VehicleType.CC2_BUILDING_COLLECT);
                case CurrencyType.CONSTRUCTION_CURRENCY_3:
                    return this._hqManager.GetMutableOwnedVehicle(VehicleType.CC3_BUILDING_COLLECT);
                case CurrencyType.TROOP_CURRENCY:
                    return this._hqManager.GetMutableOwnedVehicle(VehicleType.TC_BUILDING_COLLECT);
            }
            return null;
        }

        private void _onTick(Countdown countdown) {
            this._harvest();
        }

        private void _addTroopSpecs(IEventData data) {
            if(data == null || !(data is BuildingProdEvent)) return;
            var pEvt = (BuildingProdEvent)data;
            // A start time of 0 or less marks the troop's current level and goes to _troopsLevels.
            // A positive one is a timed change kept for replay.
            if(pEvt.StartTimestamp <= 0) {
                if(!this._troopsLevels.ContainsKey(pEvt.TroopType)) {
                    this._troopsLevels.Add(pEvt.TroopType, pEvt.LevelIndex);
                } else {
                    this._troopsLevels[pEvt.TroopType] = pEvt.LevelIndex;
                }
            } else {
                this._troopSpecs.Add(new TroopLevelSpecs {
                    TroopType = pEvt.TroopType
                    ,LevelIndex = pEvt.LevelIndex
                    ,StartTimestamp = pEvt.StartTimestamp
                });
            }
            this._shouldFinilizeInit = true;
        }

        private void _addBuildingSpecs(IEventData data) {
            if(data == null || !(data is BuildingProdEvent)) return;
            var pEvt = (BuildingProdEvent)data;
            var infos = new BuildingArmySpecs();
            infos.Army = pEvt.Army;
            infos.StartTimestamp = pEvt.StartTimestamp;
            // A production that is already running is still recorded for its army and level, but
            // no new period is added for it.
            infos.ShouldBeAddedAsPeriod = !pEvt.AlreadyRunning;
            if(pEvt.ProdStatus != null) {
                // Despite its name, this ends up holding the earliest positive per-currency start.
                // Example: with no event start and currency starts 0, 500 and 300, the spec starts
                // at 300. With none positive, it falls back to now.
                long lastStart = long.MaxValue;
                for(int i = 0, len = pEvt.ProdStatus.Count; i < len; ++i) {
                    Users.UserDataTerritoryProduction it = pEvt.ProdStatus[i];
                    var curType = it.CurrencyType;
                    // The indexer overwrites the zero entries seeded by BuildingArmySpecs and adds
                    // any other currency.
                    infos.Remainings[curType] = it.Prod;
                    infos.Starts[curType]     = it.StartTimestamp;
                    if(it.StartTimestamp > 0) {
                        lastStart = System.Math.Min(lastStart, it.StartTimestamp);
                    }
                }
                if(infos.StartTimestamp <= 0 && lastStart != long.MaxValue) {
                    infos.StartTimestamp = lastStart;
                }
            }
            if(infos.StartTimestamp <= 0) {
                infos.StartTimestamp = this._dateManager.SafeNowTimestampUTC;
            }
            infos.LevelIndex = pEvt.LevelIndex;

            List<Specs> allSpecs = null;
            if(!this._buildingSpecs.TryGetValue(pEvt.TerritoryId, out allSpecs)) {
                this._buildingSpecs.Add(pEvt.TerritoryId, allSpecs = new List<Specs>());
            }
            allSpecs.Add(infos);

            this._shouldFinilizeInit = true;
        }

        private void _finalizeInit() {
            var sorter = new SpecsOrderer();
            List<long> terrIds;
            // With timed troop changes, every owned building with an active level is replayed,
            // since _addPeriod uses troop levels even for buildings with no new spec. Otherwise
            // only territories that received building specs are handled.
            if(this._troopSpecs.Count > 0) {
                terrIds = new List<long>();
                foreach(var terr in this._mapManager.OwnedTerritories) {
                    if(terr.TerritoryStateType != TerritoryStateType.BUILDING_OWNED) continue;
                    if(terr.BuildingOwned.ActiveLevel == null) continue;
                    terrIds.Add(terr.TerritoryId);
                }
            } else {
                terrIds = new List<long>(this._buildingSpecs.Keys);
            }
            for(int i = 0, len = terrIds.Count; i < len; ++i) {
                bool toAdd = false;
                long curTerrId = terrIds[i];
                // A territory gets a building spec built from its ____currentProductionSpecs when
                // it has none, or when its earliest merged spec is a troop change. Troop changes
                // are skipped until a building spec has set the army and level.
                if(!this._buildingSpecs.ContainsKey(curTerrId)) {
                    toAdd = true;
                } else {
                    var sortedList = new List<Specs>(this._buildingSpecs[curTerrId]);
                    sortedList.AddRange(this._troopSpecs);
                    sortedList.Sort(sorter);

                    if(!(sortedList[0] is BuildingArmySpecs)) {
                        toAdd = true;  
                    }
                }
                if(!toAdd) continue;
                Territory terr = this._mapManager.GetTerritoryMutable(curTerrId, false);
                BuildingProdEvent pEvt = terr.____currentProductionSpecs;
                // Marked as already running, so _addBuildingSpecs records it without adding a
                // period. This also sets _shouldFinilizeInit again, which is cleared at the end.
                pEvt.AlreadyRunning = true;
                this._addBuildingSpecs(pEvt);
            }

            var bIt = this._buildingSpecs.GetEnumerator();
            // Replay works on a copy of the baseline levels. Each timed troop change is written
            // into the copy, and it replaces _troopsLevels after the loop.
            var troopsLevels = new Dictionary<TroopType, int>(this._troopsLevels);
            while(bIt.MoveNext()) {
                Territory terr = this._mapManager.GetTerritoryMutable(bIt.Current.Key, false);
                if(terr == null || terr.TerritoryStateType != TerritoryStateType.BUILDING_OWNED) {
                    // Specs for a territory that cannot be found or is not building owned are
                    // logged, then dropped by the clear below.
                    UnityEngine.Debug.LogError("WHAT ?!?!");
                } else {
                    List<Specs> fullArmies = bIt.Current.Value;
                    // The troop specs are appended to the stored list itself, then everything is
                    // ordered by start time.
                    fullArmies.AddRange(this._troopSpecs);
                    fullArmies.Sort(sorter);

                    int len = fullArmies.Count;
                    int curRealLevelIndex = -1; 
                    TroopArmy curArmy = null;
                    // Example: a level 2 building spec at 100 and an infantry level 3 change at
                    // 200 add a period at 100 with the starting infantry level, and another at 200
                    // with level 3. A troop change before any building spec, or for a type the
                    // army lacks, adds nothing.
                    for(int i = 0; i < len; ++i) {
                        var curCell = fullArmies[i];
                        Dictionary<CurrencyType, double> remainings = null;
                        Dictionary<CurrencyType, long> starts = null;
                        var pStart = curCell.StartTimestamp;
                        bool pAdd = true;
                        if(curCell is BuildingArmySpecs) {
                            var cell = (BuildingArmySpecs)curCell;
                            curArmy = cell.Army;
                            curRealLevelIndex = curCell.LevelIndex;
                            remainings = cell.Remainings;
                            starts = cell.Starts;
                            pAdd = cell.ShouldBeAddedAsPeriod;
                            // A negative level index leaves curRealLevelIndex negative, so this
                            // spec and the troop changes after it add nothing until a later
                            // building spec sets a valid level.
                            if(curRealLevelIndex < 0) continue;
                        } else if(curCell is TroopLevelSpecs) {
                            troopsLevels[((TroopLevelSpecs)curCell).TroopType] = curCell.LevelIndex;
                            if(curArmy == null || curRealLevelIndex < 0 || curArmy.GetUnit(
                                    ((TroopLevelSpecs)curCell).TroopType
                                ) == null
                            ) continue;

                        } else {
                            UnityEngine.Debug.LogError("Init buildings productions: invalid specs!");
                            continue;
                        }
                        // Periods for troop changes pass null remainings and starts. Only building
                        // specs carry them.
                        if(pAdd) {
                            this._addPeriod(
                                terr
                                ,pStart
                                ,curArmy
                                ,curRealLevelIndex
                                ,troopsLevels
                                ,remainings
                                ,starts
                            );
                        }
                    }

                }
            }
            this._troopsLevels = troopsLevels;
            this._troopSpecs.Clear();
            this._buildingSpecs.Clear();
            this._shouldFinilizeInit = false;
        }

        private void _addPeriod(
            Territory                        terr
            ,long                            startTimestamp
            ,TroopArmy                       army
            ,int                             buildingLevel
            ,Dictionary<TroopType,int>       troopsLevels
            ,Dictionary<CurrencyType,double> remainings
            ,Dictionary<CurrencyType,long>   starts
        ) {
            var building = this._buildingsDataManager.GetBuildingLevelDataAtIndex(buildingLevel);
            // An army with no soldiers starts from zero production instead of the building's
            // hourly rate. Cloning gives the period its own Transaction rather than the level data
            // or the shared ZERO.
            Transaction prodPerHour = army.TotalSoldiers > 0
                        ? building.ProductionPerHour.Clone()
                        : Shop.Transaction.ZERO.Clone()
            ;
            var units = army.GetUnits();
            while(units.MoveNext()) {
                var u = units.Current;
                // get troop data
                var type = u.TroopType;
                var tData = this._troopsManager.GetTroopData(type);
                if(tData == null) continue;

                // find level
                int level = Mathf.Max(troopsLevels[type], 0);
                level = Mathf.Min(tData.Levels.Count - 1, level);

                var tLevel = tData.Levels[level];
                if(tLevel == null || tLevel.Production == null) continue;
                prodPerHour = prodPerHour.Add(tLevel.Production.Multiply(u.SoldiersCount));
            }

            terr.AddProductionPeriod(
                startTimestamp
                ,prodPerHour
                ,remainings
                ,starts
                ,false
            );
        }

        /// <summary>
        /// Orders specs by ascending start time, with no tie-breaker for specs that start at the
        /// same moment.
        /// </summary>
        private class SpecsOrderer : IComparer<Specs> {

            public SpecsOrderer() {
            }
            public int Compare(Specs x, Specs y) {
                return x.StartTimestamp.CompareTo(y.StartTimestamp);
            }
        }

        private class Specs {
            public long StartTimestamp = 0;
            /// <summary>
            /// -1 stands for no level. _finalizeInit skips building specs with a negative level.
            /// </summary>
            public int LevelIndex = -1;
        }

        private class BuildingArmySpecs : Specs {
            public TroopArmy Army;
            public Dictionary<CurrencyType, double> Remainings = new Dictionary<CurrencyType, double>();
            public Dictionary<CurrencyType, long>   Starts = new Dictionary<CurrencyType, long>();
            public bool      ShouldBeAddedAsPeriod = true;

            /// <summary>
            /// Seeds all four currencies with 0, so each spec has an entry for them even when the
            /// event carries no production status.
            /// </summary>
            public BuildingArmySpecs() {
                this.Remainings.Add(CurrencyType.TROOP_CURRENCY, 0);
                this.Remainings.Add(CurrencyType.CONSTRUCTION_CURRENCY_1, 0);
                this.Remainings.Add(CurrencyType.CONSTRUCTION_CURRENCY_2, 0);
                this.Remainings.Add(CurrencyType.CONSTRUCTION_CURRENCY_3, 0);
                this.Starts.Add(CurrencyType.TROOP_CURRENCY, 0);
                this.Starts.Add(CurrencyType.CONSTRUCTION_CURRENCY_1, 0);
                this.Starts.Add(CurrencyType.CONSTRUCTION_CURRENCY_2, 0);
                this.Starts.Add(CurrencyType.CONSTRUCTION_CURRENCY_3, 0);
            }
        }

        private class TroopLevelSpecs : Specs {
            public TroopType TroopType;
        }

    }
}
