/*
 * Reads device facts through Android Java plugins on the AndroidBridgeNatif singleton, and returns
 * fixed fallbacks in the editor. Each getter registers its plugin key, which does nothing after
 * the first time, then calls one Java method by name. Latitude/longitude, GPS origin and
 * mock-settings state share one plugin. The screen scale factor is read from the activity's
 * display density once and cached in a static field.
 */
using System;
using SOLDERA.Utils;
using UnityEngine;

namespace SOLDERA.Utils
{
	public static class SolderaDeviceInfo
	{
        public static string GetDeviceCountryCode()
        {
            // "XX" is returned in the editor, and on device when the plugin string holds no
            // non-empty part.
            string countryCodeRes = "XX";
            if (!Application.isEditor)
            {
                AndroidBridgeNatif andriodBridge = AndroidBridgeNatif.GetInstance();
                andriodBridge.Register(AndroidBridgeNatif.MILPLUGIN_KEY_GET_COUNTRY_CODE);
                string currentCountryCodeStr = andriodBridge.GetJavaObj(AndroidBridgeNatif.MILPLUGIN_KEY_GET_COUNTRY_CODE).Call<string>("getDeviceCountryCode");
                // The plugin returns entries separated by semicolons, and the first non-empty one
                // wins. Example: ";DE;FR" splits into "", "DE", "FR" and gives "DE".
                string[] countryCodeList = currentCountryCodeStr.Split(';');
                foreach (string ccStr in countryCodeList)
                {
                    if (!string.IsNullOrEmpty(ccStr))
                    {
                        countryCodeRes = ccStr;
                        break;
                    }
                }
            }

            return countryCodeRes;
        }

        public static string GetUserEmail() {
            string userEmail = string.Empty;
            if( !Application.isEditor )
            {
                AndroidBridgeNatif andriodBridge = AndroidBridgeNatif.GetInstance();
                andriodBridge.Register(AndroidBridgeNatif.MILPLUGIN_KEY_GET_USER_EMAIL);
                userEmail = andriodBridge.GetJavaObj(AndroidBridgeNatif.MILPLUGIN_KEY_GET_USER_EMAIL).Call<string>("getEmail");
                Debug.Log("##GET USER EMAIL NATIF: " + userEmail);
            }
            // An empty result, including the editor default, becomes null, so callers only need to
            // test for null.
            if (string.IsNullOrEmpty(userEmail))
            {
                return null;
            }
            return userEmail;
        }

        public static double[] GetDeviceLatLng() {
            double[] latLngArray = new double[2];
            // Both entries are -200 in the editor. On device the whole array is replaced by the
            // plugin's result, so its length and values come from the plugin.
            latLngArray[0] = -200;
            latLngArray[1] = -200;
            if (!Application.isEditor) {
                AndroidBridgeNatif andriodBridge = AndroidBridgeNatif.GetInstance();
                andriodBridge.Register(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG);
                latLngArray = andriodBridge.GetJavaObj(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG).Call<double[]>("getLatLng");
            }
            return latLngArray;
        }

        public static bool IsLatLngFromGPS() {
            bool fromGPS = false;
            if (!Application.isEditor) {
                AndroidBridgeNatif andriodBridge = AndroidBridgeNatif.GetInstance();
                andriodBridge.Register(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG);
                fromGPS = andriodBridge.GetJavaObj(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG).Call<bool>("isFromGPS");
            }
            return fromGPS;
        }

        public static bool IsMockSettingsON() {
            bool mockSettingsON = false;
            if (!Application.isEditor) {
                AndroidBridgeNatif andriodBridge = AndroidBridgeNatif.GetInstance();
                andriodBridge.Register(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG);
                mockSettingsON = andriodBridge.GetJavaObj(AndroidBridgeNatif.MILPLUGIN_KEY_GET_LAT_LNG).Call<bool>("isMockSettingsON");
            }
            return mockSettingsON;
        }


        /// <summary>
        /// Zero means not yet read; any positive density stays cached for the rest of the run.
        /// </summary>
        private static float _screenScaleFactor = 0;
        public static float GetDeviceScreenScaleFactor()
        {
            if (_screenScaleFactor > 0f)
            {
                return _screenScaleFactor;
            }

            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (unityPlayerClass != null)
            {
                AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
                if (activity != null)
                {
                    AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources");
                    if (resources != null)
                    {
                        AndroidJavaObject displayMetrics = resources.Call<AndroidJavaObject>("getDisplayMetrics");
                        if (displayMetrics != null)
                        {
                            _screenScaleFactor = displayMetrics.Get<float>("density");
                        }
                    }
                }
            }

            // Any null step or non-positive density falls back to 1. That value is cached too, so
            // a failed read is not retried. Example: a density of 2.0 is returned and cached, and
            // later calls return it without calling Java.
            if (_screenScaleFactor <= 0f)
            {
                // SHOULD NOT HAPPEN
                Debug.LogError("FAILED TO GET ANDROID SCALE FACTOR => SET TO 1");
                _screenScaleFactor = 1f;
            }

            // By this point the field is always positive, so this returns the cached value.
            return _screenScaleFactor > 0f ? _screenScaleFactor : 1f;
        }
        
	}
}
