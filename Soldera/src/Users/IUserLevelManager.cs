/*
 * Adds XP through the level provider, with an optional dispatch delay that defaults to zero.
 */
using System;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

using Troops;

namespace Users
{
	public interface IUserLevelManager : IDisposable, IEventDispatcher, IUserLevelProvider
	{
		void AddLevelXp(Int32 levelXp, Single dispatchDelay = 0);
	}
}
