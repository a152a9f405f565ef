using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Troops;
using TroopType = Troops.TroopType;
using Fight;

namespace Fight
{
	/// <summary>
	/// Battle outcome built from a Fight packet. It holds both sides' fighter states before and
	/// after the fight, plus the turns. Averages and counts are computed once, at parse time.
	/// </summary>
	public class FightResult : IFightResult
	{
		private bool _opponentWins;
		private List<IFighterState> _meStart;
		private List<IFighterState> _meEnd;
		private List<IFighterState> _oppStart;
		private List<IFighterState> _oppEnd;
		private Dictionary<IFighterId, IFighterState> _dMeStart;
		private Dictionary<IFighterId, IFighterState> _dMeEnd;
		private Dictionary<IFighterId, IFighterState> _dOppStart;
		private Dictionary<IFighterId, IFighterState> _dOppEnd;
		private long _terrId;
		private long _timestamp;
		private List<IFightTurn> attackOrder = null;
		private List<IFightTurn> fightTurns = null;
		private FightingAbilities totalAbilitiesOpponentEnd = null;
		private int averageAttackMe = 0;
		private int averageAttackOpponent = 0;
		private int averageDefenseMe = 0;
		private int averageDefenseOpponent = 0;
		private int averageSpeedMe = 0;
		private int averageSpeedOpponent = 0;
		private int fightersCountMe = 0;
		private int fightersCountOpponent = 0;

		public FightResult ()
		{
		}

