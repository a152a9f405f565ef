/*
 * Wraps a FightResult as both IFightResult and IFight: each result getter forwards to it,
 * returning a neutral value (null, 0, -1 or false) when the wrapped result is null. The two loss
 * properties derive per-fighter losses for one side by pairing every start state with the same
 * fighter's end state and subtracting. They then cache that list so later reads reuse it.
 */
using Com.NordeVo.Calls.Dto;

using UnityEngine;

using System.Collections.Generic;
using System.Collections;

namespace Fight
{
	public class FightLogic: IFightResult, IFight
	{
		/// <summary>
		/// Set only by the constructor and may be null; the properties and lookup methods below
		/// check it before forwarding.
		/// </summary>
		private FightResult _data;
		/// <summary>
		/// Built on the first read of OpponentLosses and reused afterwards; each read hands out a
		/// new enumerator over the same list, so callers see the same FighterState objects.
		/// </summary>
		private List<IFighterState> _oppLosses;
		/// <summary>
		/// Same caching as the opponent list, filled by MeLosses from the player's start and end
		/// states.
		/// </summary>
		private List<IFighterState> _meLosses;
		
		public FightLogic(FightResult data)
		{
			this._data = data;
		}

		#region ITransformable implementation
		
		public Com.NordeVo.Calls.Dto.Fight ToDto ()
		{
			return this._data.ToDto();
		}
		
		#endregion
		
		#region IFight implementation

		/// <summary>
		/// Only fighters present in the start list appear in the result; a fighter found only in
		/// the end list gets no entry.
		/// </summary>
		public IEnumerator<IFighterState> MeLosses
		{
			get 
			{
				if (_meLosses != null)
				{
					return _meLosses.GetEnumerator();
				}
				
				if (_data == null)
				{
					return null;
				}
				_meLosses = new List<IFighterState>();
				// MeStart is null when _data is null; that case returns null above, before any
				// cache is assigned.
				IEnumerator<IFighterState> meStart = this.MeStart;
				while(meStart.MoveNext())
				{
					IFighterState meStartState = meStart.Current;
					// Null when the fighter has no end state, which leaves its loss equal to its
					// full start values.
					IFighterState meEndState = this.GetStateFromMeEnd(meStartState.FighterId);
					
					FighterState loss = new FighterState();
					_meLosses.Add(loss);
					loss.FighterId = meStartState.FighterId;
					loss.FightersCount = meStartState.FightersCount;
					loss.Abilities = meStartState.Abilities;
					
					// Example: 10 fighters at start and 4 at end give a loss of 6; abilities are
					// reduced the same way by adding the end abilities multiplied by -1.
					if (meEndState != null)
					{
						loss.FightersCount -= meEndState.FightersCount;
						loss.Abilities = loss.Abilities.Add(meEndState.Abilities.Multiply(-1));
					}
				}
				return _meLosses.GetEnumerator();
			}
		}
		
		/// <summary>
		/// Mirror of MeLosses for the opponent side, using OpponentStart and
		/// GetStateFromOpponentEnd, with its own cache in _oppLosses.
		/// </summary>
		public IEnumerator<IFighterState> OpponentLosses
		{
			get 
			{
				if (_oppLosses != null)
				{
					return _oppLosses.GetEnumerator();
				}
				
				if (_data == null)
				{
					return null;
				}
				_oppLosses = new List<IFighterState>();
				IEnumerator<IFighterState> opponentStart = this.OpponentStart;
				while(opponentStart.MoveNext())
				{
					IFighterState opponentStartState = opponentStart.Current;
					IFighterState opponentEndState = this.GetStateFromOpponentEnd(opponentStartState.FighterId);
					
					FighterState loss = new FighterState();
					_oppLosses.Add(loss);
					loss.FighterId = opponentStartState.FighterId;
					loss.FightersCount = opponentStartState.FightersCount;
					loss.Abilities = opponentStartState.Abilities;
					
					// No end state means the whole starting group counts as lost.
					if (opponentEndState != null)
					{
						loss.FightersCount -= opponentEndState.FightersCount;
						loss.Abilities = loss.Abilities.Add(opponentEndState.Abilities.Multiply(-1));
					}
				}
				return _oppLosses.GetEnumerator();
			}
		}

