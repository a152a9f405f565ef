using System;

using Com.NordeVo.Core.Event;

namespace HQ
{
	/// <summary>
	/// The HQ game actor: the inventory and the shop of vehicles, read and changed.
	/// </summary>
	public interface IHQManager : IDisposable, IEventDispatcher, IHQInventoryManager, IHQInventoryProvider, IHQShopManager, IHQShopProvider
	{
	}
}
