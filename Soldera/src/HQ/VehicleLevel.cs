/*
 * Presents one vehicle level as a wrapper around a level data object. Nearly every getter forwards
 * to that object and falls back to a default (zero, null, false or VehicleType.NONE) when none is
 * set. The wrapper keeps two pieces of its own state: the list of vehicle types the level unlocks,
 * and a lock flag whose changes are announced through the inherited event dispatcher. The data
 * object can be swapped through the write-only setter, after which every forwarding getter reads
 * from the new one.
 */
using System.Collections.Generic;
using HQ;
using Level;
using Shop;

#region Data Interfaces
namespace HQ
{
	public class VehicleLevel : Com.NordeVo.Core.Event.EventDispatcher, IVehicleLevelData, IVehicleLevel
	{
		/// <summary>
		/// Source of all level values; it may be null, which the guarded getters turn into
		/// defaults.
		/// </summary>
		IVehicleLevelData        _dataVehicleLevel;
        /// <summary>
        /// Starts false, and only the IsLocked setter changes it.
        /// </summary>
        bool                     _isLocked;
		List<VehicleType>        _unlocks;

		/// <summary>
		/// Stores the unlocks list by reference, so later changes to the caller's list show through
		/// Unlocks.
		/// </summary>
		public VehicleLevel(IVehicleLevelData dataVehicleLevel, List<VehicleType> unlocks)
		{
			DataVehicleLevel = dataVehicleLevel;
			_unlocks         = unlocks;
		}

		/// <summary>
		/// Write-only, and replacing the data dispatches no event, unlike a lock change.
		/// </summary>
		public IVehicleLevelData DataVehicleLevel
		{
			set 
            { 
                _dataVehicleLevel = value; 
            }
		}

        public List<VehicleType> Unlocks
		{
			get { return _unlocks; }
		}

        public int GetVehiclesMaxCount(VehicleType vehicleType)
        {
            if (_dataVehicleLevel == null) return 0;
            return _dataVehicleLevel.GetVehiclesMaxCount(vehicleType);
        }
        public Dictionary<VehicleType, int> VehiclesMaxCounts
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.VehiclesMaxCounts; 
            }
        }
        public int BuildingsMaxCount
        {
            get 
            {
                if (_dataVehicleLevel == null) return 0;
                return _dataVehicleLevel.BuildingsMaxCount; 
            }
        }
        public int XpGains
        {
            get 
            {
                if (_dataVehicleLevel == null) return 0;
                return _dataVehicleLevel.XpGains; 
            }
        }
        public int LevelIndex
        {
            get 
            {
                if (_dataVehicleLevel == null) return 0;
                return _dataVehicleLevel.LevelIndex; 
            }
        }
        public string LevelName
        {
            // Turns the zero-based index into a one-based label: index 0 gives "1" and index 4
            // gives "5". With no data set, LevelIndex is 0, so the name is "1".
            get { return (LevelIndex + 1).ToString(); }
        }
        public LevelDataPrice LevelPrice
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.LevelPrice; 
            }
        }
        public IList<LevelDataPrice> SalePrices
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.SalePrices; 
            }
        }
        public bool HasNextLevel
        {
            get 
            {
                if (_dataVehicleLevel == null) return false;
                return _dataVehicleLevel.HasNextLevel; 
            }
        }
        public bool IsCurrenciesProducer
        {
            get 
            {
                if (_dataVehicleLevel == null) return false;
                return _dataVehicleLevel.IsCurrenciesProducer; 
            }
        }
        public Transaction ProductionPerHour
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.ProductionPerHour; 
            }
        }
        public Transaction MaxCurrenciesStock
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.MaxCurrenciesStock; 
            }
        }
        public int PromptCollectThreshold
        {
            get 
            {
                if (_dataVehicleLevel == null) return 0;
                return _dataVehicleLevel.PromptCollectThreshold; 
            }
        }
        public Com.NordeVo.Utility.Description Description
        {
            get 
            {
                if (_dataVehicleLevel == null) return null;
                return _dataVehicleLevel.Description; 
            }
        }

        public bool IsConstrainingVehiclesMaxCounts
        {
            get
            {
                if (_dataVehicleLevel == null) return false;
                return _dataVehicleLevel.IsConstrainingVehiclesMaxCounts; 
            }
        }

        public VehicleType VehicleType
        {
            get
            {
                if (_dataVehicleLevel == null) return HQ.VehicleType.NONE;
                return _dataVehicleLevel.VehicleType; 
            }
        }


        /// <summary>
        /// Unlike the getters above, this and TroopsMaxCount have no null check, so a data object
        /// must be set before either is read.
        /// </summary>
        public int UnlockedTroopsSlotsCount {
            get { return _dataVehicleLevel.UnlockedTroopsSlotsCount; }
        }

        public int TroopsMaxCount {
            get { return _dataVehicleLevel.TroopsMaxCount; }
        }

        public bool IsLocked {
            get { return _isLocked; }
            set {
                // Setting the same value returns early, so listeners hear
                // EVT_HQ_VEHICLE_LOCK_STATE_CHANGED only on a real change.
                if(value == _isLocked) return;
                _isLocked = value;
                DispatchEvent("EVT_HQ_VEHICLE_LOCK_STATE_CHANGED");
            }
        }
    }
}
#endregion
