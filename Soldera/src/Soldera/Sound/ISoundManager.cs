/*
 * Volume levels, audio source ids, and a sound manager contract that sets the volume level and
 * toggles an off mode.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Sound {
	
	public enum SoundVolume
	{
		ZERO, 
		LOW, 
		MEDIUM, 
		MEDIUM_HIGH, 
		HIGH
	}
	
	
	public enum SourceId {
		NONE,
		FX_UI,
		FX_MEDIUM,
		MUSIC_1,
		MUSIC_2,
		MUSIC_FX
	}
	
	public interface ISoundManager : IDisposable, IEventDispatcher, ISoundProvider {
		void SetVolume( SoundVolume i_volume );
		bool IsInOffMode{ get; set; }
	}

}
