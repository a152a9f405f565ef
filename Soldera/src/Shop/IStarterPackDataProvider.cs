/*
 * Scout time pass length in hours and its promo ratio as a double.
 */
namespace Shop
{
    public interface IStarterPackDataProvider
    {
        int ScoutTimePassLengthHours { get; }
        double ScoutTimePassPromoRatio { get; }
    }
}