		/**
		 * A static factory method to create FightResult instances from a Dto packet.
		 * 
		 * @return an instance of FightResult or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FightResult FromDto (Com.NordeVo.Calls.Dto.Fight dto)
		{
			if (dto == null) {
				return null;
			}
			var f = new FightResult ();
			f._opponentWins = dto.opponent_wins;
			var listCount = 0;
			// Maps each troop type to the first end state found with that type, one map for each
			// side, as both sides may field the same type. Later entries of the same type on one
			// side are not tracked by the turn replay.
			var dTroops = new Dictionary<TroopType, IFighterState> ();
			var dOppTroops = new Dictionary<TroopType, IFighterState> ();
			// Me start
			f._meStart = new List<IFighterState> ();
			listCount = dto.me_start == null ? 0 : dto.me_start.Count;
			for (int i = 0; i < listCount; i++) {
				f._meStart.Add (FighterState.FromDto (dto.me_start [i]));
			}
			// Me end
			f._meEnd = new List<IFighterState> ();
			listCount = dto.me_end == null ? 0 : dto.me_end.Count;
			for (int i = 0; i < listCount; i++) {
				var endState = FighterState.FromDto (dto.me_end [i]);
				// Set the actual remaining defense to the fighter's full defense
				endState.ActualRemainingDefense = endState.Abilities.Defense;
				f._meEnd.Add (endState);
				if (!dTroops.ContainsKey (endState.FighterId.TroopType)) {
					dTroops.Add (endState.FighterId.TroopType, endState);
				}
			}
			// Opponent start
			f._oppStart = new List<IFighterState> ();
			listCount = dto.opp_start == null ? 0 : dto.opp_start.Count;
			for (int i = 0; i < listCount; i++) {
				f._oppStart.Add (FighterState.FromDto (dto.opp_start [i]));
			}
			// Opponent end
			f._oppEnd = new List<IFighterState> ();
			listCount = dto.opp_end == null ? 0 : dto.opp_end.Count;
			for (int i = 0; i < listCount; i++) {
				var endState = FighterState.FromDto (dto.opp_end [i]);
				// Set the actual remaining defense to the fighter's full defense
				endState.ActualRemainingDefense = endState.Abilities.Defense;
				f._oppEnd.Add (endState);
				if (!dOppTroops.ContainsKey (endState.FighterId.TroopType)) {
					dOppTroops.Add (endState.FighterId.TroopType, endState);
				}
			}
			f._timestamp = dto.time;
			f._terrId = dto.territory_id;
			// Fight turns
			if (dto.attack_order != null) {
				if (f.attackOrder == null) {
					f.attackOrder = new List<IFightTurn> ();
				}
				listCount = dto.attack_order.Count;
				for (int i = 0; i < listCount; i++) {
					f.attackOrder.Add (FightTurn.FromDto (dto.attack_order [i]));
				}
			}
			if (dto.turns != null) {
				if (f.fightTurns == null) {
					f.fightTurns = new List<IFightTurn> ();
				}
				listCount = dto.turns.Count;
				for (int i = 0; i < listCount; i++) {
					f.fightTurns.Add (FightTurn.FromDto (dto.turns [i]));
				}
			}
			// Update actual remaining life points of troops during battle
			if (f.fightTurns != null) {
				for (int i = 0; i < f.fightTurns.Count; i++) {
					var results = f.fightTurns [i].DamagedFightersResults;
					// The side hit is the one that does not attack in this turn.
					var dDamaged = f.fightTurns [i].OpponentAttacks ? dTroops : dOppTroops;
					// Rewinds the enumerator before walking it.
					results.Reset ();
					while (results.MoveNext ()) {
						if (dDamaged.ContainsKey (results.Current.DamagedFighter.TroopType)) {
							dDamaged [results.Current.DamagedFighter.TroopType].ActualRemainingDefense = results.Current.RemainingLifePointsCount;
						}
					}
				}
			}
			// Compute averages and count
			f.averageAttackMe = 0;
			f.averageDefenseMe = 0;
			f.averageSpeedMe = 0;
			f.fightersCountMe = 0;
			listCount = f._meStart.Count;
			// The count is the sum of FightersCount over entries. For example, entries with counts
			// 3 and 2 give 5.
			for (int i = 0; i < listCount; i++) {
				f.fightersCountMe += f._meStart [i].FightersCount;
			}
			// Attack and defense are summed per entry and then divided by the total fighter count.
			// For example, attacks 10 and 20 with counts 3 and 2 give round(30 / 5) = 6. Halves
			// round away from zero.
			for (int i = 0; i < listCount; i++) {
				f.averageAttackMe += f._meStart [i].Abilities.Attack;
				f.averageDefenseMe += f._meStart [i].Abilities.Defense;
				f.averageSpeedMe += f._meStart [i].Abilities.Speed;
			}
			f.averageAttackMe = f.fightersCountMe == 0 ? 0 : (int)Math.Round ((float)f.averageAttackMe / (float)f.fightersCountMe, MidpointRounding.AwayFromZero);
			f.averageDefenseMe = f.fightersCountMe == 0 ? 0 : (int)Math.Round ((float)f.averageDefenseMe / (float)f.fightersCountMe, MidpointRounding.AwayFromZero);
			f.averageSpeedMe = listCount == 0 ? 0 : (int)Math.Round ((float)f.averageSpeedMe / (float)listCount, MidpointRounding.AwayFromZero);
			// Compute averages and count
			f.averageAttackOpponent = 0;
			f.averageDefenseOpponent = 0;
			f.averageSpeedOpponent = 0;
			f.fightersCountOpponent = 0;
			listCount = f._oppStart.Count;
			for (int i = 0; i < listCount; i++) {
				f.fightersCountOpponent += f._oppStart [i].FightersCount;
			}
			for (int i = 0; i < listCount; i++) {
				f.averageAttackOpponent += f._oppStart [i].Abilities.Attack;
				f.averageDefenseOpponent += f._oppStart [i].Abilities.Defense;
				f.averageSpeedOpponent += f._oppStart [i].Abilities.Speed;
			}
			f.averageAttackOpponent = f.fightersCountOpponent == 0 ? 0 : (int)Math.Round ((float)f.averageAttackOpponent / (float)f.fightersCountOpponent, MidpointRounding.AwayFromZero);
			f.averageDefenseOpponent = f.fightersCountOpponent == 0 ? 0 : (int)Math.Round ((float)f.averageDefenseOpponent / (float)f.fightersCountOpponent, MidpointRounding.AwayFromZero);
			f.averageSpeedOpponent = listCount == 0 ? 0 : (int)Math.Round ((float)f.averageSpeedOpponent / (float)listCount, MidpointRounding.AwayFromZero);
			return f;
		}

		/**
		 * Create a Dto representation of this instance. Dto communications over network use
		 * regular ints and not Obscure* values.
		 * 
		 * @return an instance of Dto.Fight or null if there was a problem
		 * when creating the Dto.
		 */
		public Com.NordeVo.Calls.Dto.Fight ToDto ()
		{
			var d = new Com.NordeVo.Calls.Dto.Fight ();

			d.me_end = new List<Com.NordeVo.Calls.Dto.FighterState> ();
			// Each element is cast to FighterState, so every stored state must be of that concrete
			// type.
			var ilist = MeEnd;
			while (ilist.MoveNext()) {
				d.me_end.Add (((FighterState)ilist.Current).ToDto ());
			}
			d.me_start = new List<Com.NordeVo.Calls.Dto.FighterState> ();
			ilist = MeStart;
			while (ilist.MoveNext()) {
				d.me_start.Add (((FighterState)ilist.Current).ToDto ());
			}
			d.opp_end = new List<Com.NordeVo.Calls.Dto.FighterState> ();
			ilist = OpponentEnd;
			while (ilist.MoveNext()) {
				d.opp_end.Add (((FighterState)ilist.Current).ToDto ());
			}
			d.opp_start = new List<Com.NordeVo.Calls.Dto.FighterState> ();
			ilist = OpponentStart;
			while (ilist.MoveNext()) {
				d.opp_start.Add (((FighterState)ilist.Current).ToDto ());
			}
			d.opponent_wins = OpponentWins;
			d.territory_id = TerritoryId;
			d.time = Timestamp;
			// Turns are written only when they were present. The attack order is not written back.
			if (fightTurns != null) {
				d.turns = new List<Com.NordeVo.Calls.Dto.FightTurn> ();
				var l = fightTurns.Count;
				for (int i = 0; i < l; i++) {
					d.turns.Add (((FightTurn)(fightTurns [i])).ToDto ());
				}
			}

			return d;
		}

