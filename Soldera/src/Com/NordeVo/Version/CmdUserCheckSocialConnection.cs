/*
 * Checks that the social account the player is signed in with matches the one the server already
 * holds for that account type. If it does not, it asks the server for the backup tied to that
 * social id, then uses popups to ask the player whether to load it. Confirming saves the current
 * backup on the server and links the social id. If another backup was kept, the local backup is
 * then replaced and the install is activated again. Each asynchronous step subscribes to its
 * result events and unsubscribes in its handler. Dispose drops any listeners that are still
 * registered.
 */
using UnityEngine;

using SOLDERA.UI;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Users;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Analytics;
using AnalyticsEvent = Analytics.AnalyticsEvent;


namespace Com.NordeVo.Version
{
	public class CmdUserCheckSocialConnection: BasicCommandAsync, ICallActionHandler
	{
		private IUserLogicManager _mUserLogic;
		private IUserDataManager _mUserData;
		private UserBackup _otherBackup;
		private SocialId _userSocialId;
		private CallActionIn _cai;
		private ICallsMaker	_mCallsMaker;
		private IEventDispatcher _frontDispatcher;
		
		public CmdUserCheckSocialConnection(IUserLogicManager	mUserLogic, ICallsMaker callsMaker, IUserDataManager mUserData, IEventDispatcher frontDispatcher)
			: base(3, 2f)
		{
			_mUserLogic = mUserLogic;
			_mCallsMaker = callsMaker;
			_mUserData = mUserData;
			_frontDispatcher = frontDispatcher;
		}
		
		protected override void _process(string eventType, IEventData data)
		{
			// Both are cleared on every run, so state left over from an earlier run cannot steer
			// the popup choice or the backup replacement.
			_userSocialId = null;
			_otherBackup = null;
			
			// ce joueur est-il connecté?
			if(!_mUserLogic.IsSocialSignedIn)
			{
				_setProcessSuccess(null);
				return;
			}
			
			_userSocialId = _mUserLogic.SocialUser.SocialIdDto;
			// When the server already holds this exact id for the same type, nothing needs
			// linking. A differing or absent server id goes on to the backup lookup.
			SocialId otherId = _mUserLogic.GetServerSocialId(_userSocialId.type);
			if(otherId != null && _userSocialId.value == otherId.value)
			{
				_setProcessSuccess(null);
				return;
			}
			
			// The returned call action is kept so that answers can be matched to it by action_id
			// in _isCallAnswerForMe.
			_cai = _mCallsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetBackup(_userSocialId), this);
		}
		 
		/// <summary>
		/// Runs after LinkSocialId reports back, either on the no-backup path or after the player
		/// confirms. Both listeners are removed first, so whichever event arrives is handled only
		/// once.
		/// </summary>
		private void _onLinkSocialIdResult(string eventType, IEventData data)
		{
			_mUserLogic.RemoveEventListener("EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS", _onLinkSocialIdResult);
			_mUserLogic.RemoveEventListener("EVT_USER_LINK_SOCIAL_ID_ON_ERROR", _onLinkSocialIdResult);
			
			if(eventType=="EVT_USER_LINK_SOCIAL_ID_ON_ERROR")
			{
				_setProcessFailure(data!=null && data is ErrorEvent ? (data as ErrorEvent).Error : null);
				return;
			}
			
			// Records the new id locally, so a later run of this command finds a match and
			// succeeds at once.
			_mUserLogic.AddServerSocialId(_userSocialId);
			
			// A null _otherBackup here means there is nothing to restore, which happens only on
			// the first-link path. The popup path always sets it, at least to the default backup.
			if(_otherBackup == null)
			{
				_setProcessSuccess(data);
			
				return;
			}

			// envoyer un event pour mesurer le nombre de fois où un joueur perd sa progression
			AnalyticsEvent ev = new AnalyticsEvent();
			AnalyticsEventData evData = AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.BACKUP_REPLACED.ToString());
			ev.EventData = evData;
			ev.SenderType = AnalyticsSenderType.Unity;
			_frontDispatcher.DispatchEvent("LOG_EVENT", ev);				
			
