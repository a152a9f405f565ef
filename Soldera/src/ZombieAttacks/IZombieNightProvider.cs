/*
 * Night attack timing: whether a next attack exists, its date and countdown, the last known attack
 * date in UTC, and an imminent mode flag.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer ;

namespace ZombieAttacks
{
	public interface IZombieNightProvider : IDisposable, IEventDispatcher
	{
		Boolean HasNextNightAttack { get; }
		Countdown ZombieNightAttackCountdown { get; }
		DateTime LastKnownAttackDateUtc { get; }
		DateTime NextAttackDateUtc { get; }
		Boolean IsInImminentAttackMode { get; }
	}
}
