/*
 * Log levels are numbered 1 to 6, so a default value of 0 matches no named level. The environment
 * is either Sandbox or Production.
 */
namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Assert = 6
    };

    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
