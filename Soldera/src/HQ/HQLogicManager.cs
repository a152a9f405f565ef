/*
 * Tracks the player's HQ vehicles: it builds the owned and for-sale vehicle collections from the
 * vehicle data provider, the user backup and the wallet, then keeps construction, travel and
 * currency-production countdowns on each owned vehicle. The purchase-start methods (upgrade,
 * accelerate construction or travel, cancel, buy) store the pending purchasable, listener, cloned
 * price and purchase type in fields. They then either ask the controller to carry out the purchase
 * or start an in-game purchase, and OnPurchaseResult later reads and clears that pending state
 * before applying the outcome. Lock states of vehicle levels follow the user's XP level or the
 * highest completed level of another vehicle type. Max ownable counts follow the highest completed
 * level of the vehicle type each entry depends on. Every change that must be saved is reported by
 * dispatching the backup-changed event name given at init.
 */
using SOLDERA.Timer;
using Com.NordeVo.Core.Event;
using Analytics;
using UnityEngine;

using HQ;
using Intro;
using Soldera.Map.Particles;
using Level;
using Shop;
using System.Collections.Generic;
using Com.NordeVo.Toast;
using Troops;
using Users;
using SOLDERA.Primitive;

namespace HQ
{
    using Com.NordeVo.Core.Model;

    /// <summary>
    /// Implements the manager and provider interfaces on one object and is itself an
    /// IPurchaseListener, so it passes this as the in-game listener of each purchase it starts and
    /// receives the outcome in OnPurchaseResult, which then forwards it to the caller's own
    /// listener.
    /// </summary>
    public class HQLogicManager : BasicModel, IHQManager, IHQInventoryManager, IHQInventoryProvider, IHQShopManager, IHQShopProvider, IPurchaseListener
    {

        //**************************************
        //   Attributes
        //**************************************
        IHQDataProvider _dbProvider;
        /// <summary>
        /// Providers are stored once by InitGameActor; the data, backup and wallet providers must
        /// all report IsReady before _checkReady lets _build read them.
        /// </summary>
        IUserBackupProvider _backupProvider;
        ICountdownProvider _countdownProvider;
        ITransactionProvider _transactionProvider;
        ITroopLogicProvider _troopLogicProvider;
        IWalletProvider _walletProvider;
        IDateManager _dateManager;

        /// <summary>
        /// Event name dispatched to the controller after each change that has to be written back to
        /// the user backup; supplied by the caller of InitGameActor.
        /// </summary>
        string _evtSetUserBackupChanged;

        /// <summary>
        /// Most collections below come in pairs, one with concrete types and one with interface
        /// types, holding the same objects; _build, _buildNewOwnedVehicle, _disposeVehicleOwned and
        /// _clearRam add to and remove from both members of each pair together.
        /// </summary>
        List<VehicleForSale> _aVehiclesForSale;
        List<IVehicleForSale> _aIVehiclesForSale;
        /// <summary>
        /// Cache of level objects per vehicle type and level index, filled lazily by
        /// _getVehicleLevel, so a given level exists once and gets its lock-state listener once.
        /// </summary>
        Dictionary<VehicleType, Dictionary<int, VehicleLevel>> _dVehicleLevelsByType;
        Dictionary<VehicleCategType, List<VehicleForSale>> _dVehiclesForSaleByCateg;
        Dictionary<VehicleCategType, List<IVehicleForSale>> _dIVehiclesForSaleByCateg;
        /// <summary>
        /// Unlocked for-sale counts per category, set in _build and moved up or down by
        /// _onVehicleForSaleLockStateChanged when an entry's lock state flips;
        /// _vehiclesForSaleUnlockedNum holds the total across categories.
        /// </summary>
        Dictionary<VehicleCategType, int> _dVehiclesForSaleUnlockedNumByCateg;
        /// <summary>
        /// Every level object created by _getVehicleLevel, in creation order;
        /// _checkAllKnownLevelsLockState walks it and _clearRam disposes it.
        /// </summary>
        List<VehicleLevel> _aVehiclesLevels;
        /// <summary>
        /// Levels whose price is constrained by a level type that maps to a vehicle type, grouped
        /// by that level type, so _checkUnlockLevels can recheck only the levels that depend on a
        /// vehicle that just finished a level.
        /// </summary>
        Dictionary<LevelDataType, List<VehicleLevel>> _dVehicleLevelByLockDependence;
        int _vehiclesForSaleUnlockedNum;
        Dictionary<VehicleType, VehicleForSale> _dVehiclesForSaleByType;
        List<VehicleOwned> _aVehiclesOwned;
        List<IVehicleOwned> _aIVehiclesOwned;
        Dictionary<VehicleType, List<VehicleOwned>> _dVehiclesOwnedByType;
        Dictionary<VehicleType, List<IVehicleOwned>> _dIVehiclesOwnedByType;
        /// <summary>
        /// Owned vehicles that are neither viewed nor under construction; callers read it through
        /// OwnedVehiclesToBeViewed, which hands out a copy.
        /// </summary>
        List<IVehicleOwned> _aVehiclesToBeViewed;
        /// <summary>
        /// Set by _checkConstructionTimer when it meets a vehicle under construction and cleared
        /// when a construction finishes or is cancelled; being a single field, the last vehicle
        /// checked is the one kept.
        /// </summary>
        VehicleOwned _vehicleOwnedUnderConstruction;

        /// <summary>
        /// Pending purchase state, written by the purchase-start methods and copied then reset at
        /// the top of OnPurchaseResult. While _purchased is not null, UpgradeVehicleToNextLevel,
        /// AccelerateConstruction and AccelerateTravel answer ERROR_GENERIC instead of starting
        /// another purchase.
        /// </summary>
        IPurchasable _purchased;
        /// <summary>
        /// Copy of the price taken when a purchase starts; OnPurchaseResult reads it for the SC
        /// parameter of the acceleration analytics events.
        /// </summary>
        Transaction _purchasedPrice;
        IPurchaseListener _purchaseListener;
        HQPurchaseType _purchaseType;

        /// <summary>
        /// User XP level index compared against XP level constraints in _checkLevelLockState;
        /// changed only through SetUserLevelIndex.
        /// </summary>
        int _userLevelIndex;

        /// <summary>
        /// The event objects below are created once and reused for every dispatch; helpers such as
        /// _getEvent and _getShopAccelerateEvent reset their fields before they are filled again.
        /// </summary>
        HQEvent _event = new HQEvent();
        /// <summary>
        /// One-item transaction reused by CollectVehicleProduction, which clears and refills its
        /// items on each collect.
        /// </summary>
        Transaction _transactionHelper = new Transaction(new List<TransactionItem>());
        ParticleEvent __evtParticle = new ParticleEvent();
        LevelDataConstraint _levelConstraintHelper = new LevelDataConstraint();

        ShopAccelerateEvent __eventShopAccelerate = new ShopAccelerateEvent();
        UserLevelEvent _xpEvent = new UserLevelEvent();
        ToastEvent _toastEvent = new ToastEvent();
        VehicleActionPurchaseEvent _vehicleActionPurchaseEvent = new VehicleActionPurchaseEvent();
        AnalyticsEvent _evtAnalytics = new AnalyticsEvent();
        /// <summary>
        /// Carries the hasFactionVehicule flag computed in _build to the intro hints controller.
        /// </summary>
        IntroEvent evt = new IntroEvent();

        /// <summary>
        /// Last CollectResult handed out; _getCollectResult disposes it before creating the next
        /// one, so a result stays usable only until the following collect.
        /// </summary>
        CollectResult _collectResult;

        /// <summary>
        /// XP earned by constructions that finished before the manager was ready for game init;
        /// OnGameInit sends it in one EVT_CTR_ADD_LEVEL_XP dispatch and resets it to zero.
        /// </summary>
        int _xpToCollectOnInit;

        //**************************************
        //   Public Methods
        //**************************************
        public HQLogicManager()
            : base()
        {
            
        }

        /// <summary>
        /// Stores the providers, subscribes to data and backup changes and waits for the three
        /// providers to become ready. Returns at once if _isInit is already set, so a second call
        /// neither replaces the providers nor adds listeners twice.
        /// </summary>
        public void InitGameActor(IHQDataProvider dbProvider, IUserBackupProvider backupProvider, ICountdownProvider countdownProvider, ITransactionProvider transactionProvider, IWalletProvider walletProvider, ITroopLogicProvider troopLogicProvider, IDateManager dateManager, string setUserBackupChangedEvent)
        {
            // Check init
            if (_isInit) return;

            // Init
            _evtSetUserBackupChanged = setUserBackupChangedEvent;
            _countdownProvider = countdownProvider;
            _transactionProvider = transactionProvider;
            _walletProvider = walletProvider;
            _troopLogicProvider = troopLogicProvider;
            _dateManager = dateManager;
            _dbProvider = dbProvider;
            // A change in the vehicle data or in the user backup rebuilds every collection through
            // _build; see _onDbChanged and _onBackupChanged.
            _dbProvider.AddEventListener("EVT_CHANGE", _onDbChanged);
            _backupProvider = backupProvider;
            _backupProvider.AddEventListener("EVT_CHANGE", _onBackupChanged);
            // The three providers announce readiness with the same event name, each one routed to
            // _checkReady, which goes on only once all three report IsReady.
            _dbProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            _backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            _walletProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            // Called directly because the providers may already be ready, in which case no ready
            // event would arrive; after its first success _checkReady removes these listeners.
            _checkReady();

            // End Init
            InitGameActor();
        }

        public override int OnGameInitHandlingRank
        {
            get
            {
                // Rank this actor reports for game-init handling.
                return 300;
            }
        }

        /// <summary>
        /// Flushes the XP buffered while not ready, reapplies the global troop level to the
        /// transport's army, asks the controller for an inventory check and then lets the base
        /// class finish game init.
        /// </summary>
        public override void OnGameInit()
        {
            // Xp
            if (_xpToCollectOnInit > 0)
            {
                _xpEvent.AddedXp = _xpToCollectOnInit;
                _xpToCollectOnInit = 0;
                DispatchEventToController("EVT_CTR_ADD_LEVEL_XP", _xpEvent);
            }

            // Troops body computation
            VehicleOwned transport = (VehicleOwned)GetMutableOwnedVehicle(VehicleType.TROOPS_TRANSPORT);
            if (transport != null)
            {
                // The army is cast to TroopArmy, so an army of any other ITroopArmy type would
                // throw an InvalidCastException here.
                if(transport.Army != null) ((TroopArmy)transport.Army).UseGlobalLevel(_troopLogicProvider, true, false);
            }

            // check inventory
            DispatchEventToController("EVT_HQ_CMD_CHECK_INVENTORY");

            // End Init
            base.OnGameInit();
        }

        /// <summary>
        /// Share of a level's price given back when its construction is cancelled, read from the
        /// data provider; 0 before readiness, which makes the refund zero. OnPurchaseResult
        /// multiplies the price by minus this value.
        /// </summary>
        public double CancelConstructionRefundCoeff
        {
            get
            {
                return IsReadyForGameInit ? _dbProvider.UpgradeRefundCoeff : 0;
            }
        }

        /// <summary>
        /// Highest completed level index of a type, or -1 when none is owned. A vehicle under
        /// construction counts one level lower because its LevelIndex already points at the level
        /// being built. Example: owned vehicles at 2 and 3 with 3 under construction give 2.
        /// </summary>
        public int GetOwnedVehicleHighestLevelIndex(VehicleType vehicleType)
        {
            IVehicleOwned vehicleOwnedAtHighestLevel = GetOwnedVehicleAtHighestLevel(vehicleType);
            if (vehicleOwnedAtHighestLevel == null) return -1;

            int levelIndex = vehicleOwnedAtHighestLevel.LevelIndex;
            if (vehicleOwnedAtHighestLevel.IsUnderConstruction) levelIndex--;

            return levelIndex;
        }

