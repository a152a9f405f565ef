/*
 * Turns a failed server call event into user feedback and follow-up actions. With a localizer
 * present, it builds a toast text. A chat post rejected with error 450 gets a ban message holding
 * the localized ban duration. Other errors translate the server message key, and a per-action
 * default text is used when nothing else applies. Error 204 then sends a device desync event to
 * the front dispatcher. Error 666 forces warning mode on the ZombieNightManager, deferred until
 * the comm room reports reaching the current scene when needed.
 */
using System;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using UnityEngine;
using Chat;
using ZombieAttacks;
using GameSettings;

namespace Com.NordeVo.Calls
{
	public class CmdOnServerCallActionError : BasicController
	{
		private Plugin _plugin;
		private GameSettingsManager _gameSettingsManager;

        /// <summary>
        /// Backing caches for the lazy provider properties below. They can be assigned from outside
        /// to supply providers; when null, the getters fetch them from the plugin.
        /// </summary>
        public IChatProvider __chatProvider;
        public IDateProvider __datesProvider;

        public CmdOnServerCallActionError(Plugin plugin, GameSettingsManager gameSettingsManager)
		{
			_plugin = plugin;
			_gameSettingsManager = gameSettingsManager;
		}

		/// <summary>
		/// Both are read from their singletons on every access, not cached, so they reflect the
		/// current scene state.
		/// </summary>
		private SceneManager _sceneManager { get { return SceneManager.Instance; } }
		private Soldera.CommRoom.CommRoom _commRoom { get { return Soldera.CommRoom.CommRoom.instance; } }

        /// <summary>
        /// Returns the assigned or cached provider, otherwise looks it up on the plugin and stores
        /// the result. A null lookup is retried on the next access.
        /// </summary>
        private IChatProvider _chatProvider
        {
            get
            {
                if (this.__chatProvider != null)
                {
                    return this.__chatProvider;
                }
                return this.__chatProvider = this._plugin.GetGameActor<IChatProvider>();
            }
        }

        private IDateProvider _datesProvider
        {
            get
            {
                if (this.__datesProvider != null)
                {
                    return this.__datesProvider;
                }
                return this.__datesProvider = this._plugin.GetGameActor<IDateProvider>();
            }
        }

        public override void HandleEvent(string eventType, IEventData data)
		{
			// Only ServerCallEvent payloads are handled; anything else is ignored silently.
			if (data == null || !(data is ServerCallEvent))
			{
				return;
			}

			var evt = (ServerCallEvent)data;
			// Without a localizer no toast is shown, but the error-specific handling further down
			// still runs.
			ILocalizer localizer = _plugin.GetGameActor<ILocalizer>();
			if (localizer != null)
			{
				// Starts empty so the IsNullOrEmpty test below treats "no ban message built" and
				// "not a chat ban" the same way.
				string localizedError = string.Empty;
				string localizedErrorLabel = null;

				if (null != evt.Error)
				{
					// ServerCallEvent.Error returns the ErrorsUtils definition when one matches
					// the server error, so it can be compared here with GetError(450).
					if (evt.Error == ErrorsUtils.GetError(450))
					{
						if (evt.ActionType == Dto.ActionType.POST_CHAT_MSG || evt.ActionType == Dto.ActionType.POST_FACTION_CHAT_MSG)
						{
							if (null != _gameSettingsManager && null != _datesProvider)
							{
								// Hours become seconds before conversion, e.g. 24 hours gives
								// 86400 seconds, a one-day span.
								TimeSpan banDuration = global::DateUtils.GetSecondsToTimeSpan(_gameSettingsManager.ChatBanishmentDurationHours * 3600);
                                // The server message acts as the localization key, with the French
                                // text as default template, and {0} receives the duration
                                // formatted by the date provider.
                                localizedError = localizer.GetLocalizedText(evt.Error.message, new string[] { _datesProvider.GetTimeSpanToLocalizedString(banDuration) }, "Vous ne pouvez poster de nouveau message pendant {0}");
                            }
						}
					}

					// For a chat ban the formatted ban message is kept; otherwise the key is
					// translated with an empty fallback.
					localizedErrorLabel = string.IsNullOrEmpty(localizedError) ? localizer.GetLocalizedText(evt.Error.message, localizedError) : localizedError;
				}

				// Falls back to a generic per-action text when the error gave no label or there
				// was no error. Without CallActionOut there is no fallback and no toast.
				if (string.IsNullOrEmpty(localizedErrorLabel) && evt.CallActionOut != null)
				{
					localizedErrorLabel = _getLocalizedDefaultError(evt.CallActionOut.action_type);
				}

				if (!string.IsNullOrEmpty(localizedErrorLabel))
				{
					// The code is shown only when it is zero or more, e.g. "label (450)".
					if (evt.Error != null && evt.Error.code >= 0)
					{
						localizedErrorLabel = localizedErrorLabel + " (" + evt.Error.code + ")";
					}
					ToastManager.GetInstance().CreateToast(localizedErrorLabel);
				}
			}

			// Runs whether or not a localizer was found.
			if (null != evt.Error)
			{
				if (evt.Error == ErrorsUtils.GetError(204))
				{
					_dispatchToController("EVT_CTRL_USER_ON_DEVICE_DESYNC");
				}
				else if (evt.Error == ErrorsUtils.GetError(666))
				{
                    Debug.LogWarning("Call action '" + evt.ActionType + "' failed with error: '" + evt.Error.message + "'");

					// When the comm room instance is missing or the player is inside it, warning
					// mode waits for the comm room scene event. Otherwise it is forced at once.
					if (null == _commRoom || _commRoom.inCommRoom)
					{
						_sceneManager.AddEventListener(CommRoomEvent.EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE, forceWarningMode);
					}
					else
					{
						forceWarningMode();
					}
				}
			}
		}

