/*
 * Translates a shop currency into the particle type that draws it, with one case for each
 * construction, troop and strong currency.
 */
using Shop;

namespace Soldera.Map.Particles
{
    public static class SolderaParticleTypeUtilities
    {
        public static SolderaParticleType FromCurrencyType(CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.CONSTRUCTION_CURRENCY_1: return SolderaParticleType.CC1;
                case CurrencyType.CONSTRUCTION_CURRENCY_2: return SolderaParticleType.CC2;
                case CurrencyType.CONSTRUCTION_CURRENCY_3: return SolderaParticleType.CC3;
                case CurrencyType.TROOP_CURRENCY: return SolderaParticleType.TC;
                case CurrencyType.STRONG_CURRENCY: return SolderaParticleType.SC;
                // Any other currency value falls through to NONE rather than failing.
                default: return SolderaParticleType.NONE;
            }
        }
    }
}
