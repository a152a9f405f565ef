/*
 * Exposes the user's UserDataBackup together with a readiness flag.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	public interface IUserBackupProvider : IDisposable, IEventDispatcher
	{
		Boolean IsReady { get; }

		UserDataBackup UserBackup
		{
			get;
		}
	}
}
