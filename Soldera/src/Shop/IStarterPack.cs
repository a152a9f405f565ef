/*
 * A starter pack is both an in-app product and a promo pack. It adds a pass length, a pass ratio
 * and two countdowns.
 */
using SOLDERA.Timer;

namespace Shop
{
    public interface IStarterPack : IInAppPurchasableData, IInAppPurchasable, IPromoPack, IPromoPackData
    {
        int PassLengthHours { get; }

        double PassRatio { get; }

        Countdown StarterPackCountdown { get; }

        Countdown StarterPackPassCountdown { get; }
    }
}
