// Stand-in for the Facebook Unity SDK 6.x (FB, Facebook delegates): init answers at once, app events only log.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);
}

public static class FB
{
	/// <summary>
	/// There is no SDK to wait for, so the init callback runs once, before Init returns.
	/// onHideUnity is never called: no Facebook view ever covers the game.
	/// </summary>
	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity) {
		Debug.Log("FB: Init");
		onInitComplete();
	}

	public static void ActivateApp() {
		Debug.Log("FB: ActivateApp");
	}

	public static class AppEvents
	{
		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters) {
			Debug.Log("FB: LogPurchase " + logPurchase + " " + currency + " (" + parameters.Count + " parameters)");
		}
	}
}
