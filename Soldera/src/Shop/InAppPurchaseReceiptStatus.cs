/*
 * Receipt states; None is zero, so it is the default value.
 */
namespace Shop
{
	public enum InAppPurchaseReceiptStatus
	{
		None,

		Valid,
		Invalid,
		Pending
	}
}
