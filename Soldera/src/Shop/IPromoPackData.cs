/*
 * Promo pack timing in hours, auto-show frequency and priority.
 */
namespace Shop
{
    public interface IPromoPackData
    {
        int LengthHours { get; }
        int ReminderNotifTimeIntervalHours { get; }
        int AutoShowFrequency { get; }
        int Priority{ get; }
    }
}
