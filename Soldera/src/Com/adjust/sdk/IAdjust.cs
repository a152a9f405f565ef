/*
 * Client contract that is started with an AdjustConfig and also takes enable and offline switches,
 * pause and resume calls, events, a device token and a referrer.
 */
namespace com.adjust.sdk
{
    public interface IAdjust
    {
        bool isEnabled();
        void onPause();
        void onResume();
        void setEnabled(bool enabled);
        void setOfflineMode(bool enabled);
        void start(AdjustConfig adjustConfig);
        void trackEvent(AdjustEvent adjustEvent);
        void setDeviceToken(string deviceToken);
        void setReferrer(string referrer);
    }
}
