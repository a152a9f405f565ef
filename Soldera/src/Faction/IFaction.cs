/*
 * Full faction view: the data provider plus its country and the next leader.
 */
using Com.NordeVo.Core.Event;
using System;

namespace Faction
{
	public interface IFaction : IDisposable, IEventDispatcher, IFactionDataProvider
	{

		Country FactionCountry { get; }

		IFactionUserDataProvider NextLeader { get; }
	}
}
