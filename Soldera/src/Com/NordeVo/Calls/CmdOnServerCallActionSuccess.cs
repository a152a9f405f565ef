/*
 * Shows a white toast after successful server calls of some faction action types. The handler
 * accepts only ServerCallEvent payloads carrying a CallActionOut and stops if no localizer is
 * available. It then maps the action type to a localized success text. Types without a mapping
 * produce no toast.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using UnityEngine;

namespace Com.NordeVo.Calls
{
	public class CmdOnServerCallActionSuccess : BasicController
	{
		private Plugin _plugin;
		public CmdOnServerCallActionSuccess(Plugin plugin)
		{
			_plugin = plugin;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is ServerCallEvent))
			{
				return;
			}

			var evt = (ServerCallEvent)data;
			// A success event without CallActionOut has no action type to report, so nothing is
			// shown.
			if (null == evt.CallActionOut)
			{
				return;
			}

			// This check only guards the early exit; _getLocalizedSuccess resolves the localizer
			// again itself.
			ILocalizer localizer = _plugin.GetGameActor<ILocalizer>();
			if (localizer == null)
			{
				return;
			}
				
			string localizedSuccess = _getLocalizedSuccess(evt.CallActionOut.action_type);
			if (!string.IsNullOrEmpty(localizedSuccess))
			{
				// White is passed explicitly, unlike the error toasts, which use the default
				// colour.
				ToastManager.GetInstance().CreateToast(localizedSuccess, Color.white);
			}
		}

		/// <summary>
		/// Only nine faction-related action types have success texts. Any other type, or a missing
		/// localizer, returns null.
		/// </summary>
		private string _getLocalizedSuccess(Calls.Dto.ActionType actionType)
		{
			ILocalizer localizer = _plugin.GetGameActor<ILocalizer>();
			if (localizer != null)
			{
				switch (actionType)
				{
					case Calls.Dto.ActionType.ANSWER_TO_FACTION_APPLICATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_ANSWER_TO_FACTION_APPLICATION", "ANSWER_TO_FACTION_APPLICATION OK");
					case Calls.Dto.ActionType.ANSWER_TO_FACTION_INVITATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_ANSWER_TO_FACTION_INVITATION", "ANSWER_TO_FACTION_INVITATION OK");
					case Calls.Dto.ActionType.EDIT_FACTION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_EDIT_FACTION", "EDIT_FACTION OK");
					case Calls.Dto.ActionType.EXCLUDE_FACTION_MEMBER:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_EXCLUDE_FACTION_MEMBER", "EXCLUDE_FACTION_MEMBER OK");
					case Calls.Dto.ActionType.FACTION_SEND_PLAYER_INVITATION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_FACTION_SEND_PLAYER_INVITATION", "FACTION_SEND_PLAYER_INVITATION OK");
					case Calls.Dto.ActionType.QUIT_FACTION:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_QUIT_FACTION", "QUIT_FACTION OK");
					case Calls.Dto.ActionType.SET_FACTION_MEMBER_ROLE:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_SET_FACTION_MEMBER_ROLE", "SET_FACTION_MEMBER_ROLE OK");
					case Calls.Dto.ActionType.START_FACTION_SECTOR_WAR:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_START_FACTION_SECTOR_WAR", "START_FACTION_SECTOR_WAR OK");
					case Calls.Dto.ActionType.PLAYER_SEND_FACTION_CANDIDATURE:
						return localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_PLAYER_SEND_FACTION_CANDIDATURE", "PLAYER_SEND_FACTION_CANDIDATURE OK");
				}
			}
			return null;
		}

		/// <summary>
		/// Clearing the plugin makes the dispatch helpers no-ops afterwards.
		/// </summary>
		public override void Dispose()
		{
			_plugin = null;
			base.Dispose();
		}

		/// <summary>
		/// Returns without dispatching when the plugin has been cleared by Dispose.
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
	}
}
