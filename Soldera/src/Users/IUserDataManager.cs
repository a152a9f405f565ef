/*
 * Manages the user backup. It can mark the backup as changed, call SaveNow, save it to the server,
 * update or refresh it in memory, lock server saving and supply a default backup.
 */
using System;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Users
{
	public interface IUserDataManager : IDisposable, IEventDispatcher, IUserBackupProvider
	{
		void SetBackupChanged ();
		void SaveNow ();
		void UpdateBackup (UserBackup backup);
		void RefreshUserBackupInRAM ();
		Boolean SaveBackupOnServer ();
		void LockBackupServerSaving (Boolean locked);
        UserBackup DefaultUserBackup { get; }
	}
}