        /// <summary>
        /// Linear scan keeping the vehicle with the greatest effective level (one lower while under
        /// construction); with the &gt;= test a tie keeps the earlier vehicle. Because the maximum
        /// starts at -1, a lone vehicle at level 0 under construction (effective -1) is not picked
        /// and null is returned, as for an unknown type.
        /// </summary>
        public IVehicleOwned GetOwnedVehicleAtHighestLevel(VehicleType vehicleType)
        {
            List<IVehicleOwned> vehicles = GetOwnedVehicles(vehicleType);
            if (vehicles == null) return null;

            int vehiclesCount = vehicles.Count;
            int maxLevelIndex = -1;
            IVehicleOwned vehicleOwnedAtHighestLevel = null;
            for (int i = 0; i < vehiclesCount; i++)
            {
                IVehicleOwned aVehicleOwned = vehicles[i];
                int aLevelIndex = aVehicleOwned.LevelIndex;
                if (aVehicleOwned.IsUnderConstruction) aLevelIndex--;
                if (maxLevelIndex >= aLevelIndex) continue;

                maxLevelIndex = aLevelIndex;
                vehicleOwnedAtHighestLevel = aVehicleOwned;
            }

            return vehicleOwnedAtHighestLevel;
        }

        /// <summary>
        /// Resolves the highest completed level through the shared level cache; a level created
        /// here gets no lock check.
        /// </summary>
        public IVehicleLevel GetOwnedVehicleHighestLevel(VehicleType vehicleType)
        {
            int levelIndex = GetOwnedVehicleHighestLevelIndex(vehicleType);
            if (levelIndex < 0) return null;

            VehicleData vData = _dbProvider.GetVehicle(vehicleType);

            return _getVehicleLevel(vData, levelIndex, false);
        }

        /// <summary>
        /// Returns the stored interface list itself, or null if no vehicle of the type was ever
        /// added; after removals the list can be empty rather than null.
        /// </summary>
        public List<IVehicleOwned> GetOwnedVehicles(VehicleType vehicleType)
        {
            List<IVehicleOwned> vehicles = null;
            _dIVehiclesOwnedByType.TryGetValue(vehicleType, out vehicles);
            return vehicles;
        }

        /// <summary>
        /// With copy true a new list is returned, which lets callers loop while vehicles are added
        /// or removed; otherwise the stored list is returned.
        /// </summary>
        public List<VehicleOwned> GetMutableOwnedVehicles(VehicleType vehicleType, bool copy = false)
        {
            List<VehicleOwned> vehicles = null;
            _dVehiclesOwnedByType.TryGetValue(vehicleType, out vehicles);
            return vehicles == null || !copy ? vehicles : new List<VehicleOwned>(vehicles);
        }

        public List<IVehicleOwned> AllOwnedVehicles
        {
            get
            {
                // Live list, not a copy.
                return _aIVehiclesOwned;
            }
        }

        public List<VehicleOwned> AllMutableOwnedVehicles
        {
            get
            {
                return _aVehiclesOwned;
            }
        }

        public IVehicleOwned GetOwnedVehicle(VehicleType vehicleType)
        {
            return GetMutableOwnedVehicle(vehicleType);
        }

        /// <summary>
        /// Meant for types owned once; with several vehicles of the type it logs a warning and
        /// returns the first one added.
        /// </summary>
        public VehicleOwned GetMutableOwnedVehicle(VehicleType vehicleType)
        {
            List<VehicleOwned> vehicles = GetMutableOwnedVehicles(vehicleType);
            if (vehicles == null || vehicles.Count < 1) return null;

            if (vehicles.Count > 1) Debug.LogWarning("HQLogicManager::GetMutableOwnedVehicle:: you are asking for ONE owned vehicle of type '" + vehicleType + "' but more than one is currently owned! => One is chosen arbitrary!");
            return vehicles[0];
        }

        public int GetOwnedVehiclesCount(VehicleType vehicleType)
        {
            List<IVehicleOwned> vehicles = GetOwnedVehicles(vehicleType);
            return vehicles == null ? 0 : vehicles.Count;
        }

        public int AllOwnedVehiclesCount
        {
            get
            {
                return _aVehiclesOwned.Count;
            }
        }

        /// <summary>
        /// The army is set even when it has more units than TroopsMaxCount; the excess only
        /// produces a warning. Without a transport the call changes nothing.
        /// </summary>
        public void SetTransportOwnedVehicleArmy(ITroopArmy army)
        {
            VehicleOwned transport = (VehicleOwned)GetOwnedVehicle(VehicleType.TROOPS_TRANSPORT);

            if (transport != null)
            {
                transport.Army = army;
                if(army != null && army.UnitsCount > transport.TroopsMaxCount)
                    Debug.LogWarning("HQLogicManager: You are trying to set more army than transport vehicle's limit.");
            }
            else
            {
                Debug.LogWarning("HQLogicManager: You are trying to set transport vehicle army. But you don't have any transport vehicle.");
            }
        }

        /// <summary>
        /// Checks run in this order: nothing to upgrade, locked next level, another purchasable
        /// needing acceleration, purchase already pending. Each failure is reported through the
        /// caller's listener. On success the controller performs the purchase with this object as
        /// in-game listener, so the level change happens later in OnPurchaseResult.
        /// </summary>
        public void UpgradeVehicleToNextLevel(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener)
        {
            if (vehicleOwned == null || !vehicleOwned.HasNextLevel)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                return;
            }

            // Marking the vehicle viewed comes before the lock check, so an upgrade refused as
            // locked, needing acceleration or generic still clears the vehicle's new-item marker.
            SetVehicleViewed(vehicleOwned);

