/*
 * Base sound contract that exposes the current volume level, with disposal and events.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Sound {

	public interface ISoundProvider : IDisposable, IEventDispatcher {

	    SoundVolume CurrentVolume { get; }
	}

}
