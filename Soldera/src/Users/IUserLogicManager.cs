using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	/// <summary>
	/// Full user logic: initialisation, social linking and progression recovery.
	/// </summary>
	public interface IUserLogicManager : IDisposable, IEventDispatcher, ISocialConnect, IUserLogicProvider
	{
		/// <summary>
		/// Gets a value indicating whether this instance game is initialize
		/// </summary>
		/// <value><c>true</c> if this instance init game; otherwise, <c>false</c>.</value>
		Boolean InitGame ();

		/// <summary>
		/// Activetes the current install with AppError::usrActivateInstall method
		/// </summary>
		/// <returns>False if an synchronous error occured, if retrieving data takes time we'll dispatch UserDataEvent::ActivateInstallEnded event</returns>
		Boolean ActivateInstall ();

		/// <summary>
		/// is given SocialId linked to current user's backup?
		/// </summary>
		/// <returns><c>true</c>, if social identifier is linked to current user, <c>false</c> otherwise.</returns>
		/// <param name="socialId">Social identifier.</param>
		Boolean IsSocialIdLinkedToCurrentUser (SocialId socialId);

		/// <summary>
		/// Gets socialId from current user's backup whose with given type
		/// </summary>
		/// <returns>The server social identifier.</returns>
		/// <param name="socialType">Socia type.</param>
		SocialId GetServerSocialId (SocialIdType socialType);

		/// <summary>
		/// Adds a socialId to current user's backup
		/// </summary>
		/// <param name="socialId">Social identifier.</param>
		void AddServerSocialId (SocialId socialId);

		/// <summary>
		/// Links the social identifier.
		/// </summary>
		/// <returns><c>true</c>, if social identifier was linked, <c>false</c> otherwise.</returns>
		Boolean LinkSocialId ();

		/// <summary>
		/// Tell the server that the user has refused to recover it's progression
		/// </summary>
		/// <returns><c>true</c>, if progression recovery refusal was set, <c>false</c> otherwise.</returns>
		Boolean SetProgressionRecoveryRefusal ();

		/// <summary>
		/// Reset progression recovery refusal. Client should ask again to user to recover/not recover it's account
		/// </summary>
		void ResetProgressionRecoveryRefusal ();

		/// <summary>
		/// Tell if user has already refused to recover it's progression
		/// </summary>
		/// <value><c>true</c> if this instance is progression recovery refused; otherwise, <c>false</c>.</value>
		Boolean IsProgressionRecoveryRefused { get; }

		/// <summary>
		/// Return the amount of seconds the player must stay on map before the server suppress it from the inactive players
		/// </summary>
		/// <value>The player on map seconds before inactivity.</value>
		Int32 PlayerOnMapSecondsBeforeInactivity { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance should synchronize inventory
		/// </summary>
		/// <value><c>true</c> if this instance should synchronize inventory; otherwise, <c>false</c>.</value>
		Boolean ShouldSynchronizeInventory{ get; set; }

		/// <summary>
		/// Call this when saving current player's backup to avoid conscience and speedCheater detection
		/// </summary>
		void ResetForReload ();
		
		/// <summary>
		/// Players near the current user. Call RefreshNearByUsers to update the list.
		/// </summary>
		System.Collections.Generic.IEnumerator<SOLDERA.Player.IZZPlayer> GetNearByUsersList();
		void RefreshNearByUsers();
		/// <summary>
		/// True once the email has been sent to the server.
		/// </summary>
		Boolean UserEmailWasSentToServer { get; }
    }
}
