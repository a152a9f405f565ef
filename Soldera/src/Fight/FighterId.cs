using System.Collections.Generic;
using UnityEngine;
using Troops;
using Fight;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using TroopType = Troops.TroopType;

namespace Fight
{
	/**
	 * An instance of FighterId represents the id of a fighter (i.e. type, level, ...).
	 */
	public class FighterId : IFighterId
	{
		private FighterType _fighterType = FighterType.NONE;
		private TroopType _troopType = TroopType.NONE;
		private int _level = 0;

		/**
		 * To keep a rather "singleton" behaviour on these types of objects
		 * while avoiding to be one, we have a cache.
		 */
		private static Dictionary<string, FighterId> _instances = null;

		private FighterId ()
		{
		}

		/**
		 * A static factory method to create FighterId instances from a Dto packet.
		 * 
		 * @return an instance of FighterId or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FighterId FromDto (Com.NordeVo.Calls.Dto.FighterId dto)
		{
			if (dto == null) {
				return null;
			}
			// Fighter type
			var fighterType = FighterTypeUtility.FromDto (dto.fighter_type);
			if (fighterType == FighterType.NONE) {
				Debug.LogError ("EMBEDDED-OR-SERVER DATA TROUBLE! Unknonw fighter type!");
				return null;
			}
			// Troop type if any
			var troopType = TroopType.NONE;
			// Troop type is read only for troops; buildings keep NONE.
			if (fighterType == FighterType.TROOP) {
				troopType = TroopTypeUtility.FromDto (dto.troop_type);
			}
			// Level
			var levelIndex = dto.level_index;
			// End
			return FromTypes (fighterType, troopType, levelIndex);
		}

		/**
		 * A static factory method to create FighterId instances from c# types.
		 * 
		 * @note this method is called from FromDto.
		 * @note at least for building, should this method be called directly ?
		 * don't know, maybe for troop where you don't actually "create" the object
		 * yourself but you rather iterate over all troop types.
		 * 
		 * @return an instance of FighterId or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FighterId FromTypes (FighterType fighterType, TroopType troopType, int levelIndex)
		{
			if (fighterType == FighterType.NONE) {
				Debug.LogError ("EMBEDDED-OR-SERVER DATA TROUBLE! Unknonw fighter type!");
				return null;
			}
			// clef
			string key = fighterType.ToString ();
			if (fighterType == FighterType.TROOP) {
				if (troopType == TroopType.NONE) {
					Debug.LogError ("EMBEDDED-OR-SERVER DATA TROUBLE! Troop fighter has undefined troop type!");
					return null;
				}
				key += "_" + troopType.ToString ();
			}
			key += "_" + levelIndex;
			// instance eventuelle en cache (singleton)
			FighterId id = null;
			// One shared cache means the same key always returns the same instance, so ids can be
			// compared by reference.
			if (_instances == null) {
				_instances = new Dictionary<string, FighterId> ();
			} else {
				_instances.TryGetValue (key, out id);
			}
			if (id != null) {
				return id;
			}
			// sinon nouveau
			id = new FighterId ();
			id._fighterType = fighterType;
			id._troopType = troopType;
			id._level = levelIndex;
			_instances.Add (key, id);
			return id;
		}

		public FighterType FighterType {
			get {
				return _fighterType;
			}
		}

		public Troops.TroopType TroopType {
			get {
				return _troopType;
			}
		}

		public bool IsBuilding {
			get {
				return this.FighterType == FighterType.BUILDING;
			}
		}

		public bool IsTroop {
			get {
				// Anything that is not a building counts as a troop.
				return !IsBuilding;
			}
		}

		public int LevelIndex {
			get {
				return _level;
			}
		}

		public string LevelName {
			get {
				// LevelIndex is zero-based, so index 0 gives "1".
				return (LevelIndex + 1).ToString ();
			}
		}

		public Com.NordeVo.Calls.Dto.FighterId ToDto ()
		{
			var dto = new Com.NordeVo.Calls.Dto.FighterId ();
			dto.fighter_type = FighterTypeUtility.ToDto (this.FighterType);
			// The troop type is written even for buildings, where it is NONE.
			dto.troop_type = TroopTypeUtility.ToDto (TroopType);
			dto.level_index = _level;
			return dto;
		}
	}
}
