using Com.NordeVo.Calls.Dto;

namespace Shop {
	/// <summary>
	/// Any status the client does not know reads as None, so the receipt is sent again.
	/// </summary>
	public static class InAppPurchaseReceiptStatusUtility {
		public static InAppPurchaseReceiptStatus FromDto(IapStatus dto) {
			switch (dto) {
				case IapStatus.PENDING:
					return InAppPurchaseReceiptStatus.Pending;
				case IapStatus.VALID:
					return InAppPurchaseReceiptStatus.Valid;
				case IapStatus.INVALID:
					return InAppPurchaseReceiptStatus.Invalid;
				default:
					return InAppPurchaseReceiptStatus.None;
			}
		}
	}
}
