/*
 * Mutable faction service that adds writes to the provider: a vehicle ownership setter, a mutable
 * Faction by tag, a forced full reload and the members as players.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Faction
{
	public interface IFactionsManager : IDisposable, IEventDispatcher, IFactionActionHandler, IFactionsProvider, IUserInFactionStatusProvider, IFactionsConfigProvider
	{
		bool UserHasFactionVehicle { set; }

		Faction GetFactionMutable(string factionTag);
		void ForceLoadAllFactions();

		IEnumerator<SOLDERA.Player.IZZPlayer> GetMyMembers();
	}
}