		public bool OpponentWins {
			get {
				return _opponentWins;
			}
		}

		public IEnumerator<IFighterState> MeStart {
			get {
				return _meStart.GetEnumerator ();
			}
		}

		public IEnumerator<IFighterState> OpponentStart {
			get {
				return _oppStart.GetEnumerator ();
			}
		}

		public IEnumerator<IFighterState> MeEnd {
			get {
				return _meEnd.GetEnumerator ();
			}
		}

		public IEnumerator<IFighterState> OpponentEnd {
			get {
				return _oppEnd.GetEnumerator ();
			}
		}

		public long TerritoryId {
			get {
				return _terrId;
			}
		}

		public long Timestamp {
			get {
				return _timestamp;
			}
		}

		/**
		 * Search the abilities and count available in the fight before the battle, for
		 * a given fighter.
		 * 
		 * @return the IFighterState instance corresponding to the given fighter, before the battle.
		 */
		public IFighterState GetStateFromMeStart (IFighterId fighterId)
		{
			if (_meStart == null) {
				return null;
			}
			IFighterState state = null;
			// The index is built on the first lookup and never rebuilt, so later list changes are
			// not seen. Dictionary.Add throws on a duplicate FighterId. FighterId instances are
			// cached per identity, so equal identities share one reference.
			if (_dMeStart == null) {
				_dMeStart = new Dictionary<IFighterId, IFighterState> ();
				var ilist = MeStart;
				while (ilist.MoveNext()) {
					state = ilist.Current;
					_dMeStart.Add (state.FighterId, state);
				}
			}
			state = null;
			_dMeStart.TryGetValue (fighterId, out state);
			return state;
		}

