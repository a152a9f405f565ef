/*
 * Plays background music on two alternating audio sources and crossfades between them. PlayTheme
 * fades out the current source and starts a coroutine that fades the other source in; Update
 * advances both volume interpolators each frame and makes the other source current once its
 * fade-in ends. When not in loop mode, updateLoopMusic times the playing clip and chains the three
 * default theme loops. Every so often it fades the music out for a random interlude of silence,
 * then resumes with the next theme. init does nothing until the loadClips coroutine has set
 * isReady, and lifecycle callbacks mute the music while the device plays its own.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.LifeCycle;
using SOLDERA.Map.Sprite;
using UnityEngine;

namespace SOLDERA.Sound {
	public class MusicManager: SoundManagerBase, IMusicInterludeManager, IMusicManager, ILifeCycleAware {

		private static MusicManager instance = null;

		private AudioSource currentSource;
		/// <summary>
		/// Set by playInAudioSource; updateLoopMusic does nothing until it is true, and loop mode
		/// clears it so chaining stays off until another track starts.
		/// </summary>
		private bool hasPlayedAFirstTrack = false;
		private float timeSinceEndLoop = 0;
		private string lastThemeId;
		private bool willGoForInterlude = false;
		private bool isInInterlude = false;

		/// <summary>
		/// Frame time gathered while the current non-looping track plays, compared each frame
		/// against timeToNextInterlude.
		/// </summary>
		private float currTimeBeforeInterlude = 0;

		private List<AudioSource> musicSources = new List<AudioSource>();

		private bool isPlaying = false;
		private string currentThemeId;
		private bool isInLoopMode = false; // loop mode => play in loop any theme which is not the main DEFAULT_THEME_LOOP
		private FloatInterpolator currentScourceVolume = new FloatInterpolator(0);
		private FloatInterpolator secondarySourceVolume = new FloatInterpolator(0);

		/// <summary>
		/// The two flags record that a fade was running, so its completion step runs once, on the
		/// first frame after the interpolator stops animating.
		/// </summary>
		private bool needTohandleStop = false;
		private bool needTohandlePlay = false;

		private List<string> themeLoopIds = new List<string>();

		/// <summary>
		/// Track changes left before an interlude; updateLoopMusic decrements it outside DEFAULT
		/// mode and starts an interlude once it drops below zero.
		/// </summary>
		private int nbPlaysBeforeInterlude = 8;

		/// <summary>
		/// Set from the clip length in playInAudioSource; it is how long the current track runs
		/// before updateLoopMusic switches track.
		/// </summary>
		private float timeToNextInterlude = 5f;

		private float fadeTime = SoundConstants.FADE_TIME_DEFAULT;

		private float volumeSetTime = SoundConstants.SET_VOLUME_TIME_DEFAULT;

		private MusicInterludeMode interludeMode = MusicInterludeMode.RANDOMIZED;
		private float interludeInterval = SoundConstants.MIN_INTERLUDE_TIME_SECS;

		private Com.NordeVo.LifeCycle.ILifeCycleEventsProvider lifeCycleProvider = null;
		private string currentThemeIdWhenBackground = null;

		private bool hasStopPlaying = false;

		protected override void build()
		{
			base.build ();
			Users.UserDataSettings userSettings = backupProvider.UserBackup.SettingsData;

			// IsInOffMode takes the opposite value of IsMusicOn.
			IsInOffMode = !userSettings.IsMusicOn;
		}

		protected override void init ()
		{

			if (isInit) {
				return;
			}
			
			// isReady is only set at the end of loadClips, so init keeps returning early until
			// every clip and source exists.
			if (!isReady || isLoading) {
				return;
			}

			base.init ();
			currentThemeId = SoundIds.DEFAULT_THEME_LOOP_1;
			// Starting on MUSIC_1 makes getSecondarySource return MUSIC_2 for the first fade-in.
			currentSource = sources [SourceId.MUSIC_1];
			SetVolume (SoundVolume.HIGH);
			isInit = true;
		}

		protected override void setVolumeToCurrent ()
		{
			if (currentSource == null) {
				return;
			}
			
			// Applies the volume to every music source, not only the current one.
			foreach(var mSource in musicSources) {
				mSource.volume = currentVolume;
			}
		}

		protected override System.Collections.IEnumerator loadClips ()
		{
			isLoading = true;

			// Audio clips to load here
			loadSound (SoundIds.ANIM_BOSS_REVEAL, SourceId.MUSIC_1);
			yield return null;

			loadSound (SoundIds.WARNING_MODE, SourceId.MUSIC_1);
			yield return null;

			loadSound(SoundIds.FIGHT_LOOP, SourceId.MUSIC_1);
			yield return null;

			loadSound (SoundIds.DEFAULT_THEME_LOOP_1, SourceId.MUSIC_1);
			loadSound (SoundIds.DEFAULT_THEME_LOOP_2, SourceId.MUSIC_1);
			loadSound (SoundIds.DEFAULT_THEME_LOOP_3, SourceId.MUSIC_1);
			themeLoopIds.Add(SoundIds.DEFAULT_THEME_LOOP_1);
			themeLoopIds.Add(SoundIds.DEFAULT_THEME_LOOP_2);
			themeLoopIds.Add(SoundIds.DEFAULT_THEME_LOOP_3);

			var src = SourceId.MUSIC_1;
			AudioSource s0 = addSource("MusicManager_" + src, src);
			if(null != s0) {
				// Collected here so that setVolumeToCurrent reaches both sources.
				musicSources.Add(s0);
			}
				
			src = SourceId.MUSIC_2;
			AudioSource s1 = addSource("MusicManager_" + src, src);
			if(null != s1) {
				musicSources.Add(s1);}

			isLoading = false;
			isReady = true;

			DispatchEvent("EVT_READY");
		}

		public bool IsPlaying {
			get {
				return isPlaying;
			}
		}

		public string CurrentThemeId {
			get {
				return currentThemeId;
			}
		}

		/// <summary>
		/// Unknown ids are ignored. With a positive fade, the current source fades to zero while
		/// the theme starts on the other source after i_delay and fades up; currentSource swaps in
		/// Update when that fade ends. With zero or negative fade, i_delay is ignored and the clip
		/// replaces the current source's clip at once. Clearing both flags drops pending
		/// completions from an earlier fade.
		/// </summary>
		public void PlayTheme(string i_themeId, float i_delay=0, bool i_loopMode=false, float i_fadeTime=1f) {
			if (!sounds.ContainsKey (i_themeId)) {
				return;
			}
			
			isInLoopMode = i_loopMode;
			needTohandlePlay = false;
			needTohandleStop = false;

			if (i_fadeTime > 0) {
				fadeTime = i_fadeTime;
				stopCurrentSource ();
				playThemeInCoroutine (i_themeId, i_delay);
			} else {
				currentSource.Stop ();
				playInAudioSource (currentSource, i_themeId, i_loopMode);
			}
		}

		/// <summary>
		/// Halts both sources at once, whereas the private stop below only starts a fade-out of the
		/// current source.
		/// </summary>
		public void Stop() {
			getSecondarySource().Stop();
			currentSource.Stop();
			isPlaying = false;
			currentThemeId = null;
		}

		private void stop() {
			stopCurrentSource ();
			isPlaying = false;
			currentThemeId = null;
		}

		public float FadeTime {
			get {
				return fadeTime;
			}
			set {
				fadeTime = value;
			}
		}

		public float VolumeSetTime {
			get {
				return volumeSetTime;
			}
			set {
				volumeSetTime = value;
			}
		}

		public bool IsInLoopMode {
			get {
				return isInLoopMode;
			}
		}

		public void SetInterludeMode(MusicInterludeMode i_mode)  {
			interludeMode = i_mode;
			// Only DEFAULT resets the interval; in other modes startInterlude overwrites it with a
			// random length.
			if (interludeMode == MusicInterludeMode.DEFAULT) {
				interludeInterval = SoundConstants.MIN_INTERLUDE_TIME_SECS;
			}
		}

		public void SetInterludeInterval(float i_time) {
			SetInterludeMode (MusicInterludeMode.DEFAULT);
			// For example, a value below MIN_INTERLUDE_TIME_SECS becomes MIN_INTERLUDE_TIME_SECS.
			interludeInterval = Mathf.Clamp (i_time, SoundConstants.MIN_INTERLUDE_TIME_SECS, SoundConstants.MAX_INTERLUDE_TIME_SECS);
		}
    
		private void Update () {
			if (!isReady || isLoading) {
				return;
			}
			
			// Crossfading runs before the loop logic, so a track change starts from the source
			// that was made current this frame.
			crossfadeThemes ();

			updateLoopMusic ();
		}

		private void crossfadeThemes() {
			updateCurrentThemeVolume ();
			updateNextThemeVolume ();
		}

		private void updateCurrentThemeVolume() {
			
			if (currentSource == null) {
				return;
			}
			
			if (currentScourceVolume.isAnimated) {
				// A target of zero marks a fade-out, and the source is stopped once the fade ends.
				if (currentScourceVolume.targetValue == 0) {
					needTohandleStop = true;
				}
				currentSource.volume = currentScourceVolume.value;
			} else {
				if (needTohandleStop) {
					onCurrentThemeStop ();
					needTohandleStop = false;
				}
			}
		}

		private void onCurrentThemeStop() {
			if (currentSource == null) {
				return;
			}
			currentSource.Stop ();
		}

		private void updateNextThemeVolume() {
			AudioSource secondarySource = getSecondarySource ();
			if (secondarySource == null) {
				return;
			}

			if (secondarySourceVolume.isAnimated) {
				// A non-zero target marks a fade-in; when it ends, onNextThemePlay makes this
				// source current.
				if (secondarySourceVolume.targetValue != 0) {
					needTohandlePlay = true;
				}
				secondarySource.volume = secondarySourceVolume.value;
			} else {
				if (needTohandlePlay) {
					onNextThemePlay (secondarySource);
					needTohandlePlay = false;
				}
			}
		}

		private void onNextThemePlay(AudioSource i_secondaySource) {
			currentSource = i_secondaySource;
			setVolumeToCurrent ();
		}

		private void stopCurrentSource() {
			// Seeds the interpolator with the source's present volume before fading it to zero
			// over fadeTime.
			currentScourceVolume.setTarget (currentSource.volume);
			currentScourceVolume.setTarget (0, fadeTime);
		}

		private void playThemeInCoroutine(string i_themeId, float i_delay=0) {
			// The id is stored before the delay; the coroutine reads it when it resumes, so a
			// later call during the delay changes which theme plays.
			currentThemeId = i_themeId;
			StartCoroutine (playSecondarySource (i_delay));
		}

		private void playInAudioSource(AudioSource i_source, string i_themeId, bool i_loop=false) {
			if (i_source == null) {
				return;
			}
			if (i_themeId == null) {
				return;
			}
			if (!sounds.ContainsKey (i_themeId)) {
				return;
			}
			i_source.clip = sounds [i_themeId];
			i_source.spatialBlend = 0;
			i_source.Play ();
			isPlaying = true;
			i_source.loop = i_loop;
			// For example, a 60 s clip of DEFAULT_THEME_LOOP_3 gives 58 s before the next change.
			timeToNextInterlude = i_source.clip.length;
			if (i_themeId == SoundIds.DEFAULT_THEME_LOOP_3 || willGoForInterlude) {
				// Compensates for the length of clip's fading
				timeToNextInterlude -= 2;
			}
			hasPlayedAFirstTrack = true;
		}

		private System.Collections.IEnumerator playSecondarySource(float delay) {
			
			if (delay > 0) {
				yield return new WaitForSeconds (delay);
			}

			AudioSource secondarySource = getSecondarySource ();
			playInAudioSource (secondarySource, currentThemeId, isInLoopMode);
			secondarySourceVolume.setTarget (0);
			secondarySourceVolume.setTarget (currentVolume, fadeTime);
		}

		private AudioSource getSecondarySource() {
			// Returns whichever of the two music sources is not current.
			return (currentSource == sources [SourceId.MUSIC_1] ? sources [SourceId.MUSIC_2] : sources [SourceId.MUSIC_1]);
		}

		private void updateLoopMusic() {
			
			if (!hasPlayedAFirstTrack) {
				return;
			}
			
			if (isInLoopMode) {
				// Loop mode resets the interlude timers and disables chaining until the next track
				// plays.
				timeSinceEndLoop = 0;
				currTimeBeforeInterlude = 0;
				isInInterlude = false;
				hasPlayedAFirstTrack = false;
				return;
			}
			
			if (!isInInterlude) {
				currTimeBeforeInterlude += Time.deltaTime;
				// With a 60 s track the change fires at 59.92 s, or at 58 s when no plays remain
				// before the interlude.
				float differenceWithTimeBeforeChange = (nbPlaysBeforeInterlude == 0 ? 2 : 0.08f); // Compensates for the length of clip's fading
				bool despassed = (currTimeBeforeInterlude >= (timeToNextInterlude - differenceWithTimeBeforeChange));
				if (despassed) {
					if (interludeMode != MusicInterludeMode.DEFAULT) {
						// With one play left: it drops to 0 and the next track is marked for the
						// interlude; on that track's end it drops to -1 and the interlude starts.
						nbPlaysBeforeInterlude--;
					}
					if (nbPlaysBeforeInterlude == 0) {
						willGoForInterlude = true;
					}
					currTimeBeforeInterlude = 0;
					lastThemeId = currentThemeId;
					if (nbPlaysBeforeInterlude < 0) {
						startInterlude(UnityEngine.Random.Range(SoundConstants.MIN_INTERLUDE_TIME_SECS, SoundConstants.MAX_INTERLUDE_TIME_SECS));
						willGoForInterlude = false;
						return;
					}
					if (nbPlaysBeforeInterlude >= 0) {
						int lastThemeIndex = getThemeLoopIndex(lastThemeId);
						// When this is true the index advances, otherwise the last theme repeats;
						// from the first or last index it always advances, the last wrapping to 0.
						// From index 1, Range(0,3) gives 0 one time in three and index 2 plays;
						// otherwise index 1 replays.
						bool willRepeatLastTheme = UnityEngine.Random.Range(0,3) == 0;
						if (lastThemeIndex == themeLoopIds.Count - 1 || lastThemeIndex == 0) {
							willRepeatLastTheme = true;
						}
						int newThemeIndex = (willRepeatLastTheme == false ? lastThemeIndex : lastThemeIndex == themeLoopIds.Count - 1 ? 0 : lastThemeIndex + 1);
						// Leaving the last theme uses a 2 s fade, other changes 0.05 s.
						float compensatedFadeTime = (lastThemeIndex == themeLoopIds.Count - 1 ? 2 : 0.05f);
						PlayTheme(themeLoopIds[newThemeIndex], 0, false, compensatedFadeTime);
					}
				}
			} else {
				timeSinceEndLoop += Time.deltaTime;
				
				// After the interlude, the theme after lastThemeId plays, and the counter restarts
				// at 8 or 9 because the integer Range excludes its upper bound.
				if (timeSinceEndLoop >= interludeInterval) {
					int lastThemeIndex = getThemeLoopIndex(lastThemeId);
					int newThemeIndex = (lastThemeIndex == themeLoopIds.Count - 1 ? 0 : lastThemeIndex+1);
					PlayTheme(themeLoopIds[newThemeIndex], 0, false, 1);
					nbPlaysBeforeInterlude = UnityEngine.Random.Range(8, 10);
					timeSinceEndLoop = 0;
					isInInterlude = false;
				}
			}
		}

		private int getThemeLoopIndex(string i_loopId) {
			// A null or unknown id maps to index 0.
			if (i_loopId == null) {
				return 0;
			}
			
			for (int i= 0; i < themeLoopIds.Count; ++i) {
				if (themeLoopIds[i] == i_loopId) {
					return i;
				}
			}
			return 0;
		}

		private void startInterlude(float i_nbSecs) {

			interludeInterval = i_nbSecs;
			// This 2 s fade stays in effect for later fades until PlayTheme or the FadeTime setter
			// replaces it.
			fadeTime = 2;
			stop();
			isInInterlude = true;
			Debug.Log ("Start interlude for " + interludeInterval + " seconds");
		}

		public Com.NordeVo.LifeCycle.ILifeCycleEventsProvider LifeCycleProvider {
			set {
				// Only the first provider is kept and registered; later assignments are ignored.
				if(lifeCycleProvider == null) {
					lifeCycleProvider = value;
					lifeCycleProvider.RegisterLifeCycleAware(this);
				}
			}
		}

		public int DidBecomActiveCycleRank { get { return 999999; } }

		public void OnAppDidBecomeActive() {
			
			// While device music plays, the volume drops to zero. Once it stops, HIGH is restored,
			// but only if a theme was playing at resign and the music had been muted.
			if (SolderaPluginSound.IsPLayingMusicFromDevice ()) {
				SetVolume (SoundVolume.ZERO);
				hasStopPlaying = true;
			} else {
				
				if (currentThemeIdWhenBackground != null && hasStopPlaying) {
					SetVolume (SoundVolume.HIGH);
					currentThemeIdWhenBackground = null;
					hasStopPlaying = false;
				}
			}
		}

		public int WillResignActiveCycleRank { get { return 999999; } }

		public void OnAppWillResignActive() {
			currentThemeIdWhenBackground = currentThemeId;
		}

		public static IMusicManager Instance {
			get {
				// Resolved through the helper on each access, and the result is cached in the
				// static field.
				instance = Map.Utils.Tools.getMonoBehaviourInstance<MusicManager> (instance);
				return instance;
			}
		}

		/// <summary>
		/// The explicit interface members forward to the members inherited from the base class.
		/// </summary>
		void ISoundManager.SetVolume(SoundVolume i_volume) {
			SetVolume(i_volume);
		}

	    bool ISoundManager.IsInOffMode
	    {
	        get { return IsInOffMode; }
            set { IsInOffMode = value; }
	    }

	    SoundVolume ISoundProvider.CurrentVolume
	    {
	        get { return CurrentVolume; }
	    }
	}
}
