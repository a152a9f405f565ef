// Stand-in for the Adjust SDK classes (AdjustConfig, AdjustEvent, Adjust); the enums and IAdjust are the tree's own files.
using UnityEngine;

namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		public AdjustEnvironment environment;
		public AdjustLogLevel logLevel;

		public AdjustConfig(string appToken, AdjustEnvironment environment) {
			this.environment = environment;
		}

		public void setLogLevel(AdjustLogLevel logLevel) {
			this.logLevel = logLevel;
		}
	}

	public class AdjustEvent
	{
		public string eventToken;
		public double revenue;
		public string currency;
		public string transactionId;

		public AdjustEvent(string eventToken) {
			this.eventToken = eventToken;
		}

		public void setRevenue(double amount, string currency) {
			this.revenue = amount;
			this.currency = currency;
		}

		public void setTransactionId(string transactionId) {
			this.transactionId = transactionId;
		}
	}

	/// <summary>
	/// Nothing is sent anywhere: start and trackEvent only log.
	/// </summary>
	public static class Adjust
	{
		public static void start(AdjustConfig adjustConfig) {
			Debug.Log("Adjust: start " + adjustConfig.environment + " log level " + adjustConfig.logLevel);
		}

		public static void trackEvent(AdjustEvent adjustEvent) {
			Debug.Log("Adjust: event " + adjustEvent.eventToken + " revenue " + adjustEvent.revenue + " " + adjustEvent.currency + " transaction " + adjustEvent.transactionId);
		}
	}
}
