/*
 * Holds one zombie boss read from its DTO: its index, description, fighting stats, influence
 * points and the localization keys of its dialogue. The constructor is private, so FromDto is the
 * only way to create one. Its fighter identity is fixed: always a troop of ZOMBIE_TYPE_BOSS at
 * level index 0, whatever the DTO holds. Names and sprite ids come from the description, and
 * dialogue text comes from the localizer. Dispose drops these references, and afterwards those
 * getters return null.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;
using Fight;
using FighterId = Fight.FighterId;
using FighterType = Fight.FighterType;

namespace Troops
{
	public class ZombieBossData : System.IDisposable, IFighter, IFighterFavorites, IFighterId, IZombieBossData
	{
		private Fighter _fighter;
		private int _ips;
		private int _index;
		private Description _desc;
		private ILocalizer _localizer;
		/// <summary>
		/// Localization keys of the boss's dialogue lines, in DTO order; GetLadyMessage indexes
		/// into this list.
		/// </summary>
		private List<string> _verbose = new List<string>();

		private ZombieBossData()
		{
		}

		public static ZombieBossData FromDto(int index, ZombieBoss dto, ILocalizer localizer)
		{
			if (dto == null)
			{
				return null;
			}
			ZombieBossData data = new ZombieBossData();
			// The index comes from the caller, not the DTO, and is returned as BossIndex.
			data._index = index;
			data._desc = Description.FromDto(dto.desc, localizer);
			// Favorites are read from the boss DTO through FighterFavorites. The id uses level
			// index 0 to match LevelIndex below.
			data._fighter = Fighter.FromDto(dto.fighter, FighterId.FromTypes(FighterType.TROOP, Troops.TroopType.ZOMBIE_TYPE_BOSS, 0), FighterFavorites.FromDto(dto));
			data._ips = dto.influence_points;
			data._localizer = localizer;
			data._verbose.Clear();
			// With no id list the boss has no dialogue, and GetLadyMessage returns null for every
			// index.
			if (dto.verbose_dialog_ids != null)
			{
				data._verbose.AddRange(dto.verbose_dialog_ids);
			}
			return data;
		}

		#region IFighter implementation
		public FightingAbilities Abilities
		{
			get
			{
				return _fighter != null ? _fighter.Abilities : null;
			}
		}

		public System.Collections.Generic.IEnumerator<Fight.FightingSpecialty> Specialties
		{
			get
			{
				return _fighter != null ? _fighter.Specialties : null;
			}
		}

		public System.Collections.Generic.IEnumerator<Fight.FighterId> FavoriteFighters
		{
			get
			{
				return _fighter != null ? _fighter.FavoriteFighters : null;
			}
		}

		public System.Collections.Generic.IEnumerator<Fight.FighterId> WorstFighters
		{
			get
			{
				return _fighter != null ? _fighter.WorstFighters : null;
			}
		}

		public Fight.FighterType FighterType
		{
			get
			{
				// Type, troop kind and building or troop flags are constants for a boss and do not
				// depend on _fighter.
				return FighterType.TROOP;
			}
		}

		public Troops.TroopType TroopType
		{
			get
			{
				return Troops.TroopType.ZOMBIE_TYPE_BOSS;
			}
		}

		public bool IsBuilding
		{
			get
			{
				return false;
			}
		}

		public bool IsTroop
		{
			get
			{
				return true;
			}
		}
		#endregion IFighter implementation

		#region IFighterId implementation

		public int LevelIndex
		{
			get
			{
				return 0;
			}
		}

		public string LevelName
		{
			get
			{
				return "1";
			}
		}
		#endregion

		public string GetLadyMessage(int index)
		{
			// Valid indexes run from 0 to Count - 1. With 3 ids, both -1 and 3 give null. A
			// disposed object, whose localizer is gone, also gives null.
			if (index < 0 || index > _verbose.Count - 1 || _localizer == null)
			{
				return null;
			}
			return _localizer.GetLocalizedText(_verbose[index]);
		}

		public int InfluencePoints
		{
			get
			{
				return _ips;
			}
		}

		public string BossName
		{
			get
			{
				return _desc == null ? null : _desc.Title;
			}
		}

		public string BossSpeaking
		{
			get
			{
				return _desc == null ? null : _desc.Subtitle;
			}
		}

		public int BossIndex
		{
			get
			{
				return _index;
			}
		}

		/// <summary>
		/// Asset is the living full body, ThirdAsset the killed body and SecondaryAsset the
		/// portrait. Each getter returns null when the description or that asset is missing.
		/// </summary>
		public string BossSpriteFullBodyAlive
		{
			get
			{
				return (_desc == null || _desc.Asset == null) ? null : _desc.Asset.Id;
			}
		}

		public string BossSpriteFullBodyKilled
		{
			get
			{
				return (_desc == null || _desc.ThirdAsset == null) ? null : _desc.ThirdAsset.Id;
			}
		}

		public string BossSpritePortrait
		{
			get
			{
				return (_desc == null || _desc.SecondaryAsset == null) ? null : _desc.SecondaryAsset.Id;
			}
		}

		/// <summary>
		/// Clears the fighter, localizer and description. Afterwards fighter members, names,
		/// sprites and messages return null, while the index, influence points and dialogue keys
		/// remain.
		/// </summary>
		public void Dispose()
		{
			_fighter = null;
			_localizer = null;
			_desc = null;
		}
	}
}
