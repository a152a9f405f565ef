/*
 * Carries the device, locale, platform, location and notification values shared by API call
 * queries. CmdUpdateCallQueryInject fills them in place when it handles this object under
 * EVT_CMD_UPDATE_PARAMS.
 */
using Com.NordeVo.App;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Config;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Notifications;
using UnityEngine;
using SOLDERA.Map.Utils;

namespace Com.NordeVo.Calls
{
	public class CallQueryInjectParams : IEventData
	{
		/** Mets à jour les paramètres communs aux queries d'Api Call */
		public const string EVT_CMD_UPDATE_PARAMS = "EVT_CMD_CALL_QUERY_UPDATE_INJECT_PARAMS";

		public string InstallID;
		public string AppVersion;
        public int BuildNumber;
		public string DeviceModel;
		public string Lang;
		public string Country;
		public Dto.Platform Platform;
		/// <summary>
		/// Stays null when the location manager has no last known position.
		/// </summary>
		public TileCoordQr Location;
		public bool HasEnabledNotifications;
		public string DeviceToken;
		public bool ShowMeToOthers;
        public string OsVersion;
        public string BundleId;
	}
}
