/*
 * An attack provider that also exposes separate providers for nest attacks and night attacks.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public interface IZombieAttackAggregator : IDisposable, IEventDispatcher,IApplicable, IZombieAttackProvider
	{		
		IZombieNestProvider NestAttackProvider {get;}
		IZombieNightProvider NightAttackProvider {get;}
	}
}
