/*
 * Loads the building level table from the database provider, once localization is ready, and
 * serves it through read-only accessors. InitGameActor wires the DB listeners and builds at once
 * if the DB is already loaded; otherwise EVT_COMPLETE triggers _buildData. _buildData defers
 * itself until the localizer is ready, then fills the level lists, refund coefficients, ranges and
 * the slot-unlock table. The first successful build marks the model ready for game init, and any
 * later rebuild dispatches EVT_CHANGE instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Com.NordeVo.Version;
using UnityEngine;
using Fight;

namespace SOLDERA.Map
{
    public class BuildingDataManager: BasicModel, IBuildingsDataProvider
    {
        private IDbProvider _dbManager;
        /// <summary>
        /// Maps a troop slot index to the lowest building level index that unlocks it; filled in
        /// _buildData, and a missing key means no level unlocks that slot.
        /// </summary>
        private IDictionary<int, int> requiredLevelToUnlockSlot = new Dictionary<int, int>();

        private ILocalizer _localizer;

        private List<BuildingLevelData> _aLevels;
        /// <summary>
        /// Holds the same instances as _aLevels, typed as the interface, so BuildingsLevelsData can
        /// return an IEnumerator&lt;IBuildingLevelData&gt; without casting.
        /// </summary>
        private List<IBuildingLevelData> _aILevels;
        private int _levelsCount;
        private double _upgradeRefundCoeff;
        private double _scoutRefundCoeff;
        private int _scoutFowMultiplier = 1;
        /// <summary>
        /// These defaults of 1 and 3 are what the getters return until the DB data has been built;
        /// ObscuredInt keeps the value encrypted in memory.
        /// </summary>
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _securedZoneVisibilityRange = 1;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _maximumAttackRange = 3;

        public BuildingDataManager():base() {/*Nothing to do here*/}

        public void InitGameActor(IDbProvider dbProvider, ILocalizer localizer)
        {
            // A second call is ignored, so the DB listeners are never registered twice.
            if(_isInit) return;

            _dbManager = dbProvider;
            _dbManager.AddEventListener("EVT_COMPLETE", _onDbManagerEvent);
            _dbManager.AddEventListener("EVT_ERROR", _onDbManagerEvent);

            this._localizer = localizer; 

            this.InitGameActor();

            // If the DB finished loading before this call, EVT_COMPLETE will not arrive again, so
            // the build runs now.
            if(_dbManager.IsDbLoaded)
                _buildData();
        }

        public bool IsReady
        {
            get{return IsReadyForGameInit;}
        }

        public double UpgradeRefundCoeff
        {
            get { return _upgradeRefundCoeff; }
        }

        public double ScoutRefundCoeff
        {
            get { return _scoutRefundCoeff; }
        }
        
        public int ScoutFogOfWarMultiplier
        {
            get { return _scoutFowMultiplier; }
        }

        public int SecuredZoneVisibilityRange
        {
            get 
            {
                // Re-encrypts the stored value with a new key on every read before returning the
                // decrypted int.
                _securedZoneVisibilityRange.RandomizeCryptoKey();
                return _securedZoneVisibilityRange; 
            }
        }

        public int MaximumEnemyAttackRange
        {
            get
            {
                _maximumAttackRange.RandomizeCryptoKey();
                return _maximumAttackRange;
            }
        }

        public IBuildingLevelData GetBuildingLevelDataAtIndex(int index)
        {
            // Returns null before the first build or outside 0.._levelsCount-1.
            if( _aLevels == null
            ||  index < 0 || index >= _levelsCount)
                return null;

            return _aLevels[index];
        }

        public IEnumerator<IBuildingLevelData> BuildingsLevelsData
        {
            get
            {
                // Each read returns a new enumerator over the list; null before the first build.
                if(_aILevels == null)
                    return null;

                return _aILevels.GetEnumerator();
            }
        }

        public int BuildingsLevelsCount
        {
            get { return _levelsCount; }
        }

        public int GetRequiredLevelToUnlockSlotAtIndex(int index)
        {
            // A slot that no level unlocks reports int.MaxValue, which no level index reaches.
            if(!requiredLevelToUnlockSlot.ContainsKey(index))
            {
                return int.MaxValue;
            }

            return requiredLevelToUnlockSlot[index];
        }

        public override void Dispose()
        {
            // The listeners are removed only after InitGameActor has run, because that is where
            // both providers are assigned.
            if(_isInit)
            {
                _dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
                _dbManager.RemoveEventListener("EVT_ERROR", _onDbManagerEvent);

                _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
            }

            base.Dispose();        
        }


        private void _onDbManagerEvent(string eventType)
        {
            switch(eventType)
            {
                case "EVT_COMPLETE":
                    _buildData();
                    break;

                // The error is only logged; nothing is built and the model's ready state is not
                // changed here.
                case "EVT_ERROR":
                    UnityEngine.Debug.LogError("BuildingDataManager::_onDbManagerEvent:: Db loading error!");
                    break;
            }
        }

        private void _buildData()
        {
            // Removing first means each pass leaves at most one registration from this method
            // while it waits for the localizer.
            _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);

            //Buildings data need localization to be ready to build
            if(!_localizer.IsReady)
            {
                _localizer.AddEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
                return;
            }

            BuildingDb dto = _dbManager.GetDb<BuildingDb>();

            // The first build allocates the lists; a later rebuild clears and refills those same
            // lists.
            if(!IsReadyForGameInit)
            {
                _aLevels = new List<BuildingLevelData>();
                _aILevels = new List<IBuildingLevelData>();
            }
            else
            {
                _aLevels.Clear();
                _aILevels.Clear();
            }

            // Negative DB values are made positive, e.g. -0.5 is stored as 0.5.
            _upgradeRefundCoeff = Math.Abs(dto.upgrade_refund_coeff);
            _scoutRefundCoeff = Math.Abs(dto.scout_refund_coeff);
            _scoutFowMultiplier = dto.scout_invisible_zone_duration_multiplier;
            _securedZoneVisibilityRange = dto.secured_zone_visibility_range;
            _maximumAttackRange = dto.max_attack_range;

            _levelsCount = dto.levels.Count;
            int i = 0;
            BuildingLevelData buildingLevelData;
            // A single favorites provider, built from the whole DB, is shared by every level.
            IFighterFavorites favoriteProvider = FighterFavorites.FromDto(dto);
            for( ;i<_levelsCount;++i)
            {
                // The third argument is true except for the last level: with 4 levels, indexes 0
                // to 2 get true and index 3 gets false.
                buildingLevelData = SOLDERA.Map.BuildingLevelData.FromDto(dto.levels[i], i, i<_levelsCount-1, favoriteProvider, _localizer);
                _aLevels.Add(buildingLevelData);
                _aILevels.Add(buildingLevelData);

                // Keeps the minimum level index per slot: if level 0 unlocks 2 slots and level 1
                // unlocks 3, slots 0 and 1 map to 0 and slot 2 maps to 1.
                for (int j = 0; j < buildingLevelData.UnlockedTroopsSlotsCount; j++)
                {
                    if (!requiredLevelToUnlockSlot.ContainsKey(j))
                    {
                        requiredLevelToUnlockSlot[j] = int.MaxValue;
                    }

                    int oldValue = requiredLevelToUnlockSlot[j];

                    if (oldValue > buildingLevelData.LevelIndex)
                    {
                        requiredLevelToUnlockSlot[j] = buildingLevelData.LevelIndex;
                    }
                }
            }

            // Only the completion listener is removed after a successful build; the error listener
            // stays until Dispose.
            _dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);

            // The first build marks the model ready for game init; later builds notify listeners
            // with EVT_CHANGE instead.
            if(!IsReadyForGameInit)
                _setReadyForGameInit();
            else
                DispatchEvent("EVT_CHANGE");
        }
    }
}
