using System;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	/// <summary>
	/// Read side of the nest attacks, the nest twin of IZombieNightProvider.
	/// </summary>
	public interface IZombieNestProvider : IDisposable, IEventDispatcher
	{
	}
}