            if (vehicleOwned.NextLevel.IsLocked)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_LOCKED);
                return;
            }

            // The shop controller fills ToBeAccelerated when something else must be accelerated
            // first; the caller then receives ERROR_NEED_ACCELERATION together with that
            // purchasable.
            ShopAccelerateEvent eShopAccelerate = _getShopAccelerateEvent();
            eShopAccelerate.InitialPurchasable = vehicleOwned;
            DispatchEventToController("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE", eShopAccelerate);
            if (eShopAccelerate.ToBeAccelerated != null)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NEED_ACCELERATION, eShopAccelerate.ToBeAccelerated);
                return;
            }

            if (_purchased != null)
            { 
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_GENERIC);
                return;
            }

            _purchased = vehicleOwned;
            _purchaseListener = purchaseListener;
            _purchaseType = HQPurchaseType.UpgradeVehicle;
            ((VehicleOwned)vehicleOwned).PurchaseType = _purchaseType;
            // The price is cloned at purchase start, and OnPurchaseResult reads this copy rather
            // than the vehicle's current price.
            _purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone();
            VehicleActionPurchaseEvent eVehicleActionPurchase = _getVehicleActionPurchaseEvent();
            eVehicleActionPurchase.InGamePurchasable = vehicleOwned;
            eVehicleActionPurchase.InGamePurchaseListener = this;
            eVehicleActionPurchase.PurchaseType = HQPurchaseType.UpgradeVehicle;
            DispatchEventToController("EVT_VEHICLE_PURCHASE_ACTION", eVehicleActionPurchase);
        }

        /// <summary>
        /// Requires only a vehicle under construction and no purchase already pending; there is no
        /// lock or shop acceleration check. The construction is finished in OnPurchaseResult under
        /// AccelerateVehicle.
        /// </summary>
        public void AccelerateConstruction(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener)
        {
            if (vehicleOwned == null || !vehicleOwned.IsUnderConstruction)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                return;
            }

            if (_purchased != null)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_GENERIC);
                return;
            }

            _purchased = vehicleOwned;
            _purchaseListener = purchaseListener;
            _purchaseType = HQPurchaseType.AccelerateVehicle;
            ((VehicleOwned)vehicleOwned).PurchaseType = _purchaseType;
            _purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone();
            VehicleActionPurchaseEvent eVehicleActionPurchase = _getVehicleActionPurchaseEvent();
            eVehicleActionPurchase.InGamePurchasable = vehicleOwned;
            eVehicleActionPurchase.InGamePurchaseListener = this;
            eVehicleActionPurchase.PurchaseType = _purchaseType;
            DispatchEventToController("EVT_VEHICLE_PURCHASE_ACTION", eVehicleActionPurchase);
        }

        /// <summary>
        /// Goes straight to the transaction provider's in-game purchase instead of the controller's
        /// vehicle purchase action; the result still comes back through OnPurchaseResult, which
        /// finishes the travel under AccelerateTravel.
        /// </summary>
        public void AccelerateTravel(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener)
        {
            if (vehicleOwned == null || !vehicleOwned.IsTravelling)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                return;
            }

            if (_purchased != null)
            {
                _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_GENERIC);
                return;
            }

            _purchased = vehicleOwned;
            _purchaseListener = purchaseListener;
            _purchaseType = HQPurchaseType.AccelerateTravel;
            ((VehicleOwned)vehicleOwned).PurchaseType = _purchaseType;
            _purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone();
            _transactionProvider.StartInGamePurchase(_purchased, this);
        }
        
        /// <summary>
        /// Returns false when nothing is under construction; otherwise it starts the cancel
        /// purchase and returns true. The refund and the level rollback or removal happen in
        /// OnPurchaseResult under CancelVehicleUpgrade.
        /// </summary>
        public bool CancelConstruction(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener)
        {
            if (vehicleOwned == null || !vehicleOwned.IsUnderConstruction) return false;

            VehicleOwned vOwned = (VehicleOwned)vehicleOwned;

            // Cleared before the purchase is sent, so HasVehicleCurrentlyUnderContruction reads
            // false from here on.
            _vehicleOwnedUnderConstruction = null;
            
            _purchased = vOwned;
            _purchaseListener = purchaseListener;
            _purchaseType = HQPurchaseType.CancelVehicleUpgrade;
            ((VehicleOwned)vehicleOwned).PurchaseType = _purchaseType;
            _purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone();
            VehicleActionPurchaseEvent eVehicleActionPurchase = _getVehicleActionPurchaseEvent();
            eVehicleActionPurchase.InGamePurchasable = vehicleOwned;
            eVehicleActionPurchase.InGamePurchaseListener = this;
            eVehicleActionPurchase.PurchaseType = _purchaseType;
            DispatchEventToController("EVT_VEHICLE_PURCHASE_ACTION", eVehicleActionPurchase);

            return true;
        }

        /// <summary>
        /// Cancelling travel involves no transaction: zeroing both travel fields makes
        /// _checkTravelTimer drop the travel countdown, then the vehicle announces the cancel and
        /// the backup is marked changed.
        /// </summary>
        public bool CancelTravel(IVehicleOwned vehicleOwned)
        {
            if (vehicleOwned == null || !vehicleOwned.IsTravelling) return false;

            VehicleOwned vOwned = (VehicleOwned)vehicleOwned;

            vOwned.CurrentTravelStartTime = 0;
            vOwned.CurrentTravelDurationInSeconds = 0;

            _checkTravelTimer(vOwned);

            vOwned.DispatchEvent("EVT_HQ_VEHICLE_TRAVEL_CANCELLED");
            DispatchEventToController(_evtSetUserBackupChanged);

            return true;
        }

        /// <summary>
        /// Moves the vehicle's produced amount into the wallet. The transaction provider returns
        /// the part it could not add, and that remainder stays on the vehicle. Example: 100 to
        /// collect and a remainder of 30 give PARTIAL_SUCCESS with 70 collected, 30 left on the
        /// vehicle and 70 particles.
        /// </summary>
        public CollectResult CollectVehicleProduction(IVehicleOwned vehicleOwned)
        {
            CollectResult collectResult = null;

            // The empty case is tested before the full-stock case, so a vehicle with nothing to
            // collect reports ERROR_NOTHING_TO_COLLECT even when stocks are full.
            if (vehicleOwned.ProductionValueToCollect <= 0)
            {
                collectResult = _getCollectResult(CollectResultType.ERROR_NOTHING_TO_COLLECT);
            }
            else if (!vehicleOwned.CanCollect)
            {
                collectResult = _getCollectResult(CollectResultType.FAILURE_STOCKS_ARE_FULL);
            }
            else
            {
                CurrencyType currencyType = _getProductionCurrencyTypeFromVehicleType(vehicleOwned.Type);
                // This early return skips the EVT_HQ_VEHICLE_PRODUCTION_COLLECTED dispatch that
                // the other branches reach.
                if (currencyType == CurrencyType.NONE) return _getCollectResult(CollectResultType.ERROR_NOTHING_TO_COLLECT);
                VehicleOwned vOwned = (VehicleOwned)vehicleOwned;
                int valueToCollect = vOwned.ProductionValueToCollect;
                // The shared helper is cleared first so the transaction carries only this currency
                // item.
                _transactionHelper.Items.Clear();
                _transactionHelper.Items.Add(new TransactionItem(currencyType, valueToCollect));
                Transaction remainder = _transactionProvider.ExecuteTransactionAndGetRemainder(_transactionHelper, true, true);

                collectResult = _getCollectResult(CollectResultType.ERROR_GENERIC);
                if (!remainder.IsZero())
                {
                    collectResult = _getCollectResult(CollectResultType.PARTIAL_SUCCESS, valueToCollect - remainder.GetItemValue(currencyType));
                }
                else
                {
                    collectResult = _getCollectResult(CollectResultType.SUCCESS, valueToCollect);
                }

                vOwned.ProductionValueToCollect = remainder.GetItemValue(currencyType);
                // The collect time restarts production from now; _checkCurrencyProductionTimer
                // below re-initialises the production countdown to this timestamp.
                vOwned.LastCollectTimestamp = _dateManager.SafeNowTimestampUTC;

                // Force ProdRemainingAfterLastCollect
                vOwned.ProdRemainingAfterLastCollect = vOwned.ProductionValueToCollect;

                _checkCurrencyProductionTimer(vOwned);
                // Pushes the new wallet amount to each producer of this currency, since all of
                // them share the same global stock value.
                _refreshOwnedProductionVehiclesUserStock(currencyType);
                DispatchEventToController(_evtSetUserBackupChanged);

                //start spawn particles system in clientmap
                ParticleEvent particleEvt = _evtParticle();
                particleEvt.ParticleType = SolderaParticleTypeUtilities.FromCurrencyType(currencyType);
                // Particle count equals the amount actually moved: the value before collecting
                // minus what stayed on the vehicle.
                particleEvt.ParticlesCount = valueToCollect - vOwned.ProductionValueToCollect;
                particleEvt.SourceEntity = vOwned;
                DispatchEventToController("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", particleEvt);
            }
            // _event is shared, so its collectResult is overwritten on each collect.
            _event.collectResult = collectResult;
            vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_PRODUCTION_COLLECTED", _event);
            return collectResult;
        }

        public List<IVehicleOwned> OwnedVehiclesToBeViewed
        {
            get
            {
                // Returns a copy, so callers may keep or change it without affecting the stored
                // list.
                return new List<IVehicleOwned>(_aVehiclesToBeViewed);
            }
        }

        public bool HasVehiclesToBeViewed
        {
            get
            {
                return _aVehiclesToBeViewed != null && _aVehiclesToBeViewed.Count > 0;
            }
        }

        /// <summary>
        /// Returns false for vehicles already viewed or under construction. Otherwise it marks the
        /// vehicle viewed, removes it from the to-be-viewed list, notifies views of the new count
        /// and marks the backup changed.
        /// </summary>
        public bool SetVehicleViewed(IVehicleOwned vehicleOwned)
        {
            if (vehicleOwned.IsViewed || vehicleOwned.IsUnderConstruction) return false;
            ((VehicleOwned)vehicleOwned).IsViewed = true;

            _aVehiclesToBeViewed.Remove(vehicleOwned);
            DispatchEvent("EVT_HQ_INVENTORY_VEHICLES_TO_BE_VIEWED_COUNT_CHANGED");

            DispatchEventToController(_evtSetUserBackupChanged);
            return true;
        }

        public IVehicleOwned OwnedVehicleCurrentlyUnderContruction
        {
            get
            {
                // Reflects _vehicleOwnedUnderConstruction as maintained by _checkConstructionTimer
                // and by the finish and cancel paths.
                return _vehicleOwnedUnderConstruction;
            }
        }

        public bool HasVehicleCurrentlyUnderContruction
        {
            get
            {
                return null != OwnedVehicleCurrentlyUnderContruction;
            }
        }

        /// <summary>
        /// A negative duration is ignored and a start timestamp of zero or less means now.
        /// _checkTravelTimer dispatches the finish event at once when the travel is already over
        /// and creates no countdown for a zero duration, so the started event fires only when the
        /// vehicle then reports IsTravelling.
        /// </summary>
        public void StartTravel(VehicleOwned vehicle, int durationInSeconds, long startTimestamp)
        {
            if (durationInSeconds < 0) return;

	        if (startTimestamp <= 0)
	        {
		        startTimestamp = _dateManager.SafeNowTimestampUTC;
	        }

	        vehicle.CurrentTravelStartTime = startTimestamp;
	        vehicle.CurrentTravelDurationInSeconds = durationInSeconds;
	        _checkTravelTimer(vehicle);
	        if (vehicle.IsTravelling)
	        {
		        vehicle.DispatchEvent("EVT_HQ_VEHICLE_TRAVEL_STARTED");
	        }
        }
        
        /// <summary>
        /// Completion callback for every purchase started here. It first copies and clears all
        /// pending purchase fields, then forwards any failure unchanged to the saved listener. On
        /// success it branches on the saved purchase type: upgrade moves to the next level and
        /// starts construction, accelerations finish travel or construction at once, cancel refunds
        /// and rolls back or removes, and buy creates a new owned vehicle.
        /// </summary>
        public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
        {
            _purchased = null;
            Transaction pricePaid = _purchasedPrice;

            _purchasedPrice = null;
            IPurchaseListener purchaseListener = _purchaseListener;
            _purchaseListener = null;

            HQPurchaseType purchaseType = _purchaseType;
            _purchaseType = HQPurchaseType.None;

            // The per-vehicle purchase type is reset for every result, success or failure, before
            // anything else is done.
            if (purchased is VehicleOwned)
            {
                ((VehicleOwned)purchased).PurchaseType = HQPurchaseType.None;
            }

            if (state != TransactionResult.SUCCESS)
            {
                _sendPurchaseResult(purchaseListener, purchased, state);
                return;
            }

            if(purchased is VehicleOwned)
            {
                // Analytics
                _evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;

                AnalyticsEventDataSOLDERA eventData;
                VehicleOwned vehicleOwned = (VehicleOwned)purchased;
                if (purchaseType == HQPurchaseType.UpgradeVehicle)
                {
                    // Pending production is collected before the level switch, because the
                    // production counters and the collect time are reset just below.
                    CollectVehicleProduction(vehicleOwned);
                    // NextLevel becomes the current level and the neighbours are fetched with lock
                    // checks on new cache entries. Example: going from level 2 to 3 sets previous
                    // to 2 and next to 4, or null when the data has no level 4.
                    vehicleOwned.Level = (VehicleLevel)vehicleOwned.NextLevel;
                    vehicleOwned.SetNextLevel(_getVehicleLevel(vehicleOwned, vehicleOwned.LevelIndex + 1, true));
                    vehicleOwned.SetPreviousLevel(vehicleOwned.LevelIndex == 0 ? null : _getVehicleLevel(vehicleOwned, vehicleOwned.LevelIndex - 1, true));
                    vehicleOwned.ProductionValueToCollect = 0;
                    vehicleOwned.ProdRemainingAfterLastCollect = 0;
                    vehicleOwned.LastCollectTimestamp = 0;
                    // Construction starts now; _checkConstructionTimer either creates a countdown
                    // or, for a level without time constraint, dispatches the finish event at
                    // once, which is why IsUnderConstruction is tested afterwards.
                    vehicleOwned.CurrentLevelConstructionStartTime = _dateManager.SafeNowTimestampUTC;
                    _checkConstructionTimer(vehicleOwned);
                    _checkCurrencyProductionTimer(vehicleOwned);
                    _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.SUCCESS);

                    if (vehicleOwned.IsUnderConstruction)
                    {
                        vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED");
                        DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED");
                        // _dispatchEndConstruction re-emits the finish on this manager and
                        // unsubscribes itself after the first call.
                        vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _dispatchEndConstruction);
                    }

                    DispatchEventToController(_evtSetUserBackupChanged);
                }
                else if (purchaseType == HQPurchaseType.AccelerateTravel)
                {
                    // Travel acceleration logs an ACCELERATE analytics event: transport vehicles
                    // count as battle bus movement and all other types as scout movement; the SC
                    // parameter is the absolute value of the price's single item.
                    eventData = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.ACCELERATE);
                    AnalyticsEventParamValSOLDERA scType = AnalyticsEventParamValSOLDERA.ScoutVehicleMovement;
                    if (vehicleOwned.Type == VehicleType.TROOPS_TRANSPORT) scType = AnalyticsEventParamValSOLDERA.BattleBusMovement;
                    eventData.AddParameter(AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), scType.ToString());
                    if (pricePaid != null) eventData.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), System.Math.Abs(pricePaid.GetUniqueItemValue()));
                    _evtAnalytics.EventData = eventData;
                    DispatchEventToController("LOG_EVENT", _evtAnalytics);

                    // The travel may already have ended while the purchase was pending; the
                    // listener then receives ERROR_NOTHING_TO_PURCHASE even though the transaction
                    // succeeded.
                    if (!vehicleOwned.IsTravelling)
                    {
                        _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                        return;
                    }

                    // isAccelerated suppresses the arrival toast. The finish event dispatched next
                    // reaches _onVehicleOwnedTravelFinished, which returns early because the
                    // travel start time is now zero.
                    _processTravelFinished(vehicleOwned, true);
                    vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_TRAVEL_FINISHED");
                    SetVehicleViewed(vehicleOwned);
                    _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.SUCCESS);
                }
                else if (purchaseType == HQPurchaseType.AccelerateVehicle)
                {
                    eventData = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.ACCELERATE);
                    eventData.AddParameter(AnalyticsEventParamNameSOLDERA.AccelerationType.ToString(), AnalyticsEventParamValSOLDERA.VehicleUpgradeOrConstruction.ToString());
                    if (pricePaid != null) eventData.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), System.Math.Abs(pricePaid.GetUniqueItemValue()));
                    _evtAnalytics.EventData = eventData;
                    DispatchEventToController("LOG_EVENT", _evtAnalytics);

                    // As with travel, a construction that finished while the purchase was pending
                    // leads to ERROR_NOTHING_TO_PURCHASE for the listener.
                    if (!vehicleOwned.IsUnderConstruction)
                    {
                        _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
                        return;
                    }

                    // _processLevelUpFinished clears the construction start time, so the finish
                    // event dispatched next does nothing more in _onVehicleOwnedLevelUpFinished;
                    // the relay _dispatchEndConstruction, if still attached, still re-emits it on
                    // this manager.
                    _processLevelUpFinished(vehicleOwned, true);
                    vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED");
                    SetVehicleViewed(vehicleOwned);
                    _sendPurchaseResult(purchaseListener, vehicleOwned, TransactionResult.SUCCESS);
                }
                else if (purchaseType == HQPurchaseType.CancelVehicleUpgrade)
                {
                    // Each price item value is multiplied by minus the refund coefficient.
                    // Example: with coefficient 0.5 an item of value v becomes -0.5v. A free
                    // level, or a refund that comes out as zero, executes no transaction.
                    Transaction cancelRefundTransaction = vehicleOwned.LevelPrice.IsFree ? Transaction.ZERO : vehicleOwned.LevelPrice.Price.Multiply(-1.0 * this.CancelConstructionRefundCoeff);
                    if (!cancelRefundTransaction.IsZero()) _transactionProvider.ExecuteTransactionAndGetRemainder(cancelRefundTransaction, true, false);

                    // A vehicle cancelled during its first construction leaves the inventory
                    // entirely. _setMaxCounts runs after the disposal, so it takes its not-owned
                    // branch and updates the current owned count of the remaining vehicles of the
                    // type and of the for-sale entry.
                    if (vehicleOwned.LevelIndex == 0)
                    {
                        _disposeVehicleOwned(vehicleOwned);
                        _setMaxCounts(vehicleOwned);

                        _event.Vehicle = vehicleOwned;
                        vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED");
                        DispatchEvent("EVT_HQ_INVENTORY_REMOVED_VEHICLE_OWNED", _event);

                        DispatchEventToController(_evtSetUserBackupChanged);
                        return;
                    }

                    // Otherwise one level is rolled back; the neighbours are then fetched from the
                    // new index without lock checks on new cache entries.
                    vehicleOwned.Level = _getVehicleLevel(vehicleOwned, vehicleOwned.LevelIndex - 1, true);
                    vehicleOwned.SetNextLevel(_getVehicleLevel(vehicleOwned, vehicleOwned.LevelIndex + 1, false));
                    vehicleOwned.SetPreviousLevel(vehicleOwned.LevelIndex == 0 ? null : _getVehicleLevel(vehicleOwned, vehicleOwned.LevelIndex - 1, false));
                    // Clearing the construction times makes _checkConstructionTimer drop the
                    // countdown, and production then restarts on the restored level.
                    vehicleOwned.CurrentLevelConstructionStartTime = 0;
                    vehicleOwned.CurrentLevelConstructionDurationInSeconds = 0;
                    _checkConstructionTimer(vehicleOwned);
                    vehicleOwned.IsViewed = true;
                    _checkCurrencyProductionTimer(vehicleOwned);
                    // The one-shot relay added when the upgrade started is removed, as this
                    // construction will not finish.
                    vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _dispatchEndConstruction);
                    vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_CANCELLED");
                    DispatchEventToController(_evtSetUserBackupChanged);
                }
            }
            else if (purchased is VehicleForSale)
            {
                VehicleForSale vehicleForSale = (VehicleForSale)purchased;
                if (purchaseType == HQPurchaseType.BuyVehicle)
                {
                    // The new vehicle starts at level 0 at the for-sale entry's grid position, not
                    // viewed, with construction starting now and lock checks on new cache entries.
                    VehicleOwned aNewOwnedVehicle = _buildNewOwnedVehicle(
                        _dbProvider.GetVehicle(vehicleForSale.VehicleType), 
                        0, 
                        vehicleForSale.GridCoord.column, 
                        vehicleForSale.GridCoord.row, 
                        false,
                        0,
                        0,
                        _dateManager.SafeNowTimestampUTC,
                        0,
                        true,
                        null
                        );
                    _event.Vehicle = aNewOwnedVehicle;
                    DispatchEvent("EVT_HQ_INVENTORY_NEW_VEHICLE_OWNED", _event);
                    _sendPurchaseResult(purchaseListener, aNewOwnedVehicle, TransactionResult.SUCCESS);

                    if (aNewOwnedVehicle.IsUnderConstruction)
                    {
                        aNewOwnedVehicle.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED");
                        DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED");
                        aNewOwnedVehicle.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _dispatchEndConstruction);
                    }
                    DispatchEventToController(_evtSetUserBackupChanged);

                    // Set useless for sale vehicle grid coord to invalid value for VehicleForSalesView (for setting hitarea and pivot point)
                    vehicleForSale.SetGridCoord(int.MinValue, int.MinValue);
                }
            }
        }

        /// <summary>
        /// Finds the first level of the dependent vehicle type, starting one above
        /// vehicleForSale.LevelIndex, whose allowed count for this vehicle exceeds its current
        /// maximum. Example: LevelIndex 0 and maximum 2, dependent level 1 allows 2 and level 2
        /// allows 3, so index 2 is returned. Returns null when no dependency exists or the levels
        /// run out first.
        /// </summary>
        public LevelDataConstraint GetLevelConstraintToIncreaseMaxOwnableCounts(IVehicleForSale vehicleForSale)
        {
            if (vehicleForSale == null) return null;
            VehicleType vTypeToIncreaseOwnableCounts = vehicleForSale.MaxVehiclesCountDependent;
            if (vTypeToIncreaseOwnableCounts == VehicleType.NONE) return null;
            LevelDataType levelTypeToIncreaseOwnableCounts = LevelTypeUtility.FromVehicleType(vTypeToIncreaseOwnableCounts);
            if (levelTypeToIncreaseOwnableCounts == LevelDataType.NONE) return null;

            int vehicleToBuildMaxCount = vehicleForSale.MaxOwnedCount;
            int maxOwnableVehicleToBuildCount = vehicleToBuildMaxCount;
            VehicleLevel vLevelToIncrease = null;
            int levelIndexToIncrease = vehicleForSale.LevelIndex;
            // Starting equal to the maximum, the loop always runs at least once.
            while (maxOwnableVehicleToBuildCount <= vehicleToBuildMaxCount)
            {
                levelIndexToIncrease++;
                vLevelToIncrease = _getVehicleLevel(_dbProvider.GetVehicle(vTypeToIncreaseOwnableCounts), levelIndexToIncrease, true);
                if (vLevelToIncrease == null) return null;

                maxOwnableVehicleToBuildCount = vLevelToIncrease.GetVehiclesMaxCount(vehicleForSale.VehicleType);
            }

            _levelConstraintHelper.Type = levelTypeToIncreaseOwnableCounts;
            _levelConstraintHelper.Index = vLevelToIncrease.LevelIndex;

            // The same helper instance is returned on every call, so a caller keeping the
            // constraint must copy it before calling again.
            return _levelConstraintHelper;
        }

        /// <summary>
        /// The category lookups and lists below return null before readiness.
        /// </summary>
        public VehicleCateg GetCategory(VehicleCategType type)
        {
            if (!IsReadyForGameInit) return null;

            return _dbProvider.GetCategory(type);
        }

        public VehicleCateg GetCategory(VehicleType type)
        {
            if (!IsReadyForGameInit) return null;

            return _dbProvider.GetCategory(type);
        }

        public List<VehicleCateg> Categories
        {
            get
            {
                return IsReadyForGameInit ? _dbProvider.Categories : null;
            }
        }

        /// <summary>
        /// Returns the stored list for the category, or null before readiness or for a category
        /// without any vehicle for sale.
        /// </summary>
        public List<IVehicleForSale> GetVechiclesForSale(VehicleCategType categType)
        {
            if (!IsReadyForGameInit) return null;
            List<IVehicleForSale> vehiclesList = null;
            _dIVehiclesForSaleByCateg.TryGetValue(categType, out vehiclesList);
            return vehiclesList;
        }

        public List<IVehicleForSale> AllVehiclesForSale
        {
            get
            {
                return IsReadyForGameInit ? _aIVehiclesForSale : null;
            }
        }

        public IVehicleForSale GetVechicleForSale(VehicleType vehicleType)
        {
            return GetMutableVehicleForSale(vehicleType);
        }
        
        public int GetPurchasableVehiclesCount(VehicleCategType categType)
        {
            // 0 before readiness or for a category not seen in _build.
            if (!IsReadyForGameInit) return 0;
            int vehicleUnlockedNum = 0;
            _dVehiclesForSaleUnlockedNumByCateg.TryGetValue(categType, out vehicleUnlockedNum);
            return vehicleUnlockedNum;
        }

        public int AllPurchasableVehiclesCount
        {
            get
            {
                return IsReadyForGameInit ? _vehiclesForSaleUnlockedNum : 0;
            }
        }

        /// <summary>
        /// Runs the shop acceleration query first and the lock check second, then records a pending
        /// BuyVehicle purchase and asks the controller to perform it; the owned vehicle is created
        /// in OnPurchaseResult.
        /// </summary>
        public void BuyVehicle(IVehicleForSale vehicleForSale, IPurchaseListener purchaseListener)
        {
            ShopAccelerateEvent eShopAccelerate = _getShopAccelerateEvent();
            eShopAccelerate.InitialPurchasable = vehicleForSale;
            DispatchEventToController("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE", eShopAccelerate);
            if (eShopAccelerate.ToBeAccelerated != null)
            {
                _sendPurchaseResult(purchaseListener, vehicleForSale, TransactionResult.ERROR_NEED_ACCELERATION, eShopAccelerate.ToBeAccelerated);
                return;
            }

            if (vehicleForSale.IsLocked)
            {
                _sendPurchaseResult(purchaseListener, vehicleForSale, TransactionResult.ERROR_LOCKED);
                return;
            }

            _purchased = vehicleForSale;
            _purchaseListener = purchaseListener;
            _purchaseType = HQPurchaseType.BuyVehicle;
            VehicleActionPurchaseEvent eVehicleActionPurchase = _getVehicleActionPurchaseEvent();
            eVehicleActionPurchase.InGamePurchasable = vehicleForSale;
            eVehicleActionPurchase.InGamePurchaseListener = this;
            eVehicleActionPurchase.PurchaseType = HQPurchaseType.BuyVehicle;
            _purchasedPrice = _purchased == null || _purchased.Price == null ? null : _purchased.Price.Clone();
            DispatchEventToController("EVT_VEHICLE_PURCHASE_ACTION", eVehicleActionPurchase);
        }

        /// <summary>
        /// Adds an owned vehicle without any transaction, already marked viewed. It first logs
        /// OWN_VEHICLE with the count the player is about to have (current count plus one), and
        /// OWN_SCOUT likewise for scouts. It neither dispatches the new-vehicle event nor marks the
        /// backup changed.
        /// </summary>
        public void BuildFreeVehicle(VehicleType type, int x, int y)
        {
            // Analytics
            _evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
            AnalyticsEventDataSOLDERA eventData = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.OWN_VEHICLE);
            eventData.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), AllOwnedVehiclesCount+1);
            _evtAnalytics.EventData = eventData;
            DispatchEventToController("LOG_EVENT", _evtAnalytics);

            if (type == VehicleType.SCOUT)
            {
                eventData = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.OWN_SCOUT);
                eventData.AddParameter(AnalyticsEventParamNameSOLDERA.Count.ToString(), GetOwnedVehiclesCount(VehicleType.SCOUT) + 1);
                _evtAnalytics.EventData = eventData;
                DispatchEventToController("LOG_EVENT", _evtAnalytics);
            }

            _buildNewOwnedVehicle(
                _dbProvider.GetVehicle(type), 
                0, 
                x, 
                y, 
                true,
                0,
                0,
                _dateManager.SafeNowTimestampUTC,
                0,
                true,
                null
                );
        }

        public VehicleForSale GetMutableVehicleForSale(VehicleType vehicleType)
        {
            VehicleForSale vehicleForSale = null;
            _dVehiclesForSaleByType.TryGetValue(vehicleType, out vehicleForSale);
            return vehicleForSale;
        }

        /// <summary>
        /// Adds each storage vehicle's max stocks into dMaxStocks, then writes the resulting total
        /// for each produced currency onto every producer. Whatever dMaxStocks holds on entry is
        /// the base. Example: a base of 1000 plus storage vehicles of 500 and 300 gives producers
        /// 1800. Each currency key met must already exist, since the indexer is used both to add
        /// and to read.
        /// </summary>
        public void UpdateCurrenciesMaxStocks(Dictionary<CurrencyType, int> dMaxStocks)
        {
            // Compute max stocks for resources
            List<VehicleType> aConstructionCollectorsTypes = new List<VehicleType> { VehicleType.CC1_STOCK, VehicleType.CC2_STOCK, VehicleType.CC3_STOCK, VehicleType.TC_STOCK, VehicleType.RV };
            int aConstructionCollectorTypeCount = aConstructionCollectorsTypes.Count;
            List<VehicleOwned> aConstructionCollector;
            VehicleOwned constructionCollector;
            VehicleType constructionCollectorType;
            int aConstructionCollectorCount, iConstructionCollector;
            int i = 0;
            for (; i < aConstructionCollectorTypeCount; i++)
            {
                constructionCollectorType = aConstructionCollectorsTypes[i];
                aConstructionCollector = GetMutableOwnedVehicles(constructionCollectorType);
                if (aConstructionCollector == null) continue;
                for (aConstructionCollectorCount = aConstructionCollector.Count, iConstructionCollector = 0; iConstructionCollector < aConstructionCollectorCount; iConstructionCollector++)
                {
                    constructionCollector = aConstructionCollector[iConstructionCollector];
                    Transaction maxStocks;
                    // A storage vehicle under construction contributes its previous level's
                    // capacity, and nothing at all while its first level is being built.
                    if (constructionCollector.IsUnderConstruction)
                    {
                        if (constructionCollector.LevelIndex == 0) continue;
                        VehicleLevel aConstructionCollectorLevel = _getVehicleLevel(constructionCollector, constructionCollector.LevelIndex -1, false);
                        maxStocks = aConstructionCollectorLevel.MaxCurrenciesStock;
                    }
                    else
                    {
                        maxStocks = constructionCollector.MaxCurrenciesStock;
                    }
                    foreach (TransactionItem item in maxStocks.Items)
                    {
                        dMaxStocks[item.CurrencyType] += (int)item.Value;
                    }
                }
            }

            // Apply max stocks per production vehicle
            aConstructionCollectorTypeCount = _aVehiclesOwned.Count;
            // The counters are reused for a second pass over all owned vehicles.
            i = 0;
            for (; i < aConstructionCollectorTypeCount; i++)
            {
                constructionCollector = _aVehiclesOwned[i];
                CurrencyType producedCurrencyType = _getProductionCurrencyTypeFromVehicleType(constructionCollector.Type);
                if (producedCurrencyType == CurrencyType.NONE) continue;
                constructionCollector.MaxGlobalUserStock = dMaxStocks[producedCurrencyType];
            }
        }

        /// <summary>
        /// Only an initialised manager unsubscribes from providers and wallet items and releases
        /// its collections; base.Dispose runs in every case.
        /// </summary>
        public override void Dispose()
        {
            if (this._isInit)
            {
                _dateManager = null;

                this._dbProvider.RemoveEventListener("EVT_CHANGE", _onDbChanged);
                this._dbProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
                this._backupProvider.RemoveEventListener("EVT_CHANGE", _onBackupChanged);
                this._backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
                this._walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
                if (this._walletProvider.Wallet != null && this._walletProvider.Wallet.Items != null)
                {
                    int i = 0;
                    int aW = this._walletProvider.Wallet.Items.Count;
                    for (i = 0; i < aW; i++)
                    {
                        this._walletProvider.Wallet.Items[i].RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", _onWalletItemAmountChanged);
                    }
                }

                _clearRam();
            }
            base.Dispose();
        }

        //**************************************
        //   Private Methods
        //**************************************
        private VehicleActionPurchaseEvent _getVehicleActionPurchaseEvent()
        {
            // Resets the shared event so fields of an earlier purchase never reach the next
            // dispatch.
            _vehicleActionPurchaseEvent.InGamePurchasable = null;
            _vehicleActionPurchaseEvent.InGamePurchaseListener = null;
            _vehicleActionPurchaseEvent.PurchaseType = HQPurchaseType.None;

            return _vehicleActionPurchaseEvent;
        }

        private ParticleEvent _evtParticle()
        {
            // Same reset pattern for the shared particle event.
            __evtParticle.ParticlesCount = 0;
            __evtParticle.ParticleType = SolderaParticleType.NONE;
            __evtParticle.SourceEntity = null;
            return __evtParticle;
        }

        /// @brief Create the event we want to send to controller before some accelerations
        /// @return the ref on the event
        private ShopAccelerateEvent _getShopAccelerateEvent()
        {
            __eventShopAccelerate.AccelerationPurchaseListener = null;
            __eventShopAccelerate.InitialPurchasable = null;
            __eventShopAccelerate.InitialPurchaseListener = null;
            __eventShopAccelerate.ToBeAccelerated = null;
            return __eventShopAccelerate;
        }

        /// @brief Create the event we want to send 
        /// @return the ref on the event
        private HQEvent _getEvent()
        {
            // Resets the shared HQEvent before a caller fills it.
            _event.collectResult = null;
            _event.Vehicle = null;
            _event.TimeInSeconds = 0;
            _event.TravelStartTimestamp = 0;
            return _event;
        }

        private void _onDbChanged()
        {
            // Any data change rebuilds every collection and then asks the controller for an
            // inventory check.
            _build();
            DispatchEventToController("EVT_HQ_CMD_CHECK_INVENTORY");
        }

        private void _onBackupChanged()
        {
            _build();
            DispatchEventToController("EVT_HQ_CMD_CHECK_INVENTORY");
        }

        /// <summary>
        /// Rebuilds all vehicle state. When not yet ready it allocates fresh collections, and once
        /// ready it clears the existing ones through _clearRam. It then recreates each owned
        /// vehicle from the backup and each for-sale vehicle from the data except RV, and refreshes
        /// lock states and the producers' global stock values.
        /// </summary>
        private void _build()
        {
            if (!IsReadyForGameInit)
            {
                _aVehiclesForSale = new List<VehicleForSale>();
                _aIVehiclesForSale = new List<IVehicleForSale>();
                _dVehicleLevelsByType = new Dictionary<VehicleType,Dictionary<int,VehicleLevel>>();
                _dVehiclesForSaleByCateg = new Dictionary<VehicleCategType,List<VehicleForSale>>();
                _dIVehiclesForSaleByCateg = new Dictionary<VehicleCategType,List<IVehicleForSale>>();
                _dVehiclesForSaleUnlockedNumByCateg = new Dictionary<VehicleCategType, int>();
                _aVehiclesLevels = new List<VehicleLevel>();
                _dVehiclesForSaleByType = new Dictionary<VehicleType, VehicleForSale>();
                _dVehicleLevelByLockDependence = new Dictionary<LevelDataType, List<VehicleLevel>>();
                _aVehiclesOwned = new List<VehicleOwned>();
                _aIVehiclesOwned = new List<IVehicleOwned>();
                _dVehiclesOwnedByType = new Dictionary<VehicleType, List<VehicleOwned>>();
                _dIVehiclesOwnedByType = new Dictionary<VehicleType, List<IVehicleOwned>>();
                _aVehiclesToBeViewed = new List<IVehicleOwned>();
            }
            else
            {
                _clearRam();
            }
            // Counters are reset because the for-sale loop increments them again.
            _vehiclesForSaleUnlockedNum = 0;
            _xpToCollectOnInit = 0;
            evt.hasFactionVehicule = 0;

            // Add owned vehicles
            // Note: compute produced currencies only when we have all currencies stocks amounts (see OnCurrencyReadyForGameInit)
            //       case of remaining currencies production during the server disconnection
            int aOVCount = _backupProvider.UserBackup.HQData.Vehicles.Count;
            VehicleData dataVehicle;
            Users.UserDataHQVehicle aOVData;
            VehicleOwned aOV;
            VehicleForSale aVA;
            List<VehicleForSale> aVACateg = null;
            List<IVehicleForSale> aIVACateg = null;
            int aUnlockedVANumCateg;

            // Restored vehicles get no lock check on new cache entries; all known levels are
            // checked together once the for-sale loop is done.
            for (int i = 0; i < aOVCount; i++)
            {
                aOVData = _backupProvider.UserBackup.HQData.Vehicles[i];
                // A backup entry without level data is restored at level 0, not viewed and with no
                // construction.
                aOV = _buildNewOwnedVehicle(
                    _dbProvider.GetVehicle(aOVData.Type), 
                    aOVData.Level == null ? 0 : aOVData.Level.Index, 
                    aOVData.HQCoord.column, 
                    aOVData.HQCoord.row, 
                    aOVData.Level == null ? false : aOVData.Level.Viewed, 
                    aOVData.RemainsAfterCollect,
                    aOVData.CollectTime,
                    aOVData.Level == null ? 0L : aOVData.Level.StartTime,
                    aOVData.Level == null ? 0 : aOVData.Level.TimeInSeconds,
                    false,
                    aOVData.Troops
                    );

                // hasFactionVehicule becomes 1 if any restored vehicle is of type FACTION; the
                // flag is sent through the plugin's controller dispatch.
                if (aOV != null && aOVData.Type == VehicleType.FACTION) evt.hasFactionVehicule = 1;
            }
            Com.NordeVo.Core.Plugin.Instance.DispatchEventToController("EVT_CTR_SET_DATA_INTRO_HINTS", evt);

            // Add vehicles for sale
            aOVCount = _dbProvider.Vehicles.Count;
            for (int i = 0; i < aOVCount; i++)
            {
                dataVehicle = _dbProvider.Vehicles[i];
                // RV gets no for-sale entry, though it still counts as a storage vehicle in
                // UpdateCurrenciesMaxStocks.
                if (dataVehicle.Type == VehicleType.RV) continue;

                // Each for-sale entry starts from the type's level 0 in the shared cache.
                aVA = new VehicleForSale(dataVehicle, _getVehicleLevel(dataVehicle, 0, false), 1, 0);
                aVA.AddEventListener("EVT_HQ_VEHICLE_LOCK_STATE_CHANGED", _onVehicleForSaleLockStateChanged);
                _aVehiclesForSale.Add(aVA);
                _aIVehiclesForSale.Add(aVA);
                // Dictionary.Add throws on a repeated key, so each vehicle type may appear only
                // once in the data.
                _dVehiclesForSaleByType.Add(aVA.VehicleType, aVA);

                aVACateg = null;
                if (!_dVehiclesForSaleByCateg.TryGetValue(aVA.Category.CategType, out aVACateg))
                {
                    _dVehiclesForSaleByCateg.Add(aVA.Category.CategType, aVACateg = new List<VehicleForSale>());
                }
                aVACateg.Add(aVA);

                aIVACateg = null;
                if (!_dIVehiclesForSaleByCateg.TryGetValue(aVA.Category.CategType, out aIVACateg))
                {
                    _dIVehiclesForSaleByCateg.Add(aVA.Category.CategType, aIVACateg = new List<IVehicleForSale>());
                }
                aIVACateg.Add(aVA);

                // Each for-sale vehicle is counted as unlocked here; later lock-state change
                // events adjust the counts.
                _vehiclesForSaleUnlockedNum++;
                if (!_dVehiclesForSaleUnlockedNumByCateg.TryGetValue(aVA.Category.CategType, out aUnlockedVANumCateg))
                {
                    _dVehiclesForSaleUnlockedNumByCateg.Add(aVA.Category.CategType, 1);
                }
                else
                {
                    _dVehiclesForSaleUnlockedNumByCateg[aVA.Category.CategType]++;
                }
                // Sets max and current owned counts for the type, based on the highest completed
                // level of the type it depends on.
                _setMaxCount(dataVehicle, false);
            }
            // Lock states are computed after all owned vehicles exist, because vehicle-based
            // constraints read the highest completed level.
            _checkAllKnownLevelsLockState();


            // Set all production vehicles stocks to current user wallet amounts
            List<CurrencyType> aCurrencyTypesToCheck = new List<CurrencyType>() { CurrencyType.CONSTRUCTION_CURRENCY_1, CurrencyType.CONSTRUCTION_CURRENCY_2, CurrencyType.CONSTRUCTION_CURRENCY_3, CurrencyType.TROOP_CURRENCY };
            aOVCount = aCurrencyTypesToCheck.Count;
            // Each producer gets its currency's current wallet amount as global stock.
            for (int i = 0; i < aOVCount; i ++)
            {
                _refreshOwnedProductionVehiclesUserStock(aCurrencyTypesToCheck[i]);
            }

            // Views are notified only when unseen vehicles remain after the rebuild.
            if (HasVehiclesToBeViewed)
            {
                DispatchEvent("EVT_HQ_INVENTORY_VEHICLES_TO_BE_VIEWED_COUNT_CHANGED");
            }
        }

        /// <summary>
        /// Creates an owned vehicle with its current, next and previous levels from the cache
        /// (previous is null at level 0) and registers it in all four owned collections. It then
        /// starts its timers and recomputes max counts for its type. A construction duration of 0
        /// leaves the vehicle's own duration unset; the timers then fall back to the level price
        /// time.
        /// </summary>
        private VehicleOwned _buildNewOwnedVehicle(
            VehicleData dataVehicle, 
            int levelIndex, 
            int gridColumn, 
            int gridRow, 
            bool viewed,
            int prodRemainingAfterLastCollect, 
            long lastCollectTimeStamp,
            long constructionStartTimestamp, 
            int constructionDurationInSeconds,
            bool checkLevelLockStateIfNew,
            ITroopArmy troopArmy
            )
        {
            VehicleOwned ownedVehicle = new VehicleOwned(
                dataVehicle, 
                _getVehicleLevel(dataVehicle, levelIndex, checkLevelLockStateIfNew),
                _getVehicleLevel(dataVehicle, levelIndex + 1, checkLevelLockStateIfNew), 
                levelIndex==0?null:_getVehicleLevel(dataVehicle, levelIndex - 1, checkLevelLockStateIfNew),
                this._frontDispatcher
                );
            ownedVehicle.SetGridCoord(gridColumn, gridRow);
            ownedVehicle.IsViewed = viewed;

            ownedVehicle.ProdRemainingAfterLastCollect = prodRemainingAfterLastCollect;
            ownedVehicle.LastCollectTimestamp = lastCollectTimeStamp;

            ownedVehicle.CurrentLevelConstructionStartTime = constructionStartTimestamp;
            if (constructionDurationInSeconds > 0) ownedVehicle.CurrentLevelConstructionDurationInSeconds = constructionDurationInSeconds;

            // Listeners are attached before the timers are checked, so a construction or travel
            // already over when the vehicle is built is handled by this manager.
            ownedVehicle.AddEventListener("EVT_HQ_VEHICLE_GRID_COORD_CHANGED", _onVehicleCoordChanged);
            ownedVehicle.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _onVehicleOwnedLevelUpFinished);
            ownedVehicle.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onVehicleOwnedTravelFinished);
            ownedVehicle.AddEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onVehicleOwnedChangedUpgradableType);

            _aIVehiclesOwned.Add(ownedVehicle);
            _aVehiclesOwned.Add(ownedVehicle);

            List<VehicleOwned> aOV = null;
            if (!_dVehiclesOwnedByType.TryGetValue(ownedVehicle.Type, out aOV))
            {
                _dVehiclesOwnedByType.Add(ownedVehicle.Type, aOV = new List<VehicleOwned>());
            }
            aOV.Add(ownedVehicle);

            List<IVehicleOwned> aIOV = null;
            if (!_dIVehiclesOwnedByType.TryGetValue(ownedVehicle.Type, out aIOV))
            {
                _dIVehiclesOwnedByType.Add(ownedVehicle.Type, aIOV = new List<IVehicleOwned>());
            }
            aIOV.Add(ownedVehicle);

            // Timers are checked after registration because an elapsed timer dispatches its finish
            // event at once, and the finish handling reads these collections to find the highest
            // level and to count vehicles.
            _checkConstructionTimer(ownedVehicle);
            _checkTravelTimer(ownedVehicle);
            _checkCurrencyProductionTimer(ownedVehicle);

            _setMaxCount(dataVehicle, checkLevelLockStateIfNew);

            // Only finished, unviewed vehicles join the to-be-viewed list here; vehicles under
            // construction are added when their construction ends.
            if (!ownedVehicle.IsViewed && !ownedVehicle.IsUnderConstruction)
            {
                _aVehiclesToBeViewed.Add(ownedVehicle);
            }

            CurrencyType producedCurrencyType = _getProductionCurrencyTypeFromVehicleType(ownedVehicle.Type);
            if (producedCurrencyType != CurrencyType.NONE)
            {
                // Producers store the current wallet amount of their currency as their global
                // stock.
                ownedVehicle.CurrentGlobalUserStock = _walletProvider.Wallet.GetItem(producedCurrencyType).Amount;
            }

            // The army may be null, as in the purchase and free-build paths.
            ownedVehicle.Army = troopArmy;

            return ownedVehicle;
        }

        /// <summary>
        /// Two cases. If the vehicle is no longer owned, just removed, only the current owned
        /// counts of its type are updated. Otherwise, if it constrains max counts, each for-sale
        /// type that depends on its type takes the max allowed by this vehicle's level, and that
        /// max is copied to the owned vehicles of that type.
        /// </summary>
        private void _setMaxCounts(VehicleOwned vehicleJustEndedConstruction)
        {
            if (!_aVehiclesOwned.Contains(vehicleJustEndedConstruction))
            {
                List<VehicleOwned> aOwnedVehicles;
                VehicleOwned owedVehicle;
                VehicleForSale aVehicleForSale;
                int aOVCount, i;
                aOwnedVehicles = GetMutableOwnedVehicles(vehicleJustEndedConstruction.Type);
                aOVCount = aOwnedVehicles == null?0:aOwnedVehicles.Count;
                for (i = 0; i < aOVCount; i++)
                {
                    owedVehicle = aOwnedVehicles[i];
                    owedVehicle.CurrentOwnedCount = aOVCount;
                }

                aVehicleForSale = GetMutableVehicleForSale(vehicleJustEndedConstruction.Type);
                if (aVehicleForSale != null)
                {
                    aVehicleForSale.CurrentOwnedCount = aOVCount;
                }
            }
            else if (vehicleJustEndedConstruction.IsConstrainingVehiclesMaxCounts)
            {
                int aVehicleForSaleCount = _aVehiclesForSale.Count;
                int j = 0;
                for (; j < aVehicleForSaleCount; j++)
                {
                    VehicleForSale aVehicleForSale = _aVehiclesForSale[j];
                    if (aVehicleForSale.MaxVehiclesCountDependent != vehicleJustEndedConstruction.Type) continue;
                    int aVehicleForSaleMaxOwnable = vehicleJustEndedConstruction.GetVehiclesMaxCount(aVehicleForSale.Type);
                    aVehicleForSale.MaxOwnedCount = aVehicleForSaleMaxOwnable;

                    List<VehicleOwned> aOwnedVehicles = GetMutableOwnedVehicles(aVehicleForSale.Type);
                    int aOVCount = aOwnedVehicles == null ? 0 : aOwnedVehicles.Count;
                    for (int k = 0; k < aOVCount; k++)
                    {
                        VehicleOwned owedVehicle = aOwnedVehicles[k];
                        owedVehicle.MaxOwnedCount = aVehicleForSaleMaxOwnable;
                    }
                }
            }
        }

        /// <summary>
        /// Max ownable defaults to 1. When the type depends on another, the highest completed level
        /// of that other type decides. Example: the dependency at level 3 allows 4 of this type, so
        /// MaxOwnedCount becomes 4 on every owned vehicle and on the for-sale entry; with no
        /// dependency vehicle owned it stays 1.
        /// </summary>
        private void _setMaxCount(IVehicleData vehicleData, bool checkLevelLockStateIfNew)
        {
            List<VehicleOwned> aOwnedVehicles;
            VehicleOwned owedVehicle;
            VehicleForSale aVehicleForSale;
            int aOVCount, i, aMaxOwnable;
            aOwnedVehicles = GetMutableOwnedVehicles(vehicleData.Type);
            aOVCount = aOwnedVehicles == null ? 0 : aOwnedVehicles.Count;
            aMaxOwnable = 1;

            if (vehicleData.MaxVehiclesCountDependent != VehicleType.NONE)
            {
                int levelIndex = GetOwnedVehicleHighestLevelIndex(vehicleData.MaxVehiclesCountDependent);
                if (levelIndex >= 0)
                {
                    VehicleData vData = _dbProvider.GetVehicle(vehicleData.MaxVehiclesCountDependent);
                    VehicleLevel data = _getVehicleLevel(vData, levelIndex, checkLevelLockStateIfNew);
                    if (data != null)
                    {
                        aMaxOwnable = data.GetVehiclesMaxCount(vehicleData.Type);
                    }
                }
            }

            for (i = 0; i < aOVCount; i++)
            {
                owedVehicle = aOwnedVehicles[i];
                owedVehicle.MaxOwnedCount = aMaxOwnable;
                owedVehicle.CurrentOwnedCount = aOVCount;
            }

            aVehicleForSale = GetMutableVehicleForSale(vehicleData.Type);
            if (aVehicleForSale == null) return;

            aVehicleForSale.MaxOwnedCount = aMaxOwnable;
            aVehicleForSale.CurrentOwnedCount = aOVCount;
        }

        /// <summary>
        /// Detaches the handlers added in _buildNewOwnedVehicle and removes the vehicle from every
        /// owned collection before disposing it; the per-type lists stay in their dictionaries even
        /// when they become empty.
        /// </summary>
        private void _disposeVehicleOwned(VehicleOwned vehicleOwned)
        {
            if (vehicleOwned == null) return;
            vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_GRID_COORD_CHANGED", _onVehicleCoordChanged);
            vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _onVehicleOwnedLevelUpFinished);
            vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onVehicleOwnedTravelFinished);
            vehicleOwned.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onVehicleOwnedChangedUpgradableType);

            _aVehiclesOwned.Remove(vehicleOwned);
            _aIVehiclesOwned.Remove(vehicleOwned);
            _aVehiclesToBeViewed.Remove(vehicleOwned);

            List<VehicleOwned> aOV = null;
            if (_dVehiclesOwnedByType.TryGetValue(vehicleOwned.Type, out aOV))
            {
                aOV.Remove(vehicleOwned);
            }

            List<IVehicleOwned> aIOV = null;
            if (_dIVehiclesOwnedByType.TryGetValue(vehicleOwned.Type, out aIOV))
            {
                aIOV.Remove(vehicleOwned);
            }

            vehicleOwned.Dispose();
        }

        /// <summary>
        /// Disposes the for-sale vehicles and the cached levels and clears every collection; owned
        /// vehicles only lose their handlers and are not disposed here. Returns at once when the
        /// collections were never built.
        /// </summary>
        private void _clearRam()
        {
            if (_aVehiclesForSale == null) return;
            VehicleForSale vForSale;
            int c = _aVehiclesForSale.Count;
            int i = 0;
            for (; i < c; i++)
            {
                vForSale = _aVehiclesForSale[i];
                vForSale.RemoveEventListener("EVT_HQ_VEHICLE_LOCK_STATE_CHANGED", _onVehicleForSaleLockStateChanged);
                vForSale.Dispose();
            }
            c = _aVehiclesLevels.Count;
            i = 0;
            for (; i < c; i++)
            {
                VehicleLevel oVLevel = _aVehiclesLevels[i];
                oVLevel.RemoveEventListener("EVT_HQ_VEHICLE_LOCK_STATE_CHANGED", _onVehicleLevelLockStateChanged);
                oVLevel.Dispose();
            }
            _aVehiclesForSale.Clear();
            _aIVehiclesForSale.Clear();
            _dVehicleLevelsByType.Clear();
            _dVehiclesForSaleByCateg.Clear();
            _dIVehiclesForSaleByCateg.Clear();
            _dVehiclesForSaleUnlockedNumByCateg.Clear();
            _aVehiclesLevels.Clear();
            _dVehicleLevelByLockDependence.Clear();
            _dVehiclesForSaleByType.Clear();

            VehicleOwned vOwned;
            c = _aVehiclesOwned.Count;
            i = 0;
            for (; i < c; i++)
            {
                vOwned = _aVehiclesOwned[i];
                vOwned.RemoveEventListener("EVT_HQ_VEHICLE_GRID_COORD_CHANGED", _onVehicleCoordChanged);
                vOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _onVehicleOwnedLevelUpFinished);
                vOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", _onVehicleOwnedTravelFinished);
                vOwned.RemoveEventListener("EVT_CHANGE_UPGRADABLE_TYPE", _onVehicleOwnedChangedUpgradableType);
            }
            _aVehiclesOwned.Clear();
            _aIVehiclesOwned.Clear();
            _dVehiclesOwnedByType.Clear();
            _dIVehiclesOwnedByType.Clear();
            _aVehiclesToBeViewed.Clear();
        }

        /// <summary>
        /// Runs once all three providers are ready: it stops listening for ready events, subscribes
        /// to each wallet item's amount changes, builds the collections and only then sets ready
        /// for game init. The first _build therefore runs while IsReadyForGameInit is still false.
        /// </summary>
        private void _checkReady()
        {
            if (!_dbProvider.IsReady || !_backupProvider.IsReady || !_walletProvider.IsReady) return;
            _dbProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            _backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            _walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            {
                int i = 0;
                int aW = this._walletProvider.Wallet.Items.Count;
                for (i = 0; i < aW; i++)
                {
                    this._walletProvider.Wallet.Items[i].AddEventListener("EVT_WALLET_AMOUNT_CHANGED", _onWalletItemAmountChanged);
                }
            }
            _build();
            _setReadyForGameInit();
        }

        /// <summary>
        /// Returns the cached level for a type and index, creating it on first request. Returns
        /// null when the data has no level at that index, and a null result is not cached. A new
        /// level gets a lock-state listener and joins _aVehiclesLevels, plus
        /// _dVehicleLevelByLockDependence when a vehicle-backed level type constrains it.
        /// checkLockStateIfNew matters only on creation; a cached level is returned unchanged.
        /// </summary>
        private VehicleLevel _getVehicleLevel(IVehicleData dataVehicle, int levelIndex, bool checkLockStateIfNew)
        {
            Dictionary<int, VehicleLevel> dLByVehicleType;
            VehicleLevel oL;
            if (!_dVehicleLevelsByType.TryGetValue(dataVehicle.Type, out dLByVehicleType))
            {
                _dVehicleLevelsByType.Add(dataVehicle.Type, dLByVehicleType = new Dictionary<int, VehicleLevel>());
            }
            if (!dLByVehicleType.TryGetValue(levelIndex, out oL))
            {
                if (dataVehicle.Levels == null || dataVehicle.Levels.Count <= levelIndex) return null;
                dLByVehicleType.Add(levelIndex, oL = new VehicleLevel(
                    dataVehicle.Levels[levelIndex],
                    _dbProvider.GetNewVehiclesUnlocks(dataVehicle.Type, levelIndex)
                    ));
                if(checkLockStateIfNew)_checkLevelLockState(oL);
                oL.AddEventListener("EVT_HQ_VEHICLE_LOCK_STATE_CHANGED", _onVehicleLevelLockStateChanged);
                _aVehiclesLevels.Add(oL);

                if (oL.LevelPrice != null && oL.LevelPrice.HasLevelConstraint)
                {
                    LevelDataType lockDependence = oL.LevelPrice.LevelConstraint.Type;
                    if (VehicleTypeUtility.FromLevelType(lockDependence) != VehicleType.NONE)
                    {
                        List<VehicleLevel> aOVLBL = null;
                        if (!_dVehicleLevelByLockDependence.TryGetValue(lockDependence, out aOVLBL))
                        {
                            _dVehicleLevelByLockDependence.Add(lockDependence, aOVLBL = new List<VehicleLevel>());
                        }
                        aOVLBL.Add(oL);
                    }
                }
            }
            return oL;
        }

        public void SetUserLevelIndex(int index)
        {
            // A repeated value is ignored; otherwise every cached level is rechecked, which covers
            // the XP constraints.
            if (_userLevelIndex == index) return;
            _userLevelIndex = index;
            _checkAllKnownLevelsLockState();
        }

        private void _checkAllKnownLevelsLockState()
        {
            for (int i = _aVehiclesLevels.Count, j = 0 ; j < i; j++)
            {
                _checkLevelLockState(_aVehiclesLevels[j]);
            }
        }

        /// <summary>
        /// Three cases: no constraint unlocks the level; an XP constraint locks it while the user
        /// level index is below the required index; a vehicle-backed constraint locks it while that
        /// vehicle's highest completed level is below it. Example: required 2 with highest 1 locks;
        /// with no vehicle owned the highest is -1, which also locks. Other level types unlock.
        /// </summary>
        private void _checkLevelLockState(VehicleLevel level)
        {

            if (level.LevelPrice == null || !level.LevelPrice.HasLevelConstraint)
            {
                level.IsLocked = false;
                return;
            }
            VehicleType vType = VehicleTypeUtility.FromLevelType(level.LevelPrice.LevelConstraint.Type);
            if (vType == VehicleType.NONE)
            {
                if (level.LevelPrice.LevelConstraint.Type == LevelDataType.XP)
                {
                    level.IsLocked = _userLevelIndex < level.LevelPrice.LevelConstraint.Index;
                    return;
                }
                level.IsLocked = false;
                return;
            }

            level.IsLocked = GetOwnedVehicleHighestLevelIndex(vType) < level.LevelPrice.LevelConstraint.Index;

        }

        /// <summary>
        /// After a level finishes, rechecks only the levels constrained by this vehicle's type,
        /// comparing each required index with the LevelIndex of the highest owned vehicle of that
        /// type.
        /// </summary>
        private void _checkUnlockLevels(VehicleOwned vehicle)
        {
            LevelDataType aType = LevelTypeUtility.FromVehicleType(vehicle.Type);
            if (aType == LevelDataType.NONE) return;

            // The parameter is replaced by the highest vehicle of the same type, so the vehicle
            // that just finished decides only if it is that one.
            vehicle = (VehicleOwned)GetOwnedVehicleAtHighestLevel(vehicle.Type);

            List<VehicleLevel> aOVBLD = null;
            if (!_dVehicleLevelByLockDependence.TryGetValue(aType, out aOVBLD)) return;
            int aOVBLDC = aOVBLD.Count;
            for (int i = 0; i < aOVBLDC; i++)
            {
                VehicleLevel level = aOVBLD[i];
                level.IsLocked = vehicle.LevelIndex < level.LevelPrice.LevelConstraint.Index;
            }
        }

        private void _onVehicleLevelLockStateChanged(IEventDispatcher target)
        {
            if (!(target is VehicleLevel)) return;
        }

        /// <summary>
        /// Keeps the unlocked counters in step with lock changes of for-sale entries and notifies
        /// views. The category key is expected to exist, which _build ensures for each for-sale
        /// entry.
        /// </summary>
        private void _onVehicleForSaleLockStateChanged(IEventDispatcher target)
        {
            if (!(target is VehicleForSale)) return;
            
            VehicleForSale aVehicleForSale = (VehicleForSale)target;
            if (aVehicleForSale.IsLocked)
            {
                _dVehiclesForSaleUnlockedNumByCateg[aVehicleForSale.Category.CategType]--;
                _vehiclesForSaleUnlockedNum--;
            }
            else
            {
                _dVehiclesForSaleUnlockedNumByCateg[aVehicleForSale.Category.CategType]++;
                _vehiclesForSaleUnlockedNum++;
            }

            DispatchEvent("EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED");
        }
        private void _onVehicleCoordChanged(IEventDispatcher target)
        {
            // A grid move needs nothing but a backup save.
            if (!(target is VehicleOwned)) return;
            DispatchEventToController(_evtSetUserBackupChanged);
        }

        /// <summary>
        /// Completes a construction. Returns at once when the vehicle has no construction start
        /// time, so a repeated finish event has no effect. For producers the last collect time
        /// becomes now when accelerated, or the scheduled end otherwise. Example: start 1,000,000
        /// ms and duration 60 s give 1,060,000.
        /// </summary>
        private void _processLevelUpFinished(VehicleOwned vehicleOwned, bool isAccelerated = false)
        {
            if (vehicleOwned == null) return;
            bool aHasCountdown = vehicleOwned.CurrentLevelConstructionStartTime > 0;
            if (!aHasCountdown) return;

            // Cancels this vehicle's acceleration purchase if it is still pending when the timer
            // ends. Inside OnPurchaseResult _purchased is already null, so the accelerated path
            // cancels nothing.
            if (_purchased == vehicleOwned && _purchaseType == HQPurchaseType.AccelerateVehicle)
            {
                _transactionProvider.CancelInGamePurchase(_purchased);
            }

            if (vehicleOwned.IsCurrenciesProducer)
            {
                int aConstructionDurationInSeconds = vehicleOwned.CurrentLevelConstructionDurationInSeconds > 0 ?
                    vehicleOwned.CurrentLevelConstructionDurationInSeconds : vehicleOwned.LevelPrice.TimeInSeconds;
                long aEndConstructionTimestamp = vehicleOwned.CurrentLevelConstructionStartTime + aConstructionDurationInSeconds * 1000;
                if (isAccelerated)
                {
                    vehicleOwned.LastCollectTimestamp = _dateManager.SafeNowTimestampUTC;
                }
                else
                {
                    vehicleOwned.LastCollectTimestamp = aEndConstructionTimestamp;
                }
            }

            vehicleOwned.CurrentLevelConstructionStartTime = 0;
            vehicleOwned.CurrentLevelConstructionDurationInSeconds = 0;
            vehicleOwned.Countdown = null;
           
            _vehicleOwnedUnderConstruction = null;

            // Unlocking runs before the max counts and the inventory check, so both see the new
            // level.
            _checkUnlockLevels(vehicleOwned);
            vehicleOwned.IsViewed = false;
            _aVehiclesToBeViewed.Add(vehicleOwned);
            DispatchEvent("EVT_HQ_INVENTORY_VEHICLES_TO_BE_VIEWED_COUNT_CHANGED");

            _setMaxCounts(vehicleOwned);
            DispatchEventToController("EVT_HQ_CMD_CHECK_INVENTORY");

            _checkCurrencyProductionTimer(vehicleOwned);

            // XP is sent only once ready; constructions finishing earlier, for instance timers
            // already elapsed during _build, add to the buffer that OnGameInit flushes.
            if (_isReadyForGameInit)
            {
                _xpEvent.AddedXp = vehicleOwned.XpGains;
                DispatchEventToController("EVT_CTR_ADD_LEVEL_XP", _xpEvent);
            }
            else
            {
                _xpToCollectOnInit += vehicleOwned.XpGains;
            }

            DispatchEventToController(_evtSetUserBackupChanged);

            // Toasts appear only for natural finishes of timed levels: level 0 reports a
            // construction and higher levels an upgrade with the level name.
            if (!isAccelerated && vehicleOwned.LevelPrice.TimeInSeconds > 0)
            {
                if (vehicleOwned.LevelIndex == 0)
                {
                    _toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_VEHICLE_CONSTRUCTION_FINISHED";
                    _toastEvent.DefaultLocalizedValue = "{0} construction is complete.";
                    _toastEvent.InjectedValues = new object[] { vehicleOwned.PurchasableName };
                    _toastEvent.colorLabel = Color.white;
                    DispatchEventToController("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
                }
                else
                {
                    _toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_VEHICLE_UPGRADE_FINISHED";
                    _toastEvent.DefaultLocalizedValue = "{0} upgrade to level {1} complete.";
                    _toastEvent.InjectedValues = new object[] { vehicleOwned.PurchasableName, vehicleOwned.LevelName };
                    _toastEvent.colorLabel = Color.white;
                    DispatchEventToController("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
                }
            }

            DispatchEvent("EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED");
            vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_ACTIVE_LEVEL_CHANGED");

            // _getEvent resets the shared event before the vehicle is attached.
            HQEvent e = _getEvent();
            e.Vehicle = vehicleOwned;
            DispatchEventToController("EVT_HQ_CMD_VEHICLE_LEVEL_CHANGED", e);
        }

        private void _onVehicleOwnedLevelUpFinished(IEventDispatcher target)
        {
            if (!(target is VehicleOwned)) return;
            _processLevelUpFinished((VehicleOwned)target);
        }

        /// <summary>
        /// Completes a travel with the same guard as constructions: no start time means nothing to
        /// do. A pending travel acceleration for this vehicle is cancelled, the travel fields and
        /// countdown are cleared, the backup is marked changed, and an arrival toast is shown
        /// unless accelerated.
        /// </summary>
        private void _processTravelFinished(VehicleOwned vehicleOwned, bool isAccelerated = false)
        {
            if (vehicleOwned == null) return;
            bool aHasCountdown = vehicleOwned.CurrentTravelStartTime > 0;
            if (!aHasCountdown) return;

            if (_purchased == vehicleOwned && _purchaseType == HQPurchaseType.AccelerateTravel)
            {
                _transactionProvider.CancelInGamePurchase(_purchased);
            }

            vehicleOwned.CurrentTravelStartTime = 0;
            vehicleOwned.CurrentTravelDurationInSeconds = 0;
            vehicleOwned.TravelCountdown = null;

            DispatchEventToController(_evtSetUserBackupChanged);

            if (!isAccelerated)
            {
                _toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_VEHICLE_TRAVEL_FINISHED";
                _toastEvent.DefaultLocalizedValue = "{0} has arrived at the destination.";
                _toastEvent.InjectedValues = new object[] { vehicleOwned.PurchasableName };
                _toastEvent.colorLabel = Color.white;
                DispatchEventToController("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
            }
        }

        private void _onVehicleOwnedTravelFinished(IEventDispatcher target)
        {
            if (!(target is VehicleOwned)) return;
            _processTravelFinished((VehicleOwned)target);
        }

        private void _onVehicleOwnedChangedUpgradableType(IEventDispatcher target)
        {
            // Relays the vehicle's upgradable-type change to this manager's listeners with the
            // vehicle attached.
            if (!(target is VehicleOwned)) return;
            _event.Vehicle = (VehicleOwned)target;
            DispatchEvent("EVT_CHANGE_UPGRADABLE_TYPE", _event);
        }

        /// <summary>
        /// Producers not under construction keep a production countdown started at their last
        /// collect time; any other vehicle loses it. A zero last collect time is replaced by now
        /// and stored. An existing countdown is re-initialised only when its start differs from
        /// LastCollectTimestamp, as after a collect.
        /// </summary>
        private void _checkCurrencyProductionTimer(VehicleOwned vehicleOwned)
        {
            bool aNeedsCountDown = !vehicleOwned.IsUnderConstruction && vehicleOwned.IsCurrenciesProducer;

            if (!aNeedsCountDown)
            {
                vehicleOwned.ProdCountdown = null;
                return;
            }

            if (vehicleOwned.ProdCountdown == null)
            {
                long aLastCollectTimestamp = vehicleOwned.LastCollectTimestamp;
                if (aLastCollectTimestamp == 0)
                {
                    aLastCollectTimestamp = _dateManager.SafeNowTimestampUTC;
                    vehicleOwned.LastCollectTimestamp = aLastCollectTimestamp;
                }

                vehicleOwned.ProdCountdown = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(aLastCollectTimestamp), false);
            }
            else if (vehicleOwned.LastCollectTimestamp > 0 && DateUtils.GetTimestampUTC(vehicleOwned.ProdCountdown.GetStartDateTime()) != vehicleOwned.LastCollectTimestamp)
            {
                vehicleOwned.ProdCountdown.Init(DateUtils.DateUTCFromTimestamp(vehicleOwned.LastCollectTimestamp));
            }
        }

        /// <summary>
        /// Creates a countdown only for a vehicle with a construction start time and none yet. The
        /// duration is the vehicle's own value if positive, else the level price time, and the end
        /// is start plus duration times 1000 ms. A level without time constraint, or already past
        /// its end, finishes at once through EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED instead.
        /// </summary>
        private void _checkConstructionTimer(VehicleOwned vehicleOwned)
        {
            bool aNeedsCountDown = vehicleOwned.CurrentLevelConstructionStartTime > 0;
            if (aNeedsCountDown && vehicleOwned.Countdown == null)
            {
                int aConstructionDurationInSeconds = vehicleOwned.CurrentLevelConstructionDurationInSeconds > 0 ? vehicleOwned.CurrentLevelConstructionDurationInSeconds : vehicleOwned.LevelPrice.TimeInSeconds;
                long aEndConstructionTimestamp = vehicleOwned.CurrentLevelConstructionStartTime + aConstructionDurationInSeconds * 1000;

                // Is finished? // Note: test over time constraint to allow to build a hq at level 0 instantly
                bool aIsFinished = (!vehicleOwned.LevelPrice.HasTimeConstraint) || _dateManager.SafeNowTimestampUTC > aEndConstructionTimestamp;

                if (aIsFinished)
                {
                    vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED");
                }
                else
                {
                    Countdown aC = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(vehicleOwned.CurrentLevelConstructionStartTime), aConstructionDurationInSeconds, false);
                    vehicleOwned.Countdown = aC;
                }
            }
            else if (!aNeedsCountDown && vehicleOwned.Countdown != null)
            {
                vehicleOwned.Countdown = null;
            }

            // Records any vehicle that still reports IsUnderConstruction; a finished vehicle does
            // not clear the field here.
            if (vehicleOwned.IsUnderConstruction) _vehicleOwnedUnderConstruction = vehicleOwned;
        }

        /// <summary>
        /// A travel needs both a start time and a positive duration. An elapsed travel dispatches
        /// the finish event, otherwise a countdown is created; a vehicle no longer travelling loses
        /// its countdown.
        /// </summary>
        private void _checkTravelTimer(VehicleOwned vehicleOwned)
        {
            bool aNeedsCountDown = vehicleOwned.CurrentTravelStartTime > 0 && vehicleOwned.CurrentTravelDurationInSeconds > 0;
            if (aNeedsCountDown && vehicleOwned.TravelCountdown == null)
            {
                int aConstructionDurationInSeconds = vehicleOwned.CurrentTravelDurationInSeconds;
                bool aIsFinished = _dateManager.SafeNowTimestampUTC > vehicleOwned.CurrentTravelStartTime + aConstructionDurationInSeconds*1000.0;

                if (aIsFinished)
                {
                    vehicleOwned.DispatchEvent("EVT_HQ_VEHICLE_TRAVEL_FINISHED");
                }
                else
                {
                    Countdown aC = _countdownProvider.GetCountdown(DateUtils.DateUTCFromTimestamp(vehicleOwned.CurrentTravelStartTime), aConstructionDurationInSeconds, false);
                    vehicleOwned.TravelCountdown = aC;
                }
            }
            else if (!aNeedsCountDown && vehicleOwned.TravelCountdown != null)
            {
                vehicleOwned.TravelCountdown = null;
            }
        }

        /// <summary>
        /// Each currency has a collecting building type and a production type; every other vehicle
        /// type produces nothing and maps to NONE.
        /// </summary>
        private CurrencyType _getProductionCurrencyTypeFromVehicleType(VehicleType vehicleType)
        {
            switch (vehicleType)
            {
                case VehicleType.CC1_BUILDING_COLLECT: return CurrencyType.CONSTRUCTION_CURRENCY_1;
                case VehicleType.CC1_PROD: return CurrencyType.CONSTRUCTION_CURRENCY_1;
                case VehicleType.CC2_BUILDING_COLLECT: return CurrencyType.CONSTRUCTION_CURRENCY_2;
                case VehicleType.CC2_PROD: return CurrencyType.CONSTRUCTION_CURRENCY_2;
                case VehicleType.CC3_BUILDING_COLLECT: return CurrencyType.CONSTRUCTION_CURRENCY_3;
                case VehicleType.CC3_PROD: return CurrencyType.CONSTRUCTION_CURRENCY_3;
                case VehicleType.TC_BUILDING_COLLECT: return CurrencyType.TROOP_CURRENCY;
                case VehicleType.TC_PROD: return CurrencyType.TROOP_CURRENCY;

                default: return CurrencyType.NONE;
            }
        }

        private void _onWalletItemAmountChanged(IEventDispatcher target)
        {
            // Only wallet items are subscribed to this handler, in _checkReady, so the dispatcher
            // is expected to be a WalletItem.
            WalletItem aWalletItem = (WalletItem)target;
            _refreshOwnedProductionVehiclesUserStock(aWalletItem.CurrencyType);
        }

        private void _refreshOwnedProductionVehiclesUserStock(CurrencyType currencyType)
        {
            // All producers of a currency share the wallet amount as their global stock.
            List<VehicleOwned> aOwnedPVehicles = _getOwnedProductionVehiclesFromCurrencyType(currencyType);
            int aOwnedPVehiclesCount = aOwnedPVehicles.Count;
            int i;
            int aCurrentGlobalUserStock = _walletProvider.Wallet.GetItem(currencyType).Amount;
            for (i = 0; i < aOwnedPVehiclesCount; i++)
            {
                aOwnedPVehicles[i].CurrentGlobalUserStock = aCurrentGlobalUserStock;
            }
        }

        private List<VehicleOwned> _getOwnedProductionVehiclesFromCurrencyType(CurrencyType currencyType)
        {
            // Always returns a new list, empty for currencies without a producer type.
            List<VehicleOwned> aRes = new List<VehicleOwned>();
            switch (currencyType)
            {
                case CurrencyType.CONSTRUCTION_CURRENCY_1:
                    List<VehicleOwned> aOV1CType1 = GetMutableOwnedVehicles(VehicleType.CC1_BUILDING_COLLECT);
                    if (aOV1CType1 != null) aRes.AddRange(aOV1CType1);
                    aOV1CType1 = GetMutableOwnedVehicles(VehicleType.CC1_PROD);
                    if (aOV1CType1 != null) aRes.AddRange(aOV1CType1);
                    return aRes;
                case CurrencyType.CONSTRUCTION_CURRENCY_2:
                    List<VehicleOwned> aOV1CType2 = GetMutableOwnedVehicles(VehicleType.CC2_BUILDING_COLLECT);
                    if (aOV1CType2 != null) aRes.AddRange(aOV1CType2);
                    aOV1CType2 = GetMutableOwnedVehicles(VehicleType.CC2_PROD);
                    if (aOV1CType2 != null) aRes.AddRange(aOV1CType2);
                    return aRes;
                case CurrencyType.CONSTRUCTION_CURRENCY_3:
                    List<VehicleOwned> aOV1CType3 = GetMutableOwnedVehicles(VehicleType.CC3_BUILDING_COLLECT);
                    if (aOV1CType3 != null) aRes.AddRange(aOV1CType3);
                    aOV1CType3 = GetMutableOwnedVehicles(VehicleType.CC3_PROD);
                    if (aOV1CType3 != null) aRes.AddRange(aOV1CType3);
                    return aRes;
                case CurrencyType.TROOP_CURRENCY:
                    List<VehicleOwned> aOV1CType4 = GetMutableOwnedVehicles(VehicleType.TC_BUILDING_COLLECT);
                    if (aOV1CType4 != null) aRes.AddRange(aOV1CType4);
                    aOV1CType4 = GetMutableOwnedVehicles(VehicleType.TC_PROD);
                    if (aOV1CType4 != null) aRes.AddRange(aOV1CType4);
                    return aRes;
                default:
                    return aRes;
            }
        }

        /// <summary>
        /// One-shot relay attached when a construction starts: it re-emits the finish on this
        /// manager with the vehicle and unsubscribes itself.
        /// </summary>
        private void _dispatchEndConstruction(IEventDispatcher dispatcher)
        {
            IVehicleOwned aVehicleOwned = dispatcher as IVehicleOwned;
            if (aVehicleOwned == null) return;
            aVehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _dispatchEndConstruction);
            _event.Vehicle = aVehicleOwned;
            DispatchEvent("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", _event);
        }

        private void _sendPurchaseResult(IPurchaseListener listener, IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
        {
            // A null listener means the result is dropped without notice.
            if (listener == null)
            {
                return;
            }
            listener.OnPurchaseResult(purchased, state, needsToBeAccelerated);
        }

        private CollectResult _getCollectResult(CollectResultType type, int collectedAmount = 0)
        {
            // The previous result is disposed before the new one is created, so a result obtained
            // earlier must not be used after another collect.
            if (_collectResult != null)
            {
                _collectResult.Dispose();
            }
            return _collectResult = CollectResult.Create(type, collectedAmount);
        }

        //**************************************
        //   Private types
        //**************************************
        private enum PurchaseType
        {
            None,
            Upgrade,
            New,
            Acceleration
        }
        
    }
}
