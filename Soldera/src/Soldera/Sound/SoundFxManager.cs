/*
 * Plays short sound effects and schedules ambient special clips at random intervals. loadClips,
 * run as a coroutine across several frames, maps each clip to a group: SourceId.NONE for one-shot
 * clips and MUSIC_FX for the ten special clips. It then creates three shared audio sources, sets
 * isReady and dispatches EVT_READY. init does nothing until those flags say loading has finished.
 * PlaySound sends an ungrouped clip to a throwaway GameObject and a grouped clip to its group's
 * shared source. Each frame, Update picks a new special clip once a randomized interval has
 * passed, and copies the fade interpolator's value onto the special-effects source while a fade
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

namespace SOLDERA.Sound
{
    public class SoundFxManager : SoundManagerBase, ISoundFxManager
    {
        public bool DEV_PLACEHOLDERS_ON = false;

        /// <summary>
        /// Length of the last special clip played. It sets the fade time and is added to the next
        /// interlude so clips do not overlap.
        /// </summary>
        float specialfxLength = 0;
        List<string> specialFxIds = new List<string>();
        /// <summary>
        /// Gates only the Play call on the special-effects source. The fade is still scheduled when
        /// this is false.
        /// </summary>
        public bool CanPlaySoundFX = false;

        /// <summary>
        /// Seconds accumulated from Time.deltaTime since the last special clip was picked.
        /// </summary>
        float timeSinceLastSound = 0;
        float specialFxVolume = SoundConstants.LOW_VOLUME;
        FloatInterpolator fadeInterpolator = new FloatInterpolator(0);
        string previousFxId = null;
        /// <summary>
        /// Seconds to wait before the next special clip. Starts at the minimum interlude and is
        /// re-rolled at every pick.
        /// </summary>
        float interludeInterval = SoundConstants.MIN_INTERLUDE_TIME_SECS;

        private static SoundFxManager instance = null;

        /// <summary>
        /// Null or unknown ids are silently ignored. An id must be present in both sounds and
        /// groups before playSound is called.
        /// </summary>
        public void PlaySound(string i_soundId)
        {
            if (i_soundId == null) 
            {
                return;
            }
            if (!sounds.ContainsKey(i_soundId)) 
            {
                return;
            }
            if (!groups.ContainsKey(i_soundId))
            {
                return;
            }
            playSound(i_soundId);
        }

        void playSound(string i_soundId)
        {
            // Ungrouped clips get a fresh source each time, so they can overlap. Grouped clips
            // share one source, and a new clip replaces whatever that source was playing.
            if ((int)groups[i_soundId] == (int)SourceId.NONE)
            {
                playSoundUnsourced(i_soundId, currentVolume);
            }
            else
            {
                AudioSource source = getAudioSource(i_soundId);
                if (null != source)
                {
                    source.clip = sounds[i_soundId];
                    source.loop = false;
                    // Special clips use specialFxVolume, the reduced volume set in
                    // setVolumeToCurrent. Every other grouped clip plays at the current overall
                    // volume.
                    source.volume = (groups[i_soundId] == SourceId.MUSIC_FX
                        ? specialFxVolume
                        : currentVolume);
					source.spatialBlend = 0.0f;//Set it to 2D sound

                    if (groups[i_soundId] == SourceId.MUSIC_FX)
                    {
                        specialfxLength = source.clip.length;
                        // Example: a 12 s clip fades in over 3 s, starts fading out at 9 s and
                        // reaches 0 at its end.
                        float fadeTime = specialfxLength / 4;
                        if ( CanPlaySoundFX )
							source.Play();
                        fadeInSpecialFx(sources[SourceId.MUSIC_FX], fadeTime);
                    }
                    else
                    {
                        source.Play();
                    }
                }
            }
        }

        public void PlaySoundUnsourced(string i_soundId, float i_volume)
        {
            playSoundUnsourced(i_soundId, i_volume);
        }
        /// <summary>
        /// The temporary object survives scene loads, so a scene change does not cut the sound. It
        /// is destroyed once the clip length has passed, so these objects do not pile up.
        /// </summary>
        void playSoundUnsourced(string i_soundId, float i_volume)
        {
            AudioClip clip = sounds[i_soundId];
            GameObject go = new GameObject("SoundFxManager_" + SourceId.NONE + "_" + clip.name);
            DontDestroyOnLoad(go);
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = i_volume;
			source.spatialBlend = 0.0f;//Set it to 2D sound
            Destroy(go, clip.length);
            source.Play();
        }

        void fadeInSpecialFx(AudioSource i_source, float i_fadeTime)
        {
            if (i_source == null)
            {
                return;
            }
            fadeInterpolator.setTarget(0);
            fadeInterpolator.setTarget(specialFxVolume, i_fadeTime);
            // The fade-out is scheduled now, to begin i_fadeTime seconds before the clip ends.
            StartCoroutine(fadeOutSpecialFxCoroutine(i_source, i_fadeTime, i_source.clip.length - i_fadeTime));
        }
        void fadeOutSpecialFx(AudioSource i_source, float i_fadeTime)
        {
            // The fade-out starts from the source's current volume and goes to 0 over i_fadeTime.
            fadeInterpolator.setTarget(i_source.volume);
            fadeInterpolator.setTarget(0, i_fadeTime);
        }
        IEnumerator fadeOutSpecialFxCoroutine(AudioSource i_source, float i_fadeTime, float i_delay)
        {
            yield return new WaitForSeconds(i_delay);
            fadeOutSpecialFx(i_source, i_fadeTime);
        }


        void updateSpecialFxVolume()
        {
            // The source follows the interpolator only while a fade is animating. Otherwise the
            // volume set elsewhere stays in place.
            if (fadeInterpolator.isAnimated)
                sources[SourceId.MUSIC_FX].volume = fadeInterpolator.value;
        }

        protected override void build()
        {
            base.build();

            Users.UserDataSettings settings = backupProvider.UserBackup.SettingsData;
            // IsInOffMode is the inverse of the user's sound-effects setting.
            IsInOffMode = !settings.IsSoundFxOn;
        }

        protected override void init()
        {
            // Runs once. Calls made before loadClips has finished return early and leave
            // initialization to a later call.
            if (isInit)
            {
                return;
            }
            else if (!isReady || isLoading)
            {
                return;
            }

            base.init();

            // Every first init starts at medium volume, whatever volume was set before.
            SetVolume(SoundVolume.MEDIUM);
            isInit = true;
        }
        protected override void setVolumeToCurrent()
        {
            // Every source gets currentVolume. The special-effects track then stores LOW_VOLUME,
            // or ZERO_VOLUME when the overall volume is zero, as the level the next special clip
            // and its fades use.
            foreach (KeyValuePair<SourceId, AudioSource> kv in sources)
            {
                kv.Value.volume = currentVolume;

                if (kv.Key == SourceId.MUSIC_FX)
                {
                    if (currentVolume != SoundConstants.ZERO_VOLUME)
                    {
                        specialFxVolume = SoundConstants.LOW_VOLUME;
                    }
                    else
                    {
                        specialFxVolume = SoundConstants.ZERO_VOLUME;
                    }
                }
            }
        }

        protected override IEnumerator loadClips()
        {
            isLoading = true;

            // All clips loaded before the special block are one-shot clips that play on throwaway
            // objects.
            SourceId soundGroup = SourceId.NONE;

            //there could be per frame loads, do them with an interval
            loadSound(SoundIds.SCREENS, soundGroup);
            loadSound(SoundIds.TAP_BUTTON_DEFAULT, soundGroup);
            loadSound(SoundIds.TAP_ZONE_DEFAULT, soundGroup);
            loadSound(SoundIds.TAP_ZONE_NEST, soundGroup);
            loadSound(SoundIds.TAP_ZONE_BOSS, soundGroup);
            loadSound(SoundIds.OPEN_POPUP_DEFAULT, soundGroup);
            yield return null;
            loadSound(SoundIds.CLOSE_POPUP_DEFAULT, soundGroup);
            loadSound(SoundIds.OPEN_PANEL_DEFAULT, soundGroup);
            loadSound(SoundIds.CLOSE_PANEL_DEFAULT, soundGroup);
            loadSound(SoundIds.OPEN_COM_ROOM, soundGroup);
            loadSound(SoundIds.CLOSE_COM_ROOM, soundGroup);
            yield return null;
            loadSound(SoundIds.OPEN_HQ, soundGroup);
            loadSound(SoundIds.OPEN_MAP, soundGroup);
            loadSound(SoundIds.OPEN_TROOP, soundGroup);
            loadSound(SoundIds.ANIM_FIGHT_TROOP_DESTROYED, soundGroup);
            loadSound(SoundIds.ANIM_FIGHT_ZOMBIE_DESTROYED, soundGroup);
            yield return null;
            loadSound(SoundIds.HARVEST_TC_ON, soundGroup);
            loadSound(SoundIds.HARVEST_CC1_ON, soundGroup);
            loadSound(SoundIds.HARVEST_CC2_ON, soundGroup);
            loadSound(SoundIds.HARVEST_CC3_ON, soundGroup);
            loadSound(SoundIds.HARVEST_SC_ON, soundGroup);
            loadSound(SoundIds.HARVEST_IP_ON, soundGroup);
            loadSound(SoundIds.HARVEST_XP_ON, soundGroup);
            yield return null;
            loadSound(SoundIds.HARVEST_TC_OFF, soundGroup);
            loadSound(SoundIds.HARVEST_CC1_OFF, soundGroup);
            loadSound(SoundIds.HARVEST_CC2_OFF, soundGroup);
            loadSound(SoundIds.HARVEST_CC3_OFF, soundGroup);
            yield return null;
            loadSound(SoundIds.ANIM_UPGRADE_BUILDING_COMPLETE, soundGroup);
            loadSound(SoundIds.ANIM_UPGRADE_TROOP_COMPLETE, soundGroup);
            loadSound(SoundIds.ANIM_UPGRADE_VEHICLE_COMPLETE, soundGroup);
            yield return null;
            loadSound(SoundIds.ANIM_LEVEL_UP, soundGroup);
            loadSound(SoundIds.ANIM_BUBBLE_NOTIFICATION, soundGroup);
            loadSound(SoundIds.TAP_BUTTON_COLLECT, soundGroup);
            loadSound(SoundIds.OPENNING_JINGLE, soundGroup);
            loadSound(SoundIds.OPEN_FIGHT, soundGroup);
            yield return null;
            loadSound(SoundIds.CLOSE_FIGHT, soundGroup);
            loadSound(SoundIds.OPEN_POPUP_FIGHT_VICTORY, soundGroup);
            loadSound(SoundIds.OPEN_POPUP_FIGHT_DEFEAT, soundGroup);
            loadSound(SoundIds.ANIM_LEAGUE_UP, soundGroup);
            yield return null;
            loadSound(SoundIds.ANIM_LEAGUE_DOWN, soundGroup);
            loadSound(SoundIds.ANIM_UPGRADE_BUILDING, soundGroup);
            loadSound(SoundIds.ANIM_UPGRADE_TROOP, soundGroup);
            loadSound(SoundIds.ANIM_UPGRADE_VEHICLE, soundGroup);
            loadSound(SoundIds.ANIM_MOVE_VEHICLE_SCOUT, soundGroup);
            yield return null;
            loadSound(SoundIds.ANIM_MOVE_VEHICLE_ATTACK, soundGroup);
            loadSound(SoundIds.ANIM_ZONE_DESTROY_NEST, soundGroup);
            loadSound(SoundIds.ANIM_ZONE_DESTROY_BOSS, soundGroup);
            loadSound(SoundIds.ANIM_ZONE_SECURED, soundGroup);
            loadSound(SoundIds.ANIM_SCOUT_READY, soundGroup);
            loadSound(SoundIds.ANIM_ATTACK_READY, soundGroup);

            yield return null;
            //SOUND FX--------------------------------------------
            loadSound(SoundIds.SPECIAL_FX_0, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_1, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_2, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_3, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_4, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_5, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_6, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_7, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_8, SourceId.MUSIC_FX);
            loadSound(SoundIds.SPECIAL_FX_9, SourceId.MUSIC_FX);

            // updateSpecialFx draws only from this list. A MUSIC_FX clip loaded above but left out
            // here is never scheduled.
            specialFxIds.Add(SoundIds.SPECIAL_FX_0);
            specialFxIds.Add(SoundIds.SPECIAL_FX_1);
            specialFxIds.Add(SoundIds.SPECIAL_FX_2);
            specialFxIds.Add(SoundIds.SPECIAL_FX_3);
            specialFxIds.Add(SoundIds.SPECIAL_FX_4);
            specialFxIds.Add(SoundIds.SPECIAL_FX_5);
            specialFxIds.Add(SoundIds.SPECIAL_FX_6);
            specialFxIds.Add(SoundIds.SPECIAL_FX_7);
            specialFxIds.Add(SoundIds.SPECIAL_FX_8);
            specialFxIds.Add(SoundIds.SPECIAL_FX_9);
            // SOURCES --------------------------------------------
            addSource("SoundFxManager_" + SourceId.FX_UI, SourceId.FX_UI);
            addSource("SoundFxManager_" + SourceId.FX_MEDIUM, SourceId.FX_MEDIUM);
            addSource("SoundFxManager_" + SourceId.MUSIC_FX, SourceId.MUSIC_FX);

            // Ready is flagged only after all clips and sources exist. This is the point from
            // which init stops returning early.
            isLoading = false;
            isReady = true;
            DispatchEvent("EVT_READY");
        }

        void Update()
        {
            updateSpecialFxVolume();
            updateSpecialFx();
        }

        void updateSpecialFx()
        {
            // Runs every frame from Update, including before loading finishes.
            timeSinceLastSound += Time.deltaTime;
            if (timeSinceLastSound >= interludeInterval)
            {
                // Example: a random 20 s gap plus an 8 s previous clip means 28 s until the next
                // pick.
                interludeInterval = UnityEngine.Random.Range(
                    SoundConstants.MIN_FX_INTERLUDE_TIME_SECS,
                    SoundConstants.MAX_FX_INTERLUDE_TIME_SECS
                );
                interludeInterval += specialfxLength; //add the length of the fx clip so the previous one can fade out.

                // The integer overload of Random.Range excludes its upper bound, so the index
                // falls within 0 to Count - 1.
                int _index = UnityEngine.Random.Range(0, (specialFxIds.Count));
                // Before loadClips fills the list, Count is 0 and Range(0, 0) returns 0, which
                // fails this check. The pick is skipped and the timer keeps running, so the next
                // frame tries again.
                if (_index > specialFxIds.Count - 1)
                {
                    return;
                }
                string _specialFxId = specialFxIds[_index];
                while (previousFxId == _specialFxId)
                {
                    _specialFxId = specialFxIds[_index];
                }
                playSound(_specialFxId);
                        
                // The timer resets only after a clip was actually chosen and played.
                timeSinceLastSound = 0;
            }
        }

        #region Accessors
        public static ISoundFxProvider Instance
        {
            get
            {
                instance = Tools.getMonoBehaviourInstance<SoundFxManager>(instance);
                return instance;
            }
        }
        /// <summary>
        /// The explicit interface members below forward to the base class members of the same
        /// names.
        /// </summary>
        void ISoundManager.SetVolume(SoundVolume i_volume)
        {
            SetVolume(i_volume);
        }
        bool ISoundManager.IsInOffMode
        {
            get { return IsInOffMode; }
            set { IsInOffMode = value; }
        }
        SoundVolume ISoundProvider.CurrentVolume { get { return CurrentVolume; } }
        #endregion
    }
}