		#endregion

		#region IFightResult implementation

		/// <summary>
		/// Without a wrapped result the opponent is reported as not winning.
		/// </summary>
		public bool OpponentWins
		{
			get 
			{
				if (_data == null)
				{
					return false;
				}
				return _data.OpponentWins;
			}
		}

		public IEnumerator<IFighterState> MeStart
		{
			get 
			{
				if (_data == null)
				{
					return null;
				}
				return _data.MeStart;
			}
		}

		public IEnumerator<IFighterState> OpponentStart
		{
			get 
			{
				if (_data == null)
				{
					return null;
				}
				return _data.OpponentStart;
			}
		}

		public IEnumerator<IFighterState> MeEnd
		{
			get 
			{
				if (_data == null)
				{
					return null;
				}
				return _data.MeEnd;
			}
		}

		public IEnumerator<IFighterState> OpponentEnd
		{
			get 
			{
				if (_data == null)
				{
					return null;
				}
				return _data.OpponentEnd;
			}
		}

		/// <summary>
		/// TerritoryId and Timestamp fall back to -1 rather than 0 when there is no wrapped result.
		/// </summary>
		public long TerritoryId
		{
			get 
			{
				if (_data == null)
				{
					return -1;
				}
				return _data.TerritoryId;
			}
		}

		public long Timestamp
		{
			get 
			{
				if (_data == null)
				{
					return -1;
				}
				return _data.Timestamp;
			}
		}

		/// <summary>
		/// The four lookups forward to the wrapped result by fighter id; MeLosses and
		/// OpponentLosses use the two end lookups to pair start and end states.
		/// </summary>
		public IFighterState GetStateFromMeStart(IFighterId fighterId)
		{
			if (_data == null)
			{
				return null;
			}
			return _data.GetStateFromMeStart(fighterId);
		}

		public IFighterState GetStateFromMeEnd(IFighterId fighterId)
		{
			if (_data == null)
			{
				return null;
			}
			return _data.GetStateFromMeEnd(fighterId);
		}

		public IFighterState GetStateFromOpponentStart(IFighterId fighterId)
		{
			if (_data == null)
			{
				return null;
			}
			return _data.GetStateFromOpponentStart(fighterId);
		}

		public IFighterState GetStateFromOpponentEnd(IFighterId fighterId)
		{
			if (_data == null)
			{
				return null;
			}
			return _data.GetStateFromOpponentEnd(fighterId);
		}

		/// <summary>
		/// Counts, life points and averages fall back to 0, while enumerators and ability totals
		/// fall back to null.
		/// </summary>
		public int OpponentLifePointsStart
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.OpponentLifePointsStart; }
		}

		public int OpponentLifePointsEnd
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.OpponentLifePointsEnd; }
		}

		public FightingAbilities TotalAbilitiesMe
		{
			get {
				if (_data == null)
				{
					return null;
				}
				return _data.TotalAbilitiesMe; }
		}

		public FightingAbilities TotalAbilitiesOpponent
		{
			get {
				if (_data == null)
				{
					return null;
				}
				return _data.TotalAbilitiesOpponent; }
		}

		public IEnumerator<IFightTurn> AttackOrder
		{
			get {
				if (_data == null)
				{
					return null;
				}
				return _data.AttackOrder; }
		}

		public IEnumerator<IFightTurn> FightTurns
		{
			get {
				if (_data == null)
				{
					return null;
				}
				return _data.FightTurns; }
		}

		public int FightTurnsCount
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.FightTurnsCount; }
		}

		public int AverageAttackMe
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageAttackMe; }
		}

		public int AverageAttackOpponent
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageAttackOpponent; }
		}

		public int AverageDefenseMe
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageDefenseMe; }
		}

		public int AverageDefenseOpponent
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageDefenseOpponent; }
		}

		public int AverageSpeedMe
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageSpeedMe; }
		}

		public int AverageSpeedOpponent
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.AverageSpeedOpponent; }
		}

		public int FightersCountMe
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.FightersCountMe; }
		}

		public int FightersCountOpponent
		{
			get {
				if (_data == null)
				{
					return 0;
				}
				return _data.FightersCountOpponent; }
		}

		#endregion
	}
}
