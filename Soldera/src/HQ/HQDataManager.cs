/*
 * Turns the loaded HQ database into in-memory lookup tables for vehicle categories, vehicles and
 * the vehicles each vehicle level unlocks. Building needs two conditions: the database must be
 * loaded and the localizer must be ready. Whichever happens last triggers _buildData through an
 * event, or it runs straight from InitGameActor. The first complete build allocates every table
 * and marks the model ready. A later build clears the same collections, refills them in place and
 * dispatches EVT_CHANGE. The per-vehicle and per-level objects come from VehicleCateg, VehicleData
 * and VehicleLevelData.
 */
namespace HQ
{
    // System & lib.
    using UnityEngine;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Core.Model;
    using Com.NordeVo.Localization;
    using Com.NordeVo.Version;
    using Level;
    using System.Collections.Generic;

    public class HQDataManager : BasicModel , IHQDataProvider
    {
        #region Attributes, properties & events

        private IDbProvider _dbManager;
	    private ILocalizer _localizer;

	    /// <summary>
	    /// _aCategs and _aVehicles keep database order with duplicate types dropped, and the
	    /// dictionaries below index the same instances, so both views always hold the same objects.
	    /// </summary>
	    private List<VehicleCateg> _aCategs;
	    // Key is VehicleCategType.
	    private Dictionary<VehicleCategType, VehicleCateg> _dCategs;
	    // Key is VehicleType.
	    private Dictionary<VehicleType, VehicleCateg> _dCategsFromVehicleType;

	    private List<VehicleData> _aVehicles;
	    // Key is VehicleType.
	    private Dictionary<VehicleType,VehicleData> _dVehicles;

        // Key for level3 is VehicleType, key for level2 is VehicleLevelData index
        private Dictionary<VehicleType, Dictionary<int, List<VehicleType>>> _dNewVehiclesUnlocks;

        /// <summary>
        /// Stored as an absolute value, so a database value of -0.5 is kept as 0.5.
        /// </summary>
        private double _upgradeRefundCoeff;
        /// <summary>
        /// Running maximum of VehicleData.GlobalMaxBuildingsCount over every vehicle added to
        /// _dVehicles.
        /// </summary>
        private int _globalMaxBuildingsCount;

        public HQDataManager() {}

        /// <summary>
        /// Runs once, because later calls return on _isInit. The DB listeners are attached before
        /// IsDbLoaded is checked, so a load finishing in between still reaches _onDbManagerEvent.
        /// If the database is already loaded, the build is attempted now, and it may still wait on
        /// the localizer.
        /// </summary>
        public void InitGameActor(IDbProvider dbProvider , ILocalizer localizer) 
        {
	        if (_isInit)
		        return;

            _dbManager = dbProvider;
	        _dbManager.AddEventListener("EVT_COMPLETE" , _onDbManagerEvent);
	        _dbManager.AddEventListener("EVT_ERROR", _onDbManagerEvent);
	        _localizer = localizer;

            InitGameActor();

            if (_dbManager.IsDbLoaded)
		        _buildData();
        }

        #region From IHqDataProvider
        //----------------------------------------------------------------------

        public int GlobalMaxBuildingsCount { get { return _globalMaxBuildingsCount; } }
        /// <summary>
        /// Only true after the first full _buildData pass. The lookup members below use
        /// dictionaries that _buildData creates, so callers should check this before using them.
        /// </summary>
        public bool IsReady { get { return IsReadyForGameInit; } }
        public double UpgradeRefundCoeff { get { return _upgradeRefundCoeff; } }

        /// <summary>
        /// Returns null for a category type that was not in the database.
        /// </summary>
        public VehicleCateg GetCategory(VehicleCategType type)
        {
            VehicleCateg ret = null;
            _dCategs.TryGetValue(type, out ret);

            return ret;
        }
        /// <summary>
        /// Maps a vehicle type to the first database category that lists it; later categories
        /// listing the same type are ignored during the build.
        /// </summary>
        public VehicleCateg GetCategory(VehicleType type)
        {
            VehicleCateg ret = null;
            _dCategsFromVehicleType.TryGetValue(type, out ret);

            return ret;
        }
        public List<VehicleCateg> Categories { get { return _aCategs; } }

