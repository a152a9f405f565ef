/*
 * Popup for confirming a manually chosen location; confirming is allowed only once the map is
 * zoomed past EnableContinueButtonOverZoomLevel. Update polls the map zoom each frame. When the
 * zoom crosses the threshold, it locks or unlocks the confirm button, shows or hides the zoom hint
 * and sets allowedToProceed. While that flag is false, OnTouchConfirm shows a toast instead of
 * confirming. Either touch runs its callback, then OnDimissUI, then hides the popup.
 */
using SOLDERA.UI;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;

namespace SOLDERA.Map.UI
{	
	internal class ManualGeolocUI : Popup
	{
		public delegate void VoidCallback();
		public UnityEngine.Transform ConfirmTransform, AutoLocateTransform;
		private UILabel confirmLabel, autoLocateLabel;

		public float EnableContinueButtonOverZoomLevel = 15;
		public UILabel				zoomLabel;
		public UIColorState			confirmButtonState;
		
		public VoidCallback			OnConfirm = null;
		public VoidCallback			OnAutoLocate = null;
		public VoidCallback			OnDimissUI = null;

		private bool    			allowedToProceed;

		private float				previousZoomLevel = -1f;

		private ILocalizer			localizer;

		public override void Awake()
		{
			base.Awake();

			// Starting at the threshold means a first frame at exactly that zoom returns early;
			// the confirm button begins locked.
			previousZoomLevel = EnableContinueButtonOverZoomLevel;

			confirmLabel = ConfirmTransform.GetChild(0).GetComponent<UILabel>();
			autoLocateLabel = AutoLocateTransform.GetChild(0).GetComponent<UILabel>();

			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocalizer>();

			if(confirmLabel != null)
				confirmLabel.text = localizer.GetLocalizedText("BUTTON_CONFIRM_LOCATION", "Confirm location");

			if(autoLocateLabel != null)
				autoLocateLabel.text = localizer.GetLocalizedText("BUTTON_AUTO_LOCATE", "Auto Geolocate");

			if(null != zoomLabel)
				zoomLabel.text = localizer.GetLocalizedText("LABEL_ZOOM_MORE", "You need to zoom more to be able to confirm your location.");

			if(null != confirmButtonState) 
				confirmButtonState.SetState(UIColorState.State.Lock);
		}

		public override void Update()
		{
			if(SOLDERA.Map.Map.Instance == null) return;

			float newLevel = SOLDERA.Map.Map.Instance.GetCurrentZoomLevel();

			// Both early returns also skip base.Update.
			if(previousZoomLevel == newLevel) return;

			// Each crossing uses a strict comparison, so a zoom equal to the threshold changes
			// nothing. With a threshold of 15, going from 14 to 16 unlocks and shows a toast,
			// while going from 16 to 15 stays unlocked until the zoom drops below 15.
			if(allowedToProceed && newLevel < EnableContinueButtonOverZoomLevel)
			{
				if(null != zoomLabel) zoomLabel.gameObject.SetActive(true);
				if(null != confirmButtonState) confirmButtonState.SetState(UIColorState.State.Lock);
				allowedToProceed = false;
			}
			else if(!allowedToProceed && newLevel > EnableContinueButtonOverZoomLevel)
			{
				if(null != zoomLabel) zoomLabel.gameObject.SetActive(false);
				if(null != confirmButtonState) confirmButtonState.SetState(UIColorState.State.Unlock);
				ToastManager.GetInstance().CreateToast(localizer.GetLocalizedText("BUTTON_CONFIRM_LOCATION_CLOSE_ENOUGH", "You are now close enough to validate your position."));
				allowedToProceed = true;
			}

			previousZoomLevel = newLevel;

			base.Update();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			
			OnConfirm = null;
			OnAutoLocate = null;
			OnDimissUI = null;
		}

		public void OnTouchConfirm()
		{
			// A blocked tap keeps the popup open and runs no callback.
			if(!allowedToProceed)
			{
				ToastManager.GetInstance().CreateToast(localizer.GetLocalizedText("BUTTON_CONFIRM_LOCATION_TOO_FAR", "You are too far to validate your position. Please zoom in."));
				return;
			}
			
			if(OnConfirm != null)
				OnConfirm ();
			
			DismissUI();
		}
		
		public void OnTouchAutoLocate()
		{	
			if(OnAutoLocate != null)
				OnAutoLocate();
			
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
