using System;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	/// <summary>
	/// The zombie attack game actor: the night and nest sources behind one report, loaded from the
	/// server.
	/// </summary>
	public interface IZombieAttackGlobalManager : IDisposable, IEventDispatcher, IApplicable, IZombieAttackAggregator, IZombieAttackProvider, IZombieAttackManager
	{
	}
}
