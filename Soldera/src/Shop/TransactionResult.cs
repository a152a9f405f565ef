/*
 * Transaction outcomes; here the zero and default value is ERROR_GENERIC rather than a neutral
 * NONE.
 */
namespace Shop
{
	public enum TransactionResult
	{
		ERROR_GENERIC,
		SUCCESS,
		USER_CANCELLED,
		ERROR_NEED_ACCELERATION,
		ERROR_NEED_NEW,
		ERROR_NEED_RELEASE,
		ERROR_LOCKED,
		ERROR_NOTHING_TO_PURCHASE,
		ERROR_CANT_REACH_SERVER,
		ERROR_INVALID_GAME_ACTION
	}
}
