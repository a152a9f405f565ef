/*
 * Shows a geolocation info popup whose title and OK label are localized in Awake, while the body
 * text comes only from SetMessage.
 */
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupGeolocInfo : PopupBasic
	{
		public UILabel message;
		public UILabel oKLabel;

		public override void Awake()
		{
			base.Awake ();
			
			Com.NordeVo.Localization.ILocalizer localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			string title;
			
			title = localizer.GetLocalizedText("POPUP_GEOLOC_INFO_TITLE", "GEOLOCATION INFO");
			SetTitle (title);
			
			// The OK label is optional here, unlike message, which SetMessage uses without a null
			// check.
			if(oKLabel!=null)
				oKLabel.text = localizer.GetLocalizedText("BUTTON_OK", "OK");
			
		}
		
		public void SetMessage(string message)
		{
			this.message.text = message;
		}

		public override void OnDestroy()
		{
			base.OnDestroy ();
		}
	}
}
