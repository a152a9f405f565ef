using System;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Location;
using Shop;

namespace Chat
{
	/// <summary>
	/// This interface represent an immutable forum data holder.
	/// </summary>
	public interface IChatMessageData : IDisposable, IEventDispatcher, IGeolocCoordProvider
	{
		/// <summary>
		/// Gets the UTC timestamp of the message
		/// </summary>
		/// <value>
        /// The UTC timestamp in milliseconds of the message
		/// </value>
		long Timestamp { get; }

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		ChatMessageType Type { get; }

		/// <summary>
		/// Gets the author username.
		/// </summary>
		/// <value>The author username.</value>
		string AuthorUserName { get; }

		/// <summary>
		/// Gets the unique author identifier.
		/// </summary>
		/// <value>The author unique identifier.</value>
		string AuthorUserId { get; }

		/// <summary>
		/// Gets the body of the message
		/// </summary>
		/// <value>
		/// The body (corresponding to a localization key).
		/// </value>
		string Body { get; }

        /// <summary>
        /// Gets the sector unique identifier.
        /// </summary>
        /// <value>The sector unique identifier.</value>
        long SectorId { get; }

        /// <summary>
        /// Gets the fight unique identifier.
        /// </summary>
        /// <value>The fight unique identifier.</value>
        long FightId { get; }

        /// <summary>
        /// Gets the message unique identifier.
        /// </summary>
        /// <value>The message unique identifier.</value>
        long MessageId { get; }

        /// <summary>
        /// Gets the Faction tag of the message sender.
        /// </summary>
        /// <value>The faction tag.</value>
        string FactionTag { get; }

        /// <summary>
        /// Holds the author's grade as an index, not a name.
        /// </summary>
        int AuthorGradeIndex { get; }

		/// <summary>
		/// Gets the reward of the message
		/// </summary>
		/// <value>
		/// The reward.
		/// </value>
		Transaction Reward { get; }

		/// <summary>
		/// Gets if the message can be reported
		/// </summary>
		/// <value>
		/// True, if the message can be reported, false if not.
		/// </value>
		bool IsReportable { get; }

        /// <summary>
        /// The blazon selected by the message sender faction
        /// </summary>
        /// <value>The faction blazon desc.</value>
        int FactionBlazonId { get; }

		/// <summary>
		/// Gets the geolocation coordinate of the owner
		/// </summary>
		IGeolocCoordProvider SenderGeolocCoord { get; }

		/// <summary>
		/// Gets a value indicating whether the sender has a faction vehicle.
		/// </summary>
		/// <value><c>true</c> if user has a faction vehicle; otherwise, <c>false</c>.</value>
		bool SenderHasFactionVehicule { get; }

    }
}
