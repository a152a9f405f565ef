/*
 * Music playback. It plays a theme by id, stops, and exposes playing state, theme id, loop mode
 * and settable fade and volume times. PlayTheme defaults to no delay, no loop and a fade time of
 * 1.
 */
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Sound {
	public interface IMusicManager : IDisposable, IEventDispatcher, ISoundManager, ISoundProvider, IMusicInterludeManager {

		bool IsPlaying { get; }
		string CurrentThemeId { get; }

		void PlayTheme( string i_themeId, float i_delay=0, bool i_loopMode=false, float i_fadeTime=1 );
		void Stop();

		float FadeTime{ get; set; }
		float VolumeSetTime{ get; set; }
		
		bool IsInLoopMode{ get; }

	}

}
