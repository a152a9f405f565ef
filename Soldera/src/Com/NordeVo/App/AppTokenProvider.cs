/*
 * Holds the app install id and token, kept in PlayerPrefs across runs, and fetches them from the
 * server when asked. If either stored value is empty, both are treated as unknown. The getters
 * return the cached values; when asked to load, they start a single get-token call and return
 * null. The answer stores both values, saves them and dispatches EVT_COMPLETE, or dispatches
 * EVT_ERROR on failure. The install id is also set as the crash-reporting username whenever it is
 * known.
 */
namespace Com.NordeVo.App
{
	using System;
	using Com.NordeVo.Calls;
	using Com.NordeVo.Calls.Dto;
	using Com.NordeVo.Core.Event;

	using UnityEngine;

	public class AppTokenProvider: EventDispatcher, IAppTokenProvider, ICallActionHandler
	{
		/// Public PP keys...
		private const string _PP_KEY_INSTALL_ID = "AppInstallID";
		private const string _PP_KEY_TOKEN = "AppToken";

		private string _installID;
		private string _token;

		private ICallsMaker _callsMaker;

		private bool _isInit;
		private string _callId;
		
		public AppTokenProvider(ICallsMaker callsMaker): base()
		{
			if (_isInit || callsMaker == null) {
				return;
			}

			_callsMaker = callsMaker;
			
			_installID = PlayerPrefs.GetString(_PP_KEY_INSTALL_ID, string.Empty);
			_token = PlayerPrefs.GetString(_PP_KEY_TOKEN, string.Empty);
			
			// Both values must be present; a partial pair is discarded so it is fetched again as a
			// whole.
			if (_installID.Length < 1 || _token.Length < 1) {
				_installID = null;
				_token = null;
			}
			
			_isInit = true;
			
			_checkAnalyticsCorrelationId();
		}
		
		private void _checkAnalyticsCorrelationId()
		{
			if (!String.IsNullOrEmpty(_installID)) {
				CrittercismAndroid.SetUsername(_installID);
			}
		}
		
		///
		/// IAppTokenProvider
		///
		
		public string GetInstallID()
		{
			return GetInstallID(false);
		}
		
		public string GetInstallID(bool tryToLoadIfUnknown)
		{
			if (_disposed) {
				return null;
			}
			
			// With a known value, or with no load requested, the cached value (possibly null) is
			// returned and no call starts.
			if (_installID != null || !tryToLoadIfUnknown) {
				return _installID;
			}
			
			if (!_isInit) {
				return null;
			}
			
			// The value arrives later; callers wait for EVT_COMPLETE and ask again.
			_call();
			return null;
		}
		
		public string GetToken()
		{
			return GetToken(false);
		}
		
		public string GetToken(bool tryToLoadIfUnknown)
		{
			if (_disposed) {
				return null;
			}
			
			if (_token != null || !tryToLoadIfUnknown) {
				return _token;
			}
			
			if (!_isInit) {
				return null;
			}
			
			_call();
			return null;
		}
		
		///
		/// ICallActionHandler
		///
		
		public void OnCallActionError(CallActionOut result)
		{
			// Answers are ignored after disposal, when no call is pending, or when they belong to
			// another call.
			if (_disposed || !_isCalling || result.action_id != _callId) {
				return;
			}
			
			_callId = null;
			DispatchEvent("EVT_ERROR");
		}

		public void OnCallActionResult(CallActionOut result)
		{
			if (_disposed || !_isCalling || result.action_id != _callId) {
				return;
			}
			
			_installID = result.get_token.install_id;
			_token = result.get_token.token;
			
			_callId = null;
			
			PlayerPrefs.SetString(_PP_KEY_INSTALL_ID, _installID);
			PlayerPrefs.SetString(_PP_KEY_TOKEN, _token);
			
			DispatchEvent("EVT_COMPLETE");

			_checkAnalyticsCorrelationId();
		}
		
		
		///
		/// EventDispatcher
		///
		
		public override void Dispose()
		{
			if (_disposed) {
				return;
			}
			
			_isInit = false;
			
			_installID = null;
			_token = null;

			_callsMaker = null;
			_callId = null;
			
			base.Dispose();
		}


		///
		/// Utils
		///
		
		private bool _isCalling
		{
			get
			{
				return !(null == _callId);
			}
		}

		// Retrieving a google advertiser id is a static and constant call
		// We cache its value for performances purpose
		private string __googleAdvertiserId = null;
		/// <summary>
		/// The id is cached once found. Any exception caches "n/a" so the lookup is not tried
		/// again. A null id leaves the cache empty, so the lookup runs again next time.
		/// </summary>
		private string _getGoogleAdvertiserId()
		{
			if (__googleAdvertiserId != null) {
				return __googleAdvertiserId;
			}
			
			// Getting android non-persistent tracking Google ID...
			
			try {
				AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				if (unityClass != null) {
					AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
					if (currentActivity != null) {
						AndroidJavaClass clientClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
						if (clientClass != null) {
							AndroidJavaObject advertInfoObject = clientClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
							if (advertInfoObject != null) {
								string id = advertInfoObject.Call<string>("getId");
								if (id != null) {
									__googleAdvertiserId = id.ToString();
								}
							}
						}
					}
				}
			} catch (Exception) {
				__googleAdvertiserId = "n/a";
			}

			return __googleAdvertiserId;
		}

		private void _call()
		{
			if (_isCalling || !_isInit) {
				return;
			}
			
			// Retrieving and registering a google advertiser id for user correlation on Admin Web Tool
			string googleAdvertiserId = null;
			googleAdvertiserId = _getGoogleAdvertiserId();
			
			CallActionIn cai = _callsMaker.AddCallAction(_callsMaker.CallActionsUtility.BuildGetToken(SystemInfo.deviceUniqueIdentifier, googleAdvertiserId), this, false);
			// With no call action created, _callId stays null, so a later getter call can try
			// again.
			if(cai == null) {
				return;
			}
			
			_callId = cai.action_id;
		}
	}
}
