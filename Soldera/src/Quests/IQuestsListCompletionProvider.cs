/*
 * Exposes the number of collectable quests, with event dispatch and disposal.
 */
using System;
using Com.NordeVo.Core.Event;

namespace Quests
{
	public interface IQuestsListCompletionProvider : IDisposable, IEventDispatcher
	{
		int CollectableQuestsCount { get; }
	}
}
