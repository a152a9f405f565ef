/*
 * Night provider whose last known attack date can also be set.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public interface IZombieNightManager : IDisposable, IEventDispatcher,IZombieNightProvider
	{
		DateTime LastKnownAttackDateUtc { get; set; }
	}
}
