/*
 * Chooses the server calls URL. A non-empty PlayerPrefs value under the settings manager's key
 * takes priority unless doNotCheckPlayerPrefs is set; otherwise the environment selects one of
 * three constants.
 */
using UnityEngine;
using Com.NordeVo.Calls;

namespace Com.NordeVo.Calls
{
	public static class ServerCallsConf
	{
		public const Environment ServerCallsEnv = Environment.PROD;
		
		public const string _URL_PROD = "https://prod.calls-api.example/protobuf";
        
		public const string _URL_TEST = "http://test.calls-api.example/protobuf";
		
		public const string _URL_DEV = "http://dev.calls-api.example/protobuf";
		
		public static string GetServerCallsUrlFromEnv(Environment env, bool doNotCheckPlayerPrefs = false)
		{
			if (!doNotCheckPlayerPrefs) {
				string ppResult = PlayerPrefs.GetString (GameSettings.GameSettingsManager.PP_KEY_CALLS_URL, null);
				
				if (!string.IsNullOrEmpty (ppResult)) {
					return ppResult;
				}
			}

			// Any value other than TEST or DEV, including PROD, falls through to the production
			// URL.
			switch (env)
			{
			case Environment.TEST:		
                return _URL_TEST;
			case Environment.DEV:		
                return _URL_DEV;
			case Environment.PROD:
			default:
                return _URL_PROD;
			}
		}
	}
}
