/*
 * Recruit outcomes; the zero and default value is ERROR_GENERIC, and SUCCESS comes last.
 */
namespace Troops
{
	public enum TroopConfigurationRecruitResult
	{
		ERROR_GENERIC,
		ERROR_TROOPS_MAX_COUNT_REACHED,
		SUCCESS
	}
}
