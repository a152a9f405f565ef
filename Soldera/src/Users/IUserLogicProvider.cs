using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	public interface IUserLogicProvider : IDisposable, IEventDispatcher, ISocialConnect
	{
		/// <summary>
		/// Check before reading the other members.
		/// </summary>
		Boolean IsReady{ get; }

		/// <summary>
		/// Gets a value indicating whether current user has a username
		/// </summary>
		/// <value><c>true</c> if this instance has a username; otherwise, <c>false</c>.</value>
		Boolean HasUserName { get; }

		/// <summary>
		/// Gets current user's username
		/// </summary>
		/// <value>The name of the user.</value>
		String UserName { get; }

		/// <summary>
		/// Gets the user's email
		/// </summary>
		/// <value>The user's email.</value>
		String UserEmail { get; set; }

		/// <summary>
		/// Gets the cheating list.
		/// </summary>
		/// <value>The cheating list.</value>
		Dictionary<CheaterType, Int64> CheaterDataList { get; }

		/// <summary>
		/// Setter for current user's username
		/// </summary>
		/// <returns><c>true</c>, if username was set, <c>false</c> otherwise.</returns>
		/// <param name="username">Username.</param>
        Boolean SetUsername (String username);

		/// <summary>
		/// Manually dispatch a cheater data changed
		/// </summary>
		/// <param name="evt">Event.</param>
		void SetCheaterDataChanged(UserDataEvent evt);
	}
}
