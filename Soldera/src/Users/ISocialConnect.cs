using System;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	/// <summary>
	/// To retreive social connect/disconnect/manage related stuffs
	/// </summary>
	public interface ISocialConnect : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Is current uer social signed in?
		/// </summary>
		/// <value>True if this instance is social sign in; otherwise, false.</value>
		Boolean IsSocialSignedIn{ get; }

		/// <summary>
		/// Signs the user in with his Social
		/// </summary>
		/// <returns>False if an synchronous error occured, if retrieving data takes time we'll dispatch UserDataEvent::SetSocialRetrieveDataEnded event. Watch out, true in this case doesn't mean that we're signed in</returns>
		Boolean SocialSignIn();

		/// <summary>
		/// Signs the user in with his Social
		/// </summary>
		/// <returns>False if an synchronous error occured, if retrieving data takes time we'll dispatch UserDataEvent::SetSocialRetrieveDataEnded event. Watch out, true in this case doesn't mean that we're signed in</returns>
		/// <param name="force">If set to <c>true</c> force.</param>
		Boolean SocialSignIn(Boolean force);

		/// <summary>
		/// Signs the user out of his Social
		/// </summary>
		/// <returns>False if an synchronous error occured, if retrieving data takes time we'll dispatch UserDataEvent::SetSocialRetrieveDataEnded event. Watch out, true in this case doesn't mean that we're signed out</returns>
		Boolean SocialSignOut();

		/// <summary>
		/// Current Social User
		/// </summary>
		ISocialUser SocialUser { get; }

		/// <summary>
		/// Opens the social platform's app or page for the signed-in provider.
		/// </summary>
		void OpenSocialApp();
	}
}
