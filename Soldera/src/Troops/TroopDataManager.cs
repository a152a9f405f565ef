/*
 * Builds and serves the static troop, zombie and boss catalogue read from the troop database.
 * InitGameActor hooks the database events and builds at once if the database is already loaded. A
 * build also waits, through a localizer event, until the localizer is ready. The first build marks
 * the model ready for game init; a later build refills the same collections and dispatches
 * EVT_CHANGE. Troops and zombies are kept both in a list, in database order, and in a dictionary
 * by type; most lookups return null until the model is ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using UnityEngine;

namespace Troops
{
	public class TroopDataManager : BasicModel, IDisposable, IEventDispatcher, ITroopDataProvider, IZombieDataProvider
	{
		private IDbProvider _dbManager;

		private ILocalizer _localizer;

		private List<ITroopData> _aTroops;

		private Dictionary<TroopType, ITroopData> _dTroops;

		private List<ITroopData> _aZombies;

		private Dictionary<TroopType, ITroopData> _dZombies;

		private List<IZombieBossData> _aBosses;

		private Dictionary<int, List<TroopType>> _dUnlocks;

		/// <summary>
		/// Refund coefficients for cancelling recruitment, upgrades and travel, stored as absolute
		/// values of the database figures.
		/// </summary>
		private double _recruitedRefundCoeff;

		private double _upgradeRefundCoeff;

		private double _travelRefundCoeff;

		public double CancelRecruitedRefundCoeff
		{
			get
			{
				return _recruitedRefundCoeff;
			}
		}

		public double CancelTravelRefundCoeff
		{
			get
			{
				return _travelRefundCoeff;
			}
		}

		public double CancelUpgradeRefundCoeff
		{
			get
			{
				return _upgradeRefundCoeff;
			}
		}

		public bool IsReady
		{
			get
			{
				return IsReadyForGameInit;
			}
		}

		public IEnumerator<ITroopData> TroopsData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _aTroops.GetEnumerator();
			}
		}

		public IEnumerator<ITroopData> ZombiesData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _aZombies.GetEnumerator();
			}
		}

		public void InitGameActor(IDbProvider dbProvider, ILocalizer localizer)
		{
			// A repeated call is ignored, so the database listeners are not added twice.
			if (_isInit)
			{
				return;
			}
			_dbManager = dbProvider;
			((IEventDispatcher)_dbManager).AddEventListener("EVT_COMPLETE", _onDbManagerEvent);
			((IEventDispatcher)_dbManager).AddEventListener("EVT_ERROR", _onDbManagerEvent);
			_localizer = localizer;
			InitGameActor();
			if (_dbManager.IsDbLoaded)
			{
				// Otherwise the build runs when the database raises EVT_COMPLETE.
				_buildData();
			}
		}

		public IZombieBossData GetBoss(int bossIndex)
		{
			if (_aBosses == null)
			{
				return null;
			}
			if (bossIndex < 0 || bossIndex >= _aBosses.Count)
			{
				return null;
			}
			return _aBosses[bossIndex];
		}

		public ITroopData GetTroopData(TroopType type)
		{
			if (!IsReady)
			{
				return null;
			}
			ITroopData value = null;
			// Types missing from the troop table fall back to the zombie table, so this also
			// answers for zombies.
			if (!_dTroops.TryGetValue(type, out value))
			{
				value = GetZombieData(type);
			}
			return value;
		}

		public IEnumerator<TroopType> GetUnlockedTroopsAtUnlockerVehicleLevel(int unlockerVehicleLevel)
		{
			List<TroopType> value = null;
			// Keyed by the level-constraint index of a troop's first level price; returns null
			// when no troop unlocks at that level.
			if (_dUnlocks.TryGetValue(unlockerVehicleLevel, out value))
			{
				return value.GetEnumerator();
			}
			return null;
		}

		public ITroopData GetZombieData(TroopType type)
		{
			if (!IsReady)
			{
				return null;
			}
			ITroopData value = null;
			_dZombies.TryGetValue(type, out value);
			return value;
		}

		public ITroopLevelData GetTroopLevelData(TroopType type, int lvlIdx)
		{
			ITroopData troopData = GetTroopData(type);
			if (troopData == null || troopData.Levels == null)
			{
				return null;
			}
			// Clamps the index into the level range: with 3 levels, 5 gives 2 and -1 gives 0.
			lvlIdx = Math.Max(0, Math.Min(lvlIdx, troopData.Levels.Count - 1));
			return troopData.Levels[lvlIdx];
		}

		public ITroopLevelData GetZombieLevelData(TroopType type, int lvlIdx)
		{
			ITroopData zombieData = GetZombieData(type);
			if (zombieData == null || zombieData.Levels == null)
			{
				return null;
			}
			lvlIdx = Math.Max(0, Math.Min(lvlIdx, zombieData.Levels.Count - 1));
			return zombieData.Levels[lvlIdx];
		}

		public override void Dispose()
		{
			if (_isInit)
			{
				((IEventDispatcher)_dbManager).RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
				((IEventDispatcher)_dbManager).RemoveEventListener("EVT_ERROR", _onDbManagerEvent);
				((IEventDispatcher)_localizer).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
			}
			base.Dispose();
		}

		private void _onDbManagerEvent(string eventType)
		{
			switch (eventType)
			{
			case "EVT_COMPLETE":
				_buildData();
				break;
			case "EVT_ERROR":
				Debug.LogError((object)"TroopDataManager::_onDbManagerEvent:: Db loading error!");
				break;
			}
		}

		private void _buildData()
		{
			((IEventDispatcher)_localizer).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
			if (!_localizer.IsReady)
			{
				((IEventDispatcher)_localizer).AddEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
				return;
			}
			TroopDb troopDb = _dbManager.GetDb<TroopDb>();
			// The first build creates the collections; a rebuild empties and refills the existing
			// ones.
			if (!IsReadyForGameInit)
			{
				_dTroops = new Dictionary<TroopType, ITroopData>();
				_aTroops = new List<ITroopData>();
				_dZombies = new Dictionary<TroopType, ITroopData>();
				_aZombies = new List<ITroopData>();
				_aBosses = new List<IZombieBossData>();
				_dUnlocks = new Dictionary<int, List<TroopType>>();
			}
			else
			{
				_dTroops.Clear();
				_aTroops.Clear();
				_dZombies.Clear();
				_aZombies.Clear();
				_aBosses.Clear();
				_dUnlocks.Clear();
			}
			// Math.Abs keeps each coefficient non-negative: a database value of -0.5 is stored as
			// 0.5.
			_recruitedRefundCoeff = Math.Abs(troopDb.recruited_refund_coeff);
			_upgradeRefundCoeff = Math.Abs(troopDb.upgrade_refund_coeff);
			_travelRefundCoeff = Math.Abs(troopDb.traveling_refund_coeff);
			int count = troopDb.troops.Count;
			int i = 0;
			for (; i < count; i++)
			{
				Com.NordeVo.Calls.Dto.Troop dto = troopDb.troops[i];
				TroopData troopData = TroopData.FromDto(dto, _localizer);
				// Only the first level's price decides when a troop unlocks, and this requires
				// every troop to have at least one level; troops without a level constraint are
				// not listed in _dUnlocks.
				if (troopData.Levels[0].LevelPrice != null && troopData.Levels[0].LevelPrice.HasLevelConstraint)
				{
					List<TroopType> unlockedTypes = null;
					if (!_dUnlocks.TryGetValue(troopData.Levels[0].LevelPrice.LevelConstraint.Index, out unlockedTypes))
					{
						_dUnlocks.Add(troopData.Levels[0].LevelPrice.LevelConstraint.Index, unlockedTypes = new List<TroopType>());
					}
					if (!unlockedTypes.Contains(troopData.Type))
					{
						unlockedTypes.Add(troopData.Type);
					}
				}
				// If the database lists a type twice, the first entry is kept and later ones are
				// dropped.
				if (!_dTroops.ContainsKey(troopData.Type))
				{
					_aTroops.Add(troopData);
					_dTroops.Add(troopData.Type, troopData);
				}
			}
			count = troopDb.zombies.Count;
			i = 0;
			for (; i < count; i++)
			{
				Com.NordeVo.Calls.Dto.Troop dto = troopDb.zombies[i];
				TroopData troopData = TroopData.FromDto(dto, _localizer);
				if (!_dZombies.ContainsKey(troopData.Type))
				{
					_aZombies.Add(troopData);
					_dZombies.Add(troopData.Type, troopData);
				}
			}
			count = troopDb.bosses.Count;
			i = 0;
			for (; i < count; i++)
			{
				ZombieBoss bossDto = troopDb.bosses[i];
				// Each boss gets its position in the database list as its index, the same position
				// GetBoss reads from _aBosses.
				ZombieBossData bossData = ZombieBossData.FromDto(i, bossDto, _localizer);
				_aBosses.Add(bossData);
			}
			((IEventDispatcher)_dbManager).RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
			// A rebuild after the model is ready notifies listeners with EVT_CHANGE instead of
			// marking readiness again.
			if (!IsReadyForGameInit)
			{
				_setReadyForGameInit();
			}
			else
			{
				DispatchEvent("EVT_CHANGE");
			}
		}
	}
}
