/*
 * Update outcome that says whether the backup should be saved; NONE is zero, so it is the default.
 */
namespace Users
{
	public enum UserDataFactionFightsUpdateResult
	{
		NONE,

		SHOULD_SAVE_BACKUP,
		NO_NEED_TO_SAVE_BACKUP
    }
}