			_mUserData.AddEventListener("EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK", _onLocalBackupReplaced);
			// The replacement completes asynchronously; _onLocalBackupReplaced continues once the
			// disk write is announced.
			_mUserData.UpdateBackup(_otherBackup);
		}
		
		private void _onLocalBackupReplaced()
		{
			_mUserData.RemoveEventListener("EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK", _onLocalBackupReplaced);

			// A false return means the activation request was not started, so no result event will
			// come and the command fails with no error object.
			if(!_mUserLogic.ActivateInstall())
			{
				_setProcessFailure(null);
				return;
			}
			
			_mUserLogic.AddEventListener("EVT_USER_INITGAME_ON_ERROR", _onActivateInstallResult);
			_mUserLogic.AddEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onActivateInstallResult);
		}
		
		private void _onActivateInstallResult(string eventType, IEventData data)
		{
			_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_ERROR", _onActivateInstallResult);
			_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onActivateInstallResult);
			
			if(eventType=="EVT_USER_INITGAME_ON_ERROR")
			{
				_setProcessFailure(data!=null && data is ErrorEvent ? (data as ErrorEvent).Error : null);
				return;
			}
			
			_setProcessSuccess();
		}
		
		/// <summary>
		/// Reached from _onUserConfirmed, either by event or called directly when
		/// SaveBackupOnServer returns false. In that case data is null and the success branch runs.
		/// </summary>
		private void _onSaveServerBackupResult(string eventType, IEventData data)
		{
			_mUserData.RemoveEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS", _onSaveServerBackupResult);
			_mUserData.RemoveEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR", _onSaveServerBackupResult);
			
			if(eventType=="EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR")
			{
				_setProcessFailure(data!=null && data is ErrorEvent ? (data as ErrorEvent).Error : null);
				return;
			}
			
			if(!_mUserLogic.LinkSocialId())
			{
				_setProcessFailure(null);
				return;
			}
			
			_mUserLogic.AddEventListener("EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS", _onLinkSocialIdResult);
			_mUserLogic.AddEventListener("EVT_USER_LINK_SOCIAL_ID_ON_ERROR", _onLinkSocialIdResult);
		}
		
		/// <summary>
		/// Rejects answers that come when no call is pending, such as after one answer was already
		/// handled and _cai cleared. It also rejects answers belonging to other call actions.
		/// </summary>
		private bool _isCallAnswerForMe(CallActionOut answer)
		{
			if(_cai == null)
				return false;
			
			if(answer == null || answer.action_id != _cai.action_id)
				return false;
			
			return true;
		}
		
		#region implementing ICallActionHandler
			
			public void OnCallActionError(CallActionOut result)
			{
				if(!_isCallAnswerForMe(result))
					return;
				
				_cai = null;
				_setProcessFailure(result == null ? null : result.error);
			}
			
			public void OnCallActionResult(CallActionOut result)
			{
				if(!_isCallAnswerForMe(result))
					return;
				
				_cai = null;
				// A missing get_backup section is treated the same as a server with no backup for
				// this social id.
				_otherBackup = result.get_backup == null ? null : result.get_backup.backup;
				
				// si c'est le premier call et qu'il n'y a pas de sauvegarde, on peut l'autoriser
				if(_otherBackup == null)
				{
					// With no backup and no server id of this type, the id is linked straight away
					// without asking. If the server already holds a different id of this type, the
					// player is still asked.
					SocialId id = _mUserLogic.GetServerSocialId(_userSocialId.type);
					if(id == null)
					{
						if(!_mUserLogic.LinkSocialId())
						{
							_setProcessFailure(null);
							return;
						}
						
						_mUserLogic.AddEventListener("EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS", _onLinkSocialIdResult);
						_mUserLogic.AddEventListener("EVT_USER_LINK_SOCIAL_ID_ON_ERROR", _onLinkSocialIdResult);
						
						return;
					}
				}
				
				_askUser();
			}
		#endregion
		
		/// <summary>
		/// Unlocking server backup saving happens on every success path, including the early exits
		/// in _process and the cancel path.
		/// </summary>
		protected override void _setProcessSuccess(IEventData data = null)
		{
			_mUserData.LockBackupServerSaving(false);
			base._setProcessSuccess(data);
		}
		
		private void _askUser()
		{
			if(_otherBackup == null)
			{
				// The default backup stands in for the missing one, so confirming resets progress
				// to it through _onLinkSocialIdResult.
				_otherBackup = _mUserData.DefaultUserBackup;
				_askReloadFromStart();
				return;
			}
			
			string otherName = _otherBackup.username;
			int otherRVL = _getRvLevel(_otherBackup);
			int otherXPL = _otherBackup.xp_data.index;
			int otherXPN = _otherBackup.xp_data.xp_count;
			int otherXPT = _otherBackup.xp_data.xp_total;
			// A backup with no username, RV level 0 and XP level index 0 counts as empty and gets
			// the plain reload prompt. _otherBackup still keeps the fetched backup in this case.
			if((otherName == null || otherName.Length==0) && otherRVL==0 && otherXPL==0)
			{
				_askReloadFromStart();
				return;
			}
			
			_askLoadOtherUser(otherName, otherRVL, otherXPL, otherXPN, otherXPT);
			return;
		}
		
		#region popup
			private void _askReloadFromStart()
			{
				PopupAccountLoad contextPopup = PopupManager.GetInstance().CreatePopupAccountLoad();
				contextPopup.OnCancel = _onUserCanceled;
				contextPopup.OnOk = OnTouchPopupAccountLoadOk;
				
			}
			
			private void _askLoadOtherUser(string username, int rvLvlIndex, int xpLvlIndex, int xpCount, int xpTotal)
			{
				PopupAccountLoad contextPopup = PopupManager.GetInstance().CreatePopupAccountLoad(
					username, rvLvlIndex, xpLvlIndex, xpCount, xpTotal
				);
				contextPopup.OnCancel = _onUserCanceled;
				contextPopup.OnOk = OnTouchPopupAccountLoadOk;
				
			}
		
		#endregion
		
		#region listener

			/// <summary>
			/// Shared by both first popups. Popup data, when present, is read as five items in the
			/// order username, RV level, XP level, XP count, XP total, the same order passed to
			/// CreatePopupAccountLoad in _askLoadOtherUser. The confirmation popup is built with or
			/// without these details to match.
			/// </summary>
			private void OnTouchPopupAccountLoadOk(Popup popup)
			{
				PopupAccountLoadConfirm new_popup = null;
				if(popup.GetData() != null)
				{
					object[] data = popup.GetData() as object[];
					string username = (string)data[0];
					int rvLvlIndex = (int)data[1];
					int xpLvlIndex = (int)data[2];
					int xpCount = (int)data[3];
					int xpTotal = (int)data[4];
					popup.Hide();
					new_popup = PopupManager.GetInstance().CreatePopupAccountLoadConfirm(
						username, rvLvlIndex , xpLvlIndex , xpCount, xpTotal);
				}
				else
				{
					popup.Hide();
					new_popup = PopupManager.GetInstance().CreatePopupAccountLoadConfirm();
				}
				
				new_popup.OnCancel = _onUserCanceled;
				new_popup.OnOk = _onUserConfirmed;
			}
			
			private void _onUserConfirmed(Popup popup)
			{
				popup.Hide();
				
				
				
				// update server
				_mUserData.LockBackupServerSaving(false);
				if(_mUserData.SaveBackupOnServer())
				{
					_mUserData.AddEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS", _onSaveServerBackupResult);
					_mUserData.AddEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR", _onSaveServerBackupResult);
					return;
				}
				
				_onSaveServerBackupResult("EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS", null);
			}

			/// <summary>
			/// Refusing is not a failure: the refusal is recorded and the command completes
			/// successfully.
			/// </summary>
			private void _onUserCanceled(Popup popup)
			{
				_mUserLogic.SetProgressionRecoveryRefusal();
				_setProcessSuccess();
			}


			/// <summary>
			/// Returns the level index of the first RV in the backup's vehicle list. It returns 0
			/// when there is no backup, HQ data, vehicle list, RV, or level. For example, vehicles
			/// [non-RV, RV at level index 4, RV at level index 7] gives 4.
			/// </summary>
			private int _getRvLevel(UserBackup backup)
			{
				if(backup!=null && backup.hq_data !=null && backup.hq_data.vehicles!=null)
				{
					int count = backup.hq_data.vehicles.Count;
					UserVehicleData uv;
					for(int i=0; i<count; i++)
					{
						uv = backup.hq_data.vehicles[i];
						if(uv.type==VehicleType.RV) {
							return uv.level == null ? 0 : uv.level.index;
						}
					}
				}
				
				return 0;
			}
		#endregion
		
		#region dispose
		/// <summary>
		/// Removes every listener any step may still hold, because Dispose can run while a step is
		/// waiting on its event.
		/// </summary>
		public override void Dispose()
		{
			if(_mUserLogic!=null)
			{
				_mUserLogic.RemoveEventListener("EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS", _onLinkSocialIdResult);
				_mUserLogic.RemoveEventListener("EVT_USER_LINK_SOCIAL_ID_ON_ERROR", _onLinkSocialIdResult);
				_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_ERROR", _onActivateInstallResult);
				_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onActivateInstallResult);
				_mUserLogic=null;
			}
			if(_mUserData!=null)
			{
				_mUserData.RemoveEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS", _onSaveServerBackupResult);
				_mUserData.RemoveEventListener("EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR", _onSaveServerBackupResult);
				_mUserData.RemoveEventListener("EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK", _onLocalBackupReplaced);
				_mUserData=null;
			}
			
			_userSocialId = null;
			_otherBackup = null;
			_frontDispatcher = null;
			_cai = null;
			
			base.Dispose();
		}
		#endregion
	}
}