		/// <summary>
		/// Maps an action type to its error text key, with a raw fallback string. Types not listed,
		/// or no localizer, give null, so no default toast appears.
		/// </summary>
		private string _getLocalizedDefaultError(Calls.Dto.ActionType actionType)
		{
			ILocalizer localizer = _plugin.GetGameActor<ILocalizer>();
			if (localizer != null)
			{
				switch (actionType)
				{
					case Calls.Dto.ActionType.ANSWER_TO_FACTION_APPLICATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_ANSWER_TO_FACTION_APPLICATION", "ANSWER_TO_FACTION_APPLICATION ERR");
					case Calls.Dto.ActionType.ANSWER_TO_FACTION_INVITATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_ANSWER_TO_FACTION_INVITATION", "ANSWER_TO_FACTION_INVITATION ERR");
					case Calls.Dto.ActionType.EDIT_FACTION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_EDIT_FACTION", "EDIT_FACTION ERR");
					case Calls.Dto.ActionType.EXCLUDE_FACTION_MEMBER:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_EXCLUDE_FACTION_MEMBER", "EXCLUDE_FACTION_MEMBER ERR");
					case Calls.Dto.ActionType.FACTION_SEND_PLAYER_INVITATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_FACTION_SEND_PLAYER_INVITATION", "FACTION_SEND_PLAYER_INVITATION ERR");
					case Calls.Dto.ActionType.QUIT_FACTION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_QUIT_FACTION", "QUIT_FACTION ERR");
					case Calls.Dto.ActionType.SET_FACTION_MEMBER_ROLE:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_FACTION_MEMBER_ROLE", "SET_FACTION_MEMBER_ROLE ERR");
					case Calls.Dto.ActionType.START_FACTION_SECTOR_WAR:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_START_FACTION_SECTOR_WAR", "START_FACTION_SECTOR_WAR ERR");
					case Calls.Dto.ActionType.GET_FACTION_FIGHT_RESULT:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTION_FIGHT_RESULT", "GET_FACTION_FIGHT_RESULT ERR");
					case Calls.Dto.ActionType.PLAYER_SEND_FACTION_CANDIDATURE:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_PLAYER_SEND_FACTION_CANDIDATURE", "PLAYER_SEND_FACTION_CANDIDATURE ERR");
					case Calls.Dto.ActionType.SET_BUILDING_LEVEL:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_BUILDING_LEVEL", "SET_BUILDING_LEVEL ERR");
					case Calls.Dto.ActionType.SET_TROOP_LEVEL:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_TROOP_LEVEL", "SET_TROOP_LEVEL ERR");
					case Calls.Dto.ActionType.SET_RV_LEVEL:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_RV_LEVEL", "SET_RV_LEVEL ERR");
					case Calls.Dto.ActionType.POST_FACTION_CHAT_MSG:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_PUT_FACTION_MESSAGE", "PUT_FACTION_MESSAGE ERR");
                    case Calls.Dto.ActionType.SET_FACTION_VEHICLE:
                        return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_FACTION_VEHICLE", "SET_FACTION_VEHICLE ERR");
                    case Calls.Dto.ActionType.SEARCH_FACTIONS:
                        return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SEARCH_FACTIONS", "SEARCH_FACTIONS ERR");
                    case Calls.Dto.ActionType.SET_TROOP_ARMY_ON_SECTOR:
                        return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_SET_TROOP_ARMY_ON_SECTOR", "SET_TROOP_ARMY_ON_SECTOR ERR");
                    case Calls.Dto.ActionType.GET_FACTION_FIGHTS_HISTORY:
                        return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTION_FIGHTS_HISTORY", "GET_FACTION_FIGHTS_HISTORY ERR");
                }
			}
			return null;
		}

		/// <summary>
		/// Unregisters itself first, so one registration triggers warning mode only once. Removing
		/// is also harmless when it is called directly.
		/// </summary>
		private void forceWarningMode()
		{
			_sceneManager.RemoveEventListener(CommRoomEvent.EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE, forceWarningMode);
			_znaManager.ForceWarningMode();
		}

		/// <summary>
		/// Drops any pending scene listener so warning mode is not forced after disposal.
		/// </summary>
		public override void Dispose()
		{
			if (null != _sceneManager) { _sceneManager.RemoveEventListener(CommRoomEvent.EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE, forceWarningMode); }

			_plugin = null;
			_gameSettingsManager = null;
			base.Dispose();
		}

		/// <summary>
		/// Becomes a no-op once Dispose has cleared the plugin.
		/// </summary>
		private void _dispatchToController(string eventType, IEventData data)
		{
			if (null == _plugin)
			{
				return;
			}

			_plugin.FrontDispatcher.DispatchEvent(eventType, data);
		}

		private void _dispatchToController(string eventType)
		{
			_dispatchToController(eventType, null);
		}

		/// <summary>
		/// Looked up on the plugin at each access, not cached.
		/// </summary>
		private ZombieNightManager _znaManager { get { return _plugin.GetGameActor<ZombieNightManager>(); } }
	}
}
