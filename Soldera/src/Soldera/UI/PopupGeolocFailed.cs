/*
 * Shows a popup telling the player that geolocation failed, with retry and cancel choices. Awake
 * fills the title, message and button labels from the localizer, using English fallback text. The
 * localizer is fetched lazily through the plugin and cached. A retry or manual touch first runs
 * its own optional callback. It then goes through DismissUI, which notifies OnDismissUI and hides
 * the popup.
 */
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupGeolocFailed : PopupBasic
	{
		public delegate void VoidCallback ();
		public delegate void StringCallback (string i_eventType);
		
		public UILabel message;
		public UILabel retryLabel;
		public UILabel cancelLabel;
		public VoidCallback OnCancelGeoloc;
		public VoidCallback OnRetryGeoloc;
		public StringCallback OnDismissUI;
		
		private Com.NordeVo.Core.Plugin __plugin;
		private Com.NordeVo.Localization.ILocalizer __localizer;
		
		/// <summary>
		/// Both properties fetch their service on first use and reuse the cached reference
		/// afterwards.
		/// </summary>
		private Com.NordeVo.Core.Plugin _plugin
		{ get { if (null != __plugin) { return __plugin; } return __plugin = Com.NordeVo.Core.Plugin.Instance; } }
		
		private Com.NordeVo.Localization.ILocalizer _localizer
		{ get { if (null != __localizer) { return __localizer; } return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer> (); } }
		
		public override void Awake ()
		{
			base.Awake ();
			string title;
			
			title = _localizer.GetLocalizedText("POPUP_GEOLOC_INFO_TITLE", "GEOLOCATION INFO");
			SetTitle (title);
			
			message.text = _localizer.GetLocalizedText("POPUP_GEOLOC_FAILED_MESSAGE", "An error occured while trying to geolocalize you.");
			retryLabel.text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
			cancelLabel.text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
		}

		/// <summary>
		/// Awake sets the default failure text, so calling this before Awake has its text
		/// overwritten.
		/// </summary>
		public void SetMessage(string message)
		{
			this.message.text = message;
		}

		public void OnTouchRetry()
		{
			if(OnRetryGeoloc != null)
				OnRetryGeoloc();
			DismissUI ();
		}
		
		public void OnTouchManual()
		{
			if(OnCancelGeoloc != null)
				OnCancelGeoloc();
			DismissUI();
		}
		
		/// <summary>
		/// OnDismissUI always receives null as the event type, and it runs before Hide.
		/// </summary>
		private void DismissUI()
		{
			if(OnDismissUI != null)
				OnDismissUI(null);
			Hide ();
		}
		
		public override void OnDestroy()
		{
			base.OnDestroy ();
			OnRetryGeoloc = null;
			OnCancelGeoloc = null;
			OnDismissUI = null;
		}
	}
}
