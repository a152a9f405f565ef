/*
 * Fills a CallQueryInjectParams object in place when its update event arrives. App version and
 * build number are fixed values. Country, model and OS come from the device, language from the
 * localization config, and the install ID from the token provider. Platform, map visibility,
 * bundle ID, last known location and notification state are filled as well.
 */
using System;
using Com.NordeVo.App;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Config;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Notifications;
using UnityEngine;
using SOLDERA.Map.Utils;
using SOLDERA.Map;
using SOLDERA.Map.Location;

namespace Com.NordeVo.Calls
{
	public class CmdUpdateCallQueryInject : BasicController
	{
		private IAppTokenProvider _tokenProvider;
		private ILocalizationConfig _localizationConfig;
        private ILocationManager locationManager;
		private IMapLogicManager _mapLogic;


        public CmdUpdateCallQueryInject(IAppTokenProvider tokenProvider, ILocalizationConfig localizationConfig, ILocationManager i_locationManager)
		{
			_tokenProvider = tokenProvider;
			_localizationConfig = localizationConfig;
            locationManager = i_locationManager;
        }

        /// <summary>
        /// Resolved lazily from the plugin on first use, because it is not passed to the
        /// constructor. It is retried while the lookup returns null.
        /// </summary>
        private IMapLogicManager mapLogic
		{
			get 
			{ 
				if(null == _mapLogic) { _mapLogic = Plugin.Instance.GetGameActor<IMapLogicManager>(); }
				return _mapLogic; 
			}
		}

        public override void HandleEvent (string eventType, Core.Event.IEventData data)
		{
			// Other payload types are ignored, and the base handler is not called for them.
			if (data == null || !(data is CallQueryInjectParams)) { return; }

            base.HandleEvent (eventType, data);

			CallQueryInjectParams evt = (CallQueryInjectParams)data;
            evt.AppVersion = "1.0.2";
			evt.BuildNumber = 371;
			evt.Country = SOLDERA.Utils.SolderaDeviceInfo.GetDeviceCountryCode();
			evt.DeviceModel = SystemInfo.deviceModel;
			evt.Lang = _localizationConfig.UsedLanguage;
			evt.InstallID = _tokenProvider.GetInstallID();
			// Only iPhone and Android map to known platforms; the editor and other targets report
			// UNKNOWN.
			evt.Platform = Application.platform == RuntimePlatform.IPhonePlayer ? Dto.Platform.IOS : Application.platform == RuntimePlatform.Android ? Dto.Platform.ANDROID : Dto.Platform.UNKNOWN;
			// Defaults to not visible when no map logic manager is available.
			evt.ShowMeToOthers = (null == mapLogic) ? false : mapLogic.ShowToOthersPlayers;
			
			evt.OsVersion = SystemInfo.operatingSystem;

			// With global_env set to PROD, the switch selects the production bundle ID. The
			// test-app value remains only for environments the switch does not list.
			Environment global_env = Environment.PROD;
			string bundleId = "com.nordevo.testapp";
			switch (global_env)
			{
				case Environment.PROD: bundleId = "com.nordevo.zombiezone"; break;
				case Environment.TEST: bundleId = "com.nordevo.zombiezonebeta"; break;
				default:break;
			}
			evt.BundleId = bundleId;

			var notifManager = Core.Plugin.Instance.GetGameActor<INotificationScheduler>();
            // Location becomes null when no position is known, replacing any earlier value.
            evt.Location = locationManager.LastKnownPosition == null ? null :
                new TileCoordQr(locationManager.LastKnownPosition);
            // Without a notification scheduler, both notification fields keep whatever the caller
            // put in them.
            if (null != notifManager)
			{
				evt.HasEnabledNotifications = notifManager.IsActiveGlobal;
				evt.DeviceToken = notifManager.DeviceToken;
			}
		}
			
		public override void Dispose ()
		{
            locationManager = null;
			_tokenProvider = null;
			_localizationConfig = null;
			_mapLogic = null;
			base.Dispose ();
		}
	}
}
