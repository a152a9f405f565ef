/*
 * Currency kinds used by the shop. NONE is the zero value and stands for no currency.
 */
using Com.NordeVo.Asset;
using Shop;

namespace Shop
{
    public enum CurrencyType
    {
        NONE,
        CONSTRUCTION_CURRENCY_1,
        CONSTRUCTION_CURRENCY_2,
        CONSTRUCTION_CURRENCY_3,
        TROOP_CURRENCY,
        STRONG_CURRENCY
    }
}
