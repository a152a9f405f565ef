/*
 * Holds one static ManagedPool of parameter wrappers; AnalyticsEventParamSOLDERA.Create draws from
 * it, and event data returns its wrappers here.
 */
using Soldera.Utils;

namespace Analytics
{
public static class AnalyticsEventParamSOLDERAPool
{
    static ManagedPool<AnalyticsEventParamSOLDERA> _pool = new ManagedPool<AnalyticsEventParamSOLDERA>(-1);

    public static AnalyticsEventParamSOLDERA GetPooledParam()
    {
        return _pool.GetItem();
    }

    public static void ReleasePooledParam(AnalyticsEventParamSOLDERA param)
    {
        if (param == null)
            return;

        _pool.ResetItem(param);
    }
}
}
