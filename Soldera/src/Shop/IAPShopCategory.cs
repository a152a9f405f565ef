/*
 * Shop sections where an in-app product can appear, with NONE as the zero value.
 */
namespace Shop
{
    public enum IAPShopCategory
    {
        NONE,

        STRONG_CURRENCY_PACKS,
        PROMO_PACKS
    }
}
