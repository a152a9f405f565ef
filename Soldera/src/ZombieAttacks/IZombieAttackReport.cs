/*
 * A batch of zombie attacks that can be enumerated one by one, with a merged attack and counts of
 * total, nest and wave attacks.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;

namespace ZombieAttacks
{
	public interface IZombieAttackReport : IDisposable, IEventDispatcher,IApplicable
	{
		IEnumerator<IZombieAttack> Attacks { get; }
		IZombieAttack Merged { get; }

		Int32 TotalAttacksCount {get;}
		Int32 NestAttacksCount {get;}
		Int32 WaveAttacksCount {get;}
	}
}
