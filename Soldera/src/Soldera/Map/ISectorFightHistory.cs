/*
 * Gives sector fights as all fights, one by id, the first or the most recent.
 */
using System.Collections;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface ISectorFightHistory
	{
		/// <summary>
		/// This is an enumerator, so call MoveNext before Current.
		/// </summary>
		IEnumerator<ISectorFight> AllFights { get; }
		ISectorFight GetSectorFight( long i_fightId );
		ISectorFight FirstFight { get; }
		ISectorFight MostRecentFight { get; }
	}
}
