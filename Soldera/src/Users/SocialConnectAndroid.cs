/*
 * Wraps Play Games sign-in as a social connection. SocialSignIn either starts authentication or
 * answers at once. The plugin callbacks subscribed in the constructor keep the cached local user
 * and two flags up to date. Every change of signed-in user dispatches
 * EVT_USER_SOCIAL_CONNECTION_CHANGED both on this dispatcher and on the front dispatcher. An
 * authentication or license failure latches a flag that makes later unforced sign-ins return
 * false, until a success or a sign-out clears it. Dispose must run to unhook the static plugin
 * events.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Users
{
	public class SocialConnectAndroid : EventDispatcher, ISocialConnect
	{
		private SocialUser _localUser;
		private IEventDispatcher _frontDispatcher;
		/// <summary>
		/// True from calling authenticate until a success or failure callback arrives, so failure
		/// handlers can tell a requested sign-in from an unsolicited callback.
		/// </summary>
		private bool _isSigningIn;
		private bool _isSignInFailed;

		public SocialConnectAndroid(IEventDispatcher frontDispatcher)
		{
			_frontDispatcher = frontDispatcher;
			
			GPGManager.authenticationSucceededEvent += _onPlayerAuthenticationSuccess;
			GPGManager.authenticationFailedEvent += _onPlayerAuthenticationFailure;
			GPGManager.userSignedOutEvent += _onPlayerLoggedOut;
			GPGManager.licenseCheckFailedEvent += _onLicenseCheckFailure;
		}

		public bool SocialSignIn()
		{
			return SocialSignIn(false);
		}

		/// <summary>
		/// Returns true when sign-in is under way or finished synchronously. Returns false when
		/// refused by an earlier failure or when a user is already signed in. force bypasses only
		/// the failure latch, because that check comes first.
		/// </summary>
		public bool SocialSignIn(bool force)
		{
			if (!force && _isSignInFailed)
			{
				return false;
			}
			
			if (IsSocialSignedIn)
			{
				return false;
			}
			
			if (_isSigningIn)
			{
				return true;
			}
			
			// The plugin already holds a session, so the success handler runs now with its player
			// id instead of waiting for a callback.
			if (PlayGameServices.isSignedIn())
			{
				_onPlayerAuthenticationSuccess(PlayGameServices.getLocalPlayerInfo().playerId);
				return true;
			}

			_isSigningIn = true;
			PlayGameServices.authenticate();
			return true;
		}

		public bool SocialSignOut()
		{
			if (!IsSocialSignedIn)
			{
				return false;
			}
			// The local user is cleared and the change dispatched before the plugin is asked to
			// sign out.
			_onPlayerLoggedOut();
			PlayGameServices.signOut();
			return true;
		}

		public bool IsSocialSignedIn
		{
			get { return (null != SocialUser); }
		}

		public ISocialUser SocialUser
		{
			get { return _localUser; }
		}

		public void OpenSocialApp()
		{
			SocialSignIn();
		}

		public override void Dispose()
		{
			_frontDispatcher = null;
			_localUser = null;
			_isSigningIn = false;
			_isSignInFailed = false;
			
			GPGManager.authenticationSucceededEvent -= _onPlayerAuthenticationSuccess;
			GPGManager.authenticationFailedEvent -= _onPlayerAuthenticationFailure;
			GPGManager.userSignedOutEvent -= _onPlayerLoggedOut;
			GPGManager.licenseCheckFailedEvent -= _onLicenseCheckFailure;
			
			base.Dispose();
		}

		private void _dispatchEventEverywhere(string eventType)
		{
			DispatchEvent(eventType);
			if (null != _frontDispatcher)
			{
				_frontDispatcher.DispatchEvent(eventType);
			}
		}
		
		private void _onPlayerAuthenticationSuccess(string identifier)
		{
			_isSignInFailed = false;//reset boolean in case of multi-sign
			_isSigningIn = false;
			
			if (IsSocialSignedIn)
			{
				// The same id means a repeated success for the current user, and nothing is
				// dispatched. A different id logs the old user out first, which dispatches a
				// change of its own.
				if (_localUser.Id == identifier)
				{
					return;
				}

				_onPlayerLoggedOut();
			}

			_localUser = new SocialUser(SocialIdType.GPlayIdType);
			_localUser.Id = PlayGameServices.getLocalPlayerInfo().playerId;
			_localUser.Name = PlayGameServices.getLocalPlayerInfo().name;

			// A null player id counts as not signed in: the user just cached is dropped through
			// _onPlayerLoggedOut, which dispatches a change.
			if (null == _localUser.Id)
			{
				_onPlayerLoggedOut();
				return;
			}

			_dispatchEventEverywhere("EVT_USER_SOCIAL_CONNECTION_CHANGED");
		}

		private void _onPlayerAuthenticationFailure(string error)
		{
			_isSignInFailed = true;
			
			// A failure that no sign-in asked for only sets the latch and dispatches nothing.
			if (!_isSigningIn)
			{
				return;
			}

			_isSigningIn = false;
			_logoutAndDispatch();
		}

		private void _onLicenseCheckFailure()
		{
			_isSignInFailed = true;
			
			if (!_isSigningIn)
			{
				return;
			}

			_isSigningIn = false;
			_logoutAndDispatch();
		}

		private void _onPlayerLoggedOut()
		{
			_isSignInFailed = false;
			
			// With no user cached but a sign-in pending, the sign-out is handled as a failed
			// attempt, which sets the failure latch again.
			if (!IsSocialSignedIn)
			{
				if (_isSigningIn)
				{
					_onPlayerAuthenticationFailure(null);
				}
				return;
			}

			_logoutAndDispatch();
		}

		private void _logoutAndDispatch()
		{
			_localUser = null;
			_dispatchEventEverywhere("EVT_USER_SOCIAL_CONNECTION_CHANGED");
		}
	}
}
