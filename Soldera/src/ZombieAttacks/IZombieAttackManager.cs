/*
 * Attack aggregator that reports whether the server was reached and whether the view appeared, and
 * lets the caller force attacks to load.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public interface IZombieAttackManager : IDisposable, IEventDispatcher,IApplicable,IZombieAttackAggregator,IZombieAttackProvider
	{
		Boolean HasSucceededReachingServer { get; }
		void ForceLoadAttacks();
		Boolean ViewDidAppear { get; }
	}
}
