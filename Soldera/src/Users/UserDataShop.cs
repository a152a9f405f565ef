/*
 * Turns a server shop DTO into a read-only snapshot of the user's shop state. The snapshot holds
 * the wallet transaction, one list of in-app receipts waiting for verification, and the
 * starter-pack flag and timestamps. FromDto is the only code that fills the fields, and the
 * properties only read them. InAppShopReceipts, however, returns the live list, so callers can
 * change it. Plain receipts and shop receipts from the DTO both end up in that one list, with
 * plain receipts first.
 */
using Shop;
using System.Collections.Generic;

namespace Users
{
    public class UserDataShop
    {
        /// <summary>
        /// Set only by FromDto, from dto.wallet through Transaction.FromDto.
        /// </summary>
        private Transaction _wallet;

        /// <summary>
        /// Created with the instance so FromDto can add to it through InAppShopReceipts without a
        /// null check.
        /// </summary>
        private IList<InAppShopReceipt> _inAppShopReceipts = new List<InAppShopReceipt>();

        public static UserDataShop FromDto(Com.NordeVo.Calls.Dto.UserShopData dto)
        {
            UserDataShop udShop = new UserDataShop();

            udShop._wallet = Transaction.FromDto(dto.wallet);
            IList<Com.NordeVo.Calls.Dto.IapReceipt> dtoToVerify = dto.receipts_to_verify;
            if (dtoToVerify != null)
            {
                foreach (Com.NordeVo.Calls.Dto.IapReceipt receiptDto in dtoToVerify)
                {
                    InAppShopReceipt receptToVerify = null;
                    IInAppPurchaseReceipt purchaseReceipt = null;
                    // A plain receipt carries no product, so purchasableData stays null in the
                    // resulting InAppShopReceipt.
                    InAppPurchasableData purchasableData = null;
                    // Every receipt is wrapped as an InAppPurchaseAndroidReceipt, whatever its
                    // source list.
                    purchaseReceipt = new InAppPurchaseAndroidReceipt(receiptDto);
                    receptToVerify = new InAppShopReceipt(purchaseReceipt, purchasableData);
                    udShop.InAppShopReceipts.Add(receptToVerify);
                }
                // Empties the DTO's own list after copying, so the source dto is changed and a
                // second FromDto on it adds no plain receipts.
                dtoToVerify.Clear();
            }

            // Shop receipts pair a raw receipt with its product, and this DTO list is left as it
            // is after copying.
            IList<Com.NordeVo.Calls.Dto.IapShopReceipt> dtoShopToVerify = dto.shop_receipts_to_verify;
            if (dtoShopToVerify != null)
            {
                foreach (Com.NordeVo.Calls.Dto.IapShopReceipt receiptShopDto in dtoShopToVerify)
                {
                    InAppShopReceipt receptToVerify = null;
                    IInAppPurchaseReceipt purchaseReceipt = null;
                    InAppPurchasableData purchasableData = null;
                    purchaseReceipt = new InAppPurchaseAndroidReceipt(receiptShopDto.receipt);
                    // The product data comes from receiptShopDto.product, so these entries, unlike
                    // the plain ones above, carry purchasable data.
                    purchasableData = InAppPurchasableData.FromDto(receiptShopDto.product);
                    receptToVerify = new InAppShopReceipt(purchaseReceipt, purchasableData);
                    udShop.InAppShopReceipts.Add(receptToVerify);
                }
            }

            udShop.DidBuyStarterPack = dto.did_buy_starter_pack;
            udShop.StarterPackPassEndTimestamp = dto.starter_pack_pass_end_timestamp_utc;
            udShop.StarterPackEndTimestamp = dto.starter_pack_end_timestamp_utc;
            udShop.LastStarterpackViewApparitionTimestamp = dto.last_starterpack_view_apparition;

            return udShop;
        }

        public bool   DidBuyStarterPack { get; private set; }
        public long   StarterPackPassEndTimestamp { get; private set; }
        public long   StarterPackEndTimestamp { get; private set; }
        public long   LastStarterpackViewApparitionTimestamp { get; private set; }

        public Transaction Wallet
        {
            get
            {
                return _wallet;
            }
        }

        public IList<InAppShopReceipt> InAppShopReceipts
        {
            get
            {
                return _inAppShopReceipts;
            }
        }
    }
}
