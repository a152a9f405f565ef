/*
 * Commands that check a faction request, announce its start, trigger a server call through a call
 * handler, and pass on its success or error. The base class subscribes to its call handler's
 * success events and to "EVT_ERROR" when it is built. HandleEvent stores the IFactionActionHandler
 * taken from the incoming FactionEvent, then hands over to the subclass's ManagedHandleEvent. Each
 * subclass either reports an error or calls launchCallback(Start) and then BuildCall on its own
 * call handler type. launchCallback notifies the faction manager and then the stored handler, and
 * clears that handler once success or error is reported. Two small controllers outside this
 * hierarchy only forward to the factions manager.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.UI;

namespace Faction
{
	public abstract class CmdFactionGeneric : BasicController
	{
		/// <summary>
		/// Must also implement IFactionActionHandler, because launchCallback casts it to that
		/// interface to notify it of every start, success and error.
		/// </summary>
		protected IFactionsManager factionManager;
		/// <summary>
		/// Handler of the request in progress. While it is non-null, HandleEvent turns away new
		/// requests. launchCallback sets it back to null after success or error.
		/// </summary>
		protected IFactionActionHandler factionActionHandler;
		protected CallHandlerBase callHandler;
		private readonly FactionActionType factionActionType;
		/// <summary>
		/// Kept so removeEventListeners can unsubscribe every success event type that the
		/// constructor subscribed.
		/// </summary>
		protected List<string> successEventTypeList;

		/// <summary>
		/// When true, HandleEvent reports error 9001 for data that is not a FactionEvent, so
		/// ManagedHandleEvent always gets a non-null event. When false, it may get null.
		/// </summary>
		private readonly bool requiresFactionEventData;

		/// <summary>
		/// At most one busy popup is tracked. ShowPopupBusy hides the previous one before creating
		/// a new one.
		/// </summary>
		private PopupBusy popupBusy;

		protected CmdFactionGeneric(FactionActionType factionActionType, IFactionsManager i_factionManager,
			ILocalizer localizer, CallHandlerBase callHandler, bool requiresFactionEventData, params string[] successEventTypes)
		{
			this.factionActionType = factionActionType;
			this.requiresFactionEventData = requiresFactionEventData;
			factionManager = i_factionManager;
			this.callHandler = callHandler;
			successEventTypeList = new List<string>(successEventTypes);
			// Each listed success event type is subscribed here. The error listener is also
			// requested once per type, inside addEventListeners.
			for (int i = 0, count = successEventTypeList.Count; i < count; i++)
			{
				addEventListeners(successEventTypeList[i]);
			}
		}

		protected void addEventListeners(string successEventType)
		{
			// With no call handler nothing is subscribed, and removeEventListeners likewise does
			// nothing.
			if( callHandler == null ) return;
			callHandler.AddEventListener(successEventType, onSuccess);
			callHandler.AddEventListener("EVT_ERROR", onError);
		}
		protected void removeEventListeners()
		{
			if( callHandler == null ) return;
			for (int i = 0, count = successEventTypeList.Count; i < count; i++)
			{
				callHandler.RemoveEventListener(successEventTypeList[i], onSuccess);
			}
			callHandler.RemoveEventListener("EVT_ERROR", onError);
		}
      
		/// <summary>
		/// Passes the call handler's event type and payload on, so the receivers can tell which
		/// success happened (for example, joined or applied).
		/// </summary>
		protected void onSuccess(string eventType, IEventData data)
		{
			launchCallback(FactionActionCallbackType.Success, eventType, data);
		}

		private void onError(IEventData data)
		{
			// Uses the error carried by an ErrorEvent payload when there is one; otherwise it
			// falls back to ErrorsUtils.GetError(9001).
			CallError error = ErrorsUtils.GetError(9001);
			if( data!=null && data is ErrorEvent && ((ErrorEvent)data).Error!=null )
			{
				error=((ErrorEvent)data).Error;
			}
			launchCallback(FactionActionCallbackType.Error, null, null, error);
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			// A request is still pending. The new event's own handler gets error 9001, and the
			// pending request and its handler are left untouched.
			if( factionActionHandler!=null )
			{
				if (data != null && data is FactionEvent)
				{
					FactionEvent factionEvent = (FactionEvent)data;
					if (factionEvent.FactionActionHandler != null)
					{
						factionEvent.FactionActionHandler.OnFactionActionError(factionActionType, ErrorsUtils.GetError(9001));
					}
				}
				return;
			}
	      
			FactionEvent factionEventData = null;
			if (data != null && data is FactionEvent)
			{
				factionEventData = (FactionEvent)data;
				// The handler may be null here, in which case later requests are not blocked and
				// only the faction manager hears the callbacks.
				factionActionHandler = factionEventData.FactionActionHandler;
			}
	      
			// Data that is missing or not a FactionEvent fails here only for commands built with
			// requiresFactionEventData true.
			if (requiresFactionEventData && factionEventData == null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}
			ManagedHandleEvent(factionEventData);
		}

		protected abstract void ManagedHandleEvent(FactionEvent data);

		protected enum FactionActionCallbackType
		{
			Start,
			Success,
			Error,
		}

		/// <summary>
		/// Lance l'un des 3 callbacks après un appel aux controleurs de Faction en jeu
		/// params:
		/// actionCallback : défini le type (début/success/error) de Callback que l'on souhaite envoyer au(x) IFactionActionHandler
		/// successEventType : indique l'evenement de succès (attention: transmis uniquement pour le cas du succès)
		/// data : l'objet data pour le succès (attention: transmis uniquement pour le cas du succès)
		/// error : l'objet Erreur pour le cas d'erreur.
		/// </summary>
		protected void launchCallback(FactionActionCallbackType actionCallback, string successEventType = null, IEventData data = null, CallError error = null)
		{
			// The handler is captured before it is cleared below, so it still receives this final
			// callback.
			IFactionActionHandler faH = factionActionHandler;

			//On force à null factionActionHandler pour tout type de callback sauf Start
			if (actionCallback != FactionActionCallbackType.Start)
			{
				factionActionHandler = null;
			}

			if (actionCallback == FactionActionCallbackType.Start)
			{
				// World leaderboard and member-list fetches run without a busy popup.
				if (factionActionType != FactionActionType.GET_WORLD_LEADERBOARD && factionActionType != FactionActionType.GET_MY_FACTION_MEMBERS)
				{
					ShowPopupBusy();
				}
				((IFactionActionHandler)factionManager).OnFactionActionServerCallStart(factionActionType);
				// The faction manager is notified first, then the requester's handler.
				if (faH != null)
				{
					faH.OnFactionActionServerCallStart(factionActionType);
				}
			}
			else if (actionCallback == FactionActionCallbackType.Success)
			{
				// Does nothing when no popup was shown, as with the leaderboard and member-list
				// requests.
				HidePopupBusy();
				((IFactionActionHandler)factionManager).OnFactionActionSuccess(factionActionType, data, successEventType);
				if (faH != null)
				{
					faH.OnFactionActionSuccess(factionActionType, data, successEventType);
				}
			}
			else if (actionCallback == FactionActionCallbackType.Error)
			{
				HidePopupBusy();
				((IFactionActionHandler)factionManager).OnFactionActionError(factionActionType, error);
				if (faH != null)
				{
					faH.OnFactionActionError(factionActionType, error);
				}
			}
		}

		private void ShowPopupBusy()
		{
			// Hides any popup still shown, so only the newest one stays referenced.
			HidePopupBusy();

			popupBusy = PopupManager.GetInstance().CreatePopupBusy();
		}

		private void HidePopupBusy()
		{
			if (popupBusy != null)
			{
				popupBusy.Hide();
				popupBusy = null;
			}
		}

		public override void Dispose()
		{
			// Listeners are removed before callHandler is set to null, because
			// removeEventListeners returns early on a null callHandler.
			removeEventListeners();
			callHandler = null;
			factionManager = null;
			factionActionHandler = null;
			base.Dispose ();
		}
	}

	public class CmdFactionUpgradeUser : CmdFactionGeneric
	{
		public CmdFactionUpgradeUser(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.UPGRADE_FACTION_USER, i_factionManager, localizer, new CallHandlerSetMemberRole(callsMaker, coroutiner), true,
				FactionEvent.EVT_FACTION_MEMBER_ROLE_WAS_SET)
		{
		}

		/// <summary>
		/// Only a user whose role is MEMBER can be promoted, and always to LIEUTENANT. Any other
		/// role, or a missing user, gets error 9001 without a server call.
		/// </summary>
		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			if (factionEvent.FactionUser == null || factionEvent.FactionUser.Role != FactionUserRole.MEMBER)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}
			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerSetMemberRole)callHandler).BuildCall(factionEvent.FactionUser.UserId, FactionUserRole.LIEUTENANT);
		}
	}
	
	public class CmdGetFactionFightResult : CmdFactionGeneric
	{
		public CmdGetFactionFightResult(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.GET_FIGHT_RESULT, i_factionManager, localizer, new CallHandlerGetFactionFightResult(callsMaker, coroutiner), true,
				FactionEvent.EVT_FACTION_ON_SERVER_CALL_RESULT)
		{
		}

		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			// The constructor passes true for requiresFactionEventData, so HandleEvent already
			// rejects a missing event before this point.
			if (factionEvent == null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}
			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerGetFactionFightResult)callHandler).BuildCall(factionEvent);
		}
	}

	public class CmdGetFactionWorldLeaderboard : CmdFactionGeneric
	{
		public CmdGetFactionWorldLeaderboard(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.GET_WORLD_LEADERBOARD, i_factionManager, localizer, new CallHandlerGetFactionWorldLeaderboard(callsMaker, coroutiner), false,
				FactionEvent.EVT_FACTION_ON_SERVER_CALL_RESULT)
		{
		}

		/// <summary>
		/// The event data is ignored; the leaderboard request takes no parameters.
		/// </summary>
		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerGetFactionWorldLeaderboard)callHandler).BuildCall();
		}
	}

	public class CmdGetMyFactionMembers : CmdFactionGeneric
	{
		public CmdGetMyFactionMembers(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.GET_MY_FACTION_MEMBERS, i_factionManager, localizer, new CallHandlerGetMyFactionMembers(callsMaker, coroutiner), false,
				FactionEvent.EVT_FACTION_ON_SERVER_CALL_RESULT)
		{
		}

		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			// The request fails only when a manager exists and reports that the player has no
			// faction. A null manager lets the call go ahead.
			if ((factionManager != null && !((IUserInFactionStatusProvider)factionManager).DoIBelongToAFaction))
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}
			
			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerGetMyFactionMembers)callHandler).BuildCall();
		}
		
		public override void Dispose()
		{
			base.Dispose();
		}
	}

	public class CmdInvitePlayerToMyFaction : CmdFactionGeneric
	{
		public CmdInvitePlayerToMyFaction(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.INVITE_TO_MY_FACTION, i_factionManager, localizer, new CallHandlerInvitePlayerToMyFaction(callsMaker, coroutiner), true,
				FactionEvent.EVT_FACTION_PLAYER_HAS_JOINED, FactionEvent.EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER)
		{
		}

		protected override void ManagedHandleEvent(FactionEvent data)
		{
			// The invitation needs the target's UserId. This command goes straight to BuildCall
			// without a Start callback, so no busy popup appears.
			if (data == null || data.UserId == null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}
			((CallHandlerInvitePlayerToMyFaction)callHandler).BuildCall(data.UserId);
		}
	}

	public class CmdQuitMyFaction : CmdFactionGeneric
	{
		public CmdQuitMyFaction(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.QUIT_FACTION, i_factionManager, localizer, new CallHandlerQuitFaction(callsMaker, coroutiner), false, 
				FactionEvent.EVT_FACTION_DID_QUIT_MY_FACTION)
		{
		}

		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			// Quitting without a faction gives error 9003 before any Start callback.
			if (((IFactionsProvider)factionManager).MyFaction == null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9003));
				return;
			}
			launchCallback(FactionActionCallbackType.Start);

			// For example, a MembersCount of 1 sends true, so the call handler knows the player is
			// the last member; with 5 members it sends false.
			bool isOnlyMemberOfFaction = ((IFactionDataProvider)((IFactionsProvider) factionManager).MyFaction).MembersCount == 1;

			((CallHandlerQuitFaction)callHandler).BuildCall(isOnlyMemberOfFaction);
		}
	}

	/// <summary>
	/// Ignores the event and its data, and asks the factions manager to reload all factions.
	/// </summary>
	class CmdRefreshAllFactions : BasicController
	{
		private IFactionsManager factionsManager;

		public CmdRefreshAllFactions(IFactionsManager i_factionsManager)
		{
			factionsManager = i_factionsManager;
		}

		public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			factionsManager.ForceLoadAllFactions();
		}

		public override void Dispose()
		{
			factionsManager = null;
			base.Dispose();
		}
	}

	public class CmdSearchFactions : CmdFactionGeneric
	{
		private IMapLogicManager mapLogic;
		public CmdSearchFactions(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer, IMapLogicManager i_mapLogic)
			: base(FactionActionType.SEARCH_FACTIONS, i_factionManager, localizer, new CallHandlerSearchFactions(callsMaker, coroutiner), false, 
				FactionEvent.EVT_FACTION_ON_SERVER_CALL_RESULT)
		{
			mapLogic = i_mapLogic;
		}

		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			// A null event or null input skips these checks and searches with null input.
			if(factionEvent != null && factionEvent.SearchedInput != null)
			{
				// Input that starts with '#' must be at least 7 characters long. For example,
				// "#AB12" (5 characters) gets error 440, while "#ABC123" (7 characters) passes on.
				if (factionEvent.SearchedInput.Length > 0 && factionEvent.SearchedInput[0] == '#' && factionEvent.SearchedInput.Length < 7)
				{
					launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(440));
					return;
				}

				// Any other input needs at least 2 characters. An empty string or "a" gets error
				// 439.
				if (factionEvent.SearchedInput.Length < 2)
				{
					launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(439));
					return;
				}
			}

			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerSearchFactions)callHandler).BuildCall(factionEvent == null ? null : factionEvent.SearchedInput, mapLogic.PlayerSectorIds);
		}

		public override void Dispose()
		{
			mapLogic = null;
			base.Dispose();
		}
	}

	public class CmdSendCandidatureToFaction : CmdFactionGeneric
	{
		public CmdSendCandidatureToFaction(IFactionsManager i_factionManager,
			ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) 
			: base(FactionActionType.SEND_APPLICATION_TO_FACTION, i_factionManager, localizer, new CallHandlerSendCandidatureToFaction(callsMaker, coroutiner), true,
				FactionEvent.EVT_FACTION_PLAYER_HAS_JOINED, FactionEvent.EVT_FACTION_PLAYER_HAS_APPLIED)
		{
		}
		

		protected override void ManagedHandleEvent(FactionEvent factionEvent)
		{
			// The faction is looked up by the event's Tag. The checks run in this order: unknown
			// faction (9001), closed recruitment (424), full faction (425), player already in a
			// faction (428).
			Faction faction = factionManager.GetFactionMutable(factionEvent.Tag);
			if (faction == null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(9001));
				return;
			}

			if (faction.RecruitmentType == FactionRecruitmentType.CLOSED)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(424));
				return;
			}

			// For example, 30 members with a maximum of 30 is treated as full.
			if (faction.MembersCount >= faction.MaxMembersCount)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(425));
				return;
			}

			if (((IFactionsProvider)factionManager).MyFaction != null)
			{
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(428));
				return;
			}
			// The second argument is true only for OPEN recruitment.
			launchCallback(FactionActionCallbackType.Start);
			((CallHandlerSendCandidatureToFaction)callHandler).BuildCall(faction.FactionTag, faction.RecruitmentType == FactionRecruitmentType.OPEN);
		}
	}
	
	public class CmdStopRequestingWorldLeaderboard : BasicController
	{
		private FactionsManager _factionsManager;

		public CmdStopRequestingWorldLeaderboard(FactionsManager factionsManager)
		{
			_factionsManager = factionsManager;
		}
	
		/// <summary>
		/// Clears the leaderboard refresh flag on any event, whatever its data.
		/// </summary>
		public override void HandleEvent(string eventType, IEventData data)
		{
			_factionsManager.SetNeedRefreshLeaderboard(false);
		}

		public override void Dispose()
		{
			_factionsManager = null;
			base.Dispose();
		}
	}
}
