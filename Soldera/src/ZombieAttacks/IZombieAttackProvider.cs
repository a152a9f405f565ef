/*
 * Exposes the report to process and the last applied report, each with a flag. It also has a
 * warning mode flag and a flag for an attack due in less than two minutes.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public interface IZombieAttackProvider : IDisposable, IEventDispatcher
	{
		IZombieAttackReport Report {get;}
		Boolean HasReportToProcess {get;}
		
		Boolean IsInWarningMode {get;}
		Boolean IsAttackProvidedInLessThanTwoMinutes {get;}
		
		IZombieAttackReport LastAppliedReport {get;}
		Boolean HasUnseenAppliedReport {get;}
	}
}
