/*
 * Confirm outcomes; the zero and default value is ERROR_GENERIC.
 */
namespace Troops
{
	public enum TroopConfigurationConfirmResult
	{
		ERROR_GENERIC,
		SUCCESS,
		ERROR_CANT_REACH_SERVER,
		ERROR_TERRITORY_STATE,
		ERROR_USER_CANCELLED
	}
}
