/*
 * Joins disposal, event dispatching and sound provider interfaces in one contract.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Sound {
	public interface ISoundFxManager : IDisposable, IEventDispatcher, ISoundManager, ISoundProvider, ISoundFxProvider {
	}
}
