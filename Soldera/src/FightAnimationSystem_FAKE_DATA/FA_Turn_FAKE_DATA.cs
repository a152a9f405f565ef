/*
 * Holds one turn as settable values: the attacker, which side attacks, and a list of target
 * results returned as a new enumerator on each read.
 */
using System.Collections.Generic;
using Fight;

namespace FightAnimationSystem_FAKE_DATA
{
	public class FA_Turn_FAKE_DATA : IFightTurn
	{
		public List<IFightTurnResults> damagedFightersResults = new List<IFightTurnResults>();
		
		public FA_Turn_FAKE_DATA()
		{
		}
		
		public bool OpponentAttacks { get; set; }
		public IEnumerator<IFightTurnResults> DamagedFightersResults { get { return damagedFightersResults.GetEnumerator(); } }
		public IFighterId Attacker { get; set; }
	}
}
