// Stand-in for the Unity engine (UnityEngine): Unity Analytics, which here logs what it is given, and the
// engine namespaces the game imports without using a type from them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Debug.Log("[Analytics] CustomEvent " + customEventName + " {" + data + "}");
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("[Analytics] Transaction " + productId + " " + amount + " " + currency + " receipt=" + receiptPurchaseData + " signature=" + signature);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// (the namespace exists for `using` only)
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Assertions
{
	// (the namespace exists for `using` only)
	internal static class NamespaceMarker
	{
	}
}
