/*
 * Provides a hand-assembled fight as both IFight and IFightResult. The four public lists hold the
 * starting states, the attack order and the turns. The matching properties hand out a new
 * enumerator over those lists on each read, and FightTurnsCount reports the turn list's length.
 * The two life point properties are plain settable values, and every remaining member throws
 * NotImplementedException, so a consumer can read only the list-backed members and those two
 * values.
 */
using System;
using System.Collections.Generic;
using Fight;
using Troops;

namespace FightAnimationSystem_FAKE_DATA
{
	public class FA_Fight_FAKE_DATA : IFightResult, IFight
	{
		/// <summary>
		/// Filled by collection initializers in FightAnimationFakeDataUtils.createFakeFight.
		/// </summary>
		public List<IFighterState> alliesStart = new List<IFighterState>();
		public List<IFighterState> enemiesStart = new List<IFighterState>();
		/// <summary>
		/// Entries here are turns without results; FightAnimationCharacters.Start reads only their
		/// attacker and side.
		/// </summary>
		public List<IFightTurn> attackOrder = new List<IFightTurn>();
		public List<IFightTurn> fightTurns = new List<IFightTurn>();
		
		public FA_Fight_FAKE_DATA()
		{
		}
		
		/// <summary>
		/// Each read returns a fresh enumerator, so callers can iterate again, and List enumerators
		/// accept the Reset call that Start makes.
		/// </summary>
		public IEnumerator<IFighterState> MeStart { get { return alliesStart.GetEnumerator(); } }
		public IEnumerator<IFighterState> OpponentStart { get { return enemiesStart.GetEnumerator(); } }
		public int OpponentLifePointsStart { get; set; }
		public int OpponentLifePointsEnd { get; set; }
		public IEnumerator<IFightTurn> AttackOrder { get { return attackOrder.GetEnumerator(); } }
		public IEnumerator<IFightTurn> FightTurns { get { return fightTurns.GetEnumerator(); } }
		public int FightTurnsCount { get { return fightTurns.Count; } }


		/// <summary>
		/// The members from here on have no data behind them and throw when read or called.
		/// </summary>
		public IEnumerator<IFighterState> MeLosses
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public IEnumerator<IFighterState> OpponentLosses
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public bool OpponentWins
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public IEnumerator<IFighterState> MeEnd
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public IEnumerator<IFighterState> OpponentEnd
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public long TerritoryId
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public long Timestamp
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public IFighterState GetStateFromMeStart(IFighterId fighterId)
		{
			throw new NotImplementedException();
		}
		
		public IFighterState GetStateFromMeEnd(IFighterId fighterId)
		{
			throw new NotImplementedException();
		}
		
		public IFighterState GetStateFromOpponentStart(IFighterId fighterId)
		{
			throw new NotImplementedException();
		}
		
		public IFighterState GetStateFromOpponentEnd(IFighterId fighterId)
		{
			throw new NotImplementedException();
		}
		
		public FightingAbilities TotalAbilitiesMe
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public FightingAbilities TotalAbilitiesOpponent
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageAttackMe
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageAttackOpponent
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageDefenseMe
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageDefenseOpponent
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageSpeedMe
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int AverageSpeedOpponent
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int FightersCountMe
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		
		public int FightersCountOpponent
		{
			get
			{
				throw new NotImplementedException();
			}
		}

	}
}
