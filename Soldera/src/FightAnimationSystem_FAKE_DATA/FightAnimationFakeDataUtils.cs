/*
 * Builds a scripted fight of two allies against two zombies from the fake data classes.
 * createFakeFight lists the starting states, a four-entry attack order and ten turns that cycle
 * through that order. The helpers wrap a troop type into the id, state and turn objects those
 * lists need.
 */
using FightAnimationSystem;
using Fight;
using Troops;

namespace FightAnimationSystem_FAKE_DATA
{
	class FightAnimationFakeDataUtils
	{
		public FightAnimationFakeDataUtils()
		{
		}

		public static FA_Fight_FAKE_DATA createFakeFight()
		{
			// Each type appears once in the attack order, which FightAnimationCharacters.Start
			// requires because it adds every attacker to a dictionary. Played through
			// FightAnimationCharacters, the ten turns start at 1.5 s through 10.5 s and the fight
			// ends at 11 s; the row background is 5 units wide.
			return new FA_Fight_FAKE_DATA
			{
				alliesStart = 
				{
					createFighterState(TroopType.BLACKSMITH),
					createFighterState(TroopType.ENGINEER),
				},
				enemiesStart = 
				{
					createFighterState(TroopType.ZOMBIE_TYPE_1),
					createFighterState(TroopType.ZOMBIE_TYPE_2),
				},
				attackOrder =
				{
					createOrder(TroopType.ENGINEER, false),
					createOrder(TroopType.ZOMBIE_TYPE_1, true),
					createOrder(TroopType.ZOMBIE_TYPE_2, true),
					createOrder(TroopType.BLACKSMITH, false),
				},
				fightTurns =
				{
					createTurn(TroopType.ENGINEER, false, TroopType.ZOMBIE_TYPE_2, 1, 50, 20),
					createTurn(TroopType.ZOMBIE_TYPE_1, true, TroopType.BLACKSMITH, 1, 50, 20),
					createTurn(TroopType.ZOMBIE_TYPE_2, true, TroopType.ENGINEER, 1, 50, 20),
					createTurn(TroopType.BLACKSMITH, false, TroopType.ZOMBIE_TYPE_1, 1, 50, 20),
					
					createTurn(TroopType.ENGINEER, false, TroopType.ZOMBIE_TYPE_2, 1, 50, 20),
					createTurn(TroopType.ZOMBIE_TYPE_1, true, TroopType.BLACKSMITH, 1, 50, 20),
					createTurn(TroopType.ZOMBIE_TYPE_2, true, TroopType.ENGINEER, 1, 50, 20),
					createTurn(TroopType.BLACKSMITH, false, TroopType.ZOMBIE_TYPE_1, 1, 50, 20),
					
					createTurn(TroopType.ENGINEER, false, TroopType.ZOMBIE_TYPE_2, 1, 50, 20),
					createTurn(TroopType.ZOMBIE_TYPE_1, true, TroopType.BLACKSMITH, 1, 50, 20),
				}
			};
		}

		/// <summary>
		/// Builds a turn with exactly one target result. troops, life and damage become that
		/// target's remaining troops, remaining life points and sustained damage.
		/// </summary>
		public static FA_Turn_FAKE_DATA createTurn(TroopType type, bool opponent, TroopType otherType, int troops, int life, int damage)
		{
			var r1 = new FA_Turn_FAKE_DATA();
			r1.OpponentAttacks = opponent;
			r1.Attacker = createFighterId(type);
			var r2 = new FA_TurnResults_FAKE_DATA();
			r2.DamagedFighter = createFighterId(otherType);
			r2.RemainingTroopsCount = troops;
			r2.RemainingLifePointsCount = life;
			r2.SustainedDamages = damage;
			r1.damagedFightersResults.Add(r2);

			return r1;
		}

		/// <summary>
		/// A turn with no target results, used only to fill the attack order.
		/// </summary>
		public static FA_Turn_FAKE_DATA createOrder(TroopType type, bool opponent)
		{
			var r1 = new FA_Turn_FAKE_DATA();
			r1.OpponentAttacks = opponent;
			r1.Attacker = createFighterId(type);

			return r1;
		}

		public static FA_FighterState_FAKE_DATA createFighterState(TroopType type)
		{
			var r1 = new FA_FighterState_FAKE_DATA();
			var fighterId = createFighterId(type);
			r1.FighterId = fighterId;
			// The state's unit is a separate fake unit carrying the same troop type as its id.
			var fighter = new FA_TroopUnit_FAKE_DATA();
			fighter.TroopType = type;
			r1.troopType = fighter;

			return r1;
		}

		private static FA_FighterId_FAKE_DATA createFighterId(TroopType type)
		{
			return new FA_FighterId_FAKE_DATA { troopType = type };
		}

	}
}
