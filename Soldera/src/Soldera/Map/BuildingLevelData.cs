/*
 * Holds one building level's values, converted from its DTO: price, description, XP gain, hourly
 * production, troop slot and troop limits, protection radius, moving price and the fighter stats
 * used in combat. FromDto is the only place the fields are set; after that the object is
 * read-only. Integer stats are stored as ObscuredInt and re-keyed on every read. The IFighter
 * members forward to the wrapped Fighter and fall back to null, NONE or false when no fighter was
 * built.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Fight;
using Level;
using Shop;
using Description = Com.NordeVo.Utility.Description;
using FighterId = Fight.FighterId;
using FighterType = Fight.FighterType;
using TroopType = Troops.TroopType;
using CurrencyType = Shop.CurrencyType;

namespace SOLDERA.Map
{
	public class BuildingLevelData: IFighter, IBuildingLevelData
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _protectionRadius;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _xpGains;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _index;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _unlockTroopSlotsCount;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _troopsMaxCount;
		bool _hasNextLevel;
		Description _desc;
		LevelDataPrice _price;
		Transaction _prod;
		Fighter _fighter;
		Transaction _movingPrice;

		public BuildingLevelData(): base(){/*Nothing to do here...*/}

		/// <summary>
		/// Returns null for a null DTO; index is the zero-based position in the level table, and
		/// hasNextlevel is supplied by the caller rather than derived here.
		/// </summary>
		public static BuildingLevelData FromDto(Com.NordeVo.Calls.Dto.BuildingLevel dto, int index, bool hasNextlevel, global::Fight.IFighterFavorites favoritesProvider, ILocalizer localizer)
		{
			if (dto == null)
				return null;

			BuildingLevelData res = new BuildingLevelData();
            
			res._index = index;
			res._price = LevelDataPrice.FromDto(dto.level_price);
			res._hasNextLevel = hasNextlevel;
			res._desc = Com.NordeVo.Utility.Description.FromDto(dto.desc, localizer);
			res._xpGains = dto.xp_gains;
			res._prod = Transaction.FromDto(dto.prod_hour);
			// The building's fighter id is built from the BUILDING fighter type, no troop type and
			// this level's index, so each level gets its own id.
			res._fighter = Fighter.FromDto(dto.fighter, FighterId.FromTypes(FighterType.BUILDING, TroopType.NONE, index), favoritesProvider);
			res._unlockTroopSlotsCount = dto.troop_slots_count;
			res._troopsMaxCount = dto.troop_count_max;
			res._protectionRadius = dto.protection_radius;
			// The moving price is a single strong-currency item whose amount is the DTO's
			// move_price_sc.
			res._movingPrice = new Transaction(new System.Collections.Generic.List<TransactionItem> { new TransactionItem(CurrencyType.STRONG_CURRENCY, dto.move_price_sc) });

			return res;
		}
		
		public Description Description
		{
			get{return _desc;}
		}

		public int ProtectionRadius
		{  
			get
			{
				// Re-encrypts the stored value with a new key before returning the decrypted int,
				// as all the ObscuredInt getters here do.
				_protectionRadius.RandomizeCryptoKey();
				return _protectionRadius;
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

		public int LevelIndex
		{
            get
            {
				_index.RandomizeCryptoKey();
				return _index;
			}
		}

		public LevelDataPrice LevelPrice
		{
			get
			{
				return _price;
			}
		}

		public bool HasNextLevel
		{
			get
			{
				return _hasNextLevel;
			}
		}

		public Transaction ProductionPerHour
		{
			get
			{
				return _prod;
			}
		}

        public int UnlockedTroopsSlotsCount
        {
            get
            {
                _unlockTroopSlotsCount.RandomizeCryptoKey();
                return _unlockTroopSlotsCount;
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

		public Transaction MovingPrice
		{
			get
			{
				return _movingPrice;
			}
		}

		#region IFighter members
		/// <summary>
		/// Each member below returns null, NONE or false when _fighter is null, so a level built
		/// without fighter data still satisfies IFighter.
		/// </summary>
		public FightingAbilities Abilities
		{
			get 
			{
				return _fighter == null ? null : _fighter.Abilities;
			}
		}

		public System.Collections.Generic.IEnumerator<FightingSpecialty> Specialties
		{
			get
			{
				return _fighter == null ? null : _fighter.Specialties;
			}
		}

		public System.Collections.Generic.IEnumerator<FighterId> FavoriteFighters
		{
			get
			{
				return _fighter == null ? null : _fighter.FavoriteFighters;
			}
		}

		public System.Collections.Generic.IEnumerator<FighterId> WorstFighters
		{
			get
			{
				return _fighter == null ? null : _fighter.WorstFighters;
			}
		}

		public FighterType FighterType
		{
			get
			{
				return _fighter == null ? FighterType.NONE : _fighter.FighterType;
			}
		}

		public TroopType TroopType
		{
			get
			{
				return _fighter == null ? TroopType.NONE : _fighter.TroopType;
			}
		}

		public bool IsBuilding
		{
			get
			{
				return _fighter == null ? false : _fighter.IsBuilding;
			}
		}

		public bool IsTroop
		{
			get
			{
				return _fighter == null ? false : _fighter.IsTroop;
			}
		}
		#endregion

        public string LevelName
        {
            get
            {
                // The display name is one-based: index 0 yields "1" and index 4 yields "5".
                return (this.LevelIndex + 1).ToString();
            }
        }
	}
}
