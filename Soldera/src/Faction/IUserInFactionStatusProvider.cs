/*
 * The current user's faction standing: membership, vehicle ownership, combined status and user id.
 */
using Com.NordeVo.Core.Event;
using System;

namespace Faction
{
	public interface IUserInFactionStatusProvider : IDisposable, IEventDispatcher
	{
		bool DoIBelongToAFaction { get; }

		bool DoIOwnFactionVehicle { get; }

		UserInFactionStatus UserInFactionStatus { get; }

		string MyUserId { get; }
	}
}
