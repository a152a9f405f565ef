/*
 * Builds one level of a troop from its DTO and exposes it read-only: unlock and recruit prices, XP
 * gains, production, influence points, description and fighting stats. FromDto sets every field,
 * and no other member of the class assigns them. Integer counters are kept in ObscuredInt, and
 * their getters re-key them on each read. Fighter-interface members forward to the wrapped Fighter
 * and fall back to null, NONE or false when it is absent.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Fight;
using Description = Com.NordeVo.Utility.Description;
using FighterId = Fight.FighterId;
using FighterType = Fight.FighterType;
using Level;
using Shop;
using UnityEngine;

namespace Troops
{
	public class TroopLevelData : IFighter, IFighterFavorites, IFighterId, ITroopLevelData
	{
		/// <summary>
		/// Kept as ObscuredInt so the value stays encrypted in memory; read it through XpGains.
		/// </summary>
		private ObscuredInt _xpGains;
		// Pay to unlock this level
		private LevelDataPrice _price;
		// Whether a next level is defined for this troop (there is a level allowed after) or not
		private bool _hasNextLevel;
		/// <summary>
		/// Localized title, subtitle and assets; if the DTO gives no title, the title is the troop
		/// type's enum name.
		/// </summary>
		private Description _desc;
		// Price to recruit a new troop of this level
		private Transaction _recrutPrice;
		// The associated troop
		private TroopType _troopType;
		private Transaction _prod;
		// Defines the level of this object within its category
		private ObscuredInt _index;
		// Fighting capabilities of the troop at this level
		private Fighter _fighter;

		/// <param name="dto">Dto.</param>
		/// <param name="troopType">Associated troop name.</param>
		/// <param name="index">Level index.</param>
		/// <param name="hasNextlevel">Whether a next level is defined for the troop.</param>
		/// <param name="localizer">Localizer.</param>
		public static TroopLevelData FromDto(Com.NordeVo.Calls.Dto.TroopLevel dto, TroopType troopType, int index, bool hasNextlevel, IFighterFavorites favoritesProvider,
			ILocalizer localizer)
		{
			if (dto == null)
			{
				return null;
			}
			TroopLevelData troopData = new TroopLevelData();
			troopData._index = index;

			// The first level has no unlock price. The price is nulled on the DTO object itself,
			// so the caller's DTO is changed before LevelDataPrice reads it.
			if (index == 0 && dto.level_price != null)
			{
				dto.level_price.price = null;
			}

			troopData._price = LevelDataPrice.FromDto(dto.level_price);
			troopData._hasNextLevel = hasNextlevel;
			troopData._desc = Description.FromDto(dto.desc, localizer);
			// Fallback title uses the enum name, e.g. a HUNTER level with no title gets "HUNTER".
			if (troopData._desc.Title == null)
			{
				troopData._desc.Title = troopType.ToString();
			}
			troopData._xpGains = dto.xp_gains;
			troopData._troopType = troopType;
			troopData._recrutPrice = Transaction.FromDto(dto.recruit_price);
			troopData._prod = Transaction.FromDto(dto.prod);

			// The fighter id is built from kind TROOP, this troop type and this level index, so a
			// level's fighter is tied to its position in the troop.
			FighterId fighterId = FighterId.FromTypes(FighterType.TROOP, troopType, index);
			troopData._fighter = Fighter.FromDto(dto.fighter, fighterId, favoritesProvider);
			// Influence points are declared further down next to their getter.
			troopData._ip = dto.influence_points;

			return troopData;
		}

		public int XpGains
		{
			get
			{
				// The value is re-encrypted under a fresh key on each read; the implicit
				// conversion then yields the plain int.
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

		public Description Description
		{
			get
			{
				return _desc;
			}
		}

		public Transaction RecruitPrice
		{
			get
			{
				return _recrutPrice;
			}
		}

		public TroopType TroopType
		{
			get
			{
				return _troopType;
			}
		}

		public Transaction Production
		{
			get
			{
				return _prod;
			}
		}

		/// <summary>
		/// Influence points, obscured like the other counters.
		/// </summary>
		private ObscuredInt _ip;
		public int InfluencePoints
		{
			get
			{
				_ip.RandomizeCryptoKey();
				return _ip;
			}
		}

		#region IFighter implementation

		public FightingAbilities Abilities
		{
			get
			{
				// Each fighter member reads through _fighter, which is null when Fighter.FromDto
				// gave nothing; callers must handle null enumerators.
				return _fighter != null ? _fighter.Abilities : null;
			}
		}

		public IEnumerator<FightingSpecialty> Specialties
		{
			get
			{
				return _fighter != null ? _fighter.Specialties : null;
			}
		}

		public IEnumerator<FighterId> FavoriteFighters
		{
			get
			{
				return _fighter != null ? _fighter.FavoriteFighters : null;
			}
		}

		public IEnumerator<FighterId> WorstFighters
		{
			get
			{
				return _fighter != null ? _fighter.WorstFighters : null;
			}
		}

		public FighterType FighterType
		{
			get
			{
				// Without a fighter the type is NONE, even though the id above was built as TROOP.
				return _fighter != null ? _fighter.FighterType : FighterType.NONE;
			}
		}

		public bool IsBuilding
		{
			get
			{
				return _fighter != null ? _fighter.IsBuilding : false;
			}
		}

		public bool IsTroop
		{
			get
			{
				return _fighter != null ? _fighter.IsTroop : false;
			}
		}
		#endregion IFighter implementation

		public string LevelName
		{
			get
			{
				// The shown level is one-based: index 0 reads "1" and index 2 reads "3".
				return (LevelIndex + 1).ToString();
			}
		}
	}
}
