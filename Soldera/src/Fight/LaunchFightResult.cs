/*
 * Outcome of launching a fight; ERROR_GENERIC is the zero value.
 */
namespace Fight
{
	public enum LaunchFightResult
	{
		ERROR_GENERIC,
		SUCCESS,
		ERROR_CANT_REACH_SERVER,
		ERROR_MISSING_FIGHTER
	}
}
