using System;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Location;

namespace Chat
{
	/// <summary>
	/// This interface represent an immutable forum message data holder.
	/// </summary>
	public interface IChatMessage : IDisposable, IChatMessageData, IEventDispatcher, IGeolocCoordProvider
	{
		/// <summary>
		/// Gets if the message is permanent in the forum view
		/// </summary>
		/// <value>
		/// True, if the message is permanent and cannot be removed from forum messages list, false if not.
		/// </value>
		bool IsPermanent { get; }

		/// <summary>
		/// Gets if the current user is the author of the message
		/// </summary>
		/// <value>
		/// True, if the current user is the author of the message, false if not.
		/// </value>
		bool AuthorIsMe { get; }

        /// <summary>
        /// Gets if the message has a collectable reward and not yet collected
        /// </summary>
        /// <value>
        /// True, if the message has a collectable reward and not yet collected, false if not.
        /// </value>
        bool IsCollectable { get; }

        /// <summary>
        /// Gets if the Faction tag of the message sender has an accessible faction context
        /// </summary>
        /// <value>
        /// True, if the Faction tag of the message sender has an accessible faction context, false if not.
        /// </value>
        bool SenderIsInFaction { get; }

		/// <summary>
		/// Gets if the message sender can be invited in a faction
		/// </summary>
		/// <value>
		/// True, if the message sender can be invited in a faction, false if not.
		/// </value>
		bool SenderIsInvitableInAFaction { get; }

    }
}
