// Stand-in for the Crittercism Android crash-reporting plugin: every call is a no-op.

public class CrittercismConfig
{
	public void SetLogcatReportingEnabled(bool enabled) {
	}

	public void SetCustomVersionName(string versionName) {
	}
}

public static class CrittercismAndroid
{
	public static void Init(string appId, CrittercismConfig config) {
	}

	public static void SetLogUnhandledExceptionAsCrash(bool value) {
	}

	public static void SetUsername(string username) {
	}
}
