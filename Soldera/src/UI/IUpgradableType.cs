/*
 * Tags an object with its UpgradableTypeEvent.eUpgradableType kind and lets it dispatch events.
 */
using Com.NordeVo.Core.Event;
using System;

namespace UI
{
	public interface IUpgradableType : IDisposable, IEventDispatcher
	{
		UpgradableTypeEvent.eUpgradableType UpgradableType { get; }
	}
}
