/*
 * Store product listing held as mutable strings: sku, price, localized price, title, description,
 * currency code and currency symbol.
 */
namespace Shop
{
    public interface IInAppPurchaseProduct
    {
        string Sku
        {
            get;
            set;
        }

        /// <summary>
        /// Both price members are strings, not numbers, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        string Price
        {
            get;
            set;
        }

        string LocalizedPrice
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

        string CurrencyCode
        {
            get;
            set;
        }

        string CurrencySymbol
        {
            get;
            set;
        }
    }
}
