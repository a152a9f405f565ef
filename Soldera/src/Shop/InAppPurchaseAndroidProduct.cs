/*
 * Turns a Google Play SKU record into the shop's product form. The constructor reads every store
 * field once, strips a bracketed span from the title and turns the micro-unit price into a decimal
 * string. The properties then only read or overwrite those stored values.
 */
using System;

namespace Shop
{
    public class InAppPurchaseAndroidProduct : IInAppPurchaseProduct
    {
        private string sku;
        private string price;
        private string localizedPrice;
        private string title;
        private string description;
        private string currencyCode;
        private string currencySymbol;

        /// <summary>
        /// info is used without a null check, so a null argument throws NullReferenceException.
        /// </summary>
        public InAppPurchaseAndroidProduct(GoogleSkuInfo info)
        {
            this.sku = info.productId;

            this.title = info.title;
            if (!string.IsNullOrEmpty(this.title))
            {
                // MinMax holds the two character positions as floats; IndexOf and LastIndexOf
                // return -1 when a bracket is missing.
                var m = SOLDERA.Primitive.MinMax.With(-1f, -1f);
                m.min = this.title.IndexOf('(');
                m.max = this.title.LastIndexOf(')');
                // Needs an opening bracket and a closing one after it: "Gold Pack (Game)" gives 10
                // and 15, removes 6 characters and trims to "Gold Pack".
                if (m.min >= 0f && m.max > m.min)
                {
                    this.title = this.title.Remove((int)m.min, (int)(m.max- m.min + 1f)).Trim();
                }
            }

            // Micros are millionths of a unit, so 1990000 becomes 1.99; float.ToString follows the
            // current culture, unlike the store-formatted localizedPrice.
            this.price = (info.priceAmountMicros / 1000000.0f).ToString();
            this.description = info.description;
            this.currencyCode = info.priceCurrencyCode;
            this.currencySymbol = info.priceCurrencyCode;
            this.localizedPrice = info.price;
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

        public string LocalizedPrice
        {
            get { return localizedPrice; }
            set { localizedPrice = value; }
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

        public string CurrencyCode
        {
            get { return currencyCode; }
            set { currencyCode = value; }
        }

        public string CurrencySymbol
        {
            get { return currencySymbol; }
            set { currencySymbol = value; }
        }

        public override string ToString()
        {
            return string.Format(
                "[IAPProduct[: Id: {0}, title: {1}, price: {2}, description: {3}, currencyCode: {4}, currencyCode: {5}]",
                this.sku,
                this.title,
                this.price,
                this.description,
                this.currencyCode,
                this.currencySymbol
            );
        }
    }
}
