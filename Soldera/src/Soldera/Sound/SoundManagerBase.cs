using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Model;
using UnityEngine;
using Users;

namespace SOLDERA.Sound
{
	/// <summary>
	/// Base of the music and sound effect actors. Loads the clips of its subclass, keeps one audio
	/// source per group, applies the volume level (zero while in off mode) and builds its settings
	/// from the user backup. It is ready for game init once the clips are loaded and the backup
	/// read.
	/// </summary>
	public abstract class SoundManagerBase : BasicMonoBehaviourModel
	{
		private const string _RESOURCES_FOLDER = "Sounds/";

		protected Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
		protected Dictionary<string, SourceId> groups = new Dictionary<string, SourceId>();
		protected Dictionary<SourceId, AudioSource> sources = new Dictionary<SourceId, AudioSource>();

		/// <summary>
		/// The volume the sources play at: the level of CurrentVolume, or zero in off mode.
		/// </summary>
		protected float currentVolume = SoundConstants.ZERO_VOLUME;

		protected bool isReady = false;
		protected bool isLoading = false;
		protected bool isInit = false;

		protected IUserBackupProvider backupProvider;

		private string _evtSetUserBackupChanged;
		private SoundVolume _volume = SoundVolume.ZERO;
		private bool _isInOffMode = false;
		private bool _isBuilt = false;
		private bool _isBuilding = false;

		protected abstract IEnumerator loadClips();

		protected abstract void setVolumeToCurrent();

		protected virtual void build()
		{
		}

		protected virtual void init()
		{
		}

		public void InitGameActor(IUserBackupProvider i_backupProvider, string setUserBackupChangedEvent)
		{
			if (_isInit)
			{
				return;
			}

			backupProvider = i_backupProvider;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;
			backupProvider.AddEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
			backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);

			InitGameActor();

			StartCoroutine(_load());
			// The backup may be ready already, before the listener was added.
			_checkReady();
		}

		public SoundVolume CurrentVolume
		{
			get { return _volume; }
		}

		public void SetVolume(SoundVolume i_volume)
		{
			_volume = i_volume;
			_applyVolume();
		}

		/// <summary>
		/// A change made after the backup was read asks the controller to save the backup.
		/// </summary>
		public bool IsInOffMode
		{
			get { return _isInOffMode; }
			set
			{
				if (_isInOffMode == value)
				{
					return;
				}

				_isInOffMode = value;
				_applyVolume();

				if (!_isBuilding)
				{
					DispatchEventToController(_evtSetUserBackupChanged);
				}
			}
		}

		/// <summary>
		/// Loads the clip of this id from the resources; a missing clip leaves the id unknown, so
		/// playing it does nothing.
		/// </summary>
		protected void loadSound(string i_soundId, SourceId i_group)
		{
			AudioClip clip = Resources.Load<AudioClip>(_RESOURCES_FOLDER + i_soundId);
			if (clip == null)
			{
				return;
			}

			sounds[i_soundId] = clip;
			groups[i_soundId] = i_group;
		}

		protected AudioSource addSource(string i_name, SourceId i_id)
		{
			GameObject go = new GameObject(i_name);
			go.transform.parent = transform;

			AudioSource source = go.AddComponent<AudioSource>();
			source.volume = currentVolume;
			sources[i_id] = source;
			return source;
		}

		protected AudioSource getAudioSource(string i_soundId)
		{
			SourceId group;
			AudioSource source;
			if (!groups.TryGetValue(i_soundId, out group) || !sources.TryGetValue(group, out source))
			{
				return null;
			}
			return source;
		}

		private void _applyVolume()
		{
			currentVolume = _isInOffMode ? SoundConstants.ZERO_VOLUME : _levelOf(_volume);
			setVolumeToCurrent();
		}

		private static float _levelOf(SoundVolume i_volume)
		{
			switch (i_volume)
			{
				case SoundVolume.LOW:
					return SoundConstants.LOW_VOLUME;
				case SoundVolume.MEDIUM:
					return 0.5f;
				case SoundVolume.MEDIUM_HIGH:
					return 0.75f;
				case SoundVolume.HIGH:
					return 1f;
				default:
					return SoundConstants.ZERO_VOLUME;
			}
		}

		private IEnumerator _load()
		{
			yield return StartCoroutine(loadClips());

			init();
			_checkReadyForGameInit();
		}

		private void _onBackupChanged()
		{
			_build();
		}

		private void _checkReady()
		{
			if (!backupProvider.IsReady)
			{
				return;
			}

			backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_build();
			_isBuilt = true;
			_checkReadyForGameInit();
		}

		private void _build()
		{
			_isBuilding = true;
			build();
			_isBuilding = false;
		}

		private void _checkReadyForGameInit()
		{
			if (_isBuilt && isInit)
			{
				_setReadyForGameInit();
			}
		}

		public override void OnDestroy()
		{
			if (backupProvider != null)
			{
				backupProvider.RemoveEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
				backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				backupProvider = null;
			}

			base.OnDestroy();
		}
	}
}
