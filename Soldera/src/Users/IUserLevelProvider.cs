/*
 * Exposes the current user level and whether a next level exists.
 */
using System;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

using Troops;

namespace Users
{
	public interface IUserLevelProvider : IDisposable, IEventDispatcher
	{
		IUserLevel CurrentLevel { get; }
		Boolean HasNextLevel { get; }
	}
}
