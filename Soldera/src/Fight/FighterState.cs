using System;
using Com.NordeVo.Calls.Dto;
using TroopUnit = Troops.TroopUnit;
using TroopType = Troops.TroopType;
using Troops;
using Fight;

namespace Fight
{
	/**
	 * Single IFighter. Part of the IFightResult state enumerator.
	 */
	public class FighterState : IFighterState
	{
		private FighterId _fighterId = null;
		private FightingAbilities _abilities = null;
		private int _count = 0;

		public FighterState ()
		{
		}

		/**
		 * A static factory method to create FighterState instances from a Dto packet.
		 * 
		 * @return an instance of FighterState or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FighterState FromDto (Com.NordeVo.Calls.Dto.FighterState dto)
		{
			if (dto == null) {
				return null;
			}
			// The whole state is dropped when its id cannot be parsed. FightResult adds the
			// resulting null to its lists.
			var fid = Fight.FighterId.FromDto (dto.id);
			if (fid == null) {
				return null;
			}
			return new FighterState (){ 
				_fighterId = fid,
				_count = dto.count,
				_abilities = FightingAbilities.FromDto (dto.abilities)
			};
		}

		/**
		 * Create a Dto representation of this instance. Dto communications over network use
		 * regular ints and not Obscure* values.
		 * 
		 * @return an instance of Dto.FighterState or null if there was a problem
		 * when creating the Dto.
		 */
		public Com.NordeVo.Calls.Dto.FighterState ToDto ()
		{
			var dto = new Com.NordeVo.Calls.Dto.FighterState ();
			if (Abilities != null) {
				dto.abilities = Abilities.ToDto ();
			}
			dto.count = _count;
			dto.id = _fighterId.ToDto ();
			return dto;
		}

		// Interface IFighterState

		public IFighterId FighterId {
			get {
				return _fighterId;
			}
			set {
				if (value == null) {
					_fighterId = null;
					return;
				}
				// The value is cast, so only FighterId instances are accepted; any other
				// IFighterId throws InvalidCastException.
				_fighterId = (FighterId)value;
			}
		}

		/// <summary>
		/// Not read from the packet. FightResult sets it from full defense and from the turn
		/// results.
		/// </summary>
		public int ActualRemainingDefense {
			get;
			set;
		}

		public FightingAbilities Abilities {
			get {
				return _abilities;
			}
			set {
				_abilities = value;
			}
		}

		public int FightersCount {
			get {
				return _count;
			}
			set {
				_count = value;
			}
		}

		public ITroopUnit ToUnit (ITroopLogicProvider troopLogicProvider = null)
		{
			return ToUnitMutable (troopLogicProvider);
		}

		public TroopUnit ToUnitMutable (ITroopLogicProvider troopLogicProvider = null)
		{
			// Returns null for buildings, for troop type NONE and for ZOMBIE_TYPE_BOSS.
			if (!FighterId.IsTroop || FighterId.TroopType == TroopType.NONE || FighterId.TroopType == TroopType.ZOMBIE_TYPE_BOSS) {
				return null;
			}
			return new TroopUnit (FighterId.TroopType, FightersCount, FighterId.LevelIndex, troopLogicProvider);
		}
	}
}
