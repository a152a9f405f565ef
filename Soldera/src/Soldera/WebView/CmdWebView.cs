/*
 * Shows and hides a native inline web view in response to controller events, and pauses the map
 * while the view is visible. HandleEvent routes the set-dimensions, open and close events. Opening
 * builds the URL from the game settings template, the language and install ID, a timestamp and the
 * static customParameters, then shows the view at the current bounds. The opened flag makes
 * repeated opens or closes no-ops, and Dispose closes a view that is still open.
 */
using System;
using UnityEngine;
using GameSettings;
using SOLDERA.Map;
using SOLDERA.Utils;
using Com.NordeVo.Calls;
using Com.NordeVo.App;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Utility;



namespace SOLDERA.WebView
{
	public class CmdWebView : BasicController
	{
		/////////////////////////////////////////////////
		// CONSTS
		//
		public const string urlParameters = "?language={0}&installID={1}";
		public const string defaultHomePage = "http://www.studio-site.example/private/test/zz/webview_test/zz_webview_test_1.html?language={0}&installID={1}";
	
		
       /////////////////////////////////////////////////
		// DATA
		//
		private Rect bounds;
		private IGameSettingsProvider gameSettings;
		private IAppTokenProvider tokenProvider;
		private string language;
		private bool opened;

		/// <summary>
		/// Static, so it is shared by every instance and appended verbatim after the timestamp; it
		/// needs its own leading '&amp;'.
		/// </summary>
		public static string customParameters = string.Empty;
		
		
		/////////////////////////////////////////////////
		// CONSTRUCTOR
		//     
	    public CmdWebView (IGameSettingsProvider gameSettings, IAppTokenProvider tokenProvider, string language)
		{
			this.gameSettings = gameSettings;
			this.tokenProvider = tokenProvider;
			this.language = language;
			
			this.bounds = new Rect(0, 0, Screen.width, Screen.height);
		}
		
		/////////////////////////////////////////////////
		// OVERRIDE
		//
		public override void HandleEvent (string eventType, IEventData data)
		{
			Debug.Log("CmdWebView: " + eventType);
			
			switch (eventType)
			{
				// set the web view dimensions
				case WebViewEvent.EVT_CTR_WEB_VIEW_SET_DIMENSIONS:
					setDimensions((WebViewEvent)data);
					break;
				// open the web view
				case WebViewEvent.EVT_CTR_WEB_VIEW_OPEN:
					open((WebViewEvent)data);
					break;
				// close the web view
				case WebViewEvent.EVT_CTR_WEB_VIEW_CLOSE:
					close();
					break;
			}
		}
		
		private void setDimensions(WebViewEvent webViewEvent)
		{
			if (webViewEvent == null)
			{
				return;
			}
			
			Debug.Log("Resizing web view (before applying scale factor): " + webViewEvent.bounds);
			
		    float scaleFactor = SolderaDeviceInfo.GetDeviceScreenScaleFactor();
		    // Event bounds are divided by the device scale factor. With a factor of 2, a 600 by
		    // 400 rectangle at (100, 50) becomes 300 by 200 at (50, 25).
		    bounds = new Rect(webViewEvent.bounds.x/scaleFactor, webViewEvent.bounds.y/scaleFactor, webViewEvent.bounds.width/scaleFactor, webViewEvent.bounds.height/scaleFactor);
		}

		private void open(WebViewEvent webViewEvent)
		{			
			if (opened)
			{
				return;
			}
					
			if (webViewEvent != null)
			{
				setDimensions(webViewEvent);
			}

			// The map is deactivated before the view appears and reactivated in close.
			activateGameComponents(false);
									
			string installID = tokenProvider.GetInstallID(false);
			
			string urlStr = StringUtility.InjectVars(gameSettings.EventsWebViewUrl, language, installID);
			string urlCparam = "";
			
			urlCparam += urlStr;
			// Ticks differ on each open. The value is joined with '&', so the template result is
			// expected to carry a query string already.
			urlCparam+="&timestamp="+System.DateTime.UtcNow.Ticks;
			urlCparam +=customParameters;
			
			Debug.Log("Opening web view with url: " + urlCparam);
			
			// Bounds are truncated to whole numbers for the native call.
			Prime31.EtceteraAndroid.inlineWebViewShow(urlCparam, (int)bounds.x, (int)bounds.y, (int)bounds.width, (int)bounds.height);
			opened = true;
		}
			
		private void close()
		{
			if (!opened)
			{
				return;
			}
			
			activateGameComponents(true);
						
			Debug.Log("Closing web view");
			Prime31.EtceteraAndroid.inlineWebViewClose();
			
			opened = false;
		}
		
		private void activateGameComponents(bool mode)
		{
			// activating/deactivating the map (camera, input...)
			Plugin.Instance.DispatchEventToController(MapActivationEvent.EVT_CTR_ACTIVATE_DEACTIVATE_MAP, new MapActivationEvent(this, mode, false));
		}
		
		public override void Dispose()
		{
			// gameSettings doubles as a not-yet-disposed flag, so a second Dispose does nothing.
			if (gameSettings != null) 
			{
				close();
				gameSettings = null;
				tokenProvider = null;
			}
		}
	}
}
