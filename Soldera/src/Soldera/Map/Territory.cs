/*
 * Models one map territory on the front end. It wraps a swappable TerritoryState, re-dispatches
 * that state's events, and forwards state and task queries with null, false or zero defaults. For
 * SCOUTABLE and HOSTILE_ZONE states it asks the front dispatcher for distance, travel duration and
 * price on first read, and caches them until the state changes or InvalidateDistance runs. In the
 * BUILDING_OWNED state it gets a TasksProvider through the dispatcher and keeps per-currency
 * production periods, which AddProductionPeriod appends and HarvestProduction turns into whole
 * units. Results from handlers are read from shared event objects right after each synchronous
 * dispatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

using Shop;
using Fight;
using Troops;
using Users;

namespace SOLDERA.Map {
	public class Territory : EventDispatcher, IDisposable, IMapData, ITasksProvider, ITerritory, ITerritoryState, IPurchasable
	{
		/// <summary>
		/// Current state; replaced only through State, which also disposes the previous one.
		/// </summary>
		private TerritoryState _state;

		private TileCoordQr _coord;
		private Transaction __price;
		private IEventDispatcher _frontDispatcher;

		/// <summary>
		/// Event type sent on the front dispatcher whenever harvesting or period rebasing changes
		/// production data.
		/// </summary>
		private string _evtTypeUserBackupChanged;

		private ICoroutiner _coroutiner;
		/// <summary>
		/// Reused for every tasks-provider request; _evtTaskToController resets it before each
		/// dispatch.
		/// </summary>
		private TaskEventToController __evtTaskToController = new TaskEventToController();

		private BuildingProdEvent __buildingProdEvent = new BuildingProdEvent();

		private int __durationInSeconds;
		private float __distance;
		/// <summary>
		/// Shared distance event from the constructor; _event resets it before every distance
		/// request.
		/// </summary>
		private MapDistanceEvent __event;

		/// <summary>
		/// When true, __distance, __durationInSeconds and __price hold the cached result;
		/// InvalidateDistance clears it.
		/// </summary>
		private bool _isDistanceValid;
		private long sectorId = -1;
		private bool _isSelected;

		private TasksProvider _tasksProvider;

		private bool isProtected;
		
		public Territory (IEventDispatcher frontDispatcher, ICoroutiner coroutiner, MapDistanceEvent evt, TileCoordQr coord, string evtTypeUserBackupChanged) {
			_coroutiner = coroutiner;
			_frontDispatcher = frontDispatcher;

			__event = evt;

			_evtTypeUserBackupChanged = evtTypeUserBackupChanged;

			_coord = coord;
			// Computed once from the initial coordinate; SetCoord replaces the coordinate but
			// leaves this id unchanged.
			sectorId = MapCoordConvert.OddQ.oddrToSectorOddq(_coord).id;
		}

		public TerritoryState State {
			get { return _state; }
			// Order matters: drop the cached distance, unhook and dispose the old state, hook the
			// new one, then create or release the tasks provider before announcing the change, so
			// listeners see a provider that matches the new state.
			set {
				if(_state == value) return;

				InvalidateDistance();

				if(_state != null) {
					_state.RemoveListener(_dispatchFromState);
					_state.Dispose();
				}

				_state = value;

				// States of type LOADING, NONE, NOT_PLAYABLE or SCOUTABLE are stored, but their
				// events are not re-dispatched.
				if(_state != null && _state.TerritoryStateType != TerritoryStateType.LOADING && _state.TerritoryStateType != TerritoryStateType.NONE && _state.TerritoryStateType != TerritoryStateType.NOT_PLAYABLE && _state.TerritoryStateType != TerritoryStateType.SCOUTABLE) {
					_state.AddListener(_dispatchFromState);
				}

				_checkTasksProvider();

				DispatchEvent("EVT_MAP_TERRITORY_STATE_CHANGED");
			}
		}

		/// <summary>
		/// Set only when a BUILDING_OWNED state is assigned, and cleared when any other state is
		/// assigned.
		/// </summary>
		public TasksProvider ____tasksProvider {
			get { return _tasksProvider; }
		}

		/// <summary>
		/// This and the task members that follow forward to the tasks provider, returning null,
		/// false or 0 when there is none.
		/// </summary>
		public void AccelerateNextTasksList(IPurchaseListener purchaseListener) {
			if(_tasksProvider == null) return;

			_tasksProvider.AccelerateNextTasksList(purchaseListener);
		}

		public Transaction NextTasksListAccelerationPrice {
			get {
				if(_tasksProvider == null) return null;

				return _tasksProvider.NextTasksListAccelerationPrice;
			}
		}

		public bool IsLoadingTasksList {
			get {
				if(_tasksProvider == null) return false;

				return _tasksProvider.IsLoadingTasksList;
			}
		}

		public List<ITask> AvailableTasks {
			get {
				if(_tasksProvider == null) return null;

				return _tasksProvider.AvailableTasks;
			}
		}

		public ITaskTimed RunningTask {
			get {
				if(_tasksProvider == null) return null;

				return _tasksProvider.RunningTask;
			}
		}

		public bool HasTimedTaskToCollect {
			get {
				if(_tasksProvider == null) return false;

				return _tasksProvider.HasTimedTaskToCollect;
			}
		}

		public bool IsTimedTaskRunning {
			get {
				if(_tasksProvider == null) return false;

				return _tasksProvider.IsTimedTaskRunning;
			}
		}

		public int RemainingTimeInSecondsToNextTasksList {
			get {
				if(_tasksProvider == null) return 0;

				return _tasksProvider.RemainingTimeInSecondsToNextTasksList;
			}
		}

		public Countdown NextTasksListCountdown {
			get {
				if(_tasksProvider == null) return null;

				return _tasksProvider.NextTasksListCountdown;
			}
		}

		public bool IsInstantTaskRunning {
			get {
				if(_tasksProvider == null) return false;

				return _tasksProvider.IsInstantTaskRunning;
			}
		}

		public ITileCoordQr TerritoryCoord { get { return _coord; } }
		public long TerritoryId { get { return _coord == null ? -1 : _coord.id; } }

		public bool IsSelected {
			get { return _isSelected; }
			set {
				if(_isSelected == value) return;

				_isSelected = value;

				DispatchEvent("EVT_MAP_TERRITORY_SELECTED_STATE_CHANGED");
			}
		}
		
		#region ITerritoryState
		/// <summary>
		/// The ITerritoryState members forward to the current state, returning NONE, 0, false or
		/// null while no state is set; IsProtected is stored locally instead.
		/// </summary>
		public TerritoryStateType TerritoryStateType { get { return _state == null ? TerritoryStateType.NONE : _state.TerritoryStateType; } }
		public int Difficulty { get { return _state == null ? 0 : _state.Difficulty; } }

		public bool IsLost { get { return _state == null ? false : _state.IsLost; } }

		public bool IsProtected{ get { return isProtected; } set { isProtected = value;} }

		public bool IsRemarquable { get { return _state == null ? false : _state.IsRemarquable; } }
		public bool IsOwned { get { return _state == null ? false : _state.IsOwned; } }

		/// <summary>
		/// Uses the state's countdown; if that is null, uses the provider's next-tasks-list
		/// countdown.
		/// </summary>
		public Countdown Countdown { get { return _state == null ? null : _state.Countdown == null && _tasksProvider != null ? _tasksProvider.NextTasksListCountdown : _state.Countdown; } }

		public Transaction Rewards { get { return _state == null ? null : _state.Rewards; } }
		public int RewardsInfluencePoints { get { return _state == null ? 0 : _state.RewardsInfluencePoints; } }

		public TerritoryStateType NextStateType { get { return _state == null ? TerritoryStateType.NONE : _state.NextStateType; } }
		public IFight FightingResults { get { return _state == null ? null : _state.FightingResults; } }

		public IVehicleComing VehicleComing { get { return _state == null ? null : _state.VehicleComing; } }
		public IBuildingOwned BuildingOwned { get { return _state == null ? null : _state.BuildingOwned; } }

		public ITroopArmy Army { get { return _state == null ? null : _state.Army; } }
		public IEnemy Enemy { get { return _state == null ? null : _state.Enemy; } }

		public FightingAbilities TotalAbilities { get { return _state == null ? null : _state.TotalAbilities; } }

		public TransactionItem AccelerationPrice { get { return _state == null ? null : _state.AccelerationPrice; } }

		public Transaction TotalProduction { get { return _state == null ? null : _state.TotalProduction; } }
		public int TotalInfluencePoints { get { return _state == null ? 0 : _state.TotalInfluencePoints; } }
		public int BaseInfluencePoints { get { return _state == null ? 0 : _state.BaseInfluencePoints; } }

		/// <summary>
		/// With no state or a negative state value, this falls back to the provider's time to the
		/// next tasks list; without a provider it uses the lazily computed travel duration.
		/// </summary>
		public int RemainingTimeInSeconds { get { return _state == null || _state.RemainingTimeInSeconds < 0 ? _tasksProvider == null ? _durationInSeconds : _tasksProvider.RemainingTimeInSecondsToNextTasksList : _state.RemainingTimeInSeconds; } }

		public bool ServerShouldCheckState { get { return _state == null ? false : _state.ServerShouldCheckState; } }
		#endregion

		public TileCoordQr TerritoryCoordMutable {
			get {
				return _coord;
			}
		}

		public long SectorId {
			get { return sectorId; }
		}

		/// <summary>
		/// Null is ignored and the current coordinate is kept; the cached distance is not
		/// invalidated here.
		/// </summary>
		public void SetCoord (TileCoordQr coord) {
			if (coord != null) {
				_coord = coord;
			}
		}

		/// <summary>
		/// Forces the next Distance, Price or duration read to recompute; the price transaction is
		/// cleared in place, not replaced.
		/// </summary>
		public void InvalidateDistance() {
			_isDistanceValid = false;
			__durationInSeconds = -1;
			__distance = -1;
			if(__price != null) __price.Clear();
		}

		/// <summary>
		/// After any state assignment, territories that are neither SCOUTABLE nor HOSTILE_ZONE
		/// report -1, because no computation runs for them.
		/// </summary>
		public float Distance {
			get {
				return _distance;
			}
		}

		#region IPurchasable impl
		/// <summary>
		/// Priority: the state's own price; otherwise the cached travel price; if that is null, the
		/// tasks provider's price.
		/// </summary>
		public Transaction Price {
			get {
				return _state == null || _state.Price == null ? _price == null && _tasksProvider != null ? _tasksProvider.Price : _price : _state.Price;
			}
		}

		public string PurchasableName {
			get {
				// The state's name is used only when the state supplies a price, matching the
				// first branch of Price.
				return _state != null && _state.Price != null ? _state.PurchasableName : "territory_not_localized";
			}
		}
		#endregion

		/// <summary>
		/// Unhooks the state without disposing it, drops all listeners, and resets selection and
		/// the cached distance.
		/// </summary>
		public override void Dispose () {
			if(_state != null) _state.RemoveListener(_dispatchFromState);

			_state = null;
			_isSelected = false;

			RemoveAllListeners();
			InvalidateDistance();
		}

		private void _dispatchFromState(string eventType, IEventDispatcher target, IEventData data) {
			DispatchEvent(eventType, data);
		}

		/// <summary>
		/// Resets the shared event for a new request and reuses one Transaction for the price,
		/// clearing it each time.
		/// </summary>
		private MapDistanceEvent _event {

			get {
				__event.BuildingOwned = null;
				__event.Territory = this;
				__event.TerritoryID = TerritoryId;

				if(__price == null) {
					__price = new Transaction();
				}

				__price.Clear();

				__event.Price = __price;
				__event.Distance = -1;
				__event.DurationInSeconds = -1;

				return __event;
			}
		}

		/// <summary>
		/// This getter and the two below share one lazy computation: the first read after
		/// invalidation fills all three values.
		/// </summary>
		private Transaction _price {
			get {
				if(!_isDistanceValid) {
					_validateDistance();
				}

				return __price;
			}
		}

		private int _durationInSeconds {
			get {
				if(!_isDistanceValid) {
					_validateDistance();
				}

				return __durationInSeconds;
			}
		}

		private float _distance {
			get {
				if(!_isDistanceValid) {
					_validateDistance();
				}

				return __distance;
			}
		}

		private void _validateDistance() {
			if(_isDistanceValid) return;

			// Other state types need no travel data, so the cache is marked valid without a
			// dispatch.
			if(TerritoryStateType != TerritoryStateType.SCOUTABLE && TerritoryStateType != TerritoryStateType.HOSTILE_ZONE) {
				_isDistanceValid = true;
				return;
			}

			var evt = _event;

			// Results are read back from evt as soon as the dispatch returns; any field no handler
			// sets stays -1, and the price stays empty.
			_frontDispatcher.DispatchEvent("EVT_MAP_CTRL_CALCULATE_DISTANCE_TIME_PRICE", evt);

			__durationInSeconds = evt.DurationInSeconds;
			__distance = evt.Distance;
			__price = evt.Price;

			_isDistanceValid = true;
		}

		/// <summary>
		/// Only BUILDING_OWNED territories keep a tasks provider; switching to any other type
		/// disposes it.
		/// </summary>
		private void _checkTasksProvider() {
			if(TerritoryStateType == TerritoryStateType.BUILDING_OWNED) {
				_buildTasksProvider();
			} else {
				_releaseTasksProvider();
			}
		}

		private void _buildTasksProvider() {
			if(_tasksProvider != null) return;

			var evt = _evtTaskToController();

			// A handler fills evt.TasksProvider during the dispatch; the provider is then
			// subscribed so its events are re-dispatched from this territory.
			_frontDispatcher.DispatchEvent("EVT_TASKS_CTRL_BUILD_TASKS_PROVIDER", evt);

			_tasksProvider = evt.TasksProvider;

			_tasksProvider.AddListener(_onTasksProviderEvent);
		}

		/// <summary>
		/// Unsubscribes before disposing, so no provider event reaches this territory afterwards.
		/// </summary>
		private void _releaseTasksProvider() {
			if(_tasksProvider == null) return;

			_tasksProvider.RemoveListener(_onTasksProviderEvent);
			_tasksProvider.Dispose();
			_tasksProvider = null;
		}

		private void _onTasksProviderEvent(string evtType, IEventDispatcher territory, IEventData data) {
			DispatchEvent(evtType, data);
		}

		/// <summary>
		/// Clears the previous result so a stale provider is never read from the reused event.
		/// </summary>
		private TaskEventToController _evtTaskToController() {
			__evtTaskToController.TasksProvider = null;
			__evtTaskToController.Territory = this;

			return __evtTaskToController;
		}

		/* ************
		 * PRODUCTION *
		 * ************ */
		private Dictionary<CurrencyType, List<TerritoryProductionPeriod>> _prodPeriods;
		private float _readyTime;
		private string _dispatchStateIsReadyId;

		/// <summary>
		/// Production periods are kept per currency, oldest first, in a dictionary created on first
		/// use; this enumerator is null unless the state is BUILDING_OWNED.
		/// </summary>
		private IEnumerator<KeyValuePair<CurrencyType, List<TerritoryProductionPeriod>>> _getProductionPeriods() {
			if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED) return null;
			if(_prodPeriods == null) {
				_prodPeriods = new Dictionary<CurrencyType, List<TerritoryProductionPeriod>>();
			}

			return _prodPeriods.GetEnumerator();
		}

		/// <summary>
		/// Returns null for non-owned territories or CurrencyType.NONE; otherwise returns the
		/// currency's list, creating an empty one only when createIfNeeded is true.
		/// </summary>
		private List<TerritoryProductionPeriod> _getProductionPeriods(CurrencyType currencyType, bool createIfNeeded = false) {
			if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED || currencyType == CurrencyType.NONE) return null;
			if(_prodPeriods == null) {
				_prodPeriods = new Dictionary<CurrencyType, List<TerritoryProductionPeriod>>();
			}

			List<TerritoryProductionPeriod> periods = null;
			if(_prodPeriods.TryGetValue(currencyType, out periods) || !createIfNeeded) return periods;

			_prodPeriods.Add(currencyType, periods = new List<TerritoryProductionPeriod>());

			return periods;
		}

		/// <summary>
		/// Removes the leading periods that ended at or before newProdStartTimestamp and returns
		/// them to the pool, then rebases the first remaining period to start there with the given
		/// carry.
		/// </summary>
		private void _cleanProductionPeriods(CurrencyType currencyType, long newProdStartTimestamp, double remaining) {
			if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED) return;
			if(_prodPeriods == null) return;
			List<TerritoryProductionPeriod> periods = _getProductionPeriods(currencyType, false);
			if(periods == null) return;

			int c = periods.Count;
			int i = 0;

			// Finds the first period still running after the new start; for example, with ends of
			// 100, 200 and open and a start of 150, it stops at index 1.
			for(; i < c; i++) {
				if(periods[i].EndTimestamp > newProdStartTimestamp) {
					break;
				}
			}
			// After the decrement, i + 1 periods are removed from the front: in that example the
			// period ending at 100 is removed and the one ending at 200 becomes first.
			i--;

			for(; i >= 0; i--) {
				TerritoryProductionPeriod period = periods[0];

				period.Dispose();

				periods.RemoveAt(0);
			}

			// The backup-changed event is sent only when the start or the carry actually changes.
			bool notify = periods[0].StartTimestamp != newProdStartTimestamp || periods[0].RemainingProd != remaining;

			periods[0].StartTimestamp = newProdStartTimestamp;
			periods[0].RemainingProd = remaining;

			if(notify) {
				_frontDispatcher.DispatchEvent(_evtTypeUserBackupChanged);
			}
		}

		/// <summary>
		/// Fills the shared BuildingProdEvent with production status, building level and army;
		/// returns null unless the territory is owned and has periods.
		/// </summary>
		public BuildingProdEvent ____currentProductionSpecs {
			get {
				if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED || _prodPeriods == null) return null;

				var evt = _getBuildingProdEvent();

				evt.TerritoryId = TerritoryId;
				evt.ProdStatus = ____prodStatus;
				// Reads BuildingOwned.ActiveLevel without a null check, so both must be set
				// whenever periods exist.
				evt.LevelIndex = BuildingOwned.ActiveLevel.LevelIndex;
				evt.Army = (TroopArmy)Army;

				return evt;
			}
		}

		/// <summary>
		/// Resets every field of the shared event so nothing from an earlier request carries into
		/// the next.
		/// </summary>
		private BuildingProdEvent _getBuildingProdEvent() {
			__buildingProdEvent.Army = null;
			__buildingProdEvent.LevelIndex = -1;
			__buildingProdEvent.StartTimestamp = -1;
			__buildingProdEvent.TerritoryId = -1;
			__buildingProdEvent.TroopType = TroopType.NONE;
			__buildingProdEvent.ProdStatus = null;
			__buildingProdEvent.AlreadyRunning = false;

			return __buildingProdEvent;
		}

		/// <summary>
		/// Builds a new list with one entry per currency, taking the carry and start from the last
		/// period of that currency.
		/// </summary>
		public List<UserDataTerritoryProduction> ____prodStatus {
			get {
				if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED || _prodPeriods == null) return null;
				
				List<UserDataTerritoryProduction> status = new List<UserDataTerritoryProduction>();
				UserDataTerritoryProduction data;
				var periods = _getProductionPeriods();
				while(periods.MoveNext()) {
					CurrencyType currencyType = periods.Current.Key;
					var currencyPeriods = periods.Current.Value;

					// After a harvest each list holds exactly one period; any other count is
					// logged, but the last period is still used.
					if(currencyPeriods.Count != 1) {
						Debug.LogWarning("Getting territory production status with an invalid production perdiods count!");
					}

					status.Add(data = new UserDataTerritoryProduction());

					TerritoryProductionPeriod period = currencyPeriods[currencyPeriods.Count-1];

					data.CurrencyType = currencyType;
					data.Prod = period.RemainingProd;
					data.StartTimestamp = period.StartTimestamp;
				}

				return status;
			}
		}

		/// <summary>
		/// Opens a new period per currency of the hourly production; per-currency carries and
		/// starts can override the defaults.
		/// </summary>
		public void AddProductionPeriod(long startTimestamp, Transaction totalProductionPerHour, Dictionary<CurrencyType, double> remainings, Dictionary<CurrencyType, long> starts, bool harvestNow = true) {
			if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED) return;

			if(totalProductionPerHour == null) {
				totalProductionPerHour = Transaction.ZERO;
			}

			var l = totalProductionPerHour.Items.Count;
			for(var i = 0; i < l; i++) {
				TransactionItem item = totalProductionPerHour.Items[i];
				List<TerritoryProductionPeriod> periods = _getProductionPeriods(item.CurrencyType, true);
				if(periods == null) continue;
				double remaining = 0;
				long realStart = startTimestamp;

				if(remainings != null && remainings.ContainsKey(item.CurrencyType))
					remaining = remainings[item.CurrencyType];

				if(starts != null && starts.ContainsKey(item.CurrencyType) && starts[item.CurrencyType] > 0)
					realStart = starts[item.CurrencyType];

				// The start is never earlier than startTimestamp: with startTimestamp 1000, a
				// stored start of 1500 is kept, but 800 becomes 1000.
				if(startTimestamp > realStart) realStart = startTimestamp;

				TerritoryProductionPeriod newPeriod = TerritoryProductionPeriod.Create(realStart, item, remaining);
				// The previous open period now ends where the new one begins, so time is split
				// without overlap.
				if(periods.Count > 0) {
					TerritoryProductionPeriod prevPeriod = periods[periods.Count - 1];
					prevPeriod.EndTimestamp = newPeriod.StartTimestamp;
				}

				periods.Add(newPeriod);
			}

			// By default a harvest is requested right away through the front dispatcher.
			if(harvestNow) {
				_frontDispatcher.DispatchEvent("EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW");
			}
		}

		/// <summary>
		/// Converts elapsed production into whole units per currency and returns them, rebasing
		/// each currency's periods so the same time is never counted twice; timestamps are in
		/// milliseconds.
		/// </summary>
		public Transaction HarvestProduction(long nowTimestamp) {
			if(TerritoryStateType != TerritoryStateType.BUILDING_OWNED) return Transaction.ZERO;

			Transaction h = Transaction.ZERO.Clone();

			IEnumerator<KeyValuePair<CurrencyType, List<TerritoryProductionPeriod>>> periods = _getProductionPeriods();

			const double MS_IN_ONE_HOUR = 1000d * 60d * 60d;

			while(periods.MoveNext()) {
				if(periods.Current.Key == CurrencyType.NONE) continue;
				h.AddValueForCurrencyType(periods.Current.Key, 0);
				
				double d;

				TransactionItem ii;
				TransactionItem i = h.GetItem(periods.Current.Key);

				List<TerritoryProductionPeriod> l = periods.Current.Value;
				int c = l.Count;
				c--;

				double _remaining = 0;

				int ic;
				TerritoryProductionPeriod item;
				// Closed periods: each adds its carry, floor(rate × duration / hour) units and a
				// fractional remainder, and pays one extra unit whenever the running fraction
				// reaches 1. For example, rate 10 over 45 minutes gives s = 7.5, so 7 units are
				// paid and 0.5 is carried.
				for(ic = 0; ic < c; ic++) {
					item = l[ic];
					_remaining += item.RemainingProd;
					d = Convert.ToDouble(item.EndTimestamp - item.StartTimestamp);

					double s = Convert.ToDouble((int)item.TotalProductionPerHour.Value) * d / MS_IN_ONE_HOUR;
					double _s = System.Math.Floor(s);
					double _l = s - _s;

					i.Value = (ObscuredInt) ((int)i.Value + Convert.ToInt32(_s));

					_remaining += _l;
					if(_remaining >= 1) {
						_remaining -= 1;
						i.Value = (ObscuredInt)((int)i.Value + 1);
					}
				}

				// The loop leaves ic at the last entry, which is the open period.
				item = l[ic++];

				long lastProdTimestamp = item.StartTimestamp;

				d = Convert.ToDouble(nowTimestamp - lastProdTimestamp);
				// The open period's stored carry joins the running fraction; a sum of 1 or more
				// pays one unit immediately.
				_remaining += item.RemainingProd;
				
				if(_remaining >= 1) {
					_remaining -= 1;
					i.Value = (ObscuredInt)((int)i.Value + 1);
				}

				ii = item.TotalProductionPerHour;

				double prod;
				// Milliseconds needed to finish the partial unit, rounded up: with rate 60 and a
				// carry of 0.5 this is 30000.
				prod = ((1 - _remaining) * MS_IN_ONE_HOUR) / Convert.ToDouble((int)ii.Value);
				if(prod != Math.Floor(prod)) prod = Math.Floor(prod) + 1;
				
				// If that much time has passed, one unit is paid, the carry resets, and the clock
				// moves to the moment the unit completed.
				if(d >= prod) {
					_remaining = 0;
					i.Value = (ObscuredInt)((int)i.Value + 1);
					lastProdTimestamp += Convert.ToInt64(prod);
					d = Convert.ToDouble(nowTimestamp - lastProdTimestamp);

					// Full-unit interval, rounded up (60000 ms at rate 60). Whole intervals in the
					// remaining time are paid, and lastProdTimestamp becomes the start of the
					// unfinished interval. For example, with 100000 ms elapsed: 1 unit at 30000, 1
					// more at 90000, and the new start is now − 10000.
					prod = MS_IN_ONE_HOUR / Convert.ToDouble((int)ii.Value);
					if(prod != Math.Floor(prod)) prod = Math.Floor(prod) + 1;

					int i_prod = Convert.ToInt32(Math.Floor(d / prod));
					lastProdTimestamp = nowTimestamp - (Convert.ToInt64(d) - (Convert.ToInt64(i_prod) * Convert.ToInt64(prod)));

					i.Value = (ObscuredInt)((int)i.Value + i_prod);
				}

				// If too little time passed for a unit, the start stays at the open period's start
				// and the carry is kept; in both cases the earlier closed periods are removed.
				_cleanProductionPeriods(periods.Current.Key, lastProdTimestamp, _remaining);
			}

			// Only a non-zero harvest is reported as a change to save.
			if(!h.IsZero()) {
				_frontDispatcher.DispatchEvent(_evtTypeUserBackupChanged);
			}

			return h;
		}
		
		MapEvent _mapEvent = new MapEvent();

		/// <summary>
		/// Cancels any pending delayed dispatch first, then sends the ready event with the shared
		/// MapEvent and clears it once the synchronous dispatch returns.
		/// </summary>
		private void _dispatchStateIsReady() {
			_unstackWaitAndDispatchStateisReady();
			
			_mapEvent.Territory = this;
			_mapEvent.TerritoryID = TerritoryId;

			_frontDispatcher.DispatchEvent("EVT_MAP_TERRITORY_STATE_IS_READY", _mapEvent);

			_mapEvent.Territory = null;
			_mapEvent.TerritoryID = -1;
		}

		/// <summary>
		/// A value of 0 dispatches now; any other value schedules one delayed dispatch, and calls
		/// made while one is pending only overwrite _readyTime.
		/// </summary>
		public void DispatchStateIsReady(float readyTime = 0) {
			if(readyTime == 0) {
				_dispatchStateIsReady();
			} else {
				_readyTime = readyTime;
				if(_dispatchStateIsReadyId == null) {
					_dispatchStateIsReadyId = _coroutiner.StackCoroutine(waitAndDispatchStateisReady(), CoroutineChannel.DEFAULT);
				}
			}
		}

		private void _unstackWaitAndDispatchStateisReady() {
			if(_dispatchStateIsReadyId != null) {
				_coroutiner.UnstackCoroutine(_dispatchStateIsReadyId);
				_dispatchStateIsReadyId = null;
			}
		}

		/// <summary>
		/// _dispatchStateIsReady also clears the stored id, so a later delayed call can schedule
		/// again.
		/// </summary>
		private IEnumerator waitAndDispatchStateisReady() {
			yield return new WaitForSeconds(_readyTime);

			_dispatchStateIsReady();
		}
	}


}
