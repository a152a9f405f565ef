/*
 * Loads conversion tables from a database provider and exposes each one as an enumerator of ints.
 * InitGameActor subscribes to the provider's load events and builds the tables at once if the
 * database is already loaded, otherwise on its COMPLETE event; the database is released after the
 * copy. Every getter returns null until the first build marks the model ready, and any later build
 * dispatches CHANGE instead. Scout troop costs are kept per level, so callers pick a list by level
 * index.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Version;
using Com.NordeVo.Calls.Dto;

namespace Conversion
{
	public class ConversionDataManager : BasicModel, IConversionDataProvider
	{
		private IDbProvider _dbManager;

		private List<int> _scoutDistance;
		private List<int> _scoutDurationSeconds;
		private List<int> _scoutStrongCurrency;
		/// <summary>
		/// One list per level, filled from scout_tc_by_rv_level, or from the single scout_tc list
		/// when there are no per-level sets.
		/// </summary>
		private List<List<int>> _scoutTroopCurrency;

		private List<int> _troopTransportDistance;
		private List<int> _troopTransportDurationSeconds;
		private List<int> _troopTransportStrongCurrency;

		private List<int> _troopUpgradeDurationSeconds;
		private List<int> _troopUpgradeStrongCurrency;

		private List<int> _tasksListDurationSeconds;
		private List<int> _tasksListStrongCurrency;

		private List<int> _taskTimedDurationSeconds;
		private List<int> _taskTimedStrongCurrency;

		private List<int> _buildingUpgradeDurationSeconds;
		private List<int> _buildingUpgradeStrongCurrency;

		private List<int> _vehicleUpgradeDurationSeconds;
		private List<int> _vehicleUpgradeStrongCurrency;

		#region Public API

		/// <summary>
		/// Returns early once _isInit is set, so repeated calls neither re-register listeners nor
		/// replace the provider.
		/// </summary>
		public void InitGameActor(IDbProvider dbProvider)
		{
			if (_isInit)
				return;

			_dbManager = dbProvider;
			// Listeners are added before the loaded check, so a load that finishes later still
			// reaches _buildData.
			_dbManager.AddEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
			_dbManager.AddEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);

			InitGameActor();

			// If the database finished loading before this call, no COMPLETE event will trigger
			// the build, so it runs here.
			if (_dbManager.IsDbLoaded) 
			{
				_buildData();
			}
		}
		
		public IEnumerator<int> GetScoutDistance()
		{
			if (!IsReady)
				return null;
			
			return _scoutDistance.GetEnumerator();
		}

		public IEnumerator<int> GetScoutDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _scoutDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetScoutStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _scoutStrongCurrency.GetEnumerator();
		}

		/// <summary>
		/// Clamps the index into the available levels: with 3 sets, an index of 7 reads set 2 and
		/// an index of -1 reads set 0. Returns null when no sets were built.
		/// </summary>
		public IEnumerator<int> GetScoutTroopCurrency(int rvLevelIndex)
		{
			if (!IsReady)
				return null;
			
			if (_scoutTroopCurrency == null || _scoutTroopCurrency.Count < 1)
				return null;
			
			rvLevelIndex = Math.Max(0, Math.Min(_scoutTroopCurrency.Count - 1, rvLevelIndex));
			return _scoutTroopCurrency[rvLevelIndex].GetEnumerator();
		}

		public IEnumerator<int> GetTroopTransportDistance()
		{
			if (!IsReady)
				return null;
			
			return _troopTransportDistance.GetEnumerator();
		}

		public IEnumerator<int> GetTroopTransportDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _troopTransportDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetTroopTransportStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _troopTransportStrongCurrency.GetEnumerator();
		}

		public IEnumerator<int> GetTroopUpgradeDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _troopUpgradeDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetTroopUpgradeStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _troopUpgradeStrongCurrency.GetEnumerator();
		}

		public IEnumerator<int> GetTasksListDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _tasksListDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetTasksListStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _tasksListStrongCurrency.GetEnumerator();
		}

		public IEnumerator<int> GetTaskTimedDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _taskTimedDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetTaskTimedStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _taskTimedStrongCurrency.GetEnumerator();
		}

		public IEnumerator<int> GetBuildingUpgradeDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _buildingUpgradeDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int > GetBuildingUpgradeStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _buildingUpgradeStrongCurrency.GetEnumerator();
		}

		public IEnumerator<int> GetVehicleUpgradeDurationSeconds()
		{
			if (!IsReady)
				return null;
			
			return _vehicleUpgradeDurationSeconds.GetEnumerator();
		}

		public IEnumerator<int> GetVehicleUpgradeStrongCurrency()
		{
			if (!IsReady)
				return null;
			
			return _vehicleUpgradeStrongCurrency.GetEnumerator();
		}

		/// <summary>
		/// Mirrors the base readiness flag, which _buildData sets on its first run; a database
		/// ERROR leaves it false.
		/// </summary>
		public bool IsReady
		{
			get { return IsReadyForGameInit; }
		}

		/// <summary>
		/// Unsubscribes from and disposes the provider given to InitGameActor, so that provider's
		/// lifetime ends with this manager.
		/// </summary>
		public override void Dispose()
		{
			if (_isInit)
			{
				_dbManager.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
				_dbManager.RemoveEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);

				_dbManager.Dispose();
			}

			base.Dispose();
		}

		#endregion

		#region Private API

		/// <summary>
		/// COMPLETE rebuilds all tables, while ERROR is only logged. After an error, readiness is
		/// unchanged, and if no build happened before, the getters keep returning null.
		/// </summary>
		private void _onDbManagerEvent(string eventType)
		{
			switch (eventType)
			{
				// All DB were successfully loaded
				//
				case BasicEventTypes.COMPLETE:
					_buildData();
					break;

				// An error occured during DB loading
				//
				case BasicEventTypes.ERROR:
					Debug.LogError("ConversionDataManager::_onDbManagerEvent:: Db loading error!");
					break;
				    
				default: 
					break;
			}
		}

		/// <summary>
		/// Assigns the database's lists to the fields by reference; only the scout troop table is
		/// assembled into a new outer list.
		/// </summary>
		private void _buildData()
		{
			ConversionDb conversionDb = _dbManager.GetDb<ConversionDb>();

			_scoutDistance = conversionDb.scout_distance;
			_scoutDurationSeconds = conversionDb.scout_duration_seconds;
			_scoutStrongCurrency = conversionDb.scout_sc;

			_scoutTroopCurrency = new List<List<int>>();
			// A missing per-level collection counts as zero sets, so the loop is skipped and the
			// single-list fallback below applies.
			int troopCurrencySetsCount = conversionDb.scout_tc_by_rv_level == null ? 0 : conversionDb.scout_tc_by_rv_level.Count;
			for (int i = 0; i < troopCurrencySetsCount; i++)
			{
				_scoutTroopCurrency.Add(conversionDb.scout_tc_by_rv_level[i].values);
			}
			// Falls back to scout_tc as the only level; if that is also null, the list stays empty
			// and GetScoutTroopCurrency returns null.
			if (_scoutTroopCurrency.Count < 1 && conversionDb.scout_tc != null)
			{
				_scoutTroopCurrency.Add(conversionDb.scout_tc);
			}

			_troopTransportDistance = conversionDb.send_troops_distance;
			_troopTransportDurationSeconds = conversionDb.send_troops_duration_seconds;
			_troopTransportStrongCurrency = conversionDb.send_troops_sc;

			_troopUpgradeDurationSeconds = conversionDb.troop_upgrade_duration_seconds;
			_troopUpgradeStrongCurrency = conversionDb.troop_upgrade_sc;

			_tasksListDurationSeconds = conversionDb.tasks_list_duration_seconds;
			_tasksListStrongCurrency = conversionDb.tasks_list_sc;

			_taskTimedDurationSeconds = conversionDb.timed_task_duration_seconds;
			_taskTimedStrongCurrency = conversionDb.timed_task_sc;

			_buildingUpgradeDurationSeconds = conversionDb.building_upgrade_duration_seconds;
			_buildingUpgradeStrongCurrency = conversionDb.building_upgrade_sc;

			_vehicleUpgradeDurationSeconds = conversionDb.vehicle_upgrade_duration_seconds;
			_vehicleUpgradeStrongCurrency = conversionDb.vehicle_upgrade_sc;

			// ReleaseDb comes only after every read from conversionDb is done.
			_dbManager.ReleaseDb();

			// Notify that manager is ready to construct island
			//
			if (!IsReadyForGameInit)
			{
				// The first build flips readiness for game init; any later build, such as one
				// after a second COMPLETE, only dispatches CHANGE so that listeners refresh.
				_setReadyForGameInit();
			}
			else
			{
				DispatchEvent(BasicEventTypes.CHANGE);
			}
		}

		#endregion
	}
}
