/*
 * Turns one vehicle level DTO into a VehicleLevelData. It holds the level's prices, its production
 * and stock transactions, its troop and building counts, its XP gain and its description. For
 * levels of a vehicle that constrains the counts of other vehicle types, it also builds a per-type
 * maximum count table. Several integer fields are ObscuredInt from the Anti-Cheat Toolkit, and
 * each getter re-keys the stored value before returning it. VehicleData creates one of these per
 * level and reads BuildingsMaxCount, UnlockedTroopsSlotsCount and LevelIndex from it.
 */
namespace HQ
{
    // System & libs.
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;
    using System.Linq;
    using Com.NordeVo.Calls.Dto;
    using Com.NordeVo.Localization;
    using Com.NordeVo.Utility;
    using Description = Com.NordeVo.Utility.Description;
    using Level;
    using Shop;
    using CurrencyType = Shop.CurrencyType;
    using System.Collections.Generic;

    public class VehicleLevelData : IVehicleLevelData
    {
        #region Attributes & properties

        private ObscuredInt _index;
        /// <summary>
        /// Stays null unless constrainedCountTypes was passed in, which HQDataManager does only for
        /// RV. A null map is what makes IsConstrainingVehiclesMaxCounts false.
        /// </summary>
        private Dictionary<VehicleType, int> _vehiclesMaxCounts;
        /// <summary>
        /// Holds one entry per strong-currency price, or a single entry when the DTO lists none.
        /// </summary>
        private IList<LevelDataPrice> _prices;
        private bool _hasNextLevel;
        private Transaction _prodHr;
        private Transaction _maxStock;
        private int _promptCollectThreshold;
        private Description _desc;
        private ObscuredInt _buildingsMaxCount;
        private ObscuredInt _xpGains;
        private VehicleType _vehicleType;
        private ObscuredInt _troopsMaxCount;
        private ObscuredInt _unlockedTroopsSlotsCount;

        public VehicleLevelData() {}

        public static VehicleLevelData FromDto(Com.NordeVo.Calls.Dto.VehicleLevel dto, VehicleType vehicleType, int index, bool hasNextlevel, List<VehicleType> constrainedCountTypes, ILocalizer localizer)
        {
            if (dto == null )
                return null;

            VehicleLevelData ret = new VehicleLevelData();
            ret._index = index;
            if (null != constrainedCountTypes)
            {
                ret._vehiclesMaxCounts = new Dictionary<VehicleType, int>();
                int count = null == dto.vehicles_max_counts ? 0 : dto.vehicles_max_counts.Count;
                for (int i = 0; i < count; i++)
                {
                    var vhMaxCountDto = dto.vehicles_max_counts[i];
                    // Negative counts from the DTO are clamped to 0.
                    ret._vehiclesMaxCounts.Add(VehicleTypeUtility.FromDto(vhMaxCountDto.type), Math.Max(0, vhMaxCountDto.max_count));
                }

                // Pads the table so every constrained type has an entry. Example: constrained
                // types [A, B] and a DTO listing only A:3 give {A:3, B:0}.
                if (count != constrainedCountTypes.Count)
                {
                    // Setting missing count constraints.
                    count = constrainedCountTypes.Count;
                    for (int i = 0; i < count; i++)
                    {
                        VehicleType eType = constrainedCountTypes[i];
                        if (!ret._vehiclesMaxCounts.ContainsKey(eType))
                        {
                            ret._vehiclesMaxCounts.Add(eType, 0);
                        }
                    }
                }
            }

            ret._prices = new List<LevelDataPrice>();
            // Each strong-currency amount becomes its own single-item Transaction wrapped with the
            // same level_price, so three amounts yield three LevelDataPrice entries.
            if (dto.prices_sc != null && dto.prices_sc.Count != 0)
            {
                for (int i = 0; i < dto.prices_sc.Count; ++i)
                {
                    TransactionItem eScItem = new TransactionItem(CurrencyType.STRONG_CURRENCY, dto.prices_sc[i]);
                    List<TransactionItem> pricesList = new List<TransactionItem>() { eScItem };
                    Transaction trans = new Transaction(pricesList);
                    
                    ret._prices.Add(LevelDataPrice.FromDto(dto.level_price, trans));
                }
            }
            else
            {
                ret._prices.Add(LevelDataPrice.FromDto(dto.level_price));
            }

            ret._troopsMaxCount = dto.troop_count_max;
			ret._unlockedTroopsSlotsCount = dto.troop_slots_count;

			ret._hasNextLevel = hasNextlevel;
            ret._prodHr = Transaction.FromDto(dto.prod_hour);
            ret._maxStock = Transaction.FromDto(dto.max_stock);
            ret._promptCollectThreshold = Math.Max(0, dto.prompt_collect_threshold);
            ret._desc = Description.FromDto(dto.desc, localizer);
            // A level without a localized title falls back to the vehicle type's enum name.
            if (ret._desc.Title == null)
                ret._desc.Title = vehicleType.ToString();
            
            ret._xpGains = dto.xp_gains;
            ret._buildingsMaxCount = dto.buildings_max_count;

            ret._vehicleType = vehicleType;

            return ret;
        }
        #endregion

