/*
 * Plays sound effects by id. The unsourced variant also takes an explicit volume.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Sound {
	public interface ISoundFxProvider : IDisposable, IEventDispatcher, ISoundManager, ISoundProvider {

	    void PlaySound(string i_soundId);
	    void PlaySoundUnsourced(string i_soundId, float i_volume);
	}


}
