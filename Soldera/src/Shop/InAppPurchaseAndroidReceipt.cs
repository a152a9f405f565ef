/*
 * Holds one Android purchase receipt, built either from a Google Play purchase together with the
 * purchasable it bought, or from a receipt DTO. Both constructors fill the same fields, which the
 * properties then expose for reading and overwriting. Status comes from neither source: the store
 * constructor sets it to None and the DTO constructor does not assign it.
 */
namespace Shop
{
    public class InAppPurchaseAndroidReceipt : IInAppPurchaseReceipt
    {
        private string sku;
        private string price;
        private string currencyCode;
        private string title;
        private string description;
        private string orderId;
        private string signature;
        private string token;
        private string payload;
        private string data;
        private Transaction earnings;

        private InAppPurchaseReceiptStatus status;

        /// <summary>
        /// Identifiers, signature, token, payload and the raw JSON come from the purchase, while
        /// price, currency code, title and description are read from product.Price. Both arguments
        /// are dereferenced without checks, so a null for either throws NullReferenceException.
        /// </summary>
        public InAppPurchaseAndroidReceipt(GooglePurchase info, IInAppPurchasable product)
        {
            this.sku = info.productId;
            this.price = product.Price.Price;
            this.currencyCode = product.Price.CurrencyCode;
            this.title = product.Price.Title;
            this.description = product.Price.Description;
            this.orderId = info.orderId;
            this.signature = info.signature;
            this.token = info.purchaseToken;
            this.payload = info.developerPayload;
            this.data = info.originalJson;
            this.earnings = product.Earnings.Clone();
            this.status = InAppPurchaseReceiptStatus.None;
        }

        /// <summary>
        /// Rebuilds a receipt from the DTO's snake_case fields and turns its earnings into a
        /// Transaction with Transaction.FromDto. Status is never assigned here, so it holds the
        /// enum's zero value. A null dto throws NullReferenceException on the first field read.
        /// </summary>
        public InAppPurchaseAndroidReceipt(Com.NordeVo.Calls.Dto.IapReceipt dto)
        {
            this.sku = dto.sku;
            this.price = dto.price;
            this.title = dto.title;
            this.description = dto.description;
            this.orderId = dto.order_id;
            this.signature = dto.signature;
            this.token = dto.token;
            this.payload = dto.payload;
            this.data = dto.data;
            this.earnings = Transaction.FromDto(dto.earnings);
            this.currencyCode = dto.currency_code;
        }

        public string Sku
        {
            get { return sku; }
            set { sku = value; }
        }

        public string Price
        {
            get { return price; }
            set { price = value; }
        }

        public string CurrencyCode
        {
            get { return currencyCode; }
            set { currencyCode = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }

        public string Signature
        {
            get { return signature; }
            set { signature = value; }
        }

        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        public string Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        public Transaction Earnings
        {
            get { return earnings; }
            set { earnings = value; }
        }

        /// <summary>
        /// Within this class, this setter is the only thing that changes status after construction.
        /// </summary>
        public InAppPurchaseReceiptStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Prints sku, title, price, description, order id, signature and token. Currency code,
        /// payload, raw data, earnings and status are left out of the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[IAPReceipt[: Id: {0}, title: {1}, price: {2}, description: {3}, orderId: {4}, signature: {5}, token: {6}]",
                this.sku,
                this.title,
                this.price,
                this.description,
                this.orderId,
                this.signature,
                this.token
            );
        }
    }
}
