/*
 * Builds fight DTOs by hand and checks how FightResult.FromDto and FightLogic read them, with no
 * game launched. State makes a troop fighter whose attack is 8 per unit and whose defense is
 * given, and Turn makes a turn with one hit on the given troop type.
 */
using System.Collections.Generic;
using Fight;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;

namespace Soldera.Tests
{
	public class GameplayTests
	{
		static Dto.FighterState State(Dto.TroopType type, int count, int defense)
		{
			// Attack grows with count (8 each); defense is passed in, and the tests keep it at 10
			// per unit.
			return new Dto.FighterState { id = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = type }, count = count, abilities = new Dto.Abilities { attack = 8 * count, defense = defense, speed = 2 } };
		}

		static Dto.FightTurn Turn(bool opponentAttacks, Dto.TroopType attacked, int remainingCount, int remainingDefense)
		{
			// The attacker follows the flag: type-1 zombies when the opponent attacks, soldiers
			// otherwise.
			Dto.TroopType attacker = opponentAttacks ? Dto.TroopType.ZOMBIE_TYPE_1 : Dto.TroopType.SOLDIER;
			return new Dto.FightTurn { opponent_attacks = opponentAttacks, attacker = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = attacker },
				attacked_results = new List<Dto.FightTurnResults> { new Dto.FightTurnResults { fighter = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = attacked }, remaining_count = remainingCount, remaining_defense = remainingDefense, sustained_damages = 10 } } };
		}

		[Fact]
		public void FightOverASmallArmyCountsTheLossesItsTurnsImply()
		{
			Dto.Fight dto = new Dto.Fight { opponent_wins = false, territory_id = 9,
				me_start = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 5, 50) }, opp_start = new List<Dto.FighterState> { State(Dto.TroopType.ZOMBIE_TYPE_1, 4, 40) },
				turns = new List<Dto.FightTurn> { Turn(false, Dto.TroopType.ZOMBIE_TYPE_1, 2, 20), Turn(true, Dto.TroopType.SOLDIER, 4, 40), Turn(false, Dto.TroopType.ZOMBIE_TYPE_1, 0, 0) },
				me_end = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 4, 40) }, opp_end = new List<Dto.FighterState>() };

			// Losses are start minus end: 5 − 4 = 1 soldier with 50 − 40 = 10 defense; since
			// opp_end is empty, all 4 zombies with 40 defense are lost.
			FightLogic fight = new FightLogic(FightResult.FromDto(dto));
			IEnumerator<IFighterState> meLosses = fight.MeLosses, oppLosses = fight.OpponentLosses;

			Assert.False(fight.OpponentWins);
			// Each of the three turns in the DTO is counted.
			Assert.Equal(3, fight.FightTurnsCount);
			// The opponent's life points run from its starting defense, 40, down to 0.
			Assert.Equal(40, fight.OpponentLifePointsStart);
			Assert.Equal(0, fight.OpponentLifePointsEnd);
			Assert.True(meLosses.MoveNext() && oppLosses.MoveNext());
			Assert.Equal(1, meLosses.Current.FightersCount);
			Assert.Equal(10, meLosses.Current.Abilities.Defense);
			Assert.Equal(4, oppLosses.Current.FightersCount);
			Assert.Equal(40, oppLosses.Current.Abilities.Defense);
		}

		[Fact]
		public void FightBetweenTwoArmiesOfSoldiersRecordsEachHitOnTheSideHit()
		{
			Dto.Fight dto = new Dto.Fight { opponent_wins = false, territory_id = 9,
				me_start = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 5, 50) }, opp_start = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 4, 40) },
				turns = new List<Dto.FightTurn> { Turn(true, Dto.TroopType.SOLDIER, 4, 40), Turn(false, Dto.TroopType.SOLDIER, 2, 20) },
				me_end = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 4, 40) }, opp_end = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 2, 20) } };

			FightResult fight = FightResult.FromDto(dto);
			IEnumerator<IFighterState> meEnd = fight.MeEnd, oppEnd = fight.OpponentEnd;

			Assert.True(meEnd.MoveNext() && oppEnd.MoveNext());
			// Each side keeps its own remaining defense (40 and 20), even though both armies are
			// soldiers of the same type.
			Assert.Equal(40, meEnd.Current.ActualRemainingDefense);
			Assert.Equal(20, oppEnd.Current.ActualRemainingDefense);
		}
	}
}
