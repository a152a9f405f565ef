using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;

namespace Fight
{
	/**
	 * An instance of Fighter represents a fighting unit: a building or a troop,
	 * usually at a precise level.
	 * 
	 * @note Can be instantiated only by static factory methods, which are in charge of 
	 * loading the data from embedded or DTO-network definitions.
	 * @note While a Fighter can be instantiated directly via one of the static factory 
	 * methods, a manager should be used providing a cache system to improve performance.
	 */
	public class Fighter : IFighter, IFighterFavorites, IFighterId
	{
		/// <summary>
		/// Built only through FromDto. Identity members delegate to the given id, and favorites
		/// delegate to the given provider.
		/// </summary>
		private FightingAbilities _abilities = null;
		private List<FightingSpecialty> _specialties = null;

		private IFighterId _id = null;
		private IFighterFavorites _favoritesProvider = null;

		private Fighter ()
		{
		}

		/**
		 * A static factory method to create Fighter instances from a Dto packet (server-side).
		 * 
		 * @return an instance of Fighter or null if some problem occurred
		 * when parsing the packet.
		 */
		public static Fighter FromDto (FighterDef dto, IFighterId fighterId, IFighterFavorites favoritesProvider)
		{
			if (dto == null) {
				return null;
			}
			var f = new Fighter ();
			f._id = fighterId;
			f._favoritesProvider = favoritesProvider;
			f._abilities = FightingAbilities.FromDto (dto.abilities);
			// The list stays null when the packet has no specialties, so Specialties then returns
			// null rather than an empty enumerator.
			var listCount = dto.specialties == null ? 0 : dto.specialties.Count;
			if (listCount > 0) {
				f._specialties = new List<FightingSpecialty> ();
				for (int i = 0; i < listCount; i++) {
					f._specialties.Add (FightingSpecialty.FromDto (dto.specialties [i]));
				}
			}
			return f;
		}

		/**
		 * Fighting abilities.
		 */
		public FightingAbilities Abilities {
			get {
				return _abilities;
			}
		}

		/**
		 * Specialties.
		 */
		public IEnumerator<FightingSpecialty> Specialties {
			get {
				if (_specialties == null) {
					return null;
				}
				return _specialties.GetEnumerator ();
			}
		}

		public FighterType FighterType {
			get {
				// Without an id, identity members fall back to defaults: NONE, false, level 0 and
				// level name "1".
				return _id == null ? FighterType.NONE : _id.FighterType;
			}
		}

		public Troops.TroopType TroopType {
			get {
				return _id == null ? Troops.TroopType.NONE : _id.TroopType;
			}
		}

		public bool IsBuilding {
			get {
				return _id == null ? false : _id.IsBuilding;
			}
		}

		public bool IsTroop {
			get {
				return _id == null ? false : _id.IsTroop;
			}
		}

		public int LevelIndex {
			get {
				return _id == null ? 0 : _id.LevelIndex;
			}
		}

		public string LevelName {
			get {
				return _id == null ? "1" : _id.LevelName;
			}
		}

		public IEnumerator<FighterId> FavoriteFighters {
			get {
				// Null when no favorites provider was given.
				return _favoritesProvider == null ? null : _favoritesProvider.FavoriteFighters;
			}
		}

		public IEnumerator<FighterId> WorstFighters {
			get {
				return _favoritesProvider == null ? null : _favoritesProvider.WorstFighters;
			}
		}
	}
}