		/**
		 * Search the abilities and count available in the fight after the battle, for
		 * a given fighter.
		 * 
		 * @return the IFighterState instance corresponding to the given fighter, after the battle.
		 */
		public IFighterState GetStateFromMeEnd (IFighterId fighterId)
		{
			if (_meEnd == null) {
				return null;
			}
			if (_dMeEnd == null) {
				_dMeEnd = new Dictionary<IFighterId, IFighterState> ();
				IFighterState state;
				var ilist = MeEnd;
				while (ilist.MoveNext()) {
					state = ilist.Current;
					_dMeEnd.Add (state.FighterId, state);
				}
			}
			IFighterState ifs = null;
			_dMeEnd.TryGetValue (fighterId, out ifs);
			return ifs;
		}

		/**
		 * Search the abilities and count available in the fight before the battle, for
		 * a given fighter.
		 * 
		 * @return the IFighterState instance corresponding to the given fighter, before the battle.
		 */
		public IFighterState GetStateFromOpponentStart (IFighterId fighterId)
		{
			if (_oppStart == null) {
				return null;
			}
			if (_dOppStart == null) {
				_dOppStart = new Dictionary<IFighterId, IFighterState> ();
				IFighterState state;
				var ilist = OpponentStart;
				while (ilist.MoveNext()) {
					state = ilist.Current;
					_dOppStart.Add (state.FighterId, state);
				}
			}
			IFighterState ifs = null;
			_dOppStart.TryGetValue (fighterId, out ifs);
			return ifs;
		}

		/**
		 * Search the abilities and count available in the fight after the battle, for
		 * a given fighter.
		 * 
		 * @return the IFighterState instance corresponding to the given fighter, after the battle.
		 */
		public IFighterState GetStateFromOpponentEnd (IFighterId fighterId)
		{
			if (_oppEnd == null) {
				return null;
			}
			if (_dOppEnd == null) {
				_dOppEnd = new Dictionary<IFighterId, IFighterState> ();
				IFighterState state;
				var ilist = OpponentEnd;
				while (ilist.MoveNext()) {
					state = ilist.Current;
					_dOppEnd.Add (state.FighterId, state);
				}
			}
			IFighterState ifs = null;
			_dOppEnd.TryGetValue (fighterId, out ifs);
			return ifs;
		}

		/**
		 * Total number of opponent life points to destroy at the start of the fight.
		 * 
		 * @note use this instead of computing the addition of abilities yourself.
		 * 
		 * @return the sum of all opponent fighters' life points.
		 */
		public int OpponentLifePointsStart {
			get {
				return TotalAbilitiesOpponent.Defense;
			}
		}

		/**
		 * Total number of opponent life points remaining at the end of the fight.
		 * 
		 * @note use this instead of computing the addition of abilities yourself.
		 * 
		 * @return the sum of all opponent fighters' life points at the end of the
		 * fight.
		 */
		public int OpponentLifePointsEnd {
			get {
				// Computed once and cached. TotalAbilitiesOpponent, by contrast, recomputes on
				// every access.
				if (totalAbilitiesOpponentEnd == null) {
					// Clones so that the accumulation never touches the shared ZERO instance.
					totalAbilitiesOpponentEnd = FightingAbilities.ZERO.Clone ();
					if (OpponentEnd != null) {
						var ilist = OpponentEnd;
						while (ilist.MoveNext()) {
							totalAbilitiesOpponentEnd = totalAbilitiesOpponentEnd.Add (ilist.Current.Abilities);
						}
					}
				}
				return totalAbilitiesOpponentEnd.Defense;
			}
		}

		/**
		 * Computes the sum of all player's fighters' abilities at the start of the fight.
		 * 
		 * @note use this instead of computing the addition of abilities yourself.
		 * 
		 * @return an instance of FightingAbilities which is the sum of all abilities of all
		 * the player's fighters, at the start of the fight. Return FightingAbilities.ZERO if
		 * no fighter was involved.
		 */
		public FightingAbilities TotalAbilitiesMe {
			get {
				// The sum is recomputed on every access.
				var ability = FightingAbilities.ZERO.Clone ();
				if (MeStart == null) {
					return ability;
				}
				var ilist = MeStart;
				while (ilist.MoveNext()) {
					ability = ability.Add (ilist.Current.Abilities);
				}
				return ability;
			}
		}

