using Soldera.Utils;

namespace Analytics
{
public static class AnalyticsEventSOLDERAPool
{
    /// <summary>
    /// Static, so one pool serves every event wrapper in the app.
    /// </summary>
    static ManagedPool<AnalyticsEventDataSOLDERA> _pool = new ManagedPool<AnalyticsEventDataSOLDERA>(-1);

    // Gets an instance that can be configured
    public static AnalyticsEventDataSOLDERA GetPooledEvent()
    {
        return _pool.GetItem();
    }

    // When you are finished with the instance you can release it back into the Pool
    public static void ReleasePooledEvent(AnalyticsEventDataSOLDERA evt)
    {
        // Null is ignored, so callers can release without checking.
        if (evt == null)
            return;

        _pool.ResetItem(evt);
    }
}
}
