/*
 * Mutable record of a store purchase. It holds the product fields, order id, signature, token,
 * payload and raw data, an in-game Transaction and a receipt status.
 */
namespace Shop
{
    public interface IInAppPurchaseReceipt
    {
        string Sku
        {
            get;
            set;
        }

        string Price
        {
            get;
            set;
        }

        string CurrencyCode
        {
            get;
            set;
        }

        string Title
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }

        string OrderId
        {
            get;
            set;
        }

        string Signature
        {
            get;
            set;
        }

        string Token
        {
            get;
            set;
        }

        string Payload
        {
            get;
            set;
        }

        string Data
        {
            get;
            set;
        }

        /// <summary>
        /// Earnings is the only member that links the store receipt to an in-game Transaction. All
        /// other members besides Status are strings.
        /// </summary>
        Transaction Earnings
        {
            get;
            set;
        }

        /// <summary>
        /// Status has a setter like every other member, so holders can change the receipt's state
        /// after it is built.
        /// </summary>
        InAppPurchaseReceiptStatus Status
        {
            get;
            set;
        }
    }
}
