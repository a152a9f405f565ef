/*
 * Nest manager that combines the nest provider with the attack manager. It adds a setter for
 * imminent mode and a flag for whether it is ready to load.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public interface IZombieNestManager : IDisposable, IEventDispatcher,IApplicable,IZombieNestProvider,IZombieAttackAggregator,IZombieAttackManager,IZombieAttackProvider
	{
		void SetIsInImminentMode();
		Boolean IsReadyForLoad { get; }
	}
}
