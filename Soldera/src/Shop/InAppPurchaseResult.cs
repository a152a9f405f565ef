/*
 * Purchase outcomes; NONE is zero, so it is the default value.
 */
namespace Shop
{
	public enum InAppPurchaseResult
	{
		NONE,

		ERROR_GENERIC,
		SUCCESS,
		USER_CANCELLED,
		ERROR_INVALID_SKU,
		ERROR_TIMEOUT,
		ERROR_ALREADY_PURCHASING
	}
}
