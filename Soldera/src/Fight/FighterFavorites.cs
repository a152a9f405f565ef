/*
 * Builds the favorites and worst lists of fighter ids from one of three packet kinds and hands
 * them out as enumerators. The three FromDto overloads run the same steps: a null packet gives
 * null, and each list with at least one entry is converted item by item through FighterId.FromDto.
 * An absent or empty list leaves its field null, and the matching property then returns null, so
 * callers must test for null rather than expect an empty enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;

namespace Fight
{
	public class FighterFavorites : IFighterFavorites
	{
		/// <summary>
		/// Null unless the packet had at least one entry; this class never holds an empty list.
		/// </summary>
		private List<FighterId> _favorites = null;
		private List<FighterId> _worst = null;

		public FighterFavorites ()
		{
			// Empty
		}

		public static FighterFavorites FromDto (ZombieBoss dto)
		{
			if (dto == null) {
				return null;
			}
			var f = new FighterFavorites ();
			var listCount = dto.favorites == null ? 0 : dto.favorites.Count;
			if (listCount > 0) {
				f._favorites = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					// FighterId.FromDto gives null for an unknown fighter type, and that null is
					// added as it is, so entries may be null.
					f._favorites.Add (FighterId.FromDto (dto.favorites [i]));
				}
			}
			listCount = dto.worst == null ? 0 : dto.worst.Count;
			if (listCount > 0) {
				f._worst = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					f._worst.Add (FighterId.FromDto (dto.worst [i]));
				}
			}
			return f;
		}

		/// <summary>
		/// Same steps as the ZombieBoss overload, reading the troop packet's two lists.
		/// </summary>
		public static FighterFavorites FromDto (Troop dto)
		{
			if (dto == null) {
				return null;
			}
			var f = new FighterFavorites ();
			var listCount = dto.favorites == null ? 0 : dto.favorites.Count;
			if (listCount > 0) {
				f._favorites = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					f._favorites.Add (FighterId.FromDto (dto.favorites [i]));
				}
			}
			listCount = dto.worst == null ? 0 : dto.worst.Count;
			if (listCount > 0) {
				f._worst = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					f._worst.Add (FighterId.FromDto (dto.worst [i]));
				}
			}
			return f;
		}

		/// <summary>
		/// Same steps again, reading the building packet's two lists.
		/// </summary>
		public static FighterFavorites FromDto (BuildingDb dto)
		{
			if (dto == null) {
				return null;
			}
			var f = new FighterFavorites ();
			var listCount = dto.favorites == null ? 0 : dto.favorites.Count;
			if (listCount > 0) {
				f._favorites = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					f._favorites.Add (FighterId.FromDto (dto.favorites [i]));
				}
			}
			listCount = dto.worst == null ? 0 : dto.worst.Count;
			if (listCount > 0) {
				f._worst = new List<FighterId> ();
				for (int i = 0; i < listCount; i++) {
					f._worst.Add (FighterId.FromDto (dto.worst [i]));
				}
			}
			return f;
		}

		/**
		 * Fighters defined as preferred by the fighter (worst versus them).
		 * 
		 * @return an enumerator on FighterId instances or null if there is
		 * no such favorites.
		 */
		public IEnumerator<FighterId> FavoriteFighters {
			get {
				if (_favorites == null) {
					return null;
				}
				// Each read returns a fresh enumerator positioned before the first item, so
				// MoveNext must be called before Current.
				return _favorites.GetEnumerator ();
			}
		}

		/**
		 * Fighters defined as feared by the fighter (best versus them).
		 * 
		 * @return an enumerator on FighterId instances or null if there is
		 * no such favorites.
		 */
		public IEnumerator<FighterId> WorstFighters {
			get {
				if (_worst == null) {
					return null;
				}
				return _worst.GetEnumerator ();
			}
		}
	}
}