        #region From IVehicleLevelData

        public int BuildingsMaxCount 
        { 
            get 
            {
                // The key is changed on every read, so the stored encrypted form differs between
                // reads while the returned value stays the same.
                _buildingsMaxCount.RandomizeCryptoKey();
                return _buildingsMaxCount; 
            } 
        }
        public int XpGains 
        { 
            get 
            {
                _xpGains.RandomizeCryptoKey();
                return _xpGains; 
            } 
        }

        public Dictionary<VehicleType, int> VehiclesMaxCounts { get { return _vehiclesMaxCounts; } }
        /// <summary>
        /// Returns -1 when this level holds no count table; otherwise it returns the stored limit
        /// for the given type.
        /// </summary>
        public int GetVehiclesMaxCount(VehicleType vehicleType)
        {
            if (!IsConstrainingVehiclesMaxCounts)
                return -1;

            int ret = 1;
            _vehiclesMaxCounts.TryGetValue(vehicleType, out ret);
            return ret;
        }

        public int LevelIndex 
        { 
            get 
            {
                _index.RandomizeCryptoKey();
                return _index; 
            } 
        }
		/// <summary>
		/// Returns the first price entry, which is the one HQDataManager inspects for level
		/// constraints.
		/// </summary>
		public LevelDataPrice LevelPrice 
        { 
            get 
            {
                if (_prices == null || _prices.Count == 0)
                    return null;

                return _prices[0];
            } 
        }

        /// <summary>
        /// Returns every price entry, or null when the list is empty.
        /// </summary>
        public IList<LevelDataPrice> SalePrices 
        { 
            get 
            {
                if ((null == _prices || 0 == _prices.Count))
                    return null;

                return _prices;
            } 
        }

		public bool HasNextLevel { get { return _hasNextLevel; } }
		/// <summary>
		/// A level counts as a producer whenever the DTO's prod_hour produced a non-null
		/// Transaction.
		/// </summary>
		public bool IsCurrenciesProducer { get { return null != ProductionPerHour; } }
		public Transaction ProductionPerHour { get { return _prodHr; } }

		public Transaction MaxCurrenciesStock { get { return _maxStock; } }
        public int PromptCollectThreshold { get { return _promptCollectThreshold; } }
		public Description Description { get { return _desc; } }

		public bool IsConstrainingVehiclesMaxCounts { get { return null != _vehiclesMaxCounts; } }

        public VehicleType VehicleType
        {
            get { return _vehicleType; }
        }

        public int UnlockedTroopsSlotsCount
        {
            get 
            {
                _unlockedTroopsSlotsCount.RandomizeCryptoKey();
                return _unlockedTroopsSlotsCount; 
            }
        }

        public int TroopsMaxCount
        {
            get 
            {
                _troopsMaxCount.RandomizeCryptoKey();
                return _troopsMaxCount; 
            }
        }
        #endregion
    };
};
