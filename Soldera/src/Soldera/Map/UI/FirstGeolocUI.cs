/*
 * Yes/no popup whose button labels are localized in Awake from the first child of YesTransform and
 * NoTransform. Either touch calls its own callback, then OnDimissUI, then hides the popup.
 * OnDestroy drops all three callbacks so none can fire afterwards.
 */
using SOLDERA.UI;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;

namespace SOLDERA.Map.UI
{	
	internal class FirstGeolocUI : Popup
	{
		public delegate void VoidCallback();
		public UnityEngine.Transform YesTransform, NoTransform;
		private UILabel yesLabel, noLabel;

		public VoidCallback				OnYes = null;
		public VoidCallback				OnNo = null;
		public VoidCallback				OnDimissUI = null;

		public override void Awake()
		{
			base.Awake();

			// Each button Transform needs at least one child, or GetChild throws.
			yesLabel = YesTransform.GetChild(0).GetComponent<UILabel>();
			noLabel = NoTransform.GetChild(0).GetComponent<UILabel>();

			ILocalizer localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocalizer>();
			
			if(yesLabel != null)
				yesLabel.text = localizer.GetLocalizedText("BUTTON_YES", "Yes");

			if(noLabel != null)
				noLabel.text = localizer.GetLocalizedText("BUTTON_NO", "No");
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			OnYes = null;
			OnNo = null;
			OnDimissUI = null;
		}

		public void OnTouchYes()
		{	
			if(OnYes != null)
				OnYes ();
			
			DismissUI();
		}
		
		public void OnTouchNo()
		{	
			if(OnNo != null)
				OnNo();
			
			DismissUI();
		}

		private void DismissUI()
		{
			if(OnDimissUI != null)
				OnDimissUI();

			Hide();
		}
	}
}