        public VehicleData GetVehicle(VehicleType type)
        {
            VehicleData ret = null;

            // It s a VehicleType...
            _dVehicles.TryGetValue(type, out ret);

            return ret;
        }
        public List<VehicleData> Vehicles { get { return _aVehicles; } }


        /// <summary>
        /// Example: if vehicle X has a level-0 price constraint of type VEHICLE_RV with index 2,
        /// then GetNewVehiclesUnlocks(RV, 2) returns a list containing X. Returns null when the
        /// unlocker type or the level has no entry.
        /// </summary>
        public List<VehicleType> GetNewVehiclesUnlocks(VehicleType unlockerType, int unlockerLevel)
        {
            Dictionary<int, List<VehicleType>> dNewVehiclesUnlocks = null;
            if (!_dNewVehiclesUnlocks.TryGetValue(unlockerType, out dNewVehiclesUnlocks))
                return null;

            List<VehicleType> vhList = null;
            dNewVehiclesUnlocks.TryGetValue(unlockerLevel, out vhList);
            return vhList;
        }
        //----------------------------------------------------------------------
        #endregion

        #endregion

        #region Public API

        public override void Dispose()
        {
	        // The listeners are removed only when initialisation ran. The localizer removal is
	        // harmless when _buildData never subscribed.
	        if (_isInit)
	        {
                _dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
                _dbManager.RemoveEventListener("EVT_ERROR", _onDbManagerEvent);
                _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
            }

            base.Dispose();
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// A load error is only logged; no data is built and IsReady stays false.
        /// </summary>
        private void _onDbManagerEvent(string eventType)
        {
	        switch(eventType)
	        {
	            case "EVT_COMPLETE":
		            _buildData();
		        break;

	            case "EVT_ERROR":
			        Debug.LogError("HQDataManager::_onDbManagerEvent:: Db loading error!");
		        break;
	        }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Removing the localizer listener first keeps repeated calls from subscribing _buildData
        /// more than once. If the localizer is not ready, it resubscribes and returns, so this
        /// method re-enters on EVT_READY_FOR_GAME_INIT.
        /// </summary>
        private void _buildData()
        {
	        _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT" , _buildData);
	        if (!_localizer.IsReady)
	        {
		        _localizer.AddEventListener("EVT_READY_FOR_GAME_INIT" , _buildData);
		        return;
	        }
	
	        var hqDb =  _dbManager.GetDb<Com.NordeVo.Calls.Dto.HqDb>();

	        // First build: allocate the tables. A rebuild instead clears the existing instances,
	        // so references already handed out through Categories and Vehicles see the new
	        // contents.
	        if(!IsReadyForGameInit)	
            {
                _aCategs = new List<VehicleCateg>();
                _dCategs = new Dictionary<VehicleCategType, VehicleCateg>();
                _dCategsFromVehicleType = new Dictionary<VehicleType, VehicleCateg>();

                _aVehicles = new List<VehicleData>();
                _dVehicles = new Dictionary<VehicleType, VehicleData>();

                _dNewVehiclesUnlocks = new Dictionary<VehicleType, Dictionary<int, List<VehicleType>>>();
            }
	        else
	        {

                _aCategs.Clear();
                _dCategs.Clear();
                _dCategsFromVehicleType.Clear();

                _aVehicles.Clear();
                _dVehicles.Clear();

                _dNewVehiclesUnlocks.Clear();

	        }

            _upgradeRefundCoeff = System.Math.Abs(hqDb.upgrade_refund_coeff);

	        // 1-Categories.
            // --------------------------------
	        int count = hqDb.categs.Count;
	        VehicleCateg categ = null;
	        for(int i = 0; i < count; i++)    
	        {
		        // A category type already seen is skipped, so the first occurrence in the database
		        // wins.
		        categ = VehicleCateg.FromDto(hqDb.categs[i], _localizer);

		        if(_dCategs.ContainsKey(categ.CategType))
			        continue;

				_aCategs.Add(categ);
				_dCategs.Add(categ.CategType, categ);

				int vhTypeCount = categ.VehiclesTypes.Count;
		        for(int j = 0; j < vhTypeCount; j++)
		        {
			        // A vehicle type listed by several categories keeps the first category that
			        // listed it.
			        if(_dCategsFromVehicleType.ContainsKey(categ.VehiclesTypes[j]))
				        continue;

				    _dCategsFromVehicleType.Add(categ.VehiclesTypes[j] , categ);

                }
	        }

	        // 2-Vehicles
	        // --------------------------------
	        count = hqDb.vehicles.Count;
	        VehicleData vehicle = null;
	        Com.NordeVo.Calls.Dto.Vehicle vh = null;

            // Only the RV key is ever added, so only the RV vehicle receives a list of
            // count-constrained types. Every other vehicle receives null.
            Dictionary<VehicleType, List<VehicleType>> dVhTypeRVCounter = new Dictionary<VehicleType, List<VehicleType>>();
	        List<VehicleType> vhRVCounter = null;

	        dVhTypeRVCounter.Add(VehicleType.RV , vhRVCounter = new List<VehicleType>());

	        // First pass collects each vehicle type flagged max_count_rv_depend, once each, before
	        // any VehicleData is built.
	        for(int i = 0; i < count; i++)
	        {
		        vh = hqDb.vehicles[i];
		        var vhType = VehicleTypeUtility.FromDto(vh.type);
		        if(vh.max_count_rv_depend && false == vhRVCounter.Contains(vhType))
			        vhRVCounter.Add(vhType);
	        }

	        for(int i = 0; i < count; i++)
	        {
                List<VehicleType> vhRVDependent = null;
                VehicleCateg vCateg = null;
		        vh = hqDb.vehicles[i];
		        var vhType = VehicleTypeUtility.FromDto(vh.type);

                // vhRVDependent stays null for every type except RV; VehicleLevelData then builds
                // per-type max counts only for RV levels.
                dVhTypeRVCounter.TryGetValue(vhType , out vhRVDependent);
                _dCategsFromVehicleType.TryGetValue(vhType , out vCateg);

		        vehicle = VehicleData.FromDto(vh, vCateg, vhRVDependent, _localizer);

		        // Dependencies managment.
		        if(vehicle.Levels[0].LevelPrice != null && vehicle.Levels[0].LevelPrice.HasLevelConstraint)
		        {
			        var levelConstraintType = VehicleTypeUtility.FromLevelType(vehicle.Levels[0].LevelPrice.LevelConstraint.Type);
			        if(levelConstraintType != VehicleType.NONE)
			        {
				        Dictionary<int, List<VehicleType>> vhLvlConstraintUnlocker = null;
				        if(false == _dNewVehiclesUnlocks.TryGetValue(levelConstraintType, out vhLvlConstraintUnlocker))
				        {
					        _dNewVehiclesUnlocks.Add(levelConstraintType, vhLvlConstraintUnlocker = new Dictionary<int, List<VehicleType>>());
				        }

				        List<VehicleType> vhTypeList = null;
				        if(false == vhLvlConstraintUnlocker.TryGetValue(vehicle.Levels[0].LevelPrice.LevelConstraint.Index, out vhTypeList))
				        {
					        vhLvlConstraintUnlocker.Add(vehicle.Levels[0].LevelPrice.LevelConstraint.Index, vhTypeList = new List<VehicleType>());
				        }

				        if(false == vhTypeList.Contains(vhType))
				        {
					        vhTypeList.Add(vhType);
				        }
			        }
		        }

		        // The unlock record above is written before this duplicate check, so a repeated
		        // vehicle type still adds its constraint even though its VehicleData is dropped.
		        if(_dVehicles.ContainsKey(vehicle.Type))
			        continue;

                _aVehicles.Add(vehicle);
		        _dVehicles.Add(vehicle.Type , vehicle);

                _globalMaxBuildingsCount = System.Math.Max(_globalMaxBuildingsCount, vehicle.GlobalMaxBuildingsCount);
	        }

            // After a build, later DB completions no longer trigger this method. The error
            // listener stays attached until Dispose.
            _dbManager.RemoveEventListener("EVT_COMPLETE" , _onDbManagerEvent);

	        // The first build flips the ready state; any later rebuild notifies listeners with
	        // EVT_CHANGE instead.
	        if(!IsReadyForGameInit)	
                _setReadyForGameInit();
	        else	
		        DispatchEvent("EVT_CHANGE");
        }
		#endregion
    };
};