		/**
		 * Computes the sum of all opponents' fighters' abilities at the start of the fight.
		 * 
		 * @note use this instead of computing the addition of abilities yourself.
		 * 
		 * @return an instance of FightingAbilities which is the sum of all abilities of all
		 * the opponent's fighters, at the start of the fight. Return FightingAbilities.ZERO if
		 * no fighter was involved.
		 */
		public FightingAbilities TotalAbilitiesOpponent {
			get {
				var ability = FightingAbilities.ZERO.Clone ();
				if (OpponentStart == null) {
					return ability;
				}
				var ilist = OpponentStart;
				while (ilist.MoveNext()) {
					ability = ability.Add (ilist.Current.Abilities);
				}
				return ability;
			}
		}

		/**
		 * The order in which players hit to attack opponents, can be used to create a kind
		 * of jingle.
		 * 
		 * @return an enumerator on IFightTurn which may be empty if no fight turn order
		 * is available.
		 */
		public IEnumerator<IFightTurn> AttackOrder {
			get {
				// Returns null rather than an empty enumerator when the packet had no attack
				// order.
				if (attackOrder == null) {
					return null;
				}
				return attackOrder.GetEnumerator ();
			}
		}

		/**
		 * Results for each fight turn.
		 * 
		 * @return an instance of IFightTurnsEnumerator which may be or not be empty (e.g. client-side
		 * fighting is processed lately without detailed knowledge of turns, server-side fight stats
		 * don't need to know results of each fight turn).
		 */
		public IEnumerator<IFightTurn> FightTurns {
			get {
				if (fightTurns == null) {
					return null;
				}
				return fightTurns.GetEnumerator ();
			}
		}

		/**
		 * @return the number of fight turns.
		 */
		public int FightTurnsCount {
			get {
				if (fightTurns == null) {
					return 0;
				}
				return fightTurns.Count;
			}
		}

		/**
		 * Average attack value among all "me" own fighters.
		 * 
		 * @return an integer > 0
		 */
		public int AverageAttackMe {
			get {
				return averageAttackMe;
			}
		}

		/**
		 * Average attack value among all opponent's fighters.
		 * 
		 * @return an integer > 0.
		 */
		public int AverageAttackOpponent {
			get {
				return averageAttackOpponent;
			}
		}

		/**
		 * Average defense value of all "me" fighters (total in this instance).
		 * 
		 * @return an integer ≥ 0.
		 */
		public int AverageDefenseMe {
			get {
				return averageDefenseMe;
			}
		}

		/**
		 * Average defense value of all opponent's fighters (total in this instance
		 * which is life points).
		 * 
		 * @return an integer > 0.
		 */
		public int AverageDefenseOpponent {
			get {
				return averageDefenseOpponent;
			}
		}

		/**
		 * Average speed value among all "me" own fighters.
		 * 
		 * @return an integer > 0.
		 */
		public int AverageSpeedMe {
			get {
				return averageSpeedMe;
			}
		}

		/**
		 * Average speed value among all opponent's fighters.
		 * 
		 * @return an integer > 0.
		 */
		public int AverageSpeedOpponent {
			get {
				return averageSpeedOpponent;
			}
		}

		/**
		 * Number of own fighters ("me").
		 * 
		 * @return an integer ≥ 0
		 */
		public int FightersCountMe {
			get {
				return fightersCountMe;
			}
		}

		/**
		 * Number of opponent's fighters.
		 * 
		 * @return an integer ≥ 0.
		 */
		public int FightersCountOpponent {
			get {
				return fightersCountOpponent;
			}
		}
	}
}
