/*
 * Holds what the map knows about one territory in one phase: its state type, the vehicle heading
 * there, a linked next state, the owned building, army, enemy, fight result, rewards and influence
 * points. Instances come only from GetTerritoryState, which shares one instance each for the none,
 * not-playable and scoutable (plain or lost) types and creates a new one for every other type. The
 * territory re-dispatches events from its vehicle and its building; setting MutableVehicleComing
 * or BuildingOwned moves those listeners, and Dispose removes them. Several getters derive values
 * from other objects, such as Enemy and NextStateType falling back to NextState, or Army reading
 * the arrived vehicle.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Fight;
using SOLDERA.Timer;
using Troops;
using Shop;
using System;
using UnityEngine;
using TroopArmy = Troops.TroopArmy;
namespace SOLDERA.Map
{
    public class TerritoryState : EventDispatcher, ITerritoryState, IPurchasable
    {
        private TerritoryStateType _stateType;
        private TerritoryStateType _nextStateType;

        private MutableVehicleComing _vehicleComing;

        private Transaction _rewards;
        private ObscuredInt _rewardsIPs;
        private int _baseIPs;

        private Transaction _price;

        private TerritoryState _nextState;

        private BuildingOwned _buildingOwned;

        private TroopArmy _army;
        private Troops.Enemy _enemy;

        private FightLogic _fight;

        private int _difficulty;

        private bool _serverShouldCheckState;

        /// <summary>
        /// Lazily created shared instances; any property set on one of them is seen by every
        /// territory that holds it.
        /// </summary>
        private static TerritoryState _territoryStateNone;
        private static TerritoryState _territoryStateNotPlayable;
        private static TerritoryState _territoryStateScoutable;
        private static TerritoryState _territoryStateScoutableLost;

        #region constructor
        /// <summary>
        /// Private, so GetTerritoryState is the only way to obtain an instance.
        /// </summary>
        private TerritoryState(TerritoryStateType stateType = TerritoryStateType.LOADING)
        {
            _stateType = stateType;
        }

        /// <summary>
        /// Two calls with NONE return the same object, while two calls with BUILDING_OWNED return
        /// two distinct ones; isLost only matters for SCOUTABLE.
        /// </summary>
        public static TerritoryState GetTerritoryState(TerritoryStateType stateType, bool isLost = false)
        {
            switch (stateType)
            {
                case TerritoryStateType.NONE:
                    if (_territoryStateNone == null)
                    {
                        _territoryStateNone = new TerritoryState(TerritoryStateType.NONE);
                    }
                    return _territoryStateNone;
                case TerritoryStateType.NOT_PLAYABLE:
                    if (_territoryStateNotPlayable == null)
                    {
                        _territoryStateNotPlayable = new TerritoryState(TerritoryStateType.NOT_PLAYABLE);
                    }
                    return _territoryStateNotPlayable;
                case TerritoryStateType.SCOUTABLE:
                    if (isLost)
                    {
                        if (_territoryStateScoutableLost == null)
                        {
                            _territoryStateScoutableLost = new TerritoryState(TerritoryStateType.SCOUTABLE);
                        }
                        // Set on every retrieval, so the lost instance reports IsLost even if it
                        // was cleared elsewhere; the plain scoutable instance keeps whatever
                        // IsLost it has, false by default.
                        _territoryStateScoutableLost.IsLost = true;
                        return _territoryStateScoutableLost;
                    }
                    if (_territoryStateScoutable == null)
                    {
                        _territoryStateScoutable = new TerritoryState(TerritoryStateType.SCOUTABLE);
                    }
                    return _territoryStateScoutable;
                default:
                    return new TerritoryState(stateType);
            }
        }
        #endregion

        public MutableVehicleComing MutableVehicleComing
        {
            get { return _vehicleComing; }
            set
            {
                // The old vehicle is detached before the new one is stored, so only the current
                // vehicle's acceleration-price changes are re-dispatched; a holder without a
                // MutableVehicle is stored but not listened to.
                if (_vehicleComing != null && _vehicleComing.MutableVehicle != null)
                {
                    _vehicleComing.MutableVehicle.RemoveEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", _dispatchAccelerationPriceChanged);
                }

                _vehicleComing = value;

                if (_vehicleComing != null && _vehicleComing.MutableVehicle != null)
                {
                    _vehicleComing.MutableVehicle.AddEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", _dispatchAccelerationPriceChanged);
                }
            }
        }

        public TerritoryState NextState
        {
            get { return _nextState; }
            set { _nextState = value; }
        }

		private Plugin _plugin
		{
			get
			{
				// Resolved on first use and cached; read again from Plugin.Instance for as long as
				// the cache is null.
				return (null == __plugin) ? __plugin = Plugin.Instance : __plugin;
			}
		}
		private Plugin __plugin;

		private IBuildingsDataProvider _buildingsDataProvicer
		{
			get
			{
				// Fetched from the plugin on first use and cached once non-null.
				return (null != __buildingsDataProvicer) ? __buildingsDataProvicer : __buildingsDataProvicer = _plugin.GetGameActor<IBuildingsDataProvider>();
			}
		}
		private IBuildingsDataProvider __buildingsDataProvicer;

		public Transaction Price
        {
            get
            {
                Transaction returnPrice = _price;
				// A clean zone with no explicit price costs the first building level, the level
				// data at index 0; every other type returns null when no price was set.
				if (returnPrice == null && TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
				{
					returnPrice = _buildingsDataProvicer.GetBuildingLevelDataAtIndex(0).LevelPrice.Price;
				}

				return returnPrice;
            }
            set
            {
                _price = value;
            }
        }

        public string PurchasableName
        {
            get
            {
                if (_buildingOwned != null)
                {
                    return _buildingOwned.PurchasableName;
                }
                // Fallback key used when no building is attached.
                return "territory_state_not_localized";
            }
        }

        #region implementation of IDisposable
        public override void Dispose()
        {
            // Detaches from the building and unlinks its Territory, the same steps the
            // BuildingOwned setter takes for a replaced building.
            if (_buildingOwned != null)
            {
                _buildingOwned.RemoveListener(_onBuildingEvent);
                _buildingOwned.Territory = null;
            }

            if (MutableVehicleComing != null && MutableVehicleComing.MutableVehicle != null)
            {
                MutableVehicleComing.MutableVehicle.RemoveEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", _dispatchAccelerationPriceChanged);
            }

            // Only these counters and the server flag are reset; rewards, army, enemy, fight,
            // building and vehicle references stay on the instance.
            _difficulty = 0;
            _baseIPs = 0;
            _serverShouldCheckState = false;
        }
        #endregion

        #region implementation of ITerritoryState
        public int Difficulty
        {
            get { return _difficulty; }
            set { _difficulty = value; }
        }

        public TerritoryStateType TerritoryStateType
        {
            get { return _stateType; }
            set { _stateType = value; }
        }

        public bool IsRemarquable
        {
            // True for every type except LOADING, NOT_PLAYABLE and SCOUTABLE.
            get { return _stateType != TerritoryStateType.LOADING && _stateType != TerritoryStateType.NOT_PLAYABLE && _stateType != TerritoryStateType.SCOUTABLE; }
        }

        private bool isLost;

        public bool IsLost
        {
            get { return isLost; }
            set { isLost = value; }
        }

        public bool IsOwned
        {
            // A clean zone counts as owned even though it has no building.
            get { return _stateType == TerritoryStateType.BUILDING_OWNED || _stateType == TerritoryStateType.CLEAN_ZONE; }
        }

        private bool wasALostZone;

        public bool WasALostZone
        {
            get
            {
                return wasALostZone;
            }
            set
            {
                wasALostZone = value;
            }
        }

        public Countdown Countdown
        {
            get
            {
                if (VehicleComing != null && VehicleComing.Vehicle != null)
                {
                    return VehicleComing.Vehicle.TravelCountdown;
                }

                return null;
            }
        }

        public int RemainingTimeInSeconds
        {
            get
            {
                if (VehicleComing != null && VehicleComing.Vehicle != null && VehicleComing.Vehicle.IsTravelling)
                {
                    return VehicleComing.Vehicle.RemainingTravelTimeInSeconds;
                }

                // -1 marks that no vehicle is travelling here; a travelling vehicle returns its
                // own remaining seconds.
                return -1;
            }
        }

        public Transaction Rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }

        public int RewardsInfluencePoints
        {
            get
            {
                // ObscuredInt keeps the value encrypted in memory; each read re-keys it before the
                // implicit conversion back to int, so the stored representation changes on every
                // access.
                _rewardsIPs.RandomizeCryptoKey();
                return _rewardsIPs;
            }
            set
            {
                _rewardsIPs = (ObscuredInt)value;
            }
        }

        public TerritoryStateType NextStateType
        {
            get
            {
                // A linked NextState wins over the stored type: with NextState set to a
                // HOSTILE_ZONE state, this returns HOSTILE_ZONE whatever was assigned here.
                if (_nextState == null)
                {
                    return _nextStateType;
                }
                return _nextState.TerritoryStateType;
            }
            set
            {
                _nextStateType = value;
            }
        }

        public IFight FightingResults
        {
            get { return _fight; }
            set
            {
                if (value == null)
                {
                    _fight = null;
                }
                // The value must be a FightLogic or null; any other IFight makes the cast throw
                // InvalidCastException.
                _fight = (FightLogic)value;
            }
        }

        public IVehicleComing VehicleComing
        {
            get { return _vehicleComing; }
        }

        public TransactionItem AccelerationPrice
        {
            get
            {
                // A building's acceleration price takes precedence over the vehicle's; null when
                // neither exists.
                if (this.BuildingOwned != null)
                {
                    return this.BuildingOwned.AccelerationPrice;
                }
                else if (this.MutableVehicleComing == null || this.MutableVehicleComing.MutableVehicle == null)
                {
                    return null;
                }
                else
                {
                    return this.MutableVehicleComing.MutableVehicle.AccelerationPrice;
                }
            }
        }

        public IBuildingOwned BuildingOwned
        {
            get { return _buildingOwned; }
            set
            {
                // Re-setting the same building returns early, so its listener is never added
                // twice.
                if (_buildingOwned == value)
                {
                    return;
                }
                if (_buildingOwned != null)
                {
                    _buildingOwned.RemoveListener(_onBuildingEvent);
                    // The old building is unlinked from this territory; the new building's
                    // Territory is not set here.
                    _buildingOwned.Territory = null;
                }

                // Any value other than a BuildingOwned or null makes the cast throw.
                _buildingOwned = (BuildingOwned)value;
                // A null value only clears the field; the listener is added when a building is set.
                if (_buildingOwned != null)
                {
                    _buildingOwned.AddListener(_onBuildingEvent);
                }
            }
        }

        public ITroopArmy Army
        {
            get
            {
                // Once troops have arrived, the army travelling in the vehicle is returned instead
                // of the _army field.
                if (TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED
                    && _vehicleComing != null
                    && _vehicleComing.MutableVehicle != null)
                {
                    if (_vehicleComing.MutableVehicle.Army == null || _vehicleComing.MutableVehicle.Army.TotalSoldiers <= 0)
                    {
                        // Only logs; the null or empty army is still returned.
                        Debug.LogError("NO ARMY WHEREAS STATE IS 'TROOPS ARRIVED'");
                    }
                    return _vehicleComing.MutableVehicle.Army;
                }

                return _army;
            }
            set
            {
                _army = (TroopArmy)value;
                // Fires on every assignment, including null and the same army again.
                DispatchEvent("EVT_MAP_TERRITORY_ARMY_CHANGED");
            }
        }

        public IEnemy Enemy
        {
            get
            {
                // With no own enemy, the next state's Enemy is used, which can itself fall back
                // further along the chain; a SCOUTED state linked to a hostile zone thus exposes
                // that zone's enemy.
                if (_enemy == null && _nextState != null)
                {
                    return _nextState.Enemy;
                }

                return _enemy;
            }
            set
            {
                _enemy = (Troops.Enemy)value;
            }
        }

        public FightingAbilities TotalAbilities
        {
            get
            {
                // Reads the fields directly, so the vehicle army of an arrived state and the enemy
                // of a next state are not counted here.
                if (_buildingOwned == null && _army == null && _enemy == null)
                {
                    return null;
                }

                // Starts from a copy of ZERO and accumulates each part with Add.
                FightingAbilities abilities = FightingAbilities.ZERO.Clone();

                if (_buildingOwned != null)
                {
                    // The active level's abilities are preferred over the building's base
                    // abilities.
                    abilities = abilities.Add(_buildingOwned.ActiveLevel != null ? _buildingOwned.ActiveLevel.Abilities : _buildingOwned.Abilities);
                }

                if (_army != null)
                {
                    // Own army and enemy army exclude each other: when _army is set, the enemy's
                    // army is ignored even if present.
                    abilities = abilities.Add(_army.TotalAbilities);
                }
                else if (_enemy != null && _enemy.HasArmy)
                {
                    abilities = abilities.Add(_enemy.Army.TotalAbilities);
                }

                return abilities;
            }
        }

        public Transaction TotalProduction
        {
            get
            {
                // Enemies add no production, so only building and army are considered; null when
                // both are missing.
                if (_buildingOwned == null && _army == null)
                {
                    return null;
                }

                Transaction production = Transaction.ZERO.Clone();

                if (_buildingOwned != null)
                {
                    // Hourly production of the active level, otherwise of the building itself.
                    production = production.Add(_buildingOwned.ActiveLevel != null ? _buildingOwned.ActiveLevel.ProductionPerHour : _buildingOwned.ProductionPerHour);
                }

                if (_army != null)
                {
                    production = production.Add(_army.TotalProduction);
                }

                return production;
            }
        }

        public int TotalInfluencePoints
        {
            get
            {
                int ips = BaseInfluencePoints;
                // Army influence counts only while a building is owned: base 10 plus an army worth
                // 5 gives 15 there, but 10 in any other state.
                if (TerritoryStateType == TerritoryStateType.BUILDING_OWNED && _army != null)
                {
                    ips += _army.TotalInfluencePoints;
                }
                return ips;
            }
        }

        public int BaseInfluencePoints
        {
            get { return _baseIPs; }
            set { _baseIPs = value; }
        }

        public bool ServerShouldCheckState
        {
            get { return _serverShouldCheckState; }
            // The flag can only become true while the state is LOADING; assigning true in any
            // other state stores false, and a later change of type does not reset it.
            set { _serverShouldCheckState = (_stateType == TerritoryStateType.LOADING) ? value : false; }
        }
        #endregion

        #region private methods
        private void onEnemyWasDestroyed()
        {
            if (_enemy != null)
            {
                // Disposed and then cleared, so a second call does nothing.
                _enemy.Dispose();
                _enemy = null;
            }
        }

        private void _dispatchAccelerationPriceChanged()
        {
            DispatchEvent("EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED");
        }

        private void _onBuildingEvent(string evtType, IEventDispatcher target, IEventData data)
        {
            // Running-task changes on the building are not forwarded; every other building event
            // is re-dispatched from this territory with the same type and data.
            if (evtType == "EVT_TASKS_LIST_RUNNING_TASK_CHANGED")
            {
                return;
            }

            DispatchEvent(evtType, data);
        }
        #endregion
    }
}
