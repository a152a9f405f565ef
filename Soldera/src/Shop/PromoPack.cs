/*
 * Adds four promo settings to a purchasable, each read from Promo on every access rather than
 * stored here. These getters need Promo to be non-null, so they throw for a catalogue entry
 * without promo data.
 */
using SOLDERA.Timer;

namespace Shop
{
    /// <summary>
    /// A purchasable of the promo packs category; its promo settings come from the catalogue.
    /// </summary>
    public class PromoPack : InAppPurchasable, IPromoPack
    {
        public PromoPack(IInAppPurchasableData data, IInAppPurchaseProduct regularPrice, IInAppPurchaseProduct discountedPrice, IDateProvider dates, ICountdownProvider countdownProvider, ShopManager shopManager)
            : base(data, regularPrice, discountedPrice, dates, countdownProvider, shopManager)
        {
        }

        public int LengthHours { get { return Promo.LengthHours; } }
        public int ReminderNotifTimeIntervalHours { get { return Promo.ReminderNotifTimeIntervalHours; } }
        public int AutoShowFrequency { get { return Promo.AutoShowFrequency; } }
        public int Priority { get { return Promo.Priority; } }
    }
}
