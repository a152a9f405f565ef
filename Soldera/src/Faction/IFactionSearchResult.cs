/*
 * Adds the faction's Country to a search result.
 */
using System;
using Com.NordeVo.Core.Event;

namespace Faction
{
	public interface IFactionSearchResult : IDisposable, IEventDispatcher, IFactionDataSearchResult
	{
		Country FactionCountry { get; }
	}
}
