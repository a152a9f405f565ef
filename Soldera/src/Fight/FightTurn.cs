using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Fight
{
	/// <summary>
	/// Stores the results of a fighting turn. <br/>
	/// A fight is a set of several turns.
	/// </summary>
	public class FightTurn: IFightTurn
	{
		///<summary> Is true when the opponent attacks the mobster</summary>
		private bool opponentAttacks;
		///<summary>damage dealt by the Fighter to his adversary</summary>
		private List<IFightTurnResults> damagedFightersResults;
		///<summary> who made a tick</summary>
		private FighterId attacker;
		
		public FightTurn ()
		{
		}

		/// <summary>
		/// Instantiate a new <see cref = "Fight.FightTurn" /> from a frontend index
		/// </summary>
		/// <param name="i_dto">FightTurn data base object</param>
		public static FightTurn FromDto (Com.NordeVo.Calls.Dto.FightTurn i_dto)
		{
			// A null dto yields a null turn and only a warning, so callers must check the result.
			if (i_dto == null) {
				Debug.LogWarning ("Warning : trying to instanciate a fight turn with a null dto. Returning null.");
				return null;
			}
			FightTurn newFightTurn = new FightTurn ();
			
			//copying scaler data
			newFightTurn.opponentAttacks = i_dto.opponent_attacks;
			
			//copying fight tick results
			if (i_dto.attacked_results != null) {
				// Results keep the dto order. A null entry in the dto list stays as a null entry
				// here, because FightTurnResults.FromDto returns null for it.
				int resultsSize = i_dto.attacked_results.Count;
				List<IFightTurnResults> newFightTurnResultsArray = new List<IFightTurnResults> ();
				for (int i = 0; i < resultsSize; i++) {
					FightTurnResults newFightTurnResults = FightTurnResults.FromDto (i_dto.attacked_results [i]);
					newFightTurnResultsArray.Add (newFightTurnResults);
				}			
				// With no attacked_results from the server, damagedFightersResults stays null and
				// DamagedFightersResults returns null, not an empty enumerator.
				newFightTurn.damagedFightersResults = newFightTurnResultsArray;
			}
			
			//copying fighter data
			newFightTurn.attacker = FighterId.FromDto (i_dto.attacker);
			
			return newFightTurn;
		}
		
		/// <summary>
		/// Creates a Dto out of the current instance
		/// </summary>
		/// <returns>Fight Turn data base object</returns>
		public Com.NordeVo.Calls.Dto.FightTurn ToDto ()
		{
			Com.NordeVo.Calls.Dto.FightTurn dto = new Com.NordeVo.Calls.Dto.FightTurn ();
			
			//setting scaler data
			dto.opponent_attacks = this.opponentAttacks;
			//setting fighter data
			dto.attacker = this.attacker.ToDto ();
			
			//setting fight turn results
			if (this.damagedFightersResults != null) {
				// A null list stays null in the dto rather than becoming an empty list, which
				// keeps a round trip faithful.
				int resultsSize = this.damagedFightersResults.Count;
				dto.attacked_results = new List<Com.NordeVo.Calls.Dto.FightTurnResults> ();
				for (int i = 0; i < resultsSize; i++) {
					// The cast assumes every stored result is a FightTurnResults; another
					// IFightTurnResults type throws InvalidCastException here.
					dto.attacked_results.Add (((FightTurnResults)this.damagedFightersResults [i]).ToDto ());
				}
			}
			
			return dto;	
		}

		#region attributes getters and setters

		/// <summary>
		/// Gets whether the opponent attacks during this turn
		/// </summary>
		/// <value>true when the opponent attacks the mobster. Otherwise the fighter makes an attack.</value>
		public bool OpponentAttacks {
			get {
				return opponentAttacks;
			}
		}
		
		/// <summary>
		/// Gets the results of the fighters damaged during this turn
		/// </summary>
		/// <returns><see cref = "Fight.IFightTurnResults" /> enumerator</returns>
		public IEnumerator<IFightTurnResults> DamagedFightersResults {
			get {
				// Callers must null-check the enumerator before MoveNext. Each call returns a
				// fresh enumerator starting at the first result.
				if (damagedFightersResults == null)
					return null;
				return damagedFightersResults.GetEnumerator ();
			}
		}

		/// <summary>
		/// Gets the fighter that made this tick
		/// </summary>
		/// <returns><see cref = "Fight.FighterId" /> </returns>
		public IFighterId Attacker {
			get {
				return attacker;
			}
		}

		#endregion


	}

	/// <summary>
	/// Keeps track of the results following an attack on a fighter
	/// </summary>
	public class FightTurnResults: IFightTurnResults
	{
		///<summary> Mobsters who suffered from a body attack</summary>
		private FighterId damagedFighter;
		///<summary>Mobsters remaining after the attack</summary>
		private int remainingTroopsCount;
		///<summary>Fighter life after the attack</summary>
		private int remainingLifePointsCount;
		///<summary>Sustained attack after the counter defense</summary>
		private int sustainedDamages;
		
		/// <summary>
		/// Default constructin
		/// </summary>
		public FightTurnResults ()
		{
		}

		/// <summary>
		/// Instantiate a new <see cref = "Fight.FightTurnResults" /> from a frontend index
		/// </summary>
		/// <param name="i_dto">FightTurnResult database object</param>
		public static FightTurnResults FromDto (Com.NordeVo.Calls.Dto.FightTurnResults i_dto)
		{
			if (i_dto == null) {
				Debug.LogWarning ("Warning : trying to instantiate a fight turn result with a null dto. Returning null.");
				return null;
			}
			// The dto field remaining_defense is stored as the remaining life points.
			FightTurnResults newResults = new FightTurnResults () {
				damagedFighter = FighterId.FromDto (i_dto.fighter),
				remainingLifePointsCount = i_dto.remaining_defense,
				remainingTroopsCount = i_dto.remaining_count,
				sustainedDamages = i_dto.sustained_damages
			};
			return newResults;
		}
		
		/// <summary>
		/// Creates a Dto out of the current instance
		/// </summary>
		/// <returns>The database object</returns>
		public Com.NordeVo.Calls.Dto.FightTurnResults ToDto ()
		{
			return new Com.NordeVo.Calls.Dto.FightTurnResults () {
				fighter = this.damagedFighter.ToDto (),
				remaining_count = this.remainingTroopsCount,
				remaining_defense = this.remainingLifePointsCount,
				sustained_damages = this.sustainedDamages
			};
		}
		#region attributes getters and setters
		/// <summary>
		/// Gets the id of the fighter that suffered from this tick
		/// </summary>
		public IFighterId DamagedFighter {
			get {
				return damagedFighter;
			}
		}
	
		/// <summary>
		/// Gets the mobsters) remaining after this tick
		/// </summary>
		public int RemainingTroopsCount {
			get {
				return remainingTroopsCount;
			}
		}
		
		/// <summary>
		/// Gets the fighter's life remaining after this tick
		/// </summary>
		public int RemainingLifePointsCount {
			get {
				return remainingLifePointsCount;
			}
		}
		
		/// <summary>
		/// Gets the sustained tick
		/// </summary>
		public int SustainedDamages {
			get {
				return sustainedDamages;
			}
		}
		#endregion
	}
}
